/*
 * Covers the scenes around the main game: the logo's first-launch language choice, the menu panels
 * and settings, difficulty choice, and the opening and ending story scenes. Tests reset or load
 * scenes through World and set PlayerPrefs and the UI culture directly. They read results from
 * PlayerPrefs, sprites, labels and the current level name.
 */
using System.Globalization;
using UnityEngine;
using Xunit;
using static Horror.Tests.World;

namespace Horror.Tests
{
	public class MenuTests
	{
		[Fact]
		public void Logo_FirstLaunchLanguageThenMenu()
		{
			// The UI culture is process-wide, so it is saved here and restored in finally, leaving
			// later tests unaffected.
			var culture = CultureInfo.CurrentUICulture;
			try
			{
				// Tuples are (culture, isFirstAwake, prior isEnglish, expected isEnglish). With
				// isFirstAwake 0 the culture decides (ja-JP gives 0, en-US gives 1); with 1 the
				// stored value is kept.
				foreach (var (name, first, was, english) in new[] { ("ja-JP", 0, 1, 0), ("en-US", 0, 0, 1), ("ja-JP", 1, 1, 1) })
				{
					CultureInfo.CurrentUICulture = new CultureInfo(name);
					Engine.Reset();
					PlayerPrefs.SetInt("isFirstAwake", first);
					PlayerPrefs.SetInt("isEnglish", was);
					Go("logo");
					Assert.Equal(english, PlayerPrefs.GetInt("isEnglish"));
					// An object named English exists only when English is chosen.
					Assert.Equal(english == 1, (bool)GameObject.Find("English"));
				}
			}
			finally
			{
				CultureInfo.CurrentUICulture = culture;
			}
			// The logo holds about three seconds: still logo at 2.8, menu by 3.1, where an
			// AdManager object is present.
			Run(2.8f);
			Assert.Equal("logo", Engine.Level);
			Run(0.3f);
			Assert.Equal("ui", Engine.Level);
			Assert.True(GameObject.Find("AdManager"));
		}

		[Fact]
		public void Menu_SwitchesPanelsInTheLanguage()
		{
			// The default language is English, so every panel shows _en sprites.
			Load("ui");
			var sm = Get<SystemManager>("SystemManager");
			Assert.Equal("title_en", Spr(sm.MainMenu, 0));
			Assert.False(sm.OtherAppsObject.activeSelf);
			Press("SystemManager", "StartMainGame");
			Assert.False(sm.MainMenu.activeSelf);
			Assert.Equal("easy_en", Spr(sm.Difficulty, 0));
			Press("SystemManager", "ToMenu");
			Assert.True(sm.MainMenu.activeSelf && !sm.Difficulty.activeSelf);
			Press("SystemManager", "ToSettings");
			Assert.Equal("settings_title_en", Spr(sm.Settings, 0));
			Assert.Equal("SoundButton_on", Get<UISprite>("SoundButton").spriteName);
			Press("SystemManager", "ToMenu");
			Press("SystemManager", "PressCredit");
			Assert.True(sm.Credit.activeSelf && !sm.MainMenu.activeSelf);
			Assert.Equal("credit_text_en", Spr(sm.Credit, 0));
		}

		[Fact]
		public void Difficulty_StoredThenOpening()
		{
			foreach (var name in new[] { "Easy", "Normal", "Hard", "VeryHard", "ExHard" })
			{
				// Each difficulty button stores its own name under Difficulty and moves to the
				// Opening scene.
				Load("ui", "");
				Press("SystemManager", name);
				Assert.Equal(name, PlayerPrefs.GetString("Difficulty"));
				Assert.Equal("Opening", Engine.Level);
			}
		}

