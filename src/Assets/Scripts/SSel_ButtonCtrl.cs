/*
 * Runs the stage select screen, where the player picks one of five characters and one of nine
 * stages, then either starts the game or saves progress and goes to the title. Start reads
 * progress from the static Game_WarpJudge fields to choose each stage button's sprite and which
 * areas are shown, and it places the marker on the current stage. Update animates the marker and
 * handles clicks while pbn is -1. After a Start or OK press, Update runs a countdown in pbc that
 * blinks the pressed button, fades out and then loads the next scene. Choices are written straight
 * into Game_MyCtrl.mychr and Game_WarpJudge.stage, where other scenes can read them.
 */
using UnityEngine;

public class SSel_ButtonCtrl : MonoBehaviour {

	/// <summary>
	/// Frame counter for the marker's walk animation, cycling from 0 to 39.
	/// </summary>
	private int anit;

	/// <summary>
	/// Pending press: -1 means none, 0 means Start was pressed and 1 means OK was pressed.
	/// </summary>
	private int pbn;
	/// <summary>
	/// Countdown in frames after a press. From 105 the fade starts on the 60th frame and the scene
	/// loads on the 105th.
	/// </summary>
	private int pbc;
	private Vector2 tp;
	private Collider2D col;
	/// <summary>
	/// Character buttons in mychr order 0 to 4. The chosen one is drawn white and, after any click
	/// on a character, the others are drawn gray.
	/// </summary>
	private SpriteRenderer[] charaSR = new SpriteRenderer[5];
	/// <summary>
	/// Buttons button_s1 to button_s9, indexed by stage number 0 to 8.
	/// </summary>
	private GameObject[] stageGO = new GameObject[9];
	/// <summary>
	/// Three rows of nine sprites, at indices 0-8, 9-17 and 18-26, with one sprite per stage button
	/// in each row. Start picks the row for each button.
	/// </summary>
	public Sprite[] Stage_Chr;
	/// <summary>
	/// Two walk frames per character, at mychr*2 and mychr*2+1.
	/// </summary>
	public Sprite[] MyChara_Chr;
	private GameObject mycharaGO;
	private SpriteRenderer buttonSR;
	private SoundManager soundM;

	void Start () {

		charaSR[0] = GameObject.Find ("button_mona").GetComponent <SpriteRenderer> ();
		charaSR[1] = GameObject.Find ("button_giko").GetComponent <SpriteRenderer> ();
		charaSR[2] = GameObject.Find ("button_moraler").GetComponent <SpriteRenderer> ();
		charaSR[3] = GameObject.Find ("button_ci").GetComponent <SpriteRenderer> ();
		charaSR[4] = GameObject.Find ("button_fusa").GetComponent <SpriteRenderer> ();
		for (int i = 0; i < 9; i++) {
			stageGO[i] = GameObject.Find ("button_s" + (i + 1).ToString ());
		}
		mycharaGO = GameObject.Find ("StageSel_mychara");
		
		soundM = GameObject.Find ("SoundManager").GetComponent <SoundManager> ();
		// Music track 1 at half volume.
		soundM.bgmPlay (1, 0.5f);

		pbn = -1;
		pbc = 105;

		// Highlight the character already stored in Game_MyCtrl.mychr.
		charaSR[Game_MyCtrl.mychr].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		int j;
		// Stages 0-7 choose a row by comparing with cstage: stages below it use row 18+, the
		// current stage uses row 9+ and later stages use row 0+. With cstage 3, buttons 0-2 get
		// sprites 18-20, button 3 gets 12 and buttons 4-7 get 4-7.
		for (j = 0; j < 8; j++) {
			if (Game_WarpJudge.cstage > j) {
				stageGO[j].GetComponent <SpriteRenderer> ().sprite = Stage_Chr[j + 18];
			} else if (Game_WarpJudge.cstage == j) {
				stageGO[j].GetComponent <SpriteRenderer> ().sprite = Stage_Chr[j + 9];
			} else {
				stageGO[j].GetComponent <SpriteRenderer> ().sprite = Stage_Chr[j];
			}
		}
		// After the loop j is 8, so the ninth button takes its row from estagef instead: estagef 0
		// gives sprite 8, 1 gives 17 and 2 gives 26.
		stageGO[j].GetComponent <SpriteRenderer> ().sprite = Stage_Chr[Game_WarpJudge.estagef * 9 + 8];
		// The castle and its button become visible only once cstage reaches 7.
		if (Game_WarpJudge.cstage >= 7) {
			GameObject.Find ("StageSel_castle").GetComponent <SpriteRenderer> ().enabled = true;
			GameObject.Find ("button_s8").GetComponent <SpriteRenderer> ().enabled = true;
		}
		// The darkland and its button become visible only once estagef is 1 or more.
		if (Game_WarpJudge.estagef >= 1) {
			GameObject.Find ("StageSel_darkland").GetComponent <SpriteRenderer> ().enabled = true;
			GameObject.Find ("button_s9").GetComponent <SpriteRenderer> ().enabled = true;
		}
		// The marker sits 0.08 units above the button of the stage in Game_WarpJudge.stage.
		mycharaGO.transform.position = new Vector3 (
			stageGO[Game_WarpJudge.stage].transform.position.x,
			stageGO[Game_WarpJudge.stage].transform.position.y + 0.08f,
			0.0f);
		mycharaGO.GetComponent <SpriteRenderer> ().sprite = MyChara_Chr[Game_MyCtrl.mychr * 2];
		mycharaGO.GetComponent <SpriteRenderer> ().flipX = false;
		// A value of 39 makes the first Update wrap anit to 0 and set the frame at once.
		anit = 39;

		FadeChange.isFadeIn = true;
		
	}

