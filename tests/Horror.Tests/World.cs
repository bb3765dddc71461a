/*
 * Test helpers that drive a scripted game world. Load resets the engine and the GA_Queue items,
 * sets player preferences, then calls Go to load a level and advance two frames. The other helpers
 * move the player, send messages, simulate taps or held keys, or find scene objects by name, and
 * most of them advance the engine by fixed steps of Dt. All of them share static engine, input and
 * console state.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Horror.Tests
{
	public static class World
	{
		/// <summary>
		/// Length of one frame, one thirtieth of a second, used by every single-frame helper.
		/// </summary>
		public const float Dt = 1f / 30;

		public static void Load(string level, string difficulty = "Easy", int english = 1)
		{
			Engine.Reset();
			GA_Queue.Items.Clear();
			PlayerPrefs.SetInt("isFirstAwake", 1);
			PlayerPrefs.SetInt("isEnglish", english);
			PlayerPrefs.SetString("Difficulty", difficulty);
			Go(level);
		}

		public static void Go(string level)
		{
			Play.Levels.Register();
			Application.LoadLevel(level);
			Engine.Frame(0);
			Engine.Frame(Dt);
		}

		public static void Run(float seconds) { Engine.Run(seconds); }
		public static void Frame() { Engine.Frame(Dt); }
		public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
		public static GameManager Gm { get { return Get<GameManager>("Manager"); } }
		public static MaidManager Mm { get { return Get<MaidManager>("Manager"); } }
		public static HorrorItemManager Him { get { return Get<HorrorItemManager>("ItemManager"); } }
		public static HorrorItem Item(string name) { return Get<HorrorItem>(name); }
		public static Transform Player { get { return GameObject.Find("MainCamera").transform; } }
		public static Transform Cam { get { return Player.GetChild(0); } }
		public static string Spr(GameObject panel, int i) { return panel.GetComponent<LanguageControll>().spr[i].spriteName; }
		/// <summary>
		/// True when any queued item has an "eventid" parameter equal to name.
		/// </summary>
		public static bool Queued(string name) { return GA_Queue.Items.Any(i => (string)i.parameters["eventid"] == name); }
		public static int Count(string name) { return Object.FindObjectsOfType(typeof(GameObject)).Count(o => o.name == name); }

		public static void Put(float x, float y, float z)
		{
			Player.position = new Vector3(x, y, z);
			Frame();
		}

		public static void Press(string name, string method)
		{
			GameObject.Find(name).SendMessage(method);
			Frame();
		}

		public static void Tap()
		{
			// The button is held for one frame, then released for one frame.
			Input.mouseButton = true;
			Frame();
			Input.mouseButton = false;
			Frame();
		}

		public static void Key(KeyCode key, float seconds)
		{
			Input.keys.Add(key);
			Run(seconds);
			Input.keys.Remove(key);
		}

		public static string Output(System.Action act)
		{
			var was = System.Console.Out;
			var log = new StringWriter();
			System.Console.SetOut(log);
			try
			{
				act();
			}
			finally
			{
				// Restored in finally so an exception from act does not leave console output
				// redirected.
				System.Console.SetOut(was);
			}
			return log.ToString();
		}
	}
}