		[Fact]
		public void Settings_FlipPrefsBgmAndLanguage()
		{
			// Japanese is selected, so the first language press switches to English.
			Load("ui", "", 0);
			var settings = Get<SystemManager>("SystemManager").Settings;
			var bgm = GameObject.Find("BGM");
			Press("SystemManager", "ToSettings");
			var sprite = Get<UISprite>("SoundButton");
			// Each press flips sound; the tuple's flag is checked against both isSoundOff and the
			// BGM object. The button shows a middle sprite until 0.2 seconds pass, then settles on
			// _off or _on.
			foreach (var (on, state) in new[] { (false, "_off"), (true, "_on") })
			{
				Press("SoundButton", "OnClick");
				Assert.Equal("SoundButton_middle", sprite.spriteName);
				Assert.Equal(on, PlayerPrefs.GetInt("isSoundOff") == 1);
				Run(0.2f);
				Assert.Equal(on, bgm.activeSelf);
				Assert.Equal("SoundButton" + state, sprite.spriteName);
			}
			// The language change shows after 0.2 seconds, when the settings panel's second sprite
			// switches between _en and _ja.
			Press("LanguageButton", "OnClick");
			Run(0.2f);
			Assert.Equal(1, PlayerPrefs.GetInt("isEnglish"));
			Assert.Equal("sound_en", Spr(settings, 1));
			Press("LanguageButton", "OnClick");
			Run(0.2f);
			Assert.Equal("sound_ja", Spr(settings, 1));
			Assert.Equal("LanguageButton_on", Get<UISprite>("LanguageButton").spriteName);
		}

		[Fact]
		public void Story_CaptionsTimersTapAndSkip()
		{
			// Japanese opening: captions advance every 1.6 seconds, some steps are blank, and each
			// step adds an image under the camera.
			Load("Opening", "Easy", 0);
			var em = Get<EventMaker>("EventMaker");
			var camera = GameObject.Find("Camera").transform;
			Assert.Equal("オープニング 1", em.label.text);
			Assert.Equal("opening01(Clone)", camera.GetChild(0).name);
			Run(1.6f);
			Assert.Equal("オープニング 2", em.label.text);
			Run(1.6f);
			Assert.Equal("", em.label.text);
			// At caption 6 the story waits for a tap: 3 more seconds add nothing, and the tap adds
			// the sixth image.
			Run(4.8f);
			Assert.Equal("オープニング 6", em.label.text);
			Assert.Equal(5, camera.childCount);
			Run(3);
			Assert.Equal(5, camera.childCount);
			Tap();
			Assert.Equal("オープニング 6", em.label.text);
			Assert.Equal(6, camera.childCount);
			Run(1.6f);
			Assert.Equal("オープニング 8", em.label.text);
			// Skip clears the caption and jumps to the last image, opening22 as child 7; the next
			// frame loads the horror scene.
			em.gameObject.SendMessage("Skip");
			Assert.Equal("", em.label.text);
			Assert.Equal("opening22(Clone)", camera.GetChild(7).name);
			Frame();
			Assert.Equal("horror", Engine.Level);
		}

		[Fact]
		public void Story_EndingReviewThenMenu()
		{
			// After Skip, the ending no longer responds: 8 seconds and a tap add no image.
			Load("Ending");
			Press("EventMaker", "Skip");
			var shown = GameObject.Find("Camera").transform.childCount;
			Run(8);
			Tap();
			Assert.Equal(shown, GameObject.Find("Camera").transform.childCount);
			// Played through, caption Ending 12 is followed by a tap that hides the caption and
			// shows the review panel.
			Load("Ending");
			var em = Get<EventMaker>("EventMaker");
			Run(8);
			Tap();
			Run(8);
			Assert.Equal("Ending 12", em.label.text);
			Tap();
			Assert.Equal("review_en", Spr(em.ReviewPanel, 0));
			Assert.True(em.ReviewPanel.activeSelf);
			Assert.False(em.label.gameObject.activeSelf);
			// Review stores isReview as 1 and opens the store page.
			var log = Output(() => Press("EventMaker", "Review"));
			Assert.Equal(1, PlayerPrefs.GetInt("isReview"));
			Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", log);
			Press("EventMaker", "BackToMenu");
			Assert.Equal("ui", Engine.Level);
			// With isReview already 1, skipping the true ending goes straight to the menu.
			Load("Ending_True");
			PlayerPrefs.SetInt("isReview", 1);
			Press("EventMaker", "Skip");
			Assert.Equal("ui", Engine.Level);
		}
	}
}
