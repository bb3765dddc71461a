/*
 * Exercises the horror scene through the shared World helpers. Each test loads the scene,
 * optionally with a difficulty and a language flag, then drives it with simulated time, player
 * positions, taps and button presses. It then reads back the game manager, item manager and scene
 * objects. Many checks join several values into one space-separated string, so a single assertion
 * compares them all. The tests cover start-up per difficulty, reading items and collecting souls,
 * crystals, the pause and help panels, clearing and sharing, and the scene changes after a clear.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Horror.Tests.World;

namespace Horror.Tests
{
	public class GameTests
	{
		/// <summary>
		/// Counts HorrorItems still flagged as souls. The Investigate test shows that collecting a
		/// soul clears its flag, so this count falls as souls are taken.
		/// </summary>
		static int Souls()
		{
			return Object.FindObjectsOfType(typeof(HorrorItem)).Count(i => ((HorrorItem)i).isSoul);
		}

		/// <summary>
		/// Lists the live particle erasers. The crystal test treats them as the glow effects placed
		/// on souls.
		/// </summary>
		static ParticleEraser[] Effects()
		{
			return (ParticleEraser[])Object.FindObjectsOfType(typeof(ParticleEraser));
		}

		[Fact]
		public void GameStart_EasyInEnglish()
		{
			// With only the scene name, the asserts below expect the defaults: Easy in English,
			// with 7 crystals and 3 souls needed.
			Load("horror");
			var gm = Gm;
			Assert.Equal("7 cystal_en_7 0/3 investigate", $"{gm.Crystal} {gm.CrystalDisplay.spriteName} {gm.SoulLabel.text} {gm.checksprite.spriteName}");
			Assert.Equal("howtoplay_en howtoplay_en", $"{gm.HowToPlayTexture.mainTexture} {gm.FirstHowToPlay.GetComponent<UITexture>().mainTexture}");
			Assert.True(Queued("Easy_Start"));
			// Eighteen souls are placed even though only 3 are needed, and the goal item is never
			// one of them.
			Assert.Equal(18, Souls());
			Assert.False(Item("Goal").isSoul);
			Assert.Equal("Item 1", Item("Item1").text);
		}

		[Fact]
		public void GameStart_DifficultiesInJapanese()
		{
			// Each tuple is (difficulty, starting crystals, souls needed, souls placed). The third
			// Load argument 0 selects Japanese, so sprite names lack the _en suffix and the item
			// text is Japanese.
			foreach (var (name, crystal, max, placed) in new[] { ("Normal", 5, 7, 10), ("Hard", 3, 12, 13), ("VeryHard", 1, 7, 8), ("ExHard", 0, 4, 4) })
			{
				Load("horror", name, 0);
				var gm = Gm;
				Assert.Equal($"crystal{crystal} 0/{max} check howtoplay False", $"{gm.CrystalDisplay.spriteName} {gm.SoulLabel.text} {gm.checksprite.spriteName} {gm.HowToPlayTexture.mainTexture} {gm.isReadyToClear}");
				Assert.Equal(placed, Souls());
				Assert.False(Item("Goal").isSoul);
				Assert.True(Queued(name + "_Start"));
				Assert.Equal("アイテム 2", Item("Item2").text);
			}
			// An empty difficulty matches none of the cases above: no souls are placed and
			// clearing is allowed at once.
			Load("horror", "");
			Assert.True(Gm.isReadyToClear);
			Assert.Equal(0, Souls());
		}

		[Fact]
		public void Investigate_TextStopsTimeSoulCounts()
		{
			Load("horror");
			var him = Him;
			var gm = Gm;
			Assert.False(him.GetItemButton.activeSelf);
			// Placed here, the player is not offered an item; placed near Item1 below, the
			// get-item button appears.
			Put(0, 1, -0.6f);
			Assert.False(him.GetItemButton.activeSelf);
			// Item1 is made a plain item so that reading it shows its text without collecting a
			// soul.
			Item("Item1").isSoul = false;
			Put(-0.5f, 1, 2.5f);
			Assert.True(him.GetItemButton.activeSelf);
			// Reading an item shows its label, hides the button and freezes play: time scale 0 and
			// no control.
			Press("ItemManager", "ShowLabelByKey");
			Assert.Equal("Item 1 True False 0 False", $"{him.textlabel.text} {him.textlabel.gameObject.activeSelf} {him.GetItemButton.activeSelf} {Time.timeScale} {gm.isControllable}");
			// The clear time does not advance while the label is open, so one second of run time
			// leaves it unchanged.
			var time = gm.ClearTime;
			Run(1);
			Assert.Equal(time, gm.ClearTime);
			// A tap closes the label and restores time and control; the soul count stays 0/3
			// because Item1 was not a soul.
			Tap();
			Assert.Equal("False 1 True 0/3", $"{him.textlabel.gameObject.activeSelf} {Time.timeScale} {gm.isControllable} {gm.SoulLabel.text}");
			var item = Item("Item2");
			// Item2 is forced to be a soul, so reading it counts 1 of 3, clears its flag, adds the
			// soul effect under BackUI and spawns one pickup sound.
			item.isSoul = true;
			Put(0.5f, 1, 4);
			Press("ItemManager", "ShowLabelByKey");
			Assert.Equal("1/3 False Item 2", $"{gm.SoulLabel.text} {item.isSoul} {him.textlabel.text}");
			Assert.Equal("SoulEffect(Clone)", GameObject.Find("BackUI").transform.GetChild(0).name);
			Assert.Equal(1, Count("GetSoulSE(Clone)"));
		}

		[Fact]
		public void Investigate_GoalNeedsEnoughSouls()
		{
			// With zone false the player stands at z 37 and reads the goal with the button; with
			// zone true the player steps to z 41, which the test expects to reach the goal on
			// entry. Each visit ends back at the origin so the next visit enters afresh.
			foreach (var zone in new[] { false, true })
			{
				Load("horror");
				var gm = Gm;
				System.Action goal = () =>
				{
					Put(0, 1, zone ? 41 : 37);
					if (!zone)
					{
						Press("ItemManager", "ShowLabelByKey");
					}
					Put(0, 1, 0);
				};
				// With 0 and then 2 of 3 souls the goal does nothing; only after the third AddSoul
				// does the result panel open.
				goal();
				gm.AddSoul();
				gm.AddSoul();
				goal();
				Assert.False(gm.ResultPanel.activeSelf);
				gm.AddSoul();
				goal();
				Assert.True(gm.ResultPanel.activeSelf);
			}
		}

		[Fact]
		public void Crystal_LightsSoulsFiveSeconds()
		{
			Load("horror");
			var gm = Gm;
			// The first use spends one crystal (7 to 6) and attaches one glow effect to each of
			// the 18 souls.
			Press("Manager", "UseCrystal");
			Assert.Equal("6 cystal_en_6", $"{gm.Crystal} {gm.CrystalDisplay.spriteName}");
			var lit = Effects();
			Assert.Equal(18, lit.Length);
			// A second use while the first is still active spends nothing.
			Press("Manager", "UseCrystal");
			Assert.Equal(6, gm.Crystal);
			// The effect lasts 5 seconds: it is still on at 4.8 and off at 5.0, when emission
			// drops to 0. The erasers are gone 5.1 seconds later.
			Run(4.8f);
			Assert.True(Him.isUsingCrystal);
			Run(0.2f);
			Assert.False(Him.isUsingCrystal);
			Assert.All(lit, e => Assert.Equal(0, e.emitter[0].maxEmission));
			Run(5.1f);
			Assert.Empty(Effects());
			// ExHard starts with no crystals, so pressing the button spends nothing and lights
			// nothing.
			Load("horror", "ExHard");
			Press("Manager", "UseCrystal");
			Assert.Equal(0, Gm.Crystal);
			Assert.Empty(Effects());
		}

		[Fact]
		public void PauseAndHelp_TimePanelsJoystick()
		{
			Load("horror");
			var gm = Gm;
			var mm = Mm;
			// 1.1 seconds lets the first pursuer appear, so FoundPlayer can start its find sound
			// before the pause.
			Run(1.1f);
			mm.CurrentMaid.SendMessage("FoundPlayer");
			// Pause sets time to 0, hides the joystick, takes control away and stops the find
			// sound; Resume restores all four.
			Press("Manager", "SetPause");
			Assert.Equal("0 True pause_en False False False", $"{Time.timeScale} {gm.PausePanel.activeSelf} {Spr(gm.PausePanel, 0)} {gm.DualJoystick.activeSelf} {gm.isControllable} {mm.findSE.isPlaying}");
			Press("Manager", "Resume");
			Assert.Equal("1 False True True True", $"{Time.timeScale} {gm.PausePanel.activeSelf} {gm.DualJoystick.activeSelf} {gm.isControllable} {mm.findSE.isPlaying}");
			Press("Manager", "ShowHowToPlay");
			Assert.True(gm.HowToPlayPanel.activeSelf);
			Press("Manager", "HideHowToPlay");
			Assert.False(gm.HowToPlayPanel.activeSelf);
			// The joystick move and angle scripts stay disabled until the first how-to-play panel
			// is destroyed.
			var move = gm.DualJoystick.GetComponent<Horror.Accessory.JoystickMove>();
			Assert.False(move.enabled);
			Press("Manager", "DestroyFirstHowToPlay");
			Assert.False(gm.FirstHowToPlay);
			Assert.True(move.enabled && gm.DualJoystick.GetComponent<Horror.Accessory.JoystickAngle>().enabled);
		}

		[Fact]
		public void Clear_ResultAndShare()
		{
			Load("horror");
			var gm = Gm;
			// A find is recorded after spawn and another second passes, so 2.1 seconds of play
			// shows as 1 find and a 0:02 clear time.
			Run(1.1f);
			Mm.CurrentMaid.SendMessage("FoundPlayer");
			Run(1);
			Press("Manager", "GameClear");
			// The found label holds the count, two spaces and a unit; the clear label holds
			// minutes and seconds.
			Assert.Equal("True result_en False Easy 1  Time(s) 0:02", $"{gm.ResultPanel.activeSelf} {Spr(gm.ResultPanel, 0)} {gm.DualJoystick.activeSelf} {gm.DifficultyLabel.text} {gm.FoundTimeLabel.text} {gm.ClearTimeLabel.text}");
			Assert.True(Queued("Easy_Clear"));
			// Five more seconds pass, yet the shared text still says 0:02, the time taken at
			// GameClear.
			Run(5);
			// Output captures what the share buttons write. Line opens a URL with the same message
			// form-encoded: spaces as +, the apostrophe as %27 and the colon as %3A.
			var log = Output(() =>
			{
				Press("Manager", "Twitter");
				Press("Manager", "Line");
			});
			Assert.Contains("Share on Twitter: You' ve cleared the super scary 3D horror game 'Evil Nightmare Easy Mode' at 0:02!", log);
			Assert.Contains("OpenURL http://line.me/R/msg/text/?You%27+ve+cleared+the+super+scary+3D+horror+game+%27Evil+Nightmare+Easy+Mode%27+at+0%3A02", log);
		}

		[Fact]
		public void Clear_ByDifficultyAndLanguage()
		{
			// Tuples are (difficulty, English flag, expected difficulty label); ExHard in English
			// expects an empty label.
			foreach (var (name, english, label) in new[] { ("Easy", 0, "やさしい"), ("Normal", 1, "Normal"), ("Normal", 0, "ふつう"), ("Hard", 1, "Difficult"), ("Hard", 0, "むずかしい"), ("ExHard", 1, "") })
			{
				Load("horror", name, english);
				// 125.7 seconds formats as 2:05, with the fraction dropped.
				Gm.ClearTime = 125.7f;
				// Sharing is pressed before GameClear, yet its text already carries the set clear
				// time and the difficulty label.
				var log = Output(() => Press("Manager", "Twitter"));
				Press("Manager", "GameClear");
				// The Japanese unit is 回 where English uses Time(s).
				Assert.Equal($"{label}|0  {(english == 1 ? "Time(s)" : "回")}|2:05", $"{Gm.DifficultyLabel.text}|{Gm.FoundTimeLabel.text}|{Gm.ClearTimeLabel.text}");
				Assert.Contains(english == 1 ? label + " Mode' at 2:05!" : "『ワザワイの夜』" + label + "モードから、2:05で脱出成功", log);
			}
		}

		[Fact]
		public void Clear_EndingRetryAndHome()
		{
			// Easy leads to the plain ending scene and Normal to the true ending.
			foreach (var (name, ending) in new[] { ("Easy", "Ending"), ("Normal", "Ending_True") })
			{
				Load("horror", name);
				Press("Manager", "GameClear");
				// EndingStart shows the black cover at once and changes scene about a second
				// later: still horror at 0.9, the ending by 1.1.
				Press("Manager", "EndingStart");
				Assert.True(Gm.Black.activeSelf);
				Run(0.9f);
				Assert.Equal("horror", Engine.Level);
				Run(0.2f);
				Assert.Equal(ending, Engine.Level);
			}
			Load("horror");
			var gm = Gm;
			// ResetGame reloads the scene: the old manager compares false as destroyed, and a new
			// one exists.
			Press("Manager", "ResetGame");
			Assert.False(gm);
			Assert.True(Gm);
			Press("Manager", "BackToHome");
			Assert.Equal("ui", Engine.Level);
		}
	}
}
