using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// The host's part: runs frames of game time, feeds the typed input to the Unity stand-in and prints what the screen shows.
public static class Host {
	static StringBuilder outp = new StringBuilder();
	/// <summary>
	/// The private static _decode string of CharParent, read by reflection; CharText indexes it
	/// with the number that ends a chip sprite's name.
	/// </summary>
	static string decode = (string)typeof(CharParent).GetField("_decode", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	// Lines a scene adds to `show` (the game scene's HUD)
	public static Dictionary<string, Func<string>> showExtra = new Dictionary<string, Func<string>>();

	/// <summary>
	/// Engine.Reset runs first because it clears Input, touchSupported included, and drops the
	/// loaded PlayerPrefs, so the path and touch flag set after it are the ones the new run uses.
	/// </summary>
	public static string Boot(string prefs, bool touch){
		Engine.Reset();
		PlayerPrefs.path = prefs;
		Input.touchSupported = touch;
		Scenes.Register();
		outp.Clear();
		Engine.LoadScene("rogo");
		Say("scene rogo");
		return Flush();
	}

	// Unity saves the data on quit
	public static void Quit(){ PlayerPrefs.Save(); }

	static void Say(string s){ outp.Append(s).Append('\n'); }
	static string Flush(){ string s = outp.ToString(); outp.Clear(); return s; }

	// One frame, and what changed: scene, addresses opened, script errors
	public static void Step(){
		string scene = Engine.sceneName;
		// Counts taken before the frame let Skip print only entries added during it: with 2 URLs
		// before and 3 after, only the third is printed.
		int urls = Engine.urls.Count, errs = Engine.errors.Count;
		Engine.Frame();
		foreach(string u in Engine.urls.Skip(urls)) Say("open " + u);
		foreach(string e in Engine.errors.Skip(errs)) Say("error " + e.Split('\n')[0]);
		if(Engine.sceneName != scene) Say("scene " + Engine.sceneName);
	}

	static void Steps(int n){ for(int i = 0; i < n; i++) Step(); }

	// An object by name or tag, with a collider
	static GameObject Target(string name){
		// Name lookup comes first; if that object is missing or has no Collider2D, the first
		// active object with a collider whose name or tag matches is taken instead.
		GameObject go = GameObject.Find(name);
		if(go == null || go.GetComponent<Collider2D>() == null)
			go = Engine.All.FirstOrDefault(o => o.activeInHierarchy && (o.name == name || o.tag == name) && o.GetComponent<Collider2D>() != null);
		return go;
	}

	static Vector3 ScreenPoint(GameObject go){
		Collider2D col = go.GetComponent<Collider2D>();
		Vector3 p = go.transform.position, s = go.transform.lossyScale;
		// The screen point of the collider's centre is the position plus the offset scaled by
		// lossyScale: x 1 with offset 0.5 at scale 0.01 gives 1.005.
		return Camera.main.WorldToScreenPoint(new Vector3(p.x + col.offset.x * s.x, p.y + col.offset.y * s.y, 0));
	}

	static readonly Dictionary<string, (string, float)> axes = new Dictionary<string, (string, float)> {
		{ "Left", ("Arrow_X", -1) }, { "Right", ("Arrow_X", 1) }, { "Up", ("Arrow_Y", 1) }, { "Down", ("Arrow_Y", -1) },
	};

	public static string Run(string line){
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(w.Length == 0) return "";
		// An optional third word is the frame count, as in "hold My 5"; a missing or non-numeric
		// one gives 1.
		int n = w.Length > 2 && int.TryParse(w[2], out int k) ? k : 1;
		switch(w[0]){
		case "frames":
			Steps(w.Length > 1 ? int.Parse(w[1]) : 1);
			break;
		case "click":
		case "hold":
		case "touch":
			GameObject go = w.Length > 1 ? Target(w[1]) : null;
			if(go == null && w.Length > 1){ Say("no " + w[1]); break; }
			// No name: the middle of the screen
			Vector3 p = go == null ? new Vector3(Camera.pixelWidth / 2, Camera.pixelHeight / 2, 0) : ScreenPoint(go);
			if(w[0] == "touch"){
				Input.touches = new Touch[]{ new Touch { position = p } };
				Steps(n);
				Input.touches = new Touch[0];
			}
			else{
				Input.mousePosition = p;
				Input.mouse = true;
				// A click keeps the button down for exactly one frame whatever N is; hold keeps it
				// down for N frames.
				Steps(w[0] == "click" ? 1 : n);
				Input.mouse = false;
			}
			// One more frame runs with everything released, so the release is seen; a click
			// therefore takes two frames in all.
			Step();
			break;
		case "press":
			if(w.Length < 2){ Say("press what?"); break; }
			if(axes.TryGetValue(w[1], out (string, float) a)){
				Input.axes[a.Item1] = a.Item2;
				Steps(n);
				Input.axes[a.Item1] = 0;
			}
			else{
				Input.held.Add(w[1]);
				Steps(n);
				Input.held.Remove(w[1]);
			}
			Step();
			break;
		case "show":
			Show();
			break;
		default:
			Say("commands: frames N, click [NAME], hold NAME N, press BUTTON N, touch NAME N, show, quit");
			break;
		}
		return Flush();
	}

	// A CharParent's chips as text
	public static string CharText(GameObject go){
		StringBuilder sb = new StringBuilder();
		foreach(Transform t in go.transform){
			Sprite sp = t.GetComponent<SpriteRenderer>().sprite;
			// The chip's number is what follows the sprite name's last underscore, so a sprite
			// named font_7 gives index 7; a chip without a sprite prints '?'.
			int i = sp == null ? -1 : int.Parse(sp.name.Substring(sp.name.LastIndexOf('_') + 1));
			sb.Append(i < 0 ? '?' : decode[i]);
		}
		return sb.ToString();
	}

	static bool Shown(GameObject go){
		SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
		return go.activeInHierarchy && sr != null && sr.enabled && sr.sprite != null && sr.color.a > 0;
	}

	static string Place(Vector3 p){ return "(" + p.x.ToString("0.00") + "," + p.y.ToString("0.00") + ")"; }

	// A sprite's colour, unless plain white
	static string Tint(Color c){
		if(c.r == 1 && c.g == 1 && c.b == 1 && c.a == 1) return "";
		return "{" + string.Join(",", new float[]{ c.r, c.g, c.b, c.a }.Select(f => f.ToString("0.00"))) + "}";
	}

	static void Show(){
		Say("== " + Engine.sceneName + " (frame " + Engine.frame + ")");
		GameObject fgo = GameObject.Find("Fade");
		Image fade = fgo == null ? null : fgo.GetComponent<Image>();
		if(fade != null && fade.enabled) Say("fade " + fade.color.a.ToString("0.00"));
		GameObject[] all = Engine.All;
		foreach(GameObject go in all){
			if(!go.activeInHierarchy) continue;
			Text tx = go.GetComponent<Text>();
			if(tx != null && tx.enabled && tx.text != "") Say("text " + go.name + ": " + tx.text.Replace("\n", " / "));
			if(go.GetComponent<CharParent>() != null && go.transform.childCount > 0) Say("chars " + go.name + ": " + CharText(go));
		}
		Vector3 cam = Camera.main.transform.position;
		List<string> sprites = new List<string>();
		int chips = 0;
		foreach(GameObject go in all){
			// CharChips are left out because the chars lines already show them as text.
			if(!Shown(go) || go.GetComponent<CharChip>() != null) continue;
			Vector3 p = go.transform.position;
			// Only objects within 2.4 across and 1.6 up or down of the camera count: with the
			// camera at (0,0), one at (2.5,0) is skipped.
			if(Mathf.Abs(p.x - cam.x) > 2.4f || Mathf.Abs(p.y - cam.y) > 1.6f) continue;
			if(go.GetComponent<BGChip>() != null){ chips++; continue; }
			SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
			sprites.Add(go.name + "[" + sr.sprite.name + "]" + Place(p) + Tint(sr.color));
		}
		if(chips > 0) Say("map chips on screen: " + chips);
		if(sprites.Count > 0) Say("sprites: " + string.Join(" ", sprites));
		if(showExtra.TryGetValue(Engine.sceneName, out Func<string> extra)) Say(extra());
		GameObject sm = GameObject.Find("SoundManager");
		if(sm != null){
			AudioSource bgm = sm.GetComponent<SoundManager>().bgmSource;
			Say("bgm: " + (bgm.isPlaying ? bgm.clip.name : "none"));
		}
		if(Engine.sePlayed.Count > 0) Say("se: " + string.Join(" ", Engine.sePlayed));
		// Cleared so the next show lists only the sounds played after this one.
		Engine.sePlayed.Clear();
	}
}
