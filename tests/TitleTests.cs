using System;
using UnityEngine;
using Xunit;

public class TitleTests : Play {
	[Fact]
	public void LogoFadesInAndOutThenTitle(){
		Assert.Contains("scene rogo", Boot());
		Assert.Contains("fade 0.6", Run("frames 20", "show"));
		Assert.DoesNotContain("fade", Run("frames 80", "show"));
		string s = Run("frames 120");
		Assert.DoesNotContain("scene title", s);
		// At frame 220 the fade-out is running or the fade image is mostly opaque; the title
		// follows 20 frames later.
		Assert.True(FadeChange.isFadeOut || GameObject.Find("Fade").GetComponent<UnityEngine.UI.Image>().color.a >= 0.8f);
		Assert.Contains("scene title", Run("frames 20"));
	}

	[Fact]
	public void TitleShowsCopyrightAndNewGameBlinksThenFileSelect(){
		Boot();
		string s = Run("frames 260", "show");
		Assert.Contains("(C) TJ-ralvedor 2018-" + DateTime.Now.Year, s);
		SpriteRenderer sr = GameObject.Find("Button_NewGame").GetComponent<SpriteRenderer>();
		s = Run("click Button_NewGame", "show");
		// The clicked button dims to half grey and is back to full colour 5 frames later.
		Assert.Contains("Button_NewGame[Button_NewGame](0.00,-0.20){0.50,0.50,0.50,1.00}", s);
		Assert.Contains("se_01", s);
		Run("frames 5");
		Assert.Equal(1.0f, sr.color.r);
		s = Run("frames 110");
		Assert.Contains("scene fsel", s);
	}

	[Fact]
	public void SoundTestButtonLeadsToSoundTest(){
		Boot();
		Run("frames 260");
		Assert.Contains("scene stest", Run("click Button_STest", "frames 110"));
	}

	[Fact]
	public void PrivacyLinkOpensThePrivacyPage(){
		Boot();
		Run("frames 260");
		Assert.Contains("open https://games.example/unity/privacy", Run("click PrivacyLink"));
		// Only the privacy link opens a page; the sound test button opens none.
		Assert.DoesNotContain("open", Run("click Button_STest"));
	}
}
