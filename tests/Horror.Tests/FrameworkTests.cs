/*
 * Checks the game's framework classes by building scenes from bare game objects, driving them with
 * the World helpers Run and Frame, and asserting on positions, sprite names, logs and queued data.
 * Engine state, the Steps log, the analytics queue, the item database list, the held item and the
 * screen size are static, so tests reset the parts they use before building. Make creates named
 * objects, parented through Transform.parent. Containers resets the engine and the Steps log, then
 * adds the four root containers that the Base finders look up. Click fires OnClick by SendMessage,
 * which logs an error when no behaviour on an active object handles it.
 */
using System.Linq;
using PrisaRia.Animation;
using PrisaRia.Component;
using PrisaRia.Util;
using UnityEngine;
using Xunit;
using static Horror.Tests.World;
using CocoSprite = PrisaRia.NguiObject.CocoSprite;
using Slot = InvBaseItem.Slot;

namespace Horror.Tests
{
	public class FrameworkTests
	{
		static GameObject Make(string name, GameObject parent = null)
		{
			var go = new GameObject { name = name };
			if (parent)
			{
				// Setting parent keeps world placement, so under an untransformed parent the
				// child's local position stays at zero.
				go.transform.parent = parent.transform;
			}
			return go;
		}

		static GameObject[] Containers()
		{
			Engine.Reset();
			Steps.Log.Clear();
			// The index order 0 Page, 1 BackUI, 2 FrontUI, 3 MainContainer is what the finder
			// check and the switch-style bits below rely on.
			return new[] { "Page", "BackUI", "FrontUI", "MainContainer" }.Select(n => Make(n)).ToArray();
		}

		static void Click(Component c)
		{
			c.gameObject.SendMessage("OnClick");
		}

		static string At(params Component[] cs)
		{
			// Strech animates scale, so it reports localScale; the others report localPosition,
			// each as a Vector3 string with one decimal.
			return string.Join(" ", cs.Select(c => c is Strech ? c.transform.localScale : c.transform.localPosition));
		}

		static T Anim<T>(float x, float y) where T : AnimationBase
		{
			var go = new GameObject();
			// A z of 5 lets the expected strings show that the animations leave z alone; the
			// UISprite gives Fade an alpha that the test reads.
			go.transform.localPosition = new Vector3(x, y, 5);
			go.AddComponent<UISprite>();
			return AnimationBase.AttachTo<T>(go);
		}

		[Fact]
		public void Pages_ShowPrepareAndChangeLevel()
		{
			var page = Containers()[0];
			var cm = Make("Manager").AddComponent<ContentManagerBase>();
			cm.ShowPage<Steps>();
			Assert.Equal("StepsTests", page.transform.GetChild(0).name);
			Run(0.2f);
			Assert.Equal(new[] { "a", "b", "b", "b", "perform" }, Steps.Log);
			// A no-op level lets ChangeLevel complete; with a 0.5 s wait, Engine.Level is still
			// null at 0.4 s and is set by 0.6 s.
			Engine.Levels["next"] = () => { };
			cm.WaitTimeBeforeSceneChange = 0.5f;
			cm.ChangeLevel("next");
			Assert.Equal("end", Steps.Log.Last());
			Run(0.4f);
			Assert.Null(Engine.Level);
			Run(0.2f);
			Assert.Equal("next", Engine.Level);
		}

		[Fact]
		public void Pages_SwitchCleansByStyle()
		{
			foreach (ContentManagerBase.SwitchStyle style in System.Enum.GetValues(typeof(ContentManagerBase.SwitchStyle)))
			{
				var c = Containers();
				foreach (var go in c.Skip(1))
				{
					Make("old", go);
				}
				var cm = Make("Manager").AddComponent<ContentManagerBase>();
				cm.ShowPage<Steps>();
				Frame();
				cm.SwitchPage<Other, Steps>(style);
				Assert.Equal("end", Steps.Log.Last());
				Run(0.1f);
				// The old Steps page is gone and the new Other page is the Page container's only
				// child.
				Assert.NotNull(c[0].transform.GetChild(0).GetComponent<Other>());
				Assert.Equal(1, c[0].transform.childCount);
				for (int i = 1; i < 4; i++)
				{
					// Bit i-1 of the style value set means container i is emptied of its old
					// child; a value of 5 (binary 101) would clear BackUI and MainContainer and
					// leave FrontUI's child.
					Assert.Equal(((int)style & 1 << i - 1) == 0 ? 1 : 0, c[i].transform.childCount);
				}
			}
		}

