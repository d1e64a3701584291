using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Enemies, bosses, pick-ups and ally talks in the game scene
public class EnemyTests : Play {
	static readonly FieldInfo enn = typeof(Game_EnemyCtrl).GetField("enn", BindingFlags.Instance | BindingFlags.NonPublic);
	static readonly FieldInfo enlife = typeof(Game_EnemyCtrl).GetField("enlife", BindingFlags.Instance | BindingFlags.NonPublic);
	static readonly FieldInfo ena = typeof(Game_EnemyCtrl).GetField("ena", BindingFlags.Instance | BindingFlags.NonPublic);

	// A stage started as the stage select starts it, on a fresh file; runs until the fade-in is over
	void Stage(int stage, int chr = 0){
		Boot();
		FadeChange.isFadeIn = FadeChange.isFadeOut = false;
		Game_WarpJudge.stage = stage; Game_WarpJudge.area = -1; Game_MyCtrl.mychr = chr;
		Game_WarpJudge.zanki = 5; Game_WarpJudge.coin = Game_WarpJudge.lifeup = Game_WarpJudge.fur = Game_WarpJudge.pdrink = Game_WarpJudge.sdrink = 0;
		for(int i = 0; i < 40; i++){ Game_WarpJudge.aadataf[i] = false; if(i < 7) Game_WarpJudge.equipf[i] = false; }
		Application.LoadLevel("game");
		Run("frames 70");
	}

	static Game_EnemyCtrl[] Enemies(params int[] kinds){
		return GameObject.Find("EnemyParent").transform.Cast<Transform>().Select(t => t.GetComponent<Game_EnemyCtrl>())
			.Where(e => kinds.Contains((int)enn.GetValue(e))).ToArray();
	}

	// An enemy or item born beside the player, through the game's EnemyBorn
	static Game_EnemyCtrl Born(int num, float dx, float dy, float act0 = 0, float act1 = 0){
		return GameObject.Find("EnemyParent").GetComponent<Game_EnemyBorn>()
			.EnemyBorn(-1, num, Game_MyCtrl.myx + dx, Game_MyCtrl.myy + dy, 0, false, act0, act1).GetComponent<Game_EnemyCtrl>();
	}

	string EndTalk(){
		string s = "";
		for(int i = 0; i < 20 && Game_WarpJudge.talkf; i++) s += Run("frames 150", "press Jump 1");
		return s;
	}

	void Special(){ Game_MyCtrl.mypow = 10; Run("press Special 1", "frames 60"); }

	[Fact]
	public void EnemiesAppearAsTheViewScrollsMoveHurtAndDieToAttacks(){
		Stage(1);
		Assert.Empty(Enemies(2, 3, 6));
		Run("press Up 20", "frames 20", "press Right 50");
		Game_EnemyCtrl[] en = Enemies(2, 3, 6);
		Assert.Equal(3, en.Length);
		Vector3[] at = en.Select(e => e.GetPos()).ToArray();
		Run("frames 10");
		Assert.All(en.Zip(at), p => Assert.NotEqual(p.Second, p.First.GetPos()));
		for(int i = 0; i < 40 && Game_MyCtrl.mypow < 1; i++) Run("press Attack 2", "frames 12");
		Assert.True(Game_MyCtrl.mylife < 8);
		Assert.Equal(1, Game_MyCtrl.mypow);
		Assert.Contains(en, e => !e);
	}

	[Fact]
	public void TouchCostsLifeThenInvulnerabilityFurFirstAndFusaTakesDouble(){
		Stage(0, 4);
		Game_WarpJudge.fur = 1;
		Born(3, 0, 0);
		Assert.Contains("se_13", Run("frames 3", "show"));
		Assert.Equal(0, Game_WarpJudge.fur);
		Assert.Equal(8, Game_MyCtrl.mylife);
		Run("frames 100");
		Assert.Equal(8, Game_MyCtrl.mylife);
		Run("frames 100");
		Assert.Equal(6, Game_MyCtrl.mylife);
		Assert.True(Game_MyCtrl.mymutd > 0);
	}

	[Fact]
	public void OnlyOneRomanesqueAtATimeAndAnotherAfterItDies(){
		Stage(1, 3);
		Run("press Up 20", "frames 20", "press Right 50", "frames 30");
		Assert.Single(Enemies(6));
		Assert.Equal(1, Game_EnemyBorn.romacn);
		Special();
		Assert.Empty(Enemies(6));
		Assert.Equal(0, Game_EnemyBorn.romacn);
		Run("press Left 40", "frames 20", "press Right 40");
		Assert.Single(Enemies(6));
		Assert.Equal(1, Game_EnemyBorn.romacn);
	}

