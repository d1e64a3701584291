/*
 * Registers the menu and story layouts under their scene names and builds the staff roll's two
 * prefab templates. Each layout first calls Common for the camera, fade and sound manager, then
 * adds a controller component on its own object, buttons found by tag, and CharParent texts.
 * Engine.LoadScene runs a layout and only then wakes the new objects, so all of a layout's objects
 * exist before any Awake runs.
 */
using UnityEngine;
using UnityEngine.UI;

// The menu and story scenes: file select, stories, stage select, sound test, clear, game over, staff roll.
public static partial class Scenes {
	static partial void RegisterMenus(){
		Engine.scenes["fsel"] = FSel;
		// n copies i so each lambda keeps its own number; capturing i itself would give all five
		// scenes the final value 5.
		for(int i = 0; i < 5; i++){ int n = i; Engine.scenes["storyd_" + n] = () => StoryD(n); }
		Engine.scenes["ssel"] = SSel;
		Engine.scenes["stest"] = STest;
		Engine.scenes["clear"] = Clear;
		Engine.scenes["over"] = Over;
		Engine.scenes["staffr"] = StaffR;
		GameObject cp = Obj("CharParent_SR", 0, 0);
		cp.AddComponent<CharParent>();
		cp.AddComponent<StaffR_ObjectScrl>();
		Resources.Add("Prefabs/CharParent_SR", cp);
		GameObject cast = Obj("CastObject_SR", 0, 0);
		cast.AddComponent<SpriteRenderer>();
		cast.AddComponent<StaffR_ObjectScrl>();
		Resources.Add("Prefabs/CastObject_SR", cast);
	}

	static void FSel(){
		Common();
		FSel_ButtonCtrl c = Obj("FSel", 0, 0).AddComponent<FSel_ButtonCtrl>();
		c.Chr_Del = Art("Chr_Del", 2);
		Chars("CharParent_FSelNC", -0.4f, 0.95f);
		for(int i = 0; i < 4; i++){
			string f = "File" + (char)('A' + i);
			Button("Button_" + f, "Button_" + f, 0, 0.55f - i * 0.3f, 1.2f, 0.25f);
			Chars("CharParent_" + f, -0.24f, 0.55f - i * 0.3f);
		}
		Button("Button_OK", "Button_OK", -0.6f, -0.95f, 0.8f, 0.2f);
		// The delete button's sprite is the second of the two Chr_Del sprites made above, so Art
		// must run first.
		Button("Button_Delete", "Button_Delete", 0.6f, -0.95f, 0.8f, 0.2f).GetComponent<SpriteRenderer>().sprite = c.Chr_Del[1];
	}

	static void StoryD(int n){
		Common();
		StoryD_ButtonCtrl c = Obj("StoryD", 0, 0).AddComponent<StoryD_ButtonCtrl>();
		// Story 0 gets 2 Lift sprites, story 3 gets 35 Walk sprites, and the rest get an empty
		// array.
		c.chara_Chr = n == 0 ? Art("Lift", 2) : n == 3 ? Art("Walk", 35) : new Sprite[0];
		if(n == 0) StorySea();
		// Alpha 0 keeps it out of show's sprite list until its colour is raised.
		if(n == 1) Sprite("StageSel_darkland", 1.2f, 0.3f).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		if(n == 2 || n == 3) Obj("BGParent_Main", n == 2 ? -1.1f : -1.7f, -0.7f).AddComponent<BGParent>();
		if(n == 3){
			string[] names = { "Mona", "Giko", "Moraler", "Ci", "Fusa" };
			for(int i = 0; i < 5; i++) Sprite(names[i], i * 0.3f - 0.6f, -1.0f);
		}
		TalkWindow();
	}

	// The talk window: TalkBack with CharaTalk, its name, lines and tap mark
	static GameObject TalkWindow(){
		GameObject talk = Sprite("TalkBack", 0, -0.8f);
		talk.AddComponent<CharaTalk>();
		Label("TalkName");
		Label("TalkLines");
		// TAP starts disabled, so show prints no text line for it; all three labels sit at the
		// origin, not under TalkBack.
		Label("TalkTap", "TAP").enabled = false;
		return talk;
	}

	static void StorySea(){
		// Three sea strips at y -1.08, -0.84 and -0.60.
		for(int i = 0; i < 3; i++) Sprite("Sea_" + i, 0, i * 0.24f - 1.08f);
		Sprite("Lift", -0.8f, -0.5f);
	}

