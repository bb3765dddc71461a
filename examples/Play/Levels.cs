// The engine's part: builds the objects each level holds, as the levels' scenes would. Art, sounds
// and prefabs are blank placeholders.
using UnityEngine;
using Horror.Accessory;

namespace Play
{
	/// <summary>
	/// Each builder below runs when Engine finishes loading the level name it is registered under.
	/// EndOfFrame first destroys the root objects not marked kept and then calls the builder, so
	/// what is made here replaces the previous level.
	/// </summary>
	public static class Levels
	{
		public static void Register()
		{
			// Register has to run before any level load, since EndOfFrame looks the name up in
			// Engine.Levels. "Ending" and "Ending_True" share one builder and so build the same
			// objects.
			Engine.Levels["logo"] = Logo;
			Engine.Levels["ui"] = Menu;
			Engine.Levels["Opening"] = Opening;
			Engine.Levels["Ending"] = Ending;
			Engine.Levels["Ending_True"] = Ending;
			Engine.Levels["horror"] = Horror;
		}

		/// <summary>
		/// Position is set after parenting, so x, y and z are local to the parent. The layer is
		/// copied only once, at creation: the horror level sets MainCamera to layer 11 before
		/// making Camera and Main under it, so both children get 11.
		/// </summary>
		static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			var go = new GameObject { name = name };
			if (parent)
			{
				go.transform.parent = parent.transform;
				go.layer = parent.layer;
			}
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		/// <summary>
		/// The object starts inactive, so Engine's Live list leaves out its scripts, and those of
		/// anything made under it, until it is activated.
		/// </summary>
		static GameObject Hidden(string name, GameObject parent = null)
		{
			var go = Make(name, parent);
			go.SetActive(false);
			return go;
		}

		static UISprite Sprite(GameObject go, string spriteName)
		{
			var sprite = go.AddComponent<UISprite>();
			sprite.spriteName = spriteName;
			return sprite;
		}

		static UILabel Label(GameObject go)
		{
			return go.AddComponent<UILabel>();
		}

		/// <summary>
		/// Each call makes a new prefab rather than a placed object, so two settings buttons that
		/// both ask for "SwitchSE" hold two separate objects.
		/// </summary>
		static GameObject Sound(string name)
		{
			var se = Engine.Prefab(name);
			se.AddComponent<AudioSource>();
			se.AddComponent<DestroyByTimer>().Timer = 1;
			return se;
		}

		static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger = false)
		{
			var box = go.AddComponent<BoxCollider>();
			box.size = new Vector3(x, y, z);
			box.isTrigger = trigger;
			return box;
		}

		// A panel whose sprites LanguageControll swaps between _ja and _en.
		static GameObject Panel(string name, GameObject parent, params string[] sprites)
		{
			var panel = Make(name, parent);
			var lc = panel.AddComponent<LanguageControll>();
			lc.spr = new UISprite[sprites.Length];
			for (int i = 0; i < sprites.Length; i++)
			{
				// Each child is named after its sprite without "_ja": "title_ja" gives a child
				// named "title" whose sprite is "title_ja". lc.spr keeps the order of the
				// arguments.
				lc.spr[i] = Sprite(Make(sprites[i].Replace("_ja", ""), panel), sprites[i]);
			}
			return panel;
		}

		static void Logo()
		{
			// AdManager is made only when GameObject.Find sees none, so building the logo level
			// again while one still exists adds no second one.
			if (!GameObject.Find("AdManager"))
			{
				Make("AdManager").AddComponent<adManager>();
			}
			var logo = Make("Logo");
			Sprite(logo, "logo");
			var english = Hidden("English", logo);
			Sprite(english, "logo_en");
			logo.AddComponent<GoTomenu>().English = english;
		}