		[Fact]
		public void Gestures_MessageThenEvent()
		{
			Engine.Reset();
			Run(1);
			var p = Make("p").AddComponent<Probe>();
			// Every event on Base gets Probe.Hear, so each DidXInternal call below must leave
			// exactly the method name and then its argument in Heard, the argument being a default
			// instance of the parameter type.
			foreach (var e in typeof(Base).GetEvents())
			{
				e.AddEventHandler(p, System.Delegate.CreateDelegate(e.EventHandlerType, p, typeof(Probe).GetMethod("Hear")));
			}
			foreach (var name in "Drag LongPress Swipe Pinch Twist FingerDown FingerUp FingerHover FingerMove FingerStationary".Split(' '))
			{
				var m = typeof(Base).GetMethod("Did" + name + "Internal");
				var arg = System.Activator.CreateInstance(m.GetParameters()[0].ParameterType);
				p.Heard.Clear();
				m.Invoke(p, new[] { arg });
				Assert.Equal(new[] { "Did" + name, arg }, p.Heard);
			}
			var tap = new TapGesture();
			// Taps in a row give a single, then a double, then a third quick tap with only DidTap,
			// then after 0.6 s a single again; each reports DidTap first and the kind second, with
			// the same gesture.
			foreach (var (wait, then) in new[] { (0f, "DidSingleTap"), (0, "DidDoubleTap"), (0, null), (0.6f, "DidSingleTap") })
			{
				Run(wait);
				p.Heard.Clear();
				p.DidTapInternal(tap);
				Assert.Equal(new object[] { "DidTap", tap, then, tap }.Take(then == null ? 2 : 4), p.Heard);
			}
		}

		[Fact]
		public void BaseHelpers_PlaceCollideAddFind()
		{
			var c = Containers();
			var go = Make("p", c[3]);
			go.layer = 5;
			var p = go.AddComponent<Probe>();
			var t = go.transform;
			// SetPos and SetSize set only x and y, so the position's z is 0 and the scale's z
			// becomes 0.
			p.SetPos(new Vector2(3, 4));
			p.SetSize(2, 3);
			Assert.Equal("(3.0, 4.0, 0.0) (2.0, 3.0, 0.0)", $"{t.localPosition} {t.localScale}");
			p.SetObjectSize(1, 2, 3);
			t.localEulerAngles = new Vector3(10, 20, 0);
			// SetRotation changes only the z angle and keeps the 10 and 20 set just before.
			p.SetRotation(30);
			Assert.Equal("(1.0, 2.0, 3.0) (10.0, 20.0, 30.0)", $"{t.localScale} {t.localEulerAngles}");
			p.SetCollision(new Vector2(5, 6));
			p.SetCollision(1, 2, 3);
			// Each SetCollision call adds its own BoxCollider on the one object, so
			// FindObjectsOfType returns them in the order they were added.
			var boxes = (BoxCollider[])Object.FindObjectsOfType(typeof(BoxCollider));
			Assert.Equal(new[] { new Vector3(5, 6, 0), new Vector3(1, 2, 3) }, boxes.Select(b => b.size));
			p.DisableAllCollider();
			Assert.Equal(new[] { false, true }, boxes.Select(b => b.enabled));
			p.EnableAllCollider();
			Assert.True(boxes[0].enabled);
			var prefab = Engine.Prefab("P");
			prefab.transform.localPosition = new Vector3(1, 2, 3);
			Engine.Assets["P"] = prefab;
			// AddGameObject names the child and copies the parent's layer 5, at the given or a
			// zero local position; InstantiateWithParentPath clones the prefab with (Clone) in the
			// name, layer 0 and its local position 1, 2, 3.
			var added = new[] { Base.AddGameObject(go, "a", Vector3.one), p.AddGameObject("b"), p.InstantiateWithParentPath(go, "P") };
			Assert.All(added, a => Assert.Same(t, a.transform.parent));
			Assert.Equal("a 5 (1.0, 1.0, 1.0)|b 5 (0.0, 0.0, 0.0)|P(Clone) 0 (1.0, 2.0, 3.0)", string.Join("|", added.Select(a => $"{a.name} {a.layer} {a.transform.localPosition}")));
			Assert.Equal(Vector3.one, added[2].transform.localScale);
			Assert.Equal(c, new[] { Base.FindPageContainer(), Base.FindBackUIContainer(), Base.FindFrontUIContainer(), Base.FindMainCameraContainer() });
			var found = new object[] { Make("Atlas"), Make("MainCamera"), c[1].AddComponent<UIPanel>(), c[2].AddComponent<UIPanel>(), Make("cm", c[0]).AddComponent<ContentManagerBase>() };
			Assert.Equal(found, new object[] { Base.FindAtlasContainer(), Base.FindMainCamera(), Base.GetBackUIPanel(), Base.GetFrontUIPanel(), Base.FindContentManager() });
			Assert.Equal("FPSModePage", Base.GetContainerName<Horror.Page.FPSMode>());
		}