	static void SSel(){
		Common();
		SSel_ButtonCtrl c = Obj("SSel", 0, 0).AddComponent<SSel_ButtonCtrl>();
		c.Stage_Chr = Art("Stage", 27);
		c.MyChara_Chr = Art("MyChara", 10);
		string[] chara = { "mona", "giko", "moraler", "ci", "fusa" };
		string[] ctag = { "Button_NewGame", "Button_Continue", "Button_Manual", "Button_STest", "Button_Delete" };
		// The five character buttons carry the tags of other buttons, so a click by the tag
		// Button_NewGame lands on button_mona; they start grey at half brightness.
		for(int i = 0; i < 5; i++)
			Button("button_" + chara[i], ctag[i], -1.8f + i * 0.4f, -0.95f, 0.35f, 0.35f).GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f, 1);
		string[] stag = { "Button_UpArrow", "Button_DownArrow", "Button_LeftArrow", "Button_RightArrow", "Button_Jump", "Button_Attack", "Button_Special", "Button_Pause", "Button_ItemBox" };
		float[,] sp = { { -1.5f, 0.2f }, { -1.1f, 0.6f }, { -0.7f, 0.1f }, { -0.3f, 0.6f }, { 0.1f, 0.1f }, { 0.5f, 0.6f }, { 0.9f, 0.1f }, { -0.3f, -0.4f }, { 1.5f, -0.3f } };
		// Nine stage buttons, button_s1 to button_s9, tagged with the pad's button tags in the
		// same order.
		for(int i = 0; i < 9; i++) Button("button_s" + (i + 1), stag[i], sp[i, 0], sp[i, 1], 0.2f, 0.2f);
		Sprite("StageSel_mychara", 0, 0);
		Sprite("StageSel_castle", -0.3f, -0.2f);
		Sprite("StageSel_darkland", 1.5f, -0.1f);
		// These four start with their renderers off, so show lists none of them; Find works here
		// only because they were created above.
		foreach(string s in new[]{ "StageSel_castle", "StageSel_darkland", "button_s8", "button_s9" })
			GameObject.Find(s).GetComponent<SpriteRenderer>().enabled = false;
		Button("Button_Start", "Button_Start", 0.9f, -0.95f, 0.6f, 0.2f);
		Button("Button_OK", "Button_OK", 1.65f, -0.95f, 0.5f, 0.2f);
	}

	static void STest(){
		Common();
		Obj("STest", 0, 0).AddComponent<STest_ButtonCtrl>();
		Chars("CharParent_STestNC", -0.56f, 0.9f);
		Chars("CharParent_BGMNC", -1.5f, 0.3f);
		Chars("CharParent_SENC", -1.5f, -0.2f);
		Chars("CharParent_BGMTrack", -0.08f, 0.3f);
		Chars("CharParent_SETrack", -0.08f, -0.2f);
		string[] row = { "Prev", "Next", "Play" };
		float[] bx = { -0.5f, 0.3f, 0.9f };
		for(int i = 0; i < 3; i++){
			Button("Button_B" + row[i], "Button_B" + row[i], bx[i], 0.3f, 0.3f, 0.2f);
			Button("Button_S" + row[i], "Button_S" + row[i], bx[i], -0.2f, 0.3f, 0.2f);
		}
		// The default size is 0.8 by 0.2.
		Button("Button_OK", "Button_OK", 0, -0.95f);
	}

	static void Clear(){
		Common();
		Obj("Clear", 0, 0).AddComponent<Clear_ButtonCtrl>();
		Chars("CharParent_SClearNC", -0.4f, 0.4f);
		Button("Button_OK", "Button_OK", 0, -0.8f);
	}

	static void Over(){
		Common();
		Obj("Over", 0, 0).AddComponent<Over_ButtonCtrl>();
		Chars("CharParent_GOverNC", -0.32f, 0.4f);
		Button("Button_Continue", "Button_Continue", -0.6f, -0.8f);
		Button("Button_OK", "Button_OK", 0.6f, -0.8f);
	}

	static void StaffR(){
		Common();
		StaffR_FieldScrl c = Obj("StaffR", 0, 0).AddComponent<StaffR_FieldScrl>();
		c.lfChr = Art("Lift", 2);
		c.srChr = Art("Cast", 33);
		// The same sea and lift as story 0.
		StorySea();
		Chars("CharParent_TFP", -1.76f, 0.5f);
		Chars("CharParent_PB", -1.4f, 0.1f);
		Chars("CharParent_TJ", -1.36f, -0.1f);
	}
}
