// Stand-in for Unity (UnityEngine): sprites, renderers, the camera, sound and Resources. Nothing is drawn or heard:
// the host program prints what would be.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Sprite : Object {
		public Sprite(string name){ this.name = name; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public bool flipX, flipY;
	}

	public class Camera : Behaviour {
		public const float pixelWidth = 400, pixelHeight = 240, ppu = 100;

		/// <summary>
		/// Takes the first camera on any active object and ignores tags, unlike Unity, which
		/// returns the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

		public Vector3 ScreenToWorldPoint(Vector3 p){
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - pixelWidth / 2) / ppu, c.y + (p.y - pixelHeight / 2) / ppu, c.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p){
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * ppu + pixelWidth / 2, (p.y - c.y) * ppu + pixelHeight / 2, 0);
		}
	}

	public class AudioClip : Object {
		public float length;
		public AudioClip(string name, float length){ this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		bool playing;
		int start;

		// A clip that does not loop ends after its length (60 frames a second)
		public bool isPlaying { get { return playing && clip != null && (loop || Engine.frame - start < clip.length * 60); } }
		public void Play(){ playing = true; start = Engine.frame; }
		public void Stop(){ playing = false; }
		/// <summary>
		/// Only records the clip's name and ignores volumeScale, where Unity plays the clip at that
		/// scaled volume.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale){ Engine.sePlayed.Add(c.name); }
	}

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		// What the host registers: prefabs, sprites, clips
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>();
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static void Add(string path, Object obj){
			if(obj is GameObject go) Engine.Unlist(go);
			assets[path] = obj;
		}

		// A registered asset, else a text asset from the Resources folder (any extension)
		public static Object Load(string path){
			if(assets.TryGetValue(path, out Object o)) return o;
			if(texts.TryGetValue(path, out TextAsset t)) return t;
			string dir = Path.Combine(folder, Path.GetDirectoryName(path) ?? "");
			if(!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
			if(file == null) return null;
			t = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			texts[path] = t;
			return t;
		}

		public static T[] LoadAll<T>(string path){
			string p = path.TrimEnd('/') + "/";
			return assets.Where(kv => kv.Key.StartsWith(p) && kv.Value is T).Select(kv => (T)(object)kv.Value).ToArray();
		}
	}
}
