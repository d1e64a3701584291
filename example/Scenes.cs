/*
 * Maps scene names to layout methods and, on the first Register only, loads the shared art: 160
 * font sprites, 300 background sprites and the CharChip prefab. The helpers build every object:
 * Obj places it, Sprite adds a renderer with a sprite named after it, Button adds a collider and
 * tag, Label and Chars add texts, and Common gives each scene its camera, opening fade and sound
 * manager.
 */
using UnityEngine;
using UnityEngine.UI;

// The scenes' objects, the prefabs and the placeholder art: what the Unity project's scene files would hold.
// Every sprite is a blank placeholder named after its use; every sound a silent clip.
public static partial class Scenes {
	static bool registered;

	public static void Register(){
		Engine.scenes["rogo"] = Rogo;
		Engine.scenes["title"] = Title;
		RegisterMenus();
		RegisterGame();
		// Scene entries are rewritten on every call, but resources are added once per process, so
		// a second Boot reuses them.
		if(registered) return;
		registered = true;
		for(int i = 0; i < 160; i++) Resources.Add("Images/font_" + i, new Sprite("font_" + i));
		for(int i = 0; i < 300; i++) Resources.Add("Images/game_backg_" + i, new Sprite("game_backg_" + i));
		GameObject chip = Obj("CharChip", 0, 0);
		chip.AddComponent<SpriteRenderer>();
		chip.AddComponent<CharChip>();
		Resources.Add("Prefabs/CharChip", chip);
	}

	static partial void RegisterMenus();
	static partial void RegisterGame();

	public static Sprite[] Art(string name, int n){
		Sprite[] s = new Sprite[n];
		for(int i = 0; i < n; i++) s[i] = new Sprite(name + "_" + i);
		return s;
	}

	public static GameObject Obj(string name, float x, float y, GameObject parent = null){
		GameObject go = new GameObject(name);
		if(parent != null) go.transform.parent = parent.transform;
		// Set after parenting, so x and y are relative to the parent.
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static GameObject Sprite(string name, float x, float y, GameObject parent = null){
		GameObject go = Obj(name, x, y, parent);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
		return go;
	}

	// A button: sprite, box collider and tag
	public static GameObject Button(string name, string tag, float x, float y, float w = 0.8f, float h = 0.2f, GameObject parent = null){
		GameObject go = Sprite(name, x, y, parent);
		go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
		go.tag = tag;
		return go;
	}

	public static Text Label(string name, string text = ""){
		Text t = Obj(name, 0, 0).AddComponent<Text>();
		t.text = text;
		return t;
	}

	// A text drawn with CharParent's chips
	public static CharParent Chars(string name, float x, float y){
		return Obj(name, x, y).AddComponent<CharParent>();
	}

	// Every scene: the camera, the fade and the sound manager (unless one was kept)
	public static void Common(){
		Obj("Main Camera", 0, 0).AddComponent<Camera>();
		GameObject fade = Obj("Fade", 0, 0);
		// The fade starts opaque black.
		fade.AddComponent<Image>().color = new Color(0, 0, 0, 1);
		fade.AddComponent<FadeChange>();
		// A SoundManager surviving from the last scene is reused; the camera and fade are made
		// anew every time.
		if(GameObject.Find("SoundManager") != null) return;
		GameObject sm = Obj("SoundManager", 0, 0);
		SoundManager m = sm.AddComponent<SoundManager>();
		m.bgmSource = sm.AddComponent<AudioSource>();
		m.seSource = sm.AddComponent<AudioSource>();
		// Tracks bgm_00 to bgm_15 are 120 long and sounds se_00 to se_34 are 1 long; D2 pads the
		// number to two digits.
		for(int i = 0; i < 16; i++) m.bgmtrack[i] = new AudioClip("bgm_" + i.ToString("D2"), 120);
		for(int i = 0; i < 35; i++) m.setrack[i] = new AudioClip("se_" + i.ToString("D2"), 1);
	}

	static void Rogo(){
		Common();
		Sprite("Rogo", 0, 0);
		Obj("RogoTimer", 0, 0).AddComponent<RogoTimer>();
	}

	static void Title(){
		Common();
		Sprite("TitleLogo", 0, 0.5f);
		Obj("Title", 0, 0).AddComponent<Title_ButtonCtrl>();
		Button("Button_NewGame", "Button_NewGame", 0, -0.2f);
		Button("Button_STest", "Button_STest", 0, -0.5f);
		// Tagged Untagged, so a click can find it by its name only.
		Button("PrivacyLink", "Untagged", 1.5f, -1.0f, 0.6f, 0.15f).AddComponent<Title_PrivacyLink>();
		Label("Copyright");
	}
}
