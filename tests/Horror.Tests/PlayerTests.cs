/*
 * Drives the player and the pursuing maid in the horror scene. It covers spawning and respawning
 * on a per-difficulty timer, being seen and chased, scripted trigger spawns, being caught, touch
 * and keyboard controls, and ambient sounds. Tests place the player with Put, feed drags and keys,
 * and advance time with Run. They then read positions, camera angles, timers, maid states and
 * spawned clone names.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Horror.Tests.World;

namespace Horror.Tests
{
	public class PlayerTests
	{
		[Fact]
		public void Pursuer_SpawnsByResetTime()
		{
			Load("horror");
			var mm = Mm;
			// The first maid appears between 0.9 and 1.1 seconds, named Maid00 to Maid24, with one
			// warp sound and one spawn effect.
			Run(0.9f);
			Assert.False(mm.CurrentMaid);
			Run(0.2f);
			var first = mm.CurrentMaid;
			Assert.Matches(@"^Maid([01]\d|2[0-4])\(Clone\)$", first.name);
			Assert.Equal(1, Count("WarpSE(Clone)"));
			Assert.Equal(1, Count("MaidEffect(Clone)"));
			// Child 1's material fades in: alpha is at most 0.3 at spawn and near 1 a second
			// later.
			var head = first.transform.GetChild(1).GetComponent<Renderer>();
			Assert.InRange(head.material.color.a, 0, 0.3f);
			Run(1);
			Assert.InRange(head.material.color.a, 0.95f, 1.1f);
			// On Easy the maid is replaced about 30 seconds after it appeared: the same one at
			// 30.9 seconds of play, a new one by 31.1.
			Run(28.8f);
			Assert.Same(first, mm.CurrentMaid);
			Run(0.2f);
			Assert.False(first);
			Assert.True(mm.CurrentMaid);
			// Reset time per difficulty. About 0.1 seconds after the first spawn the timer reads
			// just under it, so it counts down from that value.
			foreach (var (name, reset) in new[] { ("Normal", 20), ("Hard", 15), ("VeryHard", 8), ("ExHard", 1) })
			{
				Load("horror", name);
				Run(1.1f);
				Assert.InRange(Mm.MaidResetTimer, reset - 0.2f, reset);
			}
			// ExHard resets every second; each of 30 checks finds a maid in the random-name range.
			for (int i = 0; i < 30; i++)
			{
				Run(1);
				Assert.Matches(@"^Maid([01]\d|2[0-4])\(Clone\)$", Mm.CurrentMaid.name);
			}
		}

		[Fact]
		public void Pursuer_FindsShoutsRunsGoes()
		{
			Load("horror");
			var mm = Mm;
			Run(1.1f);
			var maid = mm.CurrentMaid.GetComponent<Maid>();
			var sight = maid.transform.GetChild(0).position;
			// Standing at the maid's child-0 point counts as being seen: caution shows, FoundTime
			// is 1, and one find sound spawns.
			Put(sight.x, sight.y, sight.z);
			Assert.True(mm.Caution.activeSelf);
			Assert.Equal(1, Gm.FoundTime);
			Assert.True(Queued("HasFound"));
			Assert.Equal(1, Count("FindSE(Clone)"));
			maid.gameObject.SendMessage("FoundPlayer");
			// With the player moved to (0, 50, 20), the maid shouts for about 2 seconds, then runs
			// with one run sound.
			Put(0, 50, 20);
			var at = maid.transform.position;
			Run(1.8f);
			Assert.Equal(Maid.MaidState.Shout, maid.State);
			Run(0.3f);
			Assert.Equal(Maid.MaidState.Run, maid.State);
			Assert.Equal(1, Count("RunSE(Clone)"));
			Run(1);
			var run = maid.transform.position - at;
			Assert.True(run.magnitude > 3);
			// Compares the run with the flat vector from the maid's start toward x 0, z 20. A
			// cosine of at least 0.9 means it heads for the player's x and z.
			Assert.InRange((run.x * -at.x + run.z * (20 - at.z)) / run.magnitude / new Vector3(at.x, 0, 20 - at.z).magnitude, 0.9f, 1.01f);
			// About 5 seconds into the run the maid is removed and a new one exists. Caution
			// clears, FoundTime stays 1 and play continues.
			Run(3.8f);
			Assert.True(maid);
			Run(0.3f);
			Assert.False(maid);
			Assert.True(mm.CurrentMaid);
			Assert.False(mm.Caution.activeSelf);
			Assert.Equal(1, Gm.FoundTime);
			Assert.True(Gm.isInGame);
		}

		[Fact]
		public void Pursuer_TriggersCallLastTwoOnce()
		{
			Load("horror");
			var mm = Mm;
			var gm = Gm;
			// (-3, 1, 12) triggers the scripted Maid25 and caution. 7.5 seconds later a random
			// maid has replaced it, and standing there again does not retrigger.
			Put(-3, 1, 12);
			Assert.Equal("Maid25(Clone)", mm.CurrentMaid.name);
			Assert.True(mm.Caution.activeSelf);
			Put(0, 50, 20);
			Run(7.5f);
			var next = mm.CurrentMaid;
			Assert.Matches(@"^Maid([01]\d|2[0-4])\(Clone\)$", next.name);
			Put(-3, 1, 12);
			// The z 36.5 trigger does nothing with fewer than 3 souls; once all 3 are added it
			// calls Maid26.
			Put(0, 1, 36.5f);
			Assert.Same(next, mm.CurrentMaid);
			Put(0, 50, 20);
			gm.AddSoul();
			gm.AddSoul();
			gm.AddSoul();
			Put(0, 1, 36.5f);
			Assert.Equal("Maid26(Clone)", mm.CurrentMaid.name);
		}

		[Fact]
		public void GameOver_HitOnceThenTapShowsPanel()
		{
			// Runs with vibration on and off; only the run with vibration on logs one Vibrate.
			foreach (var off in new[] { 0, 1 })
			{
				Load("horror");
				PlayerPrefs.SetInt("isVibrationOff", off);
				var gm = Gm;
				Run(1.1f);
				var at = Mm.CurrentMaid.transform.position;
				// The player touches the maid, leaves and touches again, but the hit sound and
				// vibration happen once.
				var log = Output(() =>
				{
					Put(at.x, at.y, at.z);
					Put(0, 50, 0);
					Put(at.x, at.y, at.z);
					Run(0.5f);
				});
				Assert.Equal(1 - off, log.Split('\n').Count(l => l.StartsWith("Vibrate")));
				Assert.Equal(1, log.Split('\n').Count(l => l.StartsWith("Play HitSE")));
				Assert.False(gm.isInGame);
				Assert.False(gm.DualJoystick.activeSelf);
				Assert.True(gm.GameOverDisplay.activeSelf);
				Assert.True(Queued("HasDied"));
				Assert.True(Queued("Easy_GameOver"));
				// GameClear after death leaves the result panel closed.
				Press("Manager", "GameClear");
				Assert.False(gm.ResultPanel.activeSelf);
				// A tap 4.4 seconds after death is ignored and is not remembered; a tap after 5
				// seconds opens the panel and hides the game-over display.
				Run(3.9f);
				Tap();
				Assert.False(gm.GameOverPanel.activeSelf);
				Run(0.6f);
				Assert.False(gm.GameOverPanel.activeSelf);
				Tap();
				Assert.True(gm.GameOverPanel.activeSelf);
				Assert.Equal("gameover_en", Spr(gm.GameOverPanel, 0));
				Assert.False(gm.GameOverDisplay.activeSelf);
			}
		}

		[Fact]
		public void Controls_LeftDragMovesWithWalkSound()
		{
			Load("horror");
			var gm = Gm;
			Assert.NotNull(GameObject.Find("FPSModePage").GetComponent<Horror.Page.FPSMode>());
			Press("Manager", "DestroyFirstHowToPlay");
			var front = GameObject.Find("FrontUI").transform;
			var pad = front.GetChild(0).GetComponent<UISprite>();
			// The left pad is a faint 400 by 400 box with a thumb sprite.
			Assert.Equal("Orange_Box 0.1 (400.0, 400.0, 1.0)", $"{pad.spriteName} {pad.alpha} {pad.transform.localScale}");
			Assert.Equal("JoystickThumb", front.GetChild(1).GetComponent<UISprite>().spriteName);
			// A drag that starts at x 700 and moves left leaves the player where it was.
			Play.Program.Drag(new Vector2(700, 300), new Vector2(200, 300), 0.2f);
			Assert.Equal(new Vector3(0, 1, 0), Player.position);
			Key(KeyCode.E, 0.6f);
			Play.Program.Drag(new Vector2(200, 300), new Vector2(200, 400), 0.5f);
			Assert.InRange(Player.position.x, 0.8f, 1.4f);
			Assert.Equal(0, Player.position.z, 3);
			Assert.Equal(new Vector3(0, 90, 0), Cam.localEulerAngles);
			// Walking plays the walk sound, which keeps playing for about half a second after the
			// drag ends.
			Assert.True(gm.WalkSE.isPlaying);
			Run(0.4f);
			Assert.True(gm.WalkSE.isPlaying);
			Run(0.2f);
			Assert.False(gm.WalkSE.isPlaying);
		}

		[Fact]
		public void Controls_RightDragTurnsAndTilts()
		{
			Load("horror");
			Press("Manager", "DestroyFirstHowToPlay");
			Play.Program.Drag(new Vector2(200, 300), new Vector2(750, 300), 0.2f);
			Play.Program.Drag(new Vector2(700, 300), new Vector2(750, 300), 0.5f);
			Assert.Equal(32, Cam.localEulerAngles.y, 1);
			Assert.Equal(0, Cam.localEulerAngles.x, 1);
			// Vertical drags tilt the camera; 320 is 40 degrees below level, since angles wrap
			// into 0 to 360. Yaw and position stay unchanged.
			Play.Program.Drag(new Vector2(700, 300), new Vector2(700, 290), 0.1f);
			Assert.Equal(1.6f, Cam.localEulerAngles.x, 1);
			Play.Program.Drag(new Vector2(700, 300), new Vector2(700, 200), 1);
			Assert.Equal(45, Cam.localEulerAngles.x, 1);
			Play.Program.Drag(new Vector2(700, 300), new Vector2(700, 400), 1);
			Assert.Equal(320, Cam.localEulerAngles.x, 1);
			Assert.Equal(32, Cam.localEulerAngles.y, 1);
			Assert.Equal(new Vector3(0, 1, 0), Player.position);
		}

		[Fact]
		public void Controls_KeysMoveAndTurn()
		{
			Load("horror");
			var p = Player;
			// Keys move 5 units per second, so 0.5 seconds moves 2.5. E and Q turn 150 degrees per
			// second: 0.1 seconds gives 15, then 0.2 seconds of Q gives -15, read as 345.
			Key(KeyCode.W, 0.5f);
			Assert.Equal(new Vector3(0, 1, 2.5f), p.position);
			Key(KeyCode.D, 0.5f);
			Assert.Equal(new Vector3(2.5f, 1, 2.5f), p.position);
			Key(KeyCode.S, 0.5f);
			Assert.Equal(new Vector3(2.5f, 1, 0), p.position);
			Key(KeyCode.A, 0.5f);
			Assert.Equal(new Vector3(0, 1, 0), p.position);
			Key(KeyCode.E, 0.1f);
			Assert.Equal(15, Cam.localEulerAngles.y, 1);
			Key(KeyCode.Q, 0.2f);
			Assert.Equal(345, Cam.localEulerAngles.y, 1);
		}

		[Fact]
		public void Ambient_SoundEveryThirtySeconds()
		{
			// One of three ambient clones appears near the 30-second mark; the count sums over all
			// three names.
			string[] names = { "Creak(Clone)", "Whisper(Clone)", "Footsteps(Clone)" };
			Load("horror");
			Run(29.8f);
			Assert.Equal(0, names.Sum(Count));
			Run(0.3f);
			Assert.Equal(1, names.Sum(Count));
			// Of these 31 seconds, the paused ones do not advance the timer. The first clone is
			// gone by then, and the next comes about 30 seconds of unpaused time after the first.
			Run(1.1f);
			Press("Manager", "SetPause");
			Run(31);
			Press("Manager", "Resume");
			Run(28.5f);
			Assert.Equal(0, names.Sum(Count));
			Run(0.5f);
			Assert.Equal(1, names.Sum(Count));
		}
	}
}