	void Update () {
		
		// Every 10 frames the marker changes. At anit 0 and 20 it shows frame mychr*2, at 10 and
		// 30 it shows mychr*2+1, and at 20 and 30 it is mirrored. So in each 40-frame cycle it
		// steps twice facing one way and twice facing the other. This keeps running during the
		// countdown too.
		anit = (anit + 1) % 40;
		if ((anit % 10) == 0) {
			if ((anit == 0) || (anit == 20)) {
				mycharaGO.GetComponent <SpriteRenderer> ().sprite = MyChara_Chr[Game_MyCtrl.mychr * 2];
			} else {
				mycharaGO.GetComponent <SpriteRenderer> ().sprite = MyChara_Chr[Game_MyCtrl.mychr * 2 + 1];
			}
			mycharaGO.GetComponent <SpriteRenderer> ().flipX = (anit >= 20);
		}

		// Clicks are read only while no press is pending. Once Start or OK sets pbn, input is
		// ignored until the scene changes.
		if (pbn == -1) {
		
			if (Input.GetMouseButtonDown (0)) {
				// The click becomes a world point, and OverlapPoint returns the collider under it
				// or null.
				tp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				col = Physics2D.OverlapPoint (tp);
				if (col != null) {
					// The five tags in this chain, as named, select mychr 0 to 4. Each one grays
					// all five buttons, whitens the chosen one and resets anit, so the new
					// character's first frame shows on the next Update.
					if (col.gameObject.tag == "Button_NewGame") {
						soundM.sePlay (0, 0.75f);
						Game_MyCtrl.mychr = 0;
						for (int i = 0; i < 5; i++) {
							charaSR[i].color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
						}
						charaSR[Game_MyCtrl.mychr].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
						anit = 39;
					} else if (col.gameObject.tag == "Button_Continue") {
						soundM.sePlay (0, 0.75f);
						Game_MyCtrl.mychr = 1;
						for (int i = 0; i < 5; i++) {
							charaSR[i].color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
						}
						charaSR[Game_MyCtrl.mychr].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
						anit = 39;
					} else if (col.gameObject.tag == "Button_Manual") {
						soundM.sePlay (0, 0.75f);
						Game_MyCtrl.mychr = 2;
						for (int i = 0; i < 5; i++) {
							charaSR[i].color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
						}
						charaSR[Game_MyCtrl.mychr].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
						anit = 39;
					} else if (col.gameObject.tag == "Button_STest") {
						soundM.sePlay (0, 0.75f);
						Game_MyCtrl.mychr = 3;
						for (int i = 0; i < 5; i++) {
							charaSR[i].color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
						}
						charaSR[Game_MyCtrl.mychr].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
						anit = 39;
					} else if (col.gameObject.tag == "Button_Delete") {
						soundM.sePlay (0, 0.75f);
						Game_MyCtrl.mychr = 4;
						for (int i = 0; i < 5; i++) {
							charaSR[i].color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
						}
						charaSR[Game_MyCtrl.mychr].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
						anit = 39;
					} else if (col.gameObject.tag == "Button_UpArrow") {
						if (Game_WarpJudge.cstage >= 0) {
							soundM.sePlay (0, 0.75f);
							Game_WarpJudge.stage = 0;
							mycharaGO.transform.position = new Vector3 (
								stageGO[Game_WarpJudge.stage].transform.position.x,
								stageGO[Game_WarpJudge.stage].transform.position.y + 0.08f,
								0.0f);
						} else {
							soundM.sePlay (3, 0.75f);
						}
					} else if (col.gameObject.tag == "Button_DownArrow") {
						if (Game_WarpJudge.cstage >= 1) {
							soundM.sePlay (0, 0.75f);
							Game_WarpJudge.stage = 1;
							mycharaGO.transform.position = new Vector3 (
								stageGO[Game_WarpJudge.stage].transform.position.x,
								stageGO[Game_WarpJudge.stage].transform.position.y + 0.08f,
								0.0f);
						} else {
							soundM.sePlay (3, 0.75f);
						}
					} else if (col.gameObject.tag == "Button_LeftArrow") {
						if (Game_WarpJudge.cstage >= 2) {
							soundM.sePlay (0, 0.75f);
							Game_WarpJudge.stage = 2;
							mycharaGO.transform.position = new Vector3 (
								stageGO[Game_WarpJudge.stage].transform.position.x,
								stageGO[Game_WarpJudge.stage].transform.position.y + 0.08f,
								0.0f);
						} else {
							soundM.sePlay (3, 0.75f);
						}
					} else if (col.gameObject.tag == "Button_RightArrow") {
						if (Game_WarpJudge.cstage >= 3) {
							soundM.sePlay (0, 0.75f);
							Game_WarpJudge.stage = 3;
							mycharaGO.transform.position = new Vector3 (
								stageGO[Game_WarpJudge.stage].transform.position.x,
								stageGO[Game_WarpJudge.stage].transform.position.y + 0.08f,
								0.0f);
						} else {
							soundM.sePlay (3, 0.75f);
						}
					} else if (col.gameObject.tag == "Button_Jump") {
						if (Game_WarpJudge.cstage >= 4) {
							soundM.sePlay (0, 0.75f);
							Game_WarpJudge.stage = 4;
							mycharaGO.transform.position = new Vector3 (
								stageGO[Game_WarpJudge.stage].transform.position.x,
								stageGO[Game_WarpJudge.stage].transform.position.y + 0.08f,
								0.0f);
						} else {
							soundM.sePlay (3, 0.75f);
						}
					} else if (col.gameObject.tag == "Button_Attack") {
						if (Game_WarpJudge.cstage >= 5) {
							soundM.sePlay (0, 0.75f);
							Game_WarpJudge.stage = 5;
							mycharaGO.transform.position = new Vector3 (
								stageGO[Game_WarpJudge.stage].transform.position.x,
								stageGO[Game_WarpJudge.stage].transform.position.y + 0.08f,
								0.0f);
						} else {
							soundM.sePlay (3, 0.75f);
						}
					} else if (col.gameObject.tag == "Button_Special") {
						if (Game_WarpJudge.cstage >= 6) {
							soundM.sePlay (0, 0.75f);
							Game_WarpJudge.stage = 6;
							mycharaGO.transform.position = new Vector3 (
								stageGO[Game_WarpJudge.stage].transform.position.x,
								stageGO[Game_WarpJudge.stage].transform.position.y + 0.08f,
								0.0f);
						} else {
							soundM.sePlay (3, 0.75f);
						}
					} else if (col.gameObject.tag == "Button_Pause") {
						if (Game_WarpJudge.cstage >= 7) {
							soundM.sePlay (0, 0.75f);
							Game_WarpJudge.stage = 7;
							mycharaGO.transform.position = new Vector3 (
								stageGO[Game_WarpJudge.stage].transform.position.x,
								stageGO[Game_WarpJudge.stage].transform.position.y + 0.08f,
								0.0f);
						} else {
							soundM.sePlay (3, 0.75f);
						}
					} else if (col.gameObject.tag == "Button_ItemBox") {
						// Stage 8 needs estagef of 1 or more, and no sound plays when it is
						// refused.
						if (Game_WarpJudge.estagef >= 1) {
							soundM.sePlay (0, 0.75f);
							Game_WarpJudge.stage = 8;
							mycharaGO.transform.position = new Vector3 (
								stageGO[Game_WarpJudge.stage].transform.position.x,
								stageGO[Game_WarpJudge.stage].transform.position.y + 0.08f,
								0.0f);
						}
					} else if (col.gameObject.tag == "Button_Start") {
						// Keep the pressed button's renderer for the blink. pbn 0 later loads the
						// game scene.
						buttonSR = col.gameObject.GetComponent <SpriteRenderer> ();
						soundM.sePlay (1, 0.75f);
						pbn = 0;
					} else if (col.gameObject.tag == "Button_OK") {
						// pbn 1 later saves progress and loads the title scene.
						buttonSR = col.gameObject.GetComponent <SpriteRenderer> ();
						soundM.sePlay (2, 0.75f);
						pbn = 1;
					}
				}
			}
		} else {
			// (pbc-45)%10 is 9 at pbc 104, 94 and so on, and 4 at 99, 89 and so on. So the button
			// turns gray, then white 5 frames later, repeating until pbc reaches 46.
			pbc--;
			if (pbc > 45) {
				if (((pbc - 45) % 10) == 9) {
					buttonSR.color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
				} else if (((pbc - 45) % 10) == 4) {
					buttonSR.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
				}
			} else if (pbc == 45) {
				// The fade-out starts with 45 frames left before the load.
				FadeChange.isFadeOut = true;
			} else if (pbc <= 0) {
				// SoundManager survives the scene load, and its music is stopped before the
				// switch.
				DontDestroyOnLoad (GameObject.Find ("SoundManager"));
				soundM.bgmStop ();
				if (pbn == 0) {
					Game_WarpJudge.area = -1;
					Application.LoadLevel ("game");
				} else if (pbn == 1) {
					// The slot letter is 'A' plus savedn, so savedn 0 writes keys such as
					// File_A_CStage and savedn 2 writes File_C_CStage.
					PlayerPrefs.SetInt ("File_" + ((char)(Game_WarpJudge.savedn + 'A')).ToString () + "_CStage",
					                    Game_WarpJudge.cstage);
					PlayerPrefs.SetInt ("File_" + ((char)(Game_WarpJudge.savedn + 'A')).ToString () + "_EStageF",
					                    Game_WarpJudge.estagef);
					PlayerPrefs.SetInt ("File_" + ((char)(Game_WarpJudge.savedn + 'A')).ToString () + "_Coin",
					                    Game_WarpJudge.coin);
					PlayerPrefs.SetInt ("File_" + ((char)(Game_WarpJudge.savedn + 'A')).ToString () + "_Zanki",
					                    Game_WarpJudge.zanki);
					PlayerPrefs.SetInt ("File_" + ((char)(Game_WarpJudge.savedn + 'A')).ToString () + "_PDrink",
					                    Game_WarpJudge.pdrink);
					PlayerPrefs.SetInt ("File_" + ((char)(Game_WarpJudge.savedn + 'A')).ToString () + "_SDrink",
					                    Game_WarpJudge.sdrink);
					PlayerPrefs.SetInt ("File_" + ((char)(Game_WarpJudge.savedn + 'A')).ToString () + "_LifeUp",
					                    Game_WarpJudge.lifeup);
					PlayerPrefs.SetInt ("File_" + ((char)(Game_WarpJudge.savedn + 'A')).ToString () + "_Socks",
					                    Game_WarpJudge.socks);
					PlayerPrefs.SetInt ("File_" + ((char)(Game_WarpJudge.savedn + 'A')).ToString () + "_Gloves",
					                    Game_WarpJudge.gloves);
					PlayerPrefs.SetInt ("File_" + ((char)(Game_WarpJudge.savedn + 'A')).ToString () + "_Fur",
					                    Game_WarpJudge.fur);
					// Seven equipment flags, stored as 1 or 0 under keys ending in _EquipF_0 to
					// _EquipF_6.
					for (int i = 0; i < 7; i++) {
						if (Game_WarpJudge.equipf[i]) {
							PlayerPrefs.SetInt ("File_" + ((char)(Game_WarpJudge.savedn + 'A')).ToString () + "_EquipF_" + i.ToString (),
							                    1);
						} else {
							PlayerPrefs.SetInt ("File_" + ((char)(Game_WarpJudge.savedn + 'A')).ToString () + "_EquipF_" + i.ToString (),
							                    0);
						}
					}
					// Forty flags with the index padded to two digits, from _AADataF_00 through
					// _AADataF_39.
					for (int i = 0; i < 40; i++) {
						if (Game_WarpJudge.aadataf[i]) {
							PlayerPrefs.SetInt ("File_" + ((char)(Game_WarpJudge.savedn + 'A')).ToString () + "_AADataF_" + i.ToString ("D2"),
							                    1);
						} else {
							PlayerPrefs.SetInt ("File_" + ((char)(Game_WarpJudge.savedn + 'A')).ToString () + "_AADataF_" + i.ToString ("D2"),
							                    0);
						}
					}
					// Writes the stored values out before the title scene loads.
					PlayerPrefs.Save ();
					Application.LoadLevel ("title");
				}
			}
		}
	}
}
