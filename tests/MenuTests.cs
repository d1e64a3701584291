/*
 * Drives the menu scenes through the Play harness: each test sets the static game state that a
 * file select would leave, jumps into a scene with Goto, sends typed commands through Run and
 * checks the returned text for scene changes, on-screen text and sounds. Saved slots are written
 * into the harness's per-test prefs file before the file select loads, and some tests read that
 * file back to see what a scene saved. Fields on Game_WarpJudge, Game_MyCtrl and FadeChange are
 * static and outlive a test, so most tests call State before Goto.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	// The state a file select leaves, as a scene loaded straight away finds it
	static void State(int cstage, int estagef = 0, int stage = 0, int panels = 0){
		// Clearing both fade flags keeps a fade still set by an earlier test from holding up the
		// new scene.
		FadeChange.isFadeIn = FadeChange.isFadeOut = false;
		// savedn 1 is slot B, as the game-over test's File_B keys show; savedn 0 writes File_A
		// keys.
		Game_WarpJudge.savedn = 1; Game_WarpJudge.zanki = 0; Game_MyCtrl.mychr = 0;
		Game_WarpJudge.cstage = cstage; Game_WarpJudge.estagef = estagef; Game_WarpJudge.stage = stage;
		// Marks the first panels of the 40 entries as got and clears the in-stage set, so 40 means
		// every panel and 39 leaves only the last one unmarked.
		for(int i = 0; i < 40; i++){ Game_WarpJudge.aadataf[i] = i < panels; Game_WarpJudge.aadatasf[i] = false; }
	}

	// Clicks on (skipping or going on) until the scene changes
	string ClickThrough(){
		string s = "";
		// Stops at 100 rounds (2000 frames) even with no scene change, and returns all output so
		// the caller can check which scene was reached.
		for(int i = 0; i < 100 && !s.Contains("scene "); i++) s += Run("frames 20", "click");
		return s;
	}

	string Slots(params string[] prefs){
		// Each argument becomes one key=value line; with no arguments the file is empty and every
		// slot reads as NEW.
		File.WriteAllLines(this.prefs, prefs);
		State(0);
		Goto("fsel");
		return Run("frames 1", "show");
	}

	[Fact]
	public void FileSelectReadsTheSlotsAndANewFileStartsWithStory0(){
		// A stored CStage of 2 shows as STAGE 3, so the shown stage is the stored value plus one.
		string s = Slots("File_B_CStage=2");
		Assert.Contains("CharParent_FSelNC: FILE SELECT", s);
		Assert.Contains("CharParent_FileA:   NEW  ", s);
		Assert.Contains("CharParent_FileB: STAGE 3", s);
		// Picking the empty slot A switches savedn to 0 and starts from cstage 0 with the first
		// story.
		Assert.Contains("scene storyd_0", Run("click Button_FileA", "frames 110"));
		Assert.Equal(0, Game_WarpJudge.savedn);
		Assert.Equal(0, Game_WarpJudge.cstage);
		// The scene has changed, so the slots are written and the file select loaded again.
		Slots("File_B_CStage=2");
		Assert.Contains("scene ssel", Run("click Button_FileB", "frames 110"));
		Assert.Equal(2, Game_WarpJudge.cstage);
		Slots();
		Assert.Contains("scene title", Run("click Button_OK", "frames 110"));
	}

	[Fact]
	public void SlotStateTextComesFromProgress(){
		// CStage 8 with EStageF 0, 1 and 2 gives CLEAR!!, EXTRA and PERFECT; CStage 0 gives STAGE
		// 1.
		string s = Slots("File_A_CStage=8", "File_B_CStage=8", "File_B_EStageF=1", "File_C_CStage=8", "File_C_EStageF=2", "File_D_CStage=0");
		Assert.Contains("CharParent_FileA: CLEAR!!", s);
		Assert.Contains("CharParent_FileB:  EXTRA ", s);
		Assert.Contains("CharParent_FileC: PERFECT", s);
		Assert.Contains("CharParent_FileD: STAGE 1", s);
	}

	[Fact]
	public void HoldingASlotFiveSecondsInDeleteModeErasesIt(){
		Slots("File_A_CStage=3", "File_A_AADataF_05=1");
		Assert.Contains("FILE DELETE", Run("click Button_Delete", "show"));
		// 299 held frames still leave the slot; the 300th erases it, five seconds at 60 frames a
		// second.
		Assert.Contains("CharParent_FileA: STAGE 4", Run("hold Button_FileA 299", "show"));
		string s = Run("hold Button_FileA 300", "show");
		Assert.Contains("CharParent_FileA:   NEW  ", s);
		Assert.Contains("se_17", s);
		Assert.False(PlayerPrefs.HasKey("File_A_CStage") || PlayerPrefs.HasKey("File_A_AADataF_05"));
		// A second Delete click turns delete mode off again.
		Assert.Contains("FILE SELECT", Run("click Button_Delete", "show"));
	}

	[Fact]
	public void Story0TypesItsLinesAndGoesToStageSelect(){
		State(-1);
		Goto("storyd_0");
		// After 60 frames only the first characters are typed and the tap prompt is not yet shown.
		string s = Run("frames 60", "show");
		Assert.Contains("TalkLines: あの", s);
		Assert.Contains("se_06", s);
		Assert.DoesNotContain("TalkTap", s);
		// A click while typing shows the whole line at once, after which the tap prompt appears.
		Assert.Contains("TalkLines: あの冒険から4ヶ月後…。", Run("click", "frames 1", "show"));
		Assert.Contains("TalkTap: TAP", Run("show"));
		Assert.Contains("TalkLines: モ", Run("click", "frames 5", "show"));
		Assert.Contains("scene ssel", ClickThrough());
	}

	[Fact]
	public void StoriesLeadOnToTheirNextScenes(){
		// cstage 8, stage 7 and all 40 panels.
		State(8, 0, 7, 40);
		Goto("storyd_1");
		SpriteRenderer dark = GameObject.Find("StageSel_darkland").GetComponent<SpriteRenderer>();
		// The dark island sprite starts transparent and is fully opaque by frame 400.
		Assert.Equal(0, dark.color.a);
		Assert.Contains("突如、8番目の島が出現した！", Run("frames 400", "show"));
		Assert.Equal(1, dark.color.a);
		Assert.Contains("scene storyd_2", ClickThrough());
		Assert.Contains("map chips on screen", Run("frames 1", "show"));
		Assert.Contains("scene ssel", ClickThrough());
		// No State call here, so storyd_3 runs on the state the earlier stories left.
		Goto("storyd_3");
		Assert.Contains("Mona[Walk_6]", Run("frames 90", "show"));
		Assert.Contains("scene storyd_4", ClickThrough());
		Assert.Contains("scene staffr", ClickThrough());
	}

	[Fact]
	public void StageSelectPicksGikoAndStage1ThenStartsTheGame(){
		State(0);
		Goto("ssel");
		string s = Run("click button_giko", "show");
		// After picking giko the mona button is dimmed to half grey while giko keeps full colour.
		Assert.Contains("button_mona[button_mona](-1.80,-0.95){0.50,0.50,0.50,1.00} button_giko[button_giko](-1.40,-0.95) ", s);
		Assert.Equal(1, Game_MyCtrl.mychr);
		// With cstage 0, clicking s2 plays se_03; the stage checked next is the one set by s1.
		Assert.Contains("se_03", Run("click button_s2", "show"));
		Run("click button_s1");
		Assert.Equal(0, Game_WarpJudge.stage);
		Assert.Contains("scene game", Run("click Button_Start", "frames 110"));
	}

	[Fact]
	public void StagesUnlockWithProgress(){
		State(2);
		Goto("ssel");
		string s = Run("frames 1", "show");
		Assert.Contains("button_s1[Stage_18]", s);
		// Button sprites follow cstage, and the castle stays hidden before the extra stage opens.
		Assert.Contains("button_s3[Stage_11]", s);
		Assert.Contains("button_s4[Stage_3]", s);
		Assert.DoesNotContain("StageSel_castle", s);
		Run("click button_s3");
		// button_s3 sets stage 2, so stage is the button number minus one; likewise s9 gives 8.
		Assert.Equal(2, Game_WarpJudge.stage);
		State(7, 1);
		Goto("ssel");
		s = Run("frames 1", "show");
		Assert.Contains("StageSel_castle", s);
		Assert.Contains("button_s9[Stage_17]", s);
		Run("click button_s9");
		Assert.Equal(8, Game_WarpJudge.stage);
	}

	[Fact]
	public void StageSelectOkSavesTheSlotShownOnFileSelect(){
		State(4);
		Game_WarpJudge.savedn = 0;
		Goto("ssel");
		Assert.Contains("scene title", Run("click Button_OK", "frames 110"));
		// savedn 0 saves under slot A, and the file select after the title shows it as STAGE 5.
		Assert.Contains("File_A_CStage=4", File.ReadAllText(prefs));
		Run("frames 260", "click Button_NewGame", "frames 110");
		Assert.Contains("CharParent_FileA: STAGE 5", Run("show"));
	}

	[Fact]
	public void SoundTestStepsBothWaysAndPlays(){
		Goto("stest");
		// Stepping back from the first track wraps to 16 for music and 34 for effects.
		string s = Run("click Button_BPrev", "click Button_SPrev", "show");
		Assert.Contains("CharParent_BGMTrack: 16", s);
		Assert.Contains("CharParent_SETrack: 34", s);
		s = Run("click Button_BPlay", "click Button_SPlay", "show");
		// Music track 16 plays bgm_15, one below the shown number.
		Assert.Contains("bgm: bgm_15", s);
		Assert.Contains("se: se_34", s);
		Assert.Contains("bgm: none", Run("click Button_BNext", "click Button_BPlay", "show"));
		// Stepping on from effect 34 wraps to 00.
		Assert.Contains("CharParent_SETrack: 00", Run("click Button_SNext", "show"));
		Assert.Contains("scene title", Run("click Button_OK", "frames 110"));
	}

	[Fact]
	public void StageClearKeepsPanelsAndProgressThenStageSelect(){
		State(2, 0, 2);
		Game_WarpJudge.aadatasf[5] = true;
		Goto("clear");
		Assert.Contains("CharParent_SClearNC: STAGE CLEAR", Run("frames 1", "show"));
		Assert.Contains("scene ssel", Run("click Button_OK", "frames 110"));
		// Clearing stage 2 moves cstage from 2 to 3 and copies the panel got in the stage into the
		// kept set.
		Assert.Equal(3, Game_WarpJudge.cstage);
		Assert.True(Game_WarpJudge.aadataf[5]);
	}

	[Fact]
	public void ClearLeadsToEndingExtraStoryOrPerfect(){
		// Clearing stage 7 at cstage 7 goes to storyd_3 and raises cstage to 8; later cases use 40
		// panels and raise estagef to 1, then 2.
		State(7, 0, 7);
		Goto("clear");
		Assert.Contains("scene storyd_3", Run("click Button_OK", "frames 110"));
		Assert.Equal(8, Game_WarpJudge.cstage);
		State(8, 0, 3, 40);
		Goto("clear");
		Assert.Contains("scene storyd_1", Run("click Button_OK", "frames 110"));
		Assert.Equal(1, Game_WarpJudge.estagef);
		State(8, 1, 8, 40);
		Goto("clear");
		Assert.Contains("scene ssel", Run("click Button_OK", "frames 110"));
		Assert.Equal(2, Game_WarpJudge.estagef);
	}

	[Fact]
	public void GameOverContinuesWithFiveLivesOrSavesAndGoesToTitle(){
		State(3);
		Goto("over");
		string s = Run("frames 1", "show");
		Assert.Contains("CharParent_GOverNC: GAME OVER", s);
		Assert.Contains("bgm: bgm_15", s);
		Assert.Contains("scene ssel", Run("click Button_Continue", "frames 110"));
		// Continue refills zanki to 5 and goes back to the stage select.
		Assert.Equal(5, Game_WarpJudge.zanki);
		State(3);
		Goto("over");
		Assert.Contains("scene title", Run("click Button_OK", "frames 110"));
		// OK saves slot B, as savedn is 1, with 5 lives and the current cstage.
		Assert.Contains("File_B_Zanki=5", File.ReadAllText(prefs));
		Assert.Contains("File_B_CStage=3", File.ReadAllText(prefs));
	}

	[Fact]
	public void StaffRollShowsNamesThenThanksAndAClickLeadsOn(){
		// With 39 panels the roll ends at the stage select; the next test's 40 panels lead to
		// storyd_1.
		State(8, 0, 7, 39);
		Goto("staffr");
		Assert.Contains("chars CharParent_SR(Clone): MONA'S ADVENTURE IV", Run("frames 200", "show"));
		Assert.Contains("chars CharParent_SR(Clone): GIKO", Run("frames 400", "show"));
		// 9300 frames in, the thanks screen has replaced the scrolling names.
		string s = Run("frames 8700", "show");
		Assert.Contains("CharParent_TFP: THANKS FOR PLAYING!!", s);
		Assert.Contains("CharParent_TJ: TJ-ralvedor", s);
		Assert.Contains("scene ssel", Run("click", "frames 50"));
	}

	[Fact]
	public void StaffRollLeadsToStory1WithAllPanelsTheFirstTime(){
		State(8, 0, 7, 40);
		Goto("staffr");
		Run("frames 9300");
		Assert.Contains("scene storyd_1", Run("click", "frames 50"));
		Assert.Equal(1, Game_WarpJudge.estagef);
	}
}