		static void Menu()
		{
			var root = Make("UIRoot");
			root.AddComponent<UIRoot>();
			root.AddComponent<UIRootAdjuster>();
			// BGM is made here, before the buttons, because the sound button below finds it by
			// name.
			Make("BGM").AddComponent<AudioSource>();
			var sm = Make("SystemManager").AddComponent<SystemManager>();
			sm.MainMenu = Panel("MainMenu", root, "title_ja", "start_ja", "settings_ja", "credit_ja");
			sm.Difficulty = Panel("Difficulty", root, "easy_ja", "normal_ja", "hard_ja", "veryhard_ja", "exhard_ja");
			sm.Settings = Panel("Settings", root, "settings_title_ja", "sound_ja", "vibration_ja", "language_ja");
			sm.Credit = Panel("Credit", root, "credit_text_ja");
			// Panel makes its objects active, so every panel but MainMenu is switched off
			// afterwards; their children then count as inactive too.
			sm.Difficulty.SetActive(false);
			sm.Settings.SetActive(false);
			sm.Credit.SetActive(false);
			sm.PressSE = Sound("PressSE");
			sm.OtherAppsObject = Make("OtherApps", root);
			// Order matters: index 0 is the sound button and index 2 the language button, as the
			// two lookups below expect. The third argument is the PlayerPref key each button gets.
			sm.SettingButtons = new[] {
				SettingsButton("SoundButton", sm.Settings, "isSoundOff"),
				SettingsButton("VibrationButton", sm.Settings, "isVibrationOff"),
				SettingsButton("LanguageButton", sm.Settings, "isEnglish") };
			var sound = sm.SettingButtons[0].GetComponent<HorrorSettingsButton>();
			sound.isBGM = true;
			sound.BGM = GameObject.Find("BGM");
			var language = sm.SettingButtons[2].GetComponent<HorrorSettingsButton>();
			language.isLanguage = true;
			language.Master = sm.Settings;
		}

		static GameObject SettingsButton(string name, GameObject panel, string pref)
		{
			var go = Make(name, panel);
			// Sprite names come from the object name, so "SoundButton" starts with
			// "SoundButton_on" and is given "SoundButton_off" and "SoundButton_middle" as its
			// other states.
			Sprite(go, name + "_on");
			var button = go.AddComponent<HorrorSettingsButton>();
			button.On = name + "_on";
			button.Off = name + "_off";
			button.Middle = name + "_middle";
			button.PlayerPref = pref;
			button.SwitchSE = Sound("SwitchSE");
			return go;
		}

		// A story level: scenes shown under "Camera" with their captions.
		static EventMaker Story(int scenes, string prefix, string keyPrefix)
		{
			Make("Camera");
			var em = Make("EventMaker").AddComponent<EventMaker>();
			em.label = Label(Make("Caption"));
			em.SkipButton = Make("SkipButton");
			Sprite(em.SkipButton, "skip");
			em.Prefabs = new GameObject[scenes];
			em.keys = new string[scenes];
			em.timer = new float[scenes];
			// Scene numbers count from 1 in two digits, so 22 scenes give opening01 to opening22.
			// Indexes 3, 8, 13 and 18 get no prefab and leave null in Prefabs. Index 2 gets the
			// literal key "null" and index 6 an empty key. Indexes 5, 11 and 17 get a timer of 0
			// instead of 1.5. For the 12-scene ending, only indexes 3, 8, 5 and 11 reach these
			// cases.
			for (int i = 0; i < scenes; i++)
			{
				var n = (i + 1).ToString("00");
				if (i % 5 != 3)
				{
					em.Prefabs[i] = Engine.Prefab(prefix + n);
					Sprite(em.Prefabs[i], prefix + n);
				}
				em.keys[i] = i == 2 ? "null" : i == 6 ? "" : keyPrefix + n;
				em.timer[i] = i % 6 == 5 ? 0 : 1.5f;
			}
			return em;
		}

		static void Opening()
		{
			var em = Story(22, "opening", "op");
			em.isOP = true;
		}

		static void Ending()
		{
			var em = Story(12, "ending", "ed");
			em.isED = true;
			em.ReviewPanel = Panel("ReviewPanel", null, "review_ja");
			em.ReviewPanel.SetActive(false);
			var model = Make("Model");
			model.AddComponent<ModelRotator>().Speedy = 30;
		}