		[Fact]
		public void Animations_Shapes()
		{
			Engine.Reset();
			var add = Anim<AddPos>(10, 20);
			add.Setup(new Vector2(100, 0), 1);
			var move = Anim<MoveTo>(10, 20);
			move.Setup(new Vector2(100, 50), 1);
			var curve = Anim<Curve>(0, 0);
			curve.Setup(new Vector2(0, 100), 1, 40);
			var circle = Anim<Circulate>(0, 0);
			circle.Setup(true, 2, 10, 0);
			var back = Anim<Circulate>(0, 0);
			back.Setup(false, 2, 10, 0);
			var fade = Anim<Fade>(0, 0);
			fade.Setup(0, 1, 1);
			var stretch = Anim<Strech>(0, 0);
			stretch.Setup(new Vector3(3, 3, 3), 1);
			var alpha = fade.GetComponent<UISprite>();
			var done = 0;
			move.SetOnMoveFinishDelegate(() => done++);
			foreach (var a in new AnimationBase[] { add, move, curve, circle, back, fade, stretch })
			{
				a.StartAnimation();
			}
			// Halfway through each 1 s run, AddPos has moved (10, 20) by half of (100, 0) to (60,
			// 20), MoveTo is at the midpoint (55, 35) of (10, 20) to (100, 50), Curve bows out to
			// x -10 on its way to (0, 100), and Strech is at 2 of 3.
			Run(0.5f);
			Assert.Equal("(60.0, 20.0, 5.0) (55.0, 35.0, 5.0) (-10.0, 50.0, 5.0) (2.0, 2.0, 2.0)", At(add, move, curve, stretch));
			Assert.Equal(0.5f, alpha.alpha, 3);
			// Both Circulate objects trace a radius-10 loop in 2 s, so at 0.5 s the one set up
			// with true is at (10, -10) and the other at (-10, -10); at 1 s the first is at (0,
			// -20).
			Assert.Equal("(10.0, -10.0, 5.0) (-10.0, -10.0, 5.0)", At(circle, back));
			Run(0.5f);
			Assert.True(Vector3.Distance(new Vector3(0, -20, 5), circle.transform.localPosition) < 0.01f);
			Run(0.1f);
			// Past the 1 s end each value holds its target without overshoot, the fade ends at
			// alpha 0, and the finish delegate fires once, though frames run on to 2 s.
			Assert.Equal("(110.0, 20.0, 5.0) (100.0, 50.0, 5.0) (0.0, 100.0, 5.0) (3.0, 3.0, 3.0)", At(add, move, curve, stretch));
			Assert.Equal(0f, alpha.alpha);
			Run(0.9f);
			Assert.True(Vector3.Distance(new Vector3(0, 0, 5), circle.transform.localPosition) < 0.01f);
			Assert.True(Vector3.Distance(new Vector3(0, 0, 5), back.transform.localPosition) < 0.01f);
			Assert.Equal(1, done);
		}

