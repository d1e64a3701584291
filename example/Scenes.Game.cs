using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The game scene: map, enemies, player, item box, HUD, stage banner, talk window and touch pad; its prefabs and its `show` lines.
public static partial class Scenes {
	static bool gameRegistered;
	// The touch pad's layer (My's ckLM) and the item box panels' layer (Game_ItemBox.ckLM)
	const int PadLayer = 8, BoxLayer = 9;
	static readonly FieldInfo ennField = typeof(Game_EnemyCtrl).GetField("enn", BindingFlags.Instance | BindingFlags.NonPublic);

	static partial void RegisterGame(){
		Engine.scenes["game"] = Game;
		Host.showExtra["game"] = GameShow;
		if(gameRegistered) return;
		gameRegistered = true;
		GameObject chip = Obj("BGChip", 0, 0);
		chip.AddComponent<SpriteRenderer>();
		chip.AddComponent<BGChip>();
		Resources.Add("Prefabs/BGChip", chip);
		// Every enemy, shot, item and effect: every Sprite[] filled (no pattern index reaches 64)
		GameObject enemy = Obj("Enemy", 0, 0);
		enemy.tag = "Enemy";
		enemy.AddComponent<SpriteRenderer>();
		enemy.AddComponent<BoxCollider2D>();
		Game_EnemyCtrl ec = enemy.AddComponent<Game_EnemyCtrl>();
		foreach(FieldInfo f in typeof(Game_EnemyCtrl).GetFields(BindingFlags.Instance | BindingFlags.Public))
			if(f.FieldType == typeof(Sprite[])) f.SetValue(ec, Art(f.Name, 64));
		Resources.Add("Prefabs/Enemy", enemy);
	}

	static void Game(){
		Common();
		// The stage name banner: its Start runs before Game_WarpJudge's, which writes it
		GameObject stage = Obj("CharParent_Stage", 0, 0.3f);
		stage.AddComponent<CharParent>();
		stage.AddComponent<Game_StageDraw>();
		// HUD
		Sprite("MyIcon", -1.88f, 1.08f);
		for(int i = 0; i < 16; i++) Sprite("MyLife_" + i, -1.74f + i * 0.06f, 1.12f);
		for(int i = 0; i < 10; i++) Sprite("MyPower_" + i, -1.74f + i * 0.06f, 1.04f);
		Chars("CharParent_Zanki", -1.9f, 0.96f);
		Sprite("BossIcon", 1.88f, 1.08f);
		Sprite("BossGuage", 1.32f, 1.08f);
		for(int i = 0; i < 20; i++) Sprite("BossLife_" + i, 0.66f + i * 0.06f, 1.12f);
		Obj("EnemyParent", 0, 0).AddComponent<Game_EnemyBorn>();
		GameObject my = Sprite("My", 0, 0);
		my.tag = "My";
		my.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		my.AddComponent<BoxCollider2D>().size = new Vector2(14, 14);
		Game_MyCtrl mc = my.AddComponent<Game_MyCtrl>();
		mc.Chr = Art("My_Chr", 5 * 52);
		mc.ckLM = Enumerable.Repeat((LayerMask)(1 << PadLayer), 9).ToArray();
		GameItemBox();
		// The talk window: its texts are found while it is shown, before BGParent_Main's scripts start
		GameObject talk = TalkWindow();
		GameObject main = Obj("BGParent_Main", 0, 0);
		main.AddComponent<BGParent>();
		Game_WarpJudge wj = main.AddComponent<Game_WarpJudge>();
		wj.iconSpr = Art("Icon", 13);
		wj.talkGO = new GameObject[]{ talk };
		main.AddComponent<Game_StageInit>();
		main.AddComponent<Game_FieldScrl>();
		main.AddComponent<Game_AllyTalk>();
		// The touch pad (shown with touch support only)
		string[] pad = { "UpArrow", "DownArrow", "LeftArrow", "RightArrow", "Jump", "Attack", "Special", "Pause", "ItemBox" };
		float[,] at = { { -1.6f, -0.6f }, { -1.6f, -1.0f }, { -1.8f, -0.8f }, { -1.4f, -0.8f }, { 1.8f, -0.95f }, { 1.55f, -0.95f }, { 1.3f, -0.95f }, { 1.8f, 0.8f }, { 1.55f, 0.8f } };
		for(int i = 0; i < 9; i++){
			GameObject b = Button("GPad_" + pad[i], "Button_" + pad[i], at[i, 0], at[i, 1], 0.2f, 0.2f);
			b.layer = PadLayer;
			b.AddComponent<GPadErase>();
			b.AddComponent<GPadHide>();
		}
	}