		static void Horror()
		{
			Make("BGM").AddComponent<AudioSource>();
			Make("Root");
			Make("Atlas");
			Make("MainContainer");
			var ui = Make("UI", null, 0, 0, -1000);
			Make("FrontUI", ui).AddComponent<UIPanel>();
			Make("BackUI", ui).AddComponent<UIPanel>();
			// Each atlas prefab is also stored in Engine.Assets under "Atlases/Prefab/" plus its
			// name. Engine.Reset clears that dictionary, so the entries exist only after this
			// level has been built since the last reset.
			foreach (var atlas in new[] { "DevAtlas", "HorrorGameAtlas" })
			{
				var prefab = Engine.Prefab(atlas);
				prefab.AddComponent<UIAtlas>();
				Engine.Assets["Atlases/Prefab/" + atlas] = prefab;
			}
			var crystal = Engine.Prefab("CrystalEffect");
			var eraser = crystal.AddComponent<ParticleEraser>();
			eraser.emitter = new[] { crystal.AddComponent<ParticleEmitter>() };
			Engine.Assets["Effect/CrystalEffect"] = crystal;

			var manager = Make("Manager");
			var gm = manager.AddComponent<GameManager>();
			// GameManager and MaidManager share the Manager object, which the near-enemy and last
			// zones name as their Mother.
			var mm = manager.AddComponent<MaidManager>();
			var him = Make("ItemManager").AddComponent<HorrorItemManager>();

			// The player: a character controller on layer 11, the camera and "Main" below it.
			var player = Make("MainCamera", null, 0, 1, 0);
			player.layer = 11;
			player.AddComponent<CharacterController>();
			player.AddComponent<PlayerCollider>();
			player.AddComponent<KeyBoardController>();
			var camera = Make("Camera", player, 0, 0.6f, 0);
			camera.AddComponent<Camera>();
			var main = Make("Main", player);
			Make("Page").AddComponent<HorrorContentManager>();

			var joystick = Make("DualJoystick", ui);
			// Both joystick scripts are disabled, so Engine runs neither Start nor Update on them
			// until they are enabled.
			joystick.AddComponent<JoystickMove>().enabled = false;
			joystick.AddComponent<JoystickAngle>().enabled = false;
			// DualJoystick and MainPlayer both point at the joystick object, not at the MainCamera
			// player made above.
			gm.DualJoystick = gm.MainPlayer = joystick;

			// The interface GameManager and HorrorItemManager hold.
			gm.FirstHowToPlay = Make("FirstHowToPlay", ui);
			gm.FirstHowToPlay.AddComponent<UITexture>().mainTexture = new Texture { name = "howtoplay_first" };
			gm.HowToPlayPanel = Hidden("HowToPlayPanel", ui);
			gm.HowToPlayTexture = Make("HowToPlayTexture", gm.HowToPlayPanel).AddComponent<UITexture>();
			gm.HowToPlayTexture.mainTexture = new Texture { name = "howtoplay" };
			gm.howtoplayenglish = new Texture { name = "howtoplay_en" };
			gm.SoulLabel = Label(Make("SoulLabel", ui));
			gm.CrystalDisplay = Sprite(Make("CrystalDisplay", ui), "");
			gm.Black = Hidden("Black", ui);
			Sprite(gm.Black, "black");
			gm.ResultPanel = Panel("ResultPanel", ui, "result_ja", "tweet_ja", "line_ja", "next_ja");
			gm.ResultPanel.SetActive(false);
			gm.DifficultyLabel = Label(Make("DifficultyLabel", gm.ResultPanel));
			gm.FoundTimeLabel = Label(Make("FoundTimeLabel", gm.ResultPanel));
			gm.ClearTimeLabel = Label(Make("ClearTimeLabel", gm.ResultPanel));
			gm.GameOverPanel = Panel("GameOverPanel", ui, "gameover_ja", "retry_ja", "home_ja");
			gm.GameOverPanel.SetActive(false);
			gm.GameOverDisplay = Hidden("GameOverDisplay", ui);
			Sprite(gm.GameOverDisplay, "gameover_display");
			gm.PausePanel = Panel("PausePanel", ui, "pause_ja", "resume_ja", "home_ja");
			gm.PausePanel.SetActive(false);
			var walk = Hidden("WalkSE");
			gm.WalkSE = walk.AddComponent<AudioSource>();
			walk.SetActive(true);
			gm.ButtonSE = Sound("ButtonSE");
			gm.CrystalUseSE = Sound("CrystalUseSE");
			gm.PauseSE = Sound("PauseSE");
			gm.RandomSound = new[] { Sound("Creak"), Sound("Whisper"), Sound("Footsteps") };
			gm.SoulEffect = Engine.Prefab("SoulEffect");
			gm.SoulEffect.AddComponent<DestroyByTimer>().Timer = 2;

			him.GetItemButton = Make("CheckButton", ui);
			gm.checksprite = Sprite(him.GetItemButton, "check");
			him.textlabel = Label(Hidden("ItemText", ui));
			him.CheckSE = Sound("CheckSE");
			him.GetSoulSE = Sound("GetSoulSE");
			him.target = main;
			him.MainCamera = camera;

			// The house: a corridor along z with the items on both sides and the goal at the end.
			var floor = Make("Floor", null, 0, -0.5f, 20);
			// The floor is centred at z 20 and 50 long, so it spans z -5 to 45, and its top is at
			// y 0. The layer-10 side walls at x ±4.5, each 1 thick, leave the corridor between x
			// -4 and 4. The short wall at z -1.2 is 3 wide.
			Box(floor, 10, 1, 50);
			foreach (var x in new[] { -4.5f, 4.5f })
			{
				Box(Make("Wall", null, x, 1, 20), 1, 4, 50).gameObject.layer = 10;
			}
			Box(Make("Wall", null, 0, 1, -1.2f), 3, 4, 0.2f).gameObject.layer = 10;
			for (int i = 1; i <= 24; i++)
			{
				// Items 1 to 22 alternate sides, even ones at x 1.5 and odd ones at -1.5, at z
				// 1.5·i + 1: Item1 is at (-1.5, 1, 2.5) and Item22 at (1.5, 1, 34). Item23 sits at
				// z -2.5, behind the wall at -1.2. The i = 24 entry is the Goal at z 38, the only
				// one with isGoal. Keys run "item01" to "item24".
				var item = i < 23 ? Make("Item" + i, null, i % 2 == 0 ? 1.5f : -1.5f, 1, 1.5f * i + 1) : i == 23 ? Make("Item23", null, 0, 1, -2.5f) : Make("Goal", null, 0, 1, 38);
				item.tag = "Item";
				Box(item, 0.5f, 0.5f, 0.5f);
				var hi = item.AddComponent<HorrorItem>();
				hi.key = "item" + i.ToString("00");
				hi.isGoal = i == 24;
			}
			// Zones are trigger boxes that are width wide on x, 2 high and 1 deep, at y 1.
			// NearEnemyZone covers x -4 to -2 at z 12, and LastZone covers x -4 to 4 at z 36.5.
			// GoalZone, past the Goal, reports to the player instead of the manager.
			Zone("NearEnemyZone", manager, "CallRachelNearEnemy", -3, 12, 2);
			Zone("LastZone", manager, "CallRachelLast", 0, 36.5f, 8);
			Zone("GoalZone", player, "CheckForEnd", 0, 41, 8);
			var poster = Make("Poster", null, -3.9f, 2, 5);
			poster.AddComponent<Renderer>().material.mainTexture = new Texture { name = "poster" };
			poster.AddComponent<OrderSwap>().tex = new Texture { name = "poster_en" };

			// The pursuers: 25 entries along the walls, facing the corridor, and the two that the
			// triggers call.
			mm.Maid = new GameObject[27];
			for (int i = 0; i < 27; i++)
			{
				var side = i % 2 == 0 ? 1 : -1;
				// Even entries sit at x 3.5 with yaw -90 and odd ones at x -3.5 with yaw 90, each
				// 1.4 further along z. Maid00 is at (3.5, 1, 4) and Maid24 at (3.5, 1, 37.6).
				// Entries 25 and 26 stand at (-3, 1, 30) and (0, 1, 44), both with yaw 180.
				var maid = i < 25 ? MaidEntry(i, side * 3.5f, 4 + i * 1.4f, -90 * side) : i == 25 ? MaidEntry(i, -3, 30, 180) : MaidEntry(i, 0, 44, 180);
				mm.Maid[i] = maid;
			}
			mm.MaidEffect = Engine.Prefab("MaidEffect");
			mm.MaidEffect.AddComponent<DestroyByTimer>().Timer = 1;
			mm.FindSE = Sound("FindSE");
			mm.WarpSE = Sound("WarpSE");
			mm.RunSE = Sound("RunSE");
			mm.HitSE = Sound("HitSE");
			mm.Caution = Hidden("Caution", ui);
			Sprite(mm.Caution, "caution");
			mm.Player = player.transform;
		}