	[Fact]
	public void CisSpecialHitsEveryEnemyOnTheScreenAndTheyDropCoins(){
		Stage(0, 3);
		Game_EnemyCtrl[] near = { Born(3, -100, 40), Born(2, 120, -60) };
		Game_EnemyCtrl far = Born(3, 420, 0);
		Special();
		Assert.All(near, e => Assert.False(e));
		Assert.True(far);
		Assert.Equal(2, Game_MyCtrl.mypow);
		Assert.Equal(2, Enemies(23, 24, 25).Length);
		// coins raise the coin count, shown in the item box
		Born(23, 0, 0); Born(24, 0, 0); Born(25, 0, 0);
		Assert.Contains("CharParent_Coin: 111", Run("frames 3", "press ItemBox 1", "show"));
	}

	[Fact]
	public void BossShowsIconGaugeAndTalkLosesGaugeWhenHitAndDropsItsItem(){
		Stage(0, 3);
		string s = Run("press Up 40", "frames 140", "show");
		Assert.Contains("stage 1 area 2", s);
		Assert.Contains("TalkLines: So you", s);
		Assert.Contains("BossIcon[Icon_5]", s);
		Assert.Contains("boss 20/20, TALK", s);
		Assert.Contains("BossLife_19[BossLife_19]", s);
		EndTalk();
		Run("press Right 40", "frames 30");
		Game_EnemyCtrl boss = Game_WarpJudge.bossob.GetComponent<Game_EnemyCtrl>();
		Special();
		Assert.Equal(26, boss.GetLife());
		Assert.Contains("boss 18/20", Run("show"));
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), GameObject.Find("BossLife_18").GetComponent<SpriteRenderer>().color);
		enlife.SetValue(boss, 4f);
		Run("frames 100");
		Special();
		Assert.True(boss.GetDie());
		Assert.Contains("boss 0/20", Run("show"));
		Game_EnemyCtrl item = Enemies(26).Single(e => e.GetPos().Equals(new Vector3(170, 190, 0)));
		Assert.Equal(8, item.GetAct(0));
		Assert.Single(Enemies(25));
	}

	[Fact]
	public void LastBossOfStage8LeadsToStageClear(){
		Stage(7, 3);
		// through Ci's door, past the special item and its talk
		Run("press Down 25", "frames 30", "press Right 110");
		EndTalk();
		Assert.Contains("TalkLines: So you", Run("press Right 30", "frames 40", "show"));
		EndTalk();
		Run("press Right 60");
		Game_EnemyCtrl boss = Game_WarpJudge.bossob.GetComponent<Game_EnemyCtrl>();
		enlife.SetValue(boss, 4f);
		for(int i = 0; i < 30 && !boss.GetDie(); i++){
			float x = boss.GetPos().x - Game_FieldScrl.scrx;
			if(x > -60 && x < 440) Special(); else Run("frames 10");
		}
		Assert.True(boss.GetDie());
		Assert.DoesNotContain("scene clear", Run("frames 400"));
		string s = Run("frames 140", "frames 1", "show");
		Assert.Contains("scene clear", s);
		Assert.Contains("STAGE CLEAR", s);
	}

	[Fact]
	public void DrinksExtraLifeAndPanelFromTheStageData(){
		Stage(0);
		Game_MyCtrl.mylife = 5;
		Run("press Up 20", "frames 20", "press Right 70");
		Assert.Equal(8, Game_MyCtrl.mylife);
		Assert.Equal(1, Game_WarpJudge.sdrink);
		Assert.Equal(6, Game_WarpJudge.zanki);
		Assert.Contains("CharParent_Zanki: 5", Run("show"));
		Stage(0);
		string s = Run("press Right 12", "frames 15", "press Down 50", "frames 40", "press ItemBox 1", "show");
		Assert.Contains("CharParent_DataChip: 01", s);
		Assert.True(Game_WarpJudge.aadatasf[0]);
	}

	[Fact]
	public void ItemEffects(){
		Stage(0);
		Game_MyCtrl.mylife = 4;
		Born(26, 0, 0, 23, 5);
		Run("frames 3");
		Assert.Equal(7, Game_MyCtrl.mylife);
		Assert.True(Game_WarpJudge.nritemf[5]);
		Born(26, 0, 0, 24);
		Born(26, 0, 0, 23);
		Run("frames 3");
		Assert.Equal((8, 1, 0), (Game_MyCtrl.mylife, Game_WarpJudge.pdrink, Game_WarpJudge.sdrink));
		Born(26, 0, 0, 24);
		Born(26, 0, 0, 0);
		Born(26, 0, 0, 7, 41);
		Run("frames 3");
		Assert.Equal((10, 2, 1), (Game_MyCtrl.mylife, Game_WarpJudge.lifeup, Game_WarpJudge.sdrink));
		Assert.True(Game_WarpJudge.equipf[0] && Game_WarpJudge.aadatasf[1]);
		// a special item: kept, and its talk runs
		Born(26, 0, 0, 8, 3);
		Assert.Contains("TalkLines: Got", Run("frames 3", "frames 200", "show"));
		Assert.True(Game_WarpJudge.sitemf[0] && Game_WarpJudge.talkf);
	}

	[Fact]
	public void AllyTalkShowsItsLinesOneByOneWhileTheGameStandsStill(){
		Stage(0);
		string s = Run("press Down 40", "frames 40", "show");
		Assert.Contains("TalkName: Ally", s);
		Assert.Contains("TalkLines: Hello.", s);
		Assert.Contains("TalkTap: TAP", s);
		Vector3 at = new Vector3(Game_MyCtrl.myx, Game_MyCtrl.myy, Game_FieldScrl.scrx);
		Run("press Right 30", "press Attack 2");
		Assert.Equal(at, new Vector3(Game_MyCtrl.myx, Game_MyCtrl.myy, Game_FieldScrl.scrx));
		Assert.Equal(0, Game_MyCtrl.myatn);
		// click/Jump: the typed line at once, then the next line
		s = Run("press Jump 1", "frames 50", "show");
		Assert.Contains("TalkLines: Take care", s);
		Assert.DoesNotContain("TalkTap", s);
		Assert.Contains("TalkLines: Take care on your way.", Run("press Jump 1", "show"));
		Assert.True(Game_WarpJudge.talkf);
		// the last press closes it, and does not make the player jump
		s = Run("press Jump 1", "show");
		Assert.DoesNotContain("TalkLines", s);
		Assert.DoesNotContain("TalkBack", s);
		Assert.False(Game_WarpJudge.talkf);
		Assert.Equal(0, Game_MyCtrl.myz);
		Run("press Right 20");
		Assert.True(Game_MyCtrl.myx > at.x);
		// a talk left open does not freeze the next game scene
		GameObject.Find("BGParent_Main").GetComponent<Game_AllyTalk>().StartTalk(0);
		Stage(0);
		Assert.False(Game_WarpJudge.talkf);
	}

	[Fact]
	public void Boss7ShotRingStartsEachShotSidewaysOfItsPath(){
		Stage(0);
		// angles 90 and 180 of boss 7's ring (720 + angle) start as the ones beside them do
		foreach(int a in new[] { 90, 180 }){
			Game_EnemyCtrl at = Born(70, 0, -100, 720 + a, 4), by = Born(70, 0, -100, 720 + a + 1, 4);
			Run("frames 1");
			Vector3 p = at.GetPos(), q = by.GetPos();
			Assert.True(Mathf.Abs(p.x - q.x) < 2 && Mathf.Abs(p.y - q.y) < 2, a + ": " + p + " " + q);
		}
	}

	[Fact]
	public void Boss6WandersIn15DegreeStepsAndItsChaseEndsWhenItStartsNextToThePlayer(){
		Stage(0);
		Game_EnemyCtrl boss = Born(32, 0, 0);
		Run("frames 1");
		EndTalk();
		float[] a = (float[])ena.GetValue(boss);
		for(int i = 0; i < 10; i++){
			a[1] = 0; a[2] = 1;
			Run("frames 1");
			Vector3 v = boss.GetCVec();
			float deg = Mathf.Atan2(v.y, v.x) * 180 / Mathf.PI;
			Assert.True(Mathf.Abs(deg / 15 - Mathf.Round(deg / 15)) < 0.01f, deg.ToString());
		}
		for(int i = 0; i < 20 && a[1] != 3; i++){
			a[1] = 1; a[2] = 1;
			boss.SetPos(new Vector3(Game_MyCtrl.myx, Game_MyCtrl.myy, 0));
			Run("frames 1");
		}
		Assert.Equal(3, a[1]);
		Run("frames 5");
		Assert.NotEqual(3, a[1]);
	}
}
