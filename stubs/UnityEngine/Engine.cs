// Stand-in for Unity (UnityEngine): the engine's loop (frames, messages, Destroy, scene switch), Application,
// SceneManager and PlayerPrefs. Engine is the stand-in's own door for the host program that lays out the scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		// Scene layouts, registered by the host: each creates the scene's objects
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string sceneName = "";
		public static int frame;
		public static List<string> errors = new List<string>();
		public static List<string> urls = new List<string>();
		public static List<string> sePlayed = new List<string>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static string pending;
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		public static GameObject[] All { get { return objects.Where(go => !go.destroyed).ToArray(); } }

		// Everything goes: for a fresh start (tests)
		public static void Reset(){
			foreach(GameObject go in objects) go.destroyed = true;
			objects.Clear(); destroyQueue.Clear(); touching.Clear();
			errors.Clear(); urls.Clear(); sePlayed.Clear();
			pending = null; sceneName = ""; frame = 0;
			Input.Reset();
			// Seeded with 0, so every run repeats the same random numbers, unlike Unity, whose
			// generator starts from a different seed each run.
			Random.rnd = new System.Random(0);
			PlayerPrefs.data = null;
		}

		public static void LoadScene(string name){
			foreach(GameObject go in objects.ToArray()){
				GameObject root = go;
				while(root.transform.parent != null) root = root.transform.parent.gameObject;
				// Objects of the old scene are dropped without any OnDisable or OnDestroy message,
				// which Unity sends when it unloads a scene.
				if(!root.kept){ go.destroyed = true; objects.Remove(go); }
			}
			touching.Clear();
			sceneName = name;
			if(scenes.ContainsKey(name)) scenes[name]();
			else errors.Add("Scene '" + name + "' couldn't be loaded");
			WakeAll();
		}

		// A prefab is no part of any scene
		internal static void Unlist(GameObject go){
			objects.Remove(go);
			foreach(Transform t in go.transform.children) Unlist(t.gameObject);
		}

		static IEnumerable<MonoBehaviour> Behaviours(){
			foreach(GameObject go in objects.ToArray())
				foreach(Component c in go.components.ToArray())
					if(c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) yield return mb;
		}

		static void WakeAll(){
			foreach(MonoBehaviour mb in Behaviours().ToArray())
				if(!mb.awoken){ mb.awoken = true; mb.Send("Awake"); }
		}

		// One frame: Awake/Start of the new, trigger messages, Update, then the Destroys and a scene switch
		public static void Frame(){
			frame++;
			Input.BeginFrame();
			WakeAll();
			foreach(MonoBehaviour mb in Behaviours().ToArray())
				if(mb.enabled && !mb.started && !mb.destroyed){ mb.started = true; mb.Send("Start"); }
			Triggers();
			foreach(MonoBehaviour mb in Behaviours())
				if(mb.enabled && mb.started && mb.gameObject.activeInHierarchy) mb.Send("Update");
			foreach(Object o in destroyQueue.ToArray()) Kill(o);
			destroyQueue.Clear();
			if(pending != null){ string s = pending; pending = null; LoadScene(s); }
			Input.EndFrame();
		}

		static void Kill(Object o){
			if(o is GameObject go){
				foreach(Transform t in go.transform.children.ToArray()) Kill(t.gameObject);
				go.transform.Detach();
				objects.Remove(go);
				foreach(Component c in go.components) c.destroyed = true;
			}
			else if(o is Component c) c.gameObject.components.Remove(c);
			o.destroyed = true;
		}

		static void Triggers(){
			List<Collider2D> cols = new List<Collider2D>();
			foreach(GameObject go in objects)
				if(go.activeInHierarchy)
					foreach(Component c in go.components)
						if(c is Collider2D col && col.enabled) cols.Add(col);
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for(int i = 0; i < cols.Count; i++){
				Rect a = cols[i].Box();
				for(int j = i + 1; j < cols.Count; j++){
					// Any two enabled colliders on different objects whose boxes overlap get
					// trigger messages, with no Rigidbody2D or isTrigger needed as in Unity, and
					// no OnTriggerExit2D is ever sent.
					if(cols[i].gameObject == cols[j].gameObject || !a.Overlaps(cols[j].Box())) continue;
					now.Add((cols[i], cols[j]));
				}
			}
			foreach((Collider2D a, Collider2D b) in now){
				string msg = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				if(!a.destroyed && !b.destroyed){
					foreach(Component c in a.gameObject.components.ToArray()) if(c is MonoBehaviour mb && mb.awoken) mb.Send(msg, b);
					foreach(Component c in b.gameObject.components.ToArray()) if(c is MonoBehaviour mb && mb.awoken) mb.Send(msg, a);
				}
			}
			touching = now;
		}

		// Instantiate: a copy of the object and its children, components with their serialized fields,
		// references inside the copy pointing into the copy
		internal static GameObject Clone(GameObject src){
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> pairs = new List<Component>();
			GameObject go = Copy(src, map, pairs);
			for(int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map);
			go.name = src.name + "(Clone)";
			foreach(GameObject o in map.Values.OfType<GameObject>())
				foreach(Component c in o.components)
					if(c is MonoBehaviour mb && o.activeInHierarchy){ mb.awoken = true; mb.Send("Awake"); }
			return go;
		}

		static GameObject Copy(GameObject src, Dictionary<Object, Object> map, List<Component> pairs){
			GameObject go = new GameObject(src.name);
			go.tag = src.tag; go.layer = src.layer; go.SetActive(src.activeSelf);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.rotation = src.transform.rotation;
			map[src] = go; map[src.transform] = go.transform;
			foreach(Component c in src.components){
				if(c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
				pairs.Add(c); pairs.Add(n);
			}
			foreach(Transform t in src.transform.children){
				GameObject child = Copy(t.gameObject, map, pairs);
				child.transform.parent = go.transform;
				child.transform.localPosition = t.localPosition;
				child.transform.localScale = t.localScale;
			}
			return go;
		}

		static object Remap(object v, Dictionary<Object, Object> map){
			if(v is Object o && map.TryGetValue(o, out Object n)) return n;
			if(v is Array a){
				Array b = (Array)a.Clone();
				for(int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
				return b;
			}
			return v;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map){
			for(Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly)
						f.SetValue(dst, Remap(f.GetValue(src), map));
		}
	}

	public struct Scene {
		public string name;
	}

	namespace SceneManagement {
		public static class SceneManager {
			public static Scene GetActiveScene(){ return new Scene { name = Engine.sceneName }; }
		}
	}

	public static class Application {
		[Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevel(string name){ Engine.pending = name; }
		// No browser: the address is recorded
		public static void OpenURL(string url){ Engine.urls.Add(url); }
	}

	// Kept in a text file, a line "key=value" a key
	public static class PlayerPrefs {
		/// <summary>
		/// Saved data lives in this text file, not in Unity's per-platform store.
		/// </summary>
		public static string path = "playerprefs.txt";
		internal static Dictionary<string, int> data;

		static Dictionary<string, int> Data(){
			if(data == null){
				data = new Dictionary<string, int>();
				if(File.Exists(path))
					foreach(string line in File.ReadAllLines(path)){
						int i = line.LastIndexOf('=');
						if(i > 0) data[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
					}
			}
			return data;
		}
		public static void SetInt(string key, int value){ Data()[key] = value; }
		public static int GetInt(string key, int defaultValue = 0){ return Data().TryGetValue(key, out int v) ? v : defaultValue; }
		public static bool HasKey(string key){ return Data().ContainsKey(key); }
		public static void DeleteKey(string key){ Data().Remove(key); }
		public static void Save(){ File.WriteAllLines(path, Data().Select(kv => kv.Key + "=" + kv.Value)); }
	}
}
