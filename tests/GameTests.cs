using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameTests : Play {
	// A stage from its start, as the stage select's Start leaves it (area -1), with a fresh file; the fade-in done
	string Stage(int stage = 0, int lives = 5, bool touch = false, int chr = 0){
		Boot(touch);
		Fresh(stage, lives);
		Game_MyCtrl.mychr = chr;
		Application.LoadLevel("game");
		return Run("frames 61");
	}

	static void Fresh(int stage, int lives){
		FadeChange.isFadeIn = FadeChange.isFadeOut = false;
		Game_WarpJudge.stage = stage; Game_WarpJudge.area = -1; Game_WarpJudge.zanki = lives; Game_MyCtrl.mychr = 0;
		Game_WarpJudge.cstage = stage; Game_WarpJudge.estagef = Game_WarpJudge.lifeup = Game_WarpJudge.coin = 0;
		Game_WarpJudge.pdrink = Game_WarpJudge.sdrink = Game_WarpJudge.socks = Game_WarpJudge.gloves = Game_WarpJudge.fur = 0;
		Array.Clear(Game_WarpJudge.equipf, 0, 7);
	}

	static int Here(int dx = 0){ return Mathf.FloorToInt(Game_MyCtrl.myy / 20) * Game_StageInit.fldw + Mathf.FloorToInt(Game_MyCtrl.myx / 20) + dx; }
	static void Tile(int i, int v){ Game_StageInit.fld[i] = v; Game_StageInit.fldhit[i] = v < 36 ? 0 : 1; }
	static int[] Objects(){
		FieldInfo f = typeof(Game_EnemyCtrl).GetField("enn", BindingFlags.Instance | BindingFlags.NonPublic);
		return Engine.All.Select(o => o.GetComponent<Game_EnemyCtrl>()).Where(e => e != null).Select(e => (int)f.GetValue(e)).ToArray();
	}

	// Whether an object of that number appears within the frames
	static bool Appears(int num, int frames){
		for(int i = 0; i < frames; i++){
			Host.Run("frames 1");
			if(Objects().Contains(num)) return true;
		}
		return false;
	}

	[Fact]
	public void AStageFromTheStageSelectShowsItsNameAndHudAndThePlayerWalksJumpsAndScrolls(){
		Fresh(0, 5);
		Goto("ssel");
		Assert.Contains("scene game", Run("frames 60", "click Button_Start", "frames 120"));
		string s = Run("frames 60", "show");
		Assert.Contains("chars CharParent_Stage: ST-1 KOMORIA", s);
		Assert.Contains("life 8/8, power 0/10, lives 5, boss -", s);
		Assert.Contains("player at tile (7,6) height 0.0, view 0,30", s);
		Assert.DoesNotContain(0, Objects());
		Run("press Right 120");
		Assert.True(Game_FieldScrl.scrx > 0);
		Assert.InRange(Game_MyCtrl.myx - Game_FieldScrl.scrx, 199, 201);
		Assert.Contains(0, Objects());
		Run("press Jump 3");
		Assert.True(Game_MyCtrl.myz > 0);
		Assert.Contains("se_06", Run("frames 60", "show"));
		Assert.Equal(0, Game_MyCtrl.myz);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void MapIsTheStageDataWithItsTopRowUpAndWallsFrom36(){
		Stage(0);
		string[] rows = ((TextAsset)Resources.Load("Stages/f1_1")).text.Split('\n');
		int w = Game_StageInit.fldw, h = Game_StageInit.fldh;
		Assert.Equal(rows[0].Split(',')[1], w.ToString());
		for(int y = 0; y < h; y++){
			string[] c = rows[y + 1].Split(',');
			for(int x = 0; x < w; x++){
				int v = int.Parse(c[x * 3 + 2]) * 12 + int.Parse(c[x * 3 + 1]), i = (h - 1 - y) * w + x;
				Assert.Equal(v, Game_StageInit.fld[i]);
				Assert.Equal(v >= 36 ? 1 : 0, Game_StageInit.fldhit[i]);
			}
		}
		string[] warp = ((TextAsset)Resources.Load("Stages/w1_1")).text.Split('\n')[0].Split(',');
		Assert.Equal(h - 1 - int.Parse(warp[1]), Game_StageInit.fldwp[0, 1]);
		string chip = "BGChip_" + Mathf.FloorToInt(Game_MyCtrl.myy / 20) + "_" + Mathf.FloorToInt(Game_MyCtrl.myx / 20);
		Assert.Equal("game_backg_" + Game_StageInit.fld[Here()], GameObject.Find(chip).GetComponent<SpriteRenderer>().sprite.name);
		// a map of the full 128 by 128
		var map = Resources.Load("Stages/f1_1");
		string row = "\n0" + string.Concat(Enumerable.Repeat(",0,0,0", 128));
		Resources.Add("Stages/f1_1", new TextAsset { text = "f1_1,128,128" + string.Concat(Enumerable.Repeat(row, 128)) });
		try{
			Stage(0);
			Assert.Equal(128, Game_StageInit.fldh);
			Assert.Contains(GameObject.Find("BGParent_Main").transform.Cast<Transform>(), t => t.name == "BGChip_127_127");
		}finally{ Resources.Add("Stages/f1_1", map); }
	}

	[Fact]
	public void EachCharacterAttacksChargesAndUsesItsSpecialWithPower(){
		int[] attack = { 35, 39, 42, 45, 47 }, special = { 38, 41, 44, 72, -1 };
		for(int c = 0; c < 5; c++){
			Stage(0, 5, false, c);
			Run("press Attack 1");
			Assert.True(Appears(attack[c], 20));
			Run("frames 40", "press Special 1");
			Assert.False(Appears(special[c], 35));
			GameObject.Find("EnemyParent").GetComponent<Game_EnemyBorn>().EnemyBorn(-1, 0, Game_MyCtrl.myx + 60, Game_MyCtrl.myy, 0, false, 0);
			Game_MyCtrl.mypow = 10;
			Run("press Special 1");
			Assert.True(c == 4 ? Game_MyCtrl.mymuts > 0 : Appears(special[c], 35));
			Assert.True(Game_MyCtrl.mypow < 10);
			Assert.True(Engine.errors.Count == 0, c + string.Join("\n", Engine.errors));
		}
		Stage(0);
		Run("press Attack 120");
		Assert.True(Appears(37, 12));
	}

	[Fact]
	public void WallsStopThePlayerAndTheViewStopsAtTheMapEdges(){
		Stage(0);
		Run("press Left 100");
		Assert.Equal(27, Game_MyCtrl.myx);
		Assert.Equal(0, Game_FieldScrl.scrx);
		Run("press Down 100");
		Assert.Equal(0, Game_FieldScrl.scry);
		Run("press Up 100");
		Assert.Equal(Game_StageInit.fldh * 20 - 240, Game_FieldScrl.scry);
		Stage(0);
		Tile(Here(2), 36);
		float wall = (Mathf.FloorToInt(Game_MyCtrl.myx / 20) + 2) * 20;
		Run("press Right 40");
		Assert.InRange(Game_MyCtrl.myx, wall - 7, wall - 6);
	}

	[Fact]
	public void TilesActOnThePlayer(){
		Stage(0);
		Tile(Here(), 1);
		Assert.Contains("se_13", Run("frames 1", "show"));
		Assert.Equal(7, Game_MyCtrl.mylife);
		Assert.Equal(1, Game_MyCtrl.myilc);
		Run("frames 20");
		Assert.Equal(7, Game_MyCtrl.mylife);
		Stage(0);
		Tile(Here(), 2);
		Run("frames 1", "press Attack 1", "frames 10");
		Assert.Equal(1, Game_MyCtrl.mylake);
		Assert.DoesNotContain(35, Objects());
		Tile(Here(), 3);
		Run("frames 301");
		Assert.False(Game_WarpJudge.missf);
		Run("frames 1");
		Assert.True(Game_WarpJudge.missf);
		Stage(0);
		Game_WarpJudge.fur = 1;
		Tile(Here(), 4);
		Run("frames 2");
		Assert.Equal(0, Game_WarpJudge.fur);
		Assert.False(Game_WarpJudge.missf);
		Tile(Here(), 8);
		float x = Game_MyCtrl.myx;
		Run("frames 10");
		Assert.True(Game_MyCtrl.myx > x);
		Tile(Here(), 26);
		Run("frames 1");
		Assert.True(Game_MyCtrl.myice);
	}

	[Fact]
	public void KeyDoorsOpenWithTheirItemAndCharacterDoorsForTheirCharacter(){
		Stage(0);
		int d = Here(1);
		Tile(d, 38); Tile(d + Game_StageInit.fldw, 37);
		Run("press Right 30");
		Assert.Equal(38, Game_StageInit.fld[d]);
		Game_WarpJudge.sitemf[0] = true;
		Assert.Contains("se_12", Run("press Right 10", "show"));
		Assert.Equal(9, Game_StageInit.fld[d]);
		Assert.Equal(0, Game_StageInit.fldhit[d + Game_StageInit.fldw]);
		Stage(0);
		d = Here(1);
		Tile(d, 54); Tile(d + 1, 52);
		Run("press Right 30");
		Assert.Equal(54, Game_StageInit.fld[d]);
		Game_MyCtrl.mychr = 1;
		Run("press Right 10");
		Assert.Equal(9, Game_StageInit.fld[d]);
		Run("press Right 30");
		Assert.Equal(52, Game_StageInit.fld[d + 1]);
	}

	[Fact]
	public void ItemBoxDrinkHealsAndPauseStopsTheGame(){
		Stage(0);
		Game_WarpJudge.pdrink = 1;
		Game_MyCtrl.mylife = 5;
		Run("press ItemBox 1");
		Assert.True(GameObject.Find("ItemBox") != null);
		string s = Run("click IBox_PDrink", "show");
		Assert.Contains("se_19", s);
		Assert.Contains("life 8/8", s);
		Assert.Contains("CharParent_PDrinkC: 0", s);
		Assert.DoesNotContain("ITEM BOX", Run("press ItemBox 1", "show"));
		Assert.Null(GameObject.Find("IBox_PDrink"));
		float x = Game_MyCtrl.myx;
		Assert.Contains("PAUSE", Run("press Pause 1", "press Right 30", "show"));
		Assert.Equal(x, Game_MyCtrl.myx);
		Run("press Pause 1", "press Right 30");
		Assert.True(Game_MyCtrl.myx > x);
	}

	[Fact]
	public void ItemBoxRefusesWhatCannotBeUsedAndExitsAndChangesWithTheirItems(){
		Stage(0);
		Run("press Right 5", "press ItemBox 1");
		Assert.False(Game_WarpJudge.iboxf);
		Run("frames 30", "press ItemBox 1");
		Game_WarpJudge.sdrink = 1;
		foreach(string p in new[]{ "PDrink", "SDrink", "ExitP", "CChange" })
			Assert.Contains("se_03", Run("click IBox_" + p, "show"));
		Assert.Equal(1, Game_WarpJudge.sdrink);
		Game_WarpJudge.equipf[5] = true;
		Assert.Contains("se_19", Run("click IBox_CChange", "show"));
		Assert.Equal(1, Game_MyCtrl.mychr);
		Assert.Equal("Icon_1", GameObject.Find("MyIcon").GetComponent<SpriteRenderer>().sprite.name);
		Game_WarpJudge.equipf[4] = true;
		Assert.Contains("se_03", Run("click IBox_ExitP", "show"));
		Game_WarpJudge.cstage = 1;
		Assert.Contains("scene ssel", Run("click IBox_ExitP", "frames 60"));
	}

	[Fact]
	public void WarpsMoveToTheSecondAreaAndTheGoalLeadsToStageClear(){
		Stage(0);
		Game_MyCtrl.mylife = 5;
		Assert.Contains("stage 1 area 2", Run("press Up 80", "frames 60", "show"));
		Assert.Equal(5, Game_MyCtrl.mylife);
		Assert.Equal(new[]{ 1, 3, 6 }, Game_WarpJudge.warpp);
		Stage(0);
		Assert.Contains("scene clear", Run("press Right 300", "frames 60"));
	}

	[Fact]
	public void LosingAllLifeRestartsTheAreaWithOneLifeLessThenGameOver(){
		Stage(0, 2);
		Run("press Right 20", "frames 30");
		Tile(Here(), 4);
		Assert.Contains("MISS", Run("frames 2", "show"));
		Run("frames 240");
		string s = Run("frames 60", "show");
		Assert.Contains("stage 1 area 1: life 8/8, power 0/10, lives 1, boss -\nplayer at tile (7,6)", s);
		Tile(Here(), 4);
		Assert.Contains("scene over", Run("frames 300"));
	}

	[Fact]
	public void TouchPadShownOnlyWithTouchHiddenInTalksAndDrivesThePlayer(){
		Stage(0);
		Assert.False(GameObject.Find("GPad_RightArrow").GetComponent<SpriteRenderer>().enabled);
		float x = Game_MyCtrl.myx;
		Run("touch GPad_RightArrow 30");
		Assert.Equal(x, Game_MyCtrl.myx);
		Stage(0, 5, true);
		Assert.Contains("GPad_RightArrow[", Run("show"));
		Run("touch GPad_RightArrow 30");
		Assert.True(Game_MyCtrl.myx > x);
		Game_WarpJudge.talkf = true;
		Assert.DoesNotContain("GPad_", Run("frames 1", "show"));
		Game_WarpJudge.talkf = false;
		Assert.Contains("GPad_", Run("frames 1", "show"));
	}
}
