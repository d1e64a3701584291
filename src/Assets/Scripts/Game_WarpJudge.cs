/*
 * Runs one stage: it sets up the HUD, starts each area and moves between areas, misses and scene
 * changes through a frame-by-frame state machine in gamef that waits on FadeChange flags before
 * acting. The static fields hold game and save state that other scripts and scenes read and write.
 * Start caches the HUD renderers, clears per-stage flags when area is -1, then loads area
 * warpp[0]. In Update, state 1 watches for a miss or a warp tile, state 2 loads the next area or
 * the clear scene, state 3 spends one of zanki and restarts or loads the over scene, and state 4
 * merges aadatasf into aadataf and picks the next scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_WarpJudge : MonoBehaviour {

	public static bool[] equipf = new bool[7];
	public static bool[] nritemf = new bool[50];
	public static bool[] sitemf = new bool[16];
	public static bool[] storyf = new bool[32];
	public static bool[] aadataf = new bool[40];
	public static bool[] aadatasf = new bool[40];
	/// <summary>
	/// warpp[0] is the area to load, and -1 there means leave for the clear scene; warpp[1] and
	/// warpp[2] are passed to MapInit after it.
	/// </summary>
	public static int[] warpp = new int[3];

	public static int gamef, cstage, estagef, coin, zanki, pdrink, sdrink, lifeup, socks, gloves, fur;
	public static bool pausef, iboxf, talkf, goalf, missf, bossf;
	public static int missc;
	public static GameObject bossob;
	public static int stage, area;
	public static float bosslifem;
	public static int savedn;
	[SerializeField]
	public Sprite[] iconSpr;

	[SerializeField]
	public GameObject[] talkGO;
	private SpriteRenderer boguageSR, boiconSR;

	private CharParent charZa;
	private SoundManager soundM;

	/// <summary>
	/// One row per stage index, copied into warpp when a stage is entered fresh, so stage must stay
	/// within 0 to 8.
	/// </summary>
	private int[,] startp = new int[,] {
		{ 0, 7, 6 },
		{ 0, 7, 6 },
		{ 0, 7, 8 },
		{ 0, 5, 6 },
		{ 0, 7, 7 },
		{ 0, 7, 7 },
		{ 0, 77, 6 },
		{ 0, 6, 8 },
		{ 0, 77, 8 },
	};

	private SpriteRenderer[] mylifeSR = new SpriteRenderer[16], mypowSR = new SpriteRenderer[10], bolifeSR = new SpriteRenderer[20];

	// Use this for initialization
	void Start () {
		// Every named HUD object must exist in the scene, or GameObject.Find returns null and
		// GetComponent throws.
		for (int i = 0; i < 16; i++) {
			mylifeSR[i] = GameObject.Find("MyLife_"+i).GetComponent<SpriteRenderer>();
		}
		for (int i = 0; i < 10; i++) {
			mypowSR[i] = GameObject.Find("MyPower_"+i).GetComponent<SpriteRenderer>();
		}
		for (int i = 0; i < 20; i++) {
			bolifeSR[i] = GameObject.Find("BossLife_"+i).GetComponent<SpriteRenderer>();
		}
		boiconSR = GameObject.Find("BossIcon").GetComponent<SpriteRenderer>();
		boguageSR = GameObject.Find("BossGuage").GetComponent<SpriteRenderer>();
		charZa = GameObject.Find("CharParent_Zanki").GetComponent<CharParent>();
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();

		gamef = 0;
		pausef = false;
		iboxf = false;
		talkf = false;
		// area -1 marks a fresh stage entry; otherwise the flags and warpp keep their values and
		// play resumes from the stored warp point.
		if (area == -1) {
			for (int i = 0; i < 50; i++) nritemf[i] = false;
			for (int i = 0; i < 16; i++) sitemf[i] = false;
			for (int i = 0; i < 32; i++) storyf[i] = false;
			for (int i = 0; i < 3; i++) warpp[i] = startp[stage, i];
			for (int i = 0; i < 40; i++) aadatasf[i] = false;
			StateReset();
			GameObject.Find("CharParent_Stage").GetComponent<Game_StageDraw>().StartSV(stage);
		}
		area = warpp[0];
		AreaStart();

		goalf = false;
		// State 0 in Update waits until the fade code clears this flag before play begins.
		FadeChange.isFadeIn = true;
	}
	
	// Update is called once per frame
	void Update () {
		int a, b, i = 0, g = 0;

		if (gamef == 0) {
			if (!FadeChange.isFadeIn) gamef = 1;
		}
		else if (gamef == 1) {
			if (missf) {
				if (missc <= 0) {
					FadeChange.isFadeOut = true;
					gamef = 3;
				}
			}
			else {
				for (a = 0; a < Game_StageInit.fldwpc; a++) {
					// Positions map to 20-unit tiles, e.g. myx 45 gives tile 2; if several warp
					// rows match the same tile, the last one's columns 2 to 4 end up in warpp.
					if (Game_StageInit.fldwp[a, 0] == Mathf.FloorToInt(Game_MyCtrl.myx / 20) && Game_StageInit.fldwp[a, 1] == Mathf.FloorToInt(Game_MyCtrl.myy / 20)) {
						for (b = 0; b < 3; b++) warpp[b] = Game_StageInit.fldwp[a, b + 2];
						gamef = 2;
						FadeChange.isFadeOut = true;
					}
				}
			}
		}
		else if (gamef == 2) {
			if (!FadeChange.isFadeOut) {
				if (warpp[0] == -1) {
					// SoundManager is kept across the scene load so the music object survives.
					DontDestroyOnLoad(GameObject.Find("SoundManager"));
					Application.LoadLevel("clear");
				}
				else {
					area = warpp[0];
					AreaStart();
					gamef = 0;
					FadeChange.isFadeIn = true;
				}
			}
		}
		else if (gamef == 3) {
			if (!FadeChange.isFadeOut) {
				// zanki drops after the fade, so zanki 1 becomes 0 and the over scene loads.
				zanki--;
				if (zanki > 0) {
					StateReset();
					area = warpp[0];
					AreaStart();
					gamef = 0;
					FadeChange.isFadeIn = true;
				}
				else {
					DontDestroyOnLoad(GameObject.Find("SoundManager"));
					Application.LoadLevel("over");
				}
			}
		}
		else if (gamef == 4) {
			if (!FadeChange.isFadeOut) {
				DontDestroyOnLoad(GameObject.Find("SoundManager"));
				// aadataの更新
				for (i = 0; i < 40; i++) {
					if (!aadataf [i]) aadataf [i] = aadatasf [i];
				}
				// 終盤かどうかの判定
				for (i = 0; i < 40; i++) {
					if (aadataf [i]) g++;
				}
				// estagef goes to 1 here so the story scene plays only once, after all 40 aadataf
				// entries are set.
				if (estagef == 0 && g >= 40) {
					estagef = 1;
					Application.LoadLevel("storyd_1");
				} else {
					Application.LoadLevel("ssel");
				}
			}
		}
	}

	private void StateReset() {
		missf = false;
		missc = 0;
        Game_StageInit.obgm = -1;
		// Life is refilled to the current maximum, 8 plus lifeup.
		Game_MyCtrl.mylife = lifeup+8;
		Game_MyCtrl.myilc = 0;
		Game_MyCtrl.mypow = 0;
	}

	private void AreaStart() {
		DrawZanki(zanki);
		ChangeMyChr(Game_MyCtrl.mychr);
		boiconSR.enabled = false;
		boguageSR.enabled = false;
		for (int i = 0; i < 20; i++) bolifeSR[i].enabled = false;
		GameObject.Find("BGParent_Main").GetComponent<Game_StageInit>().MapInit(stage, area, warpp[1], warpp[2]);
	}

	/// <summary>
	/// The boss icon comes from iconSpr[iconnum+5], e.g. iconnum 0 gives iconSpr[5].
	/// </summary>
	public void OnBoss(int iconnum, GameObject ob, float lifemax) {
		bossf = true;
		bossob = ob;
		bosslifem = lifemax;
		boiconSR.enabled = true;
		boguageSR.enabled = true;
		for (int i = 0; i < 20; i++) bolifeSR[i].enabled = true;
		GameObject.Find("BossIcon").GetComponent<SpriteRenderer>().sprite = iconSpr[iconnum+5];
		DrawGuage(2);
	}

	public void ChangeMyChr(int chr) {
		GameObject.Find("MyIcon").GetComponent<SpriteRenderer>().sprite = iconSpr[chr];
	}

	public void DrawGuage(int gnum) {
		int i;
		switch(gnum) {
			case 0:
				for (i = 0; i < 16; i++) {
					// Cells below mylife are bright, cells up to 8+lifeup are grey, the rest dark;
					// with lifeup 2 and mylife 5, cells 0-4 bright, 5-9 grey, 10-15 dark.
					if (Game_MyCtrl.mylife > i) mylifeSR[i].color = new Color(1, 1, 1, 0.5f);
					else {
						if (8+lifeup > i) mylifeSR[i].color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
						else mylifeSR[i].color = new Color(0.25f, 0.25f, 0.25f, 0.5f);
					}
				}
				break;
			case 1:
				for (i = 0; i < 10; i++) {
					if (Mathf.Floor(Game_MyCtrl.mypow) > i) mypowSR[i].color = new Color(1, 1, 1, 0.5f);
					else mypowSR[i].color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
				}
				break;
			case 2:
				if (bossob != null) {
					for (i = 0; i < 20; i++) {
						// Each cell stands for bosslifem/20 life, rounded up so a partial share
						// still lights one: bosslifem 100, life 33 gives 6.6, ceil 7, cells 0-6
						// bright.
						if (Mathf.Ceil(bossob.GetComponent<Game_EnemyCtrl>().GetLife() / (bosslifem / 20)) > i) bolifeSR[i].color = new Color(1, 1, 1, 0.5f);
						else bolifeSR[i].color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
					}
				}
				else {
					for (i = 0; i < 20; i++) {
						bolifeSR[i].color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
					}
				}
				break;
		}
	}

	public void DrawZanki(int zanki) {
		// The counter shows one less than zanki.
		charZa.SetText((zanki-1).ToString(),1,1,1);
	}

}