		static void Zone(string name, GameObject mother, string message, float x, float z, float width)
		{
			var zone = Make(name, null, x, 1, z);
			Box(zone, width, 2, 1, true);
			var send = zone.AddComponent<ColliderSendMessage>();
			send.Mother = mother;
			send.name = message;
		}

		static GameObject MaidEntry(int i, float x, float z, float yaw)
		{
			var maid = Engine.Prefab("Maid" + i.ToString("00"));
			maid.transform.localPosition = new Vector3(x, 1, z);
			maid.transform.localRotation = Quaternion.Euler(new Vector3(0, yaw, 0));
			maid.AddComponent<Maid>();
			maid.AddComponent<CharacterController>();
			maid.AddComponent<Animator>();
			Box(maid, 1.6f, 2, 1.6f, true);
			// Sight sits 1.6 ahead on the maid's local z. Its 2.2 by 2.2 trigger box is wider than
			// the body's 1.6, and it reports FoundPlayer to its own maid.
			var sight = Make("Sight", maid, 0, 0, 1.6f);
			Box(sight, 2.2f, 2, 2.2f, true);
			var send = sight.AddComponent<ColliderSendMessage>();
			send.Mother = maid;
			send.name = "FoundPlayer";
			foreach (var part in new[] { "CamerieraHead", "CamerieraBody", "CamerieraHair" })
			{
				Make(part, maid).AddComponent<Renderer>();
			}
			return maid;
		}
	}
}