		[Fact]
		public void Animations_DelayFinishDestroy()
		{
			Engine.Reset();
			var move = Anim<MoveTo>(0, 0);
			var finished = 0;
			move.Setup(new Vector2(30, 0), 0.5f);
			move.SetOnMoveFinishDelegate(() => finished++);
			move.SetDestroyOnAnimationEnd();
			// A 1 s delay keeps x at 0 at 0.9 s; at 1.2 s the 0.5 s move is 0.2 s in, partway to
			// 30 and not finished; by 1.7 s it has finished once and the object is destroyed.
			move.StartAnimation(1);
			Run(0.9f);
			Assert.Equal(0, move.transform.localPosition.x);
			Run(0.3f);
			Assert.InRange(move.transform.localPosition.x, 1, 29);
			Assert.Equal(0, finished);
			Assert.True(move.gameObject);
			Run(0.5f);
			Assert.Equal(1, finished);
			Assert.False(move.gameObject);
		}

		[Fact]
		public void ResourceLoader_AtlasOnceAndTexture()
		{
			Engine.Reset();
			Make("Root");
			var atlases = Make("Atlas").transform;
			foreach (var name in new[] { "DevAtlas", "HorrorGameAtlas" })
			{
				var prefab = Engine.Prefab(name);
				prefab.AddComponent<UIAtlas>();
				Engine.Assets["Atlases/Prefab/" + name] = prefab;
			}
			Engine.Assets["Textures/wall"] = new Texture { name = "wall" };
			var a = Make("a").AddComponent<CocoSprite>();
			var b = Make("b").AddComponent<CocoSprite>();
			var loaded = 0;
			a.SetOnEndOfLoadImageDelegate(() => loaded++, true);
			ResourceLoader.instance.LoadImage(a.gameObject, "DevAtlas", "one", 3);
			ResourceLoader.instance.LoadImage(b.gameObject, "DevAtlas", "two");
			var sa = a.GetComponent<UISprite>();
			var sb = b.GetComponent<UISprite>();
			// Two loads of DevAtlas make one atlas child that b shares; depth defaults to 1, a
			// keeps the 3 it asked for, and a's delegate ran once.
			Assert.Equal("1 one 3 two 1", $"{loaded} {sa.spriteName} {sa.depth} {sb.spriteName} {atlases.childCount}");
			Assert.Same(atlases.GetChild(0).GetComponent<UIAtlas>(), sb.atlas);
			ResourceLoader.instance.LoadImage(b.gameObject, "HorrorGameAtlas", "three");
			// A second atlas name adds a second child, named without the (Clone) suffix.
			Assert.Equal("HorrorGameAtlas", atlases.GetChild(1).name);
			var texture = Make("t").AddComponent<UITexture>();
			texture.gameObject.AddComponent<CocoSprite>();
			ResourceLoader.instance.LoadTexture(texture.gameObject, "wall", 2);
			Assert.Equal("wall Unlit/Transparent Colored 2", $"{texture.mainTexture} {texture.shader} {texture.depth}");
			// The texture gets a separate object that keeps the asset's name, not the stored asset
			// itself.
			Assert.NotSame(Engine.Assets["Textures/wall"], texture.mainTexture);
		}