	// The item box and its panels (hidden by Game_MyCtrl when it starts); drinks, exit and change are clicked
	static void GameItemBox(){
		GameObject box = Obj("ItemBox", 0, 0);
		box.AddComponent<Game_ItemBox>().ckLM = 1 << BoxLayer;
		string[] click = { "PDrink", "SDrink", "ExitP", "CChange" };
		for(int i = 0; i < 4; i++)
			Button("IBox_" + click[i], "Button_File" + (char)('A' + i), -1.2f + i * 0.6f, 0.6f, 0.4f, 0.3f, box).layer = BoxLayer;
		string[] kept = { "Socks", "Gloves", "Fur", "SPow" };
		for(int i = 0; i < 4; i++) Sprite("IBox_" + kept[i], -1.2f + i * 0.6f, 0.1f, box);
		for(int i = 0; i < 15; i++) Sprite("IBox_SItem" + i, -1.4f + (i % 8) * 0.4f, -0.35f - (i / 8) * 0.35f, box);
		string[] counts = { "PDrinkC", "SDrinkC", "", "", "SocksC", "GlovesC", "FurC" };
		for(int i = 0; i < 7; i++)
			if(counts[i] != "") Chars("CharParent_" + counts[i], -1.25f + (i % 4) * 0.6f, i < 4 ? 0.38f : -0.12f).transform.parent = box.transform;
		Chars("CharParent_Coin", -1.3f, -1.05f).transform.parent = box.transform;
		Chars("CharParent_DataChip", 0.5f, -1.05f).transform.parent = box.transform;
	}

	// The HUD as numbers, the player's place and what is near it
	static string GameShow(){
		List<string> near = new List<string>();
		GameObject ep = GameObject.Find("EnemyParent");
		if(ep != null)
			foreach(Transform t in ep.transform){
				Game_EnemyCtrl ec = t.GetComponent<Game_EnemyCtrl>();
				Vector3 p = ec.GetPos();
				int n = (int)ennField.GetValue(ec);
				if(n == 73 || Mathf.Abs(p.x - Game_MyCtrl.myx) > 200 || Mathf.Abs(p.y - Game_MyCtrl.myy) > 120) continue;
				near.Add(n + "@" + Tile(p.x, p.y));
			}
		int boss = 0;
		if(Game_WarpJudge.bossf && Game_WarpJudge.bossob != null)
			boss = Mathf.Max(0, Mathf.RoundToInt(Mathf.Ceil(Game_WarpJudge.bossob.GetComponent<Game_EnemyCtrl>().GetLife() / (Game_WarpJudge.bosslifem / 20))));
		return "stage " + (Game_WarpJudge.stage + 1) + " area " + (Game_WarpJudge.area + 1)
			+ ": life " + Game_MyCtrl.mylife + "/" + (Game_WarpJudge.lifeup + 8) + ", power " + Mathf.FloorToInt(Game_MyCtrl.mypow) + "/10"
			+ ", lives " + Game_WarpJudge.zanki + ", boss " + (Game_WarpJudge.bossf ? boss + "/20" : "-")
			+ (Game_WarpJudge.pausef ? ", PAUSE" : "") + (Game_WarpJudge.iboxf ? ", ITEM BOX" : "") + (Game_WarpJudge.talkf ? ", TALK" : "")
			+ (Game_WarpJudge.missf ? ", MISS" : "") + "\n"
			+ "player at tile " + Tile(Game_MyCtrl.myx, Game_MyCtrl.myy) + " height " + Game_MyCtrl.myz.ToString("0.0")
			+ ", view " + Game_FieldScrl.scrx + "," + Game_FieldScrl.scry + "\n"
			+ "near: " + (near.Count == 0 ? "nothing" : string.Join(" ", near));
	}

	// A place as the stage data's tile (x, row from the top)
	static string Tile(float x, float y){
		return "(" + Mathf.FloorToInt(x / 20) + "," + (Game_StageInit.fldh - 1 - Mathf.FloorToInt(y / 20)) + ")";
	}
}