		[Fact]
		public void NumberDisplay_SetNumber()
		{
			Engine.Reset();
			var nd = Make("nd").AddComponent<NumberDisplay>();
			// Seven digits plus two dots make nine sprites; the alpha arrays list the digits left
			// to right, then Dot and Dot2.
			nd.Number = Enumerable.Range(0, 7).Select(i => Make("d" + i, nd.gameObject)).ToArray();
			nd.Dot = Make("dot");
			nd.Dot2 = Make("dot2");
			var s = nd.Number.Append(nd.Dot).Append(nd.Dot2).Select(go => go.AddComponent<UISprite>()).ToArray();
			nd.NumberCount = 7;
			nd.texturename = "n";
			nd.texturenameAfter = "_s";
			nd.isAdjustPosition = true;
			nd.DefaultPosition = 10;
			nd.AdjustRate = 5;
			// 1234 is padded to seven digits with its three leading zeros hidden and Dot2 shown,
			// and x ends at 30 with DefaultPosition 10 and AdjustRate 5.
			nd.SetNumber(1234);
			Assert.Equal("n0_s n0_s n0_s n1_s n2_s n3_s n4_s", string.Join(" ", s.Take(7).Select(d => d.spriteName)));
			Assert.Equal(new[] { 0f, 0, 0, 1, 1, 1, 1, 0, 1 }, s.Select(d => d.alpha));
			Assert.Equal(30, nd.transform.localPosition.x);
			nd.SetNumber(123456);
			Assert.Equal(new[] { 0f, 1, 1, 1, 1, 1, 1, 0, 1 }, s.Select(d => d.alpha));
			nd.SetNumber(1234567);
			Assert.All(s, d => Assert.Equal(1, d.alpha));
			// Zero still shows its last digit as n0_s, with both dots hidden.
			nd.SetNumber(0);
			Assert.Equal(new[] { 0f, 0, 0, 0, 0, 0, 1, 0, 0 }, s.Select(d => d.alpha));
			Assert.Equal("n0_s", s[6].spriteName);
			nd.isZeroOnFrontAvailable = true;
			nd.SetNumber(1234567);
			nd.SetNumber(5);
			// With isZeroOnFrontAvailable, the leading zeros of 5 stay visible.
			Assert.All(s.Take(7), d => Assert.Equal(1, d.alpha));
		}

		[Fact]
		public void UIRootAdjuster_HeightForWidth()
		{
			try
			{
				foreach (var (w, h, height) in new[] { (960, 640, 960), (1080, 2340, 1386) })
				{
					Engine.Reset();
					Screen.width = w;
					Screen.height = h;
					var root = Make("UIRoot").AddComponent<UIRoot>();
					root.minimumHeight = 320;
					root.maximumHeight = 1536;
					root.gameObject.AddComponent<UIRootAdjuster>();
					Frame();
					Assert.Equal($"{height} 1 {int.MaxValue}", $"{root.manualHeight} {root.minimumHeight} {root.maximumHeight}");
				}
			}
			finally
			{
				// Screen sizes are static, so they are restored for later tests, such as the
				// button test that clicks at the centre of 960 by 640.
				Screen.width = 960;
				Screen.height = 640;
			}
		}

		[Fact]
		public void SmallParts()
		{
			Engine.Reset();
			var timed = Make("timed");
			// Timer 1 keeps the object through 0.9 s and removes it by 1.1 s.
			timed.AddComponent<DestroyByTimer>().Timer = 1;
			var fx = Make("fx");
			var emitter = fx.AddComponent<ParticleEmitter>();
			fx.AddComponent<ParticleEraser>().emitter = new[] { emitter };
			// Destroy with 2 zeroes the emitter at once and removes fx after 2 s, so it is still
			// there at 1.9 s and gone at 2.1 s.
			fx.SendMessage("Destroy", 2);
			Assert.Equal(new[] { 0f, 0 }, new[] { emitter.minEmission, emitter.maxEmission });
			var model = Make("model");
			// At 30 degrees per second the model turns 33 degrees in 1.1 s, holds through the 0.8
			// s stop, then gains 6 in 0.2 s to reach 39.
			model.AddComponent<ModelRotator>().Speedy = 30;
			Run(0.9f);
			Assert.True(timed);
			Run(0.2f);
			Assert.False(timed);
			model.SendMessage("StopRotation");
			Run(0.8f);
			Assert.True(fx);
			Assert.Equal(33, model.transform.localEulerAngles.y, 1);
			model.SendMessage("StartRotation");
			Run(0.2f);
			Assert.False(fx);
			Assert.Equal(39, model.transform.localEulerAngles.y, 1);
			foreach (var english in new[] { 0, 1 })
			{
				PlayerPrefs.SetInt("isEnglish", english);
				var poster = Make("poster").AddComponent<Renderer>();
				poster.gameObject.AddComponent<OrderSwap>().tex = new Texture { name = "en" };
				Frame();
				Assert.Equal(english == 1, poster.material.mainTexture != null);
			}
			var mother = Make("mother").AddComponent<Probe>();
			var zone = Make("zone");
			zone.AddComponent<BoxCollider>().isTrigger = true;
			var send = zone.AddComponent<ColliderSendMessage>();
			send.Mother = mother.gameObject;
			send.name = "Ping";
			// The trigger at the origin overlaps each new controller body on the next frame; only
			// the layer 11 body makes Mother hear anything, so the count goes 0 then 1, and each
			// body is destroyed before the next is made.
			foreach (var layer in new[] { 0, 11 })
			{
				var body = Make("body");
				body.layer = layer;
				body.AddComponent<CharacterController>();
				Frame();
				Assert.Equal(layer / 11, mother.Heard.Count);
				Object.Destroy(body);
			}
		}

		[Fact]
		public void GAUser_QueuesGivenFields()
		{
			GA_Queue.Items.Clear();
			var user = new GA_User();
			user.NewUser(GA_User.Gender.Female, 1990, 0);
			user.NewUser(GA_User.Gender.Male, 0, null, "ios", null, "android", "phone", "os", "9", "sdk", "ad");
			user.NewUser(GA_User.Gender.Unknown, null, 3, "i", "a", "p", "d", "o", "v", "s", "ip", "is", "ic", "ig", "ia", "ik", "fb", "ad");
			Assert.Contains("Warning: GA: No data to send", Output(() => user.NewUser(GA_User.Gender.Unknown, 0, null)));
			Assert.Equal(3, GA_Queue.Items.Count);
			Assert.All(GA_Queue.Items, i => Assert.Equal(GA_Submit.CategoryType.GA_User, i.type));
			var p = GA_Queue.Items.Select(i => i.parameters).ToArray();
			// Zero and null arguments are dropped except a friend count of 0: the first call keeps
			// 3 keys, the second loses birth year 0 and the null strings (8), the third loses the
			// unknown gender (16), and the fourth has nothing left, so it only warns.
			Assert.Equal("3 F 1990 0", $"{p[0].Count} {p[0]["gender"]} {p[0]["birth_year"]} {p[0]["friend_count"]}");
			Assert.Equal("8 M ios phone ad", $"{p[1].Count} {p[1]["gender"]} {p[1]["ios_id"]} {p[1]["device"]} {p[1]["androidadid"]}");
			Assert.Equal("16 3 ip ik fb ad", $"{p[2].Count} {p[2]["friend_count"]} {p[2]["installpublisher"]} {p[2]["installkeyword"]} {p[2]["facebookid"]} {p[2]["androidadid"]}");
		}

		[Fact]
		public void MD5Wrapper_HexDigest()
		{
			// Lowercase hex of the 16-byte digest; the third input checks non-ASCII text.
			Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", MD5Wrapper.Md5Sum(""));
			Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Wrapper.Md5Sum("abc"));
			Assert.Equal("994153c00f89d54b67cc40ff703a29a5", MD5Wrapper.Md5Sum("ホラー"));
		}

		[Fact]
		public void EventButtonExample_Click()
		{
			Engine.Reset();
			var button = Make("button").AddComponent<EventButtonExample>();
			// AddComponent awakens the button on an active object, which sets the static instance.
			Assert.Same(button, EventButtonExample.instance);
			object got = null;
			button.addEventListener("click", data => got = data);
			GUI.click = new Vector2(10, 10);
			Frame();
			Assert.Null(got);
			// (480, 320) is the centre of the 960 by 640 screen, where the button lies; (10, 10)
			// misses it.
			GUI.click = new Vector2(480, 320);
			Frame();
			Assert.Equal("hello", got);
		}

		[Fact]
		public void Inventory_Examples()
		{
			Engine.Reset();
			var db = new InvDatabase();
			db.items.Add(new InvBaseItem { id = 7, slot = Slot.Weapon, minItemLevel = 3, maxItemLevel = 5 });
			db.items.Add(new InvBaseItem { id = 8, slot = Slot.Shield });
			InvDatabase.list.Clear();
			InvDatabase.list.Add(db);
			var hero = Make("hero");
			// Unknown id 99 is skipped; after one frame EquipItems has equipped 7 and 8 and
			// removed itself, leaving an InvEquipment.
			hero.AddComponent<EquipItems>().itemIDs = new[] { 7, 8, 99 };
			Frame();
			Assert.Null(hero.GetComponent<EquipItems>());
			var eq = hero.GetComponent<InvEquipment>();
			var sword = eq.GetItem(Slot.Weapon);
			Assert.Equal(new[] { 7, 8 }, new[] { sword.id, eq.GetItem(Slot.Shield).id });
			Assert.InRange(sword.itemLevel, 3, 5);
			var other = Make("other").AddComponent<InvEquipment>();
			var random = Make("random").AddComponent<EquipRandomItem>();
			// No error output means a handler ran, since an unhandled OnClick would log one, and
			// it accepts a missing equipment.
			Assert.DoesNotContain("Error", Output(() => Click(random)));
			random.equipment = other;
			Click(random);
			var got = other.GetItem(Slot.Weapon) ?? other.GetItem(Slot.Shield);
			Assert.Same(db.items[got.id], got.baseItem);
			var slot = Make("slot").AddComponent<UIEquipmentSlot>();
			slot.slot = Slot.Weapon;
			var axe = UIItemSlot.heldItem = new InvGameItem(9, db.items[0]);
			// The slot ignores clicks until it has equipment; then a click swaps the held axe into
			// the weapon slot and picks up the sword.
			Click(slot);
			Assert.Same(axe, UIItemSlot.heldItem);
			slot.equipment = eq;
			Click(slot);
			Assert.Same(axe, eq.GetItem(Slot.Weapon));
			Assert.Same(sword, UIItemSlot.heldItem);
			var cell = Make("bag").AddComponent<UIStorageSlot>();
			cell.slot = 2;
			// A storage slot likewise needs a storage; then the held sword goes into slot 2 and
			// the hand is empty.
			Click(cell);
			Assert.Same(sword, UIItemSlot.heldItem);
			cell.storage = cell.gameObject.AddComponent<UIItemStorage>();
			Click(cell);
			Assert.Same(sword, cell.storage.GetItem(2));
			Assert.Null(UIItemSlot.heldItem);
			var hand = Make("hand").AddComponent<InvAttachmentPoint>();
			var prefab = Engine.Prefab("Sword");
			prefab.transform.localScale = new Vector3(2, 2, 2);
			// Attach parents a copy of the prefab to the hand with its scale reset from 2 to one,
			// gives the same copy for the same prefab, and Attach(null) removes it by the next
			// frame.
			var held = hand.Attach(prefab);
			Assert.Same(hand.transform, held.transform.parent);
			Assert.Equal(Vector3.one, held.transform.localScale);
			Assert.Same(held, hand.Attach(prefab));
			hand.Attach(null);
			Frame();
			Assert.False(held);
		}

		[Fact]
		public void StorageBase_OneInstance()
		{
			// The instance is made on first use and the same object is returned after that.
			Assert.NotNull(StorageBase.Instance);
			Assert.Same(StorageBase.Instance, StorageBase.Instance);
		}
	}
}
