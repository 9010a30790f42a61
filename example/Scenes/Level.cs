// MainGameScene: the managers, the HUD (tk2d), the result and pause popups (NGUI), the camera and the pool;
// the saved world and level decide the rest (levels 1-6: LevelContent, level 7: Bosses).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using PathologicalGames;
using Torronor;

namespace Scenes
{
	public static class Level
	{
		public const int GroundLayer = 8, PlayerLayer = 9, HurtLayer = 10, PlatformLayer = 11;

		/// <summary>
		/// The pool "Pools". Set before Bosses.Build runs: it adds its prefabs to Pool.prefabs (the pool's
		/// Awake, which registers it, comes after the builder returns).
		/// </summary>
		public static SpawnPool Pool;
		/// <summary>The CameraPoint box that bounds the camera (Bosses.Build may move or resize it).</summary>
		public static BoxCollider2D CameraBox;
		/// <summary>Where the hero spawns.</summary>
		public static Transform Begin;

		public static void Register()
		{
			Engine.RegisterScene("MainGameScene", Build);
		}

		static void Build()
		{
			Services.Ensure();
			int world = GameSharedPref.GetCurrentWorld();
			bool boss = GameSharedPref.GetCurrentLevel() == GameSharedPref.MAX_LEVEL;

			Menus.Sound();
			LevelManager level = Kit.Obj("LevelManager").AddComponent<LevelManager>();
			// Example-only key: a shorter clock for trying the timer.
			level.time = PlayerPrefs.GetInt("level_time") > 0 ? PlayerPrefs.GetInt("level_time") : 150;
			level.levelBoss = boss;
			Kit.Obj("GameManager").AddComponent<GameManager>();

			Pool = Kit.Obj("Pools").AddComponent<SpawnPool>();
			Pool.poolName = PoolUtils.POOL_KEY;
			LevelPrefabs.Fill(Pool.prefabs);

			GameObject ground = Kit.Obj("Ground", null, 210, -0.5f);
			ground.layer = GroundLayer;
			Kit.Box(ground, 460, 1, false);

			GameObject cameraPoint = Kit.Obj("CameraPoint", null, 208.5f, 0);
			cameraPoint.tag = Tags.CAMERA_POINT;
			CameraBox = Kit.Box(cameraPoint, 427, 20, true); // x -5 to 422
			CameraBox.enabled = false; // only its size is read: kept out of the physics

			Transform camera = Camera();
			ControllerManager controller = Hud(camera);
			controller.txtTimer.text = Utils.ConvertSecondToTimer(level.time);
			Popups(controller);

			// Example-only key: start further along the level to reach a part with a short walk.
			Begin = Kit.Obj("BeginPoint", null, PlayerPrefs.GetInt("begin_x"), 0).transform;
			Begin.gameObject.AddComponent<BeginPoint>();

			if (boss) Bosses.Build(world);
			else LevelContent.Build();
			Kit.Obj("LevelView").AddComponent<LevelView>();
		}

		static Transform Camera()
		{
			GameObject go = Kit.Obj("Main Camera");
			go.AddComponent<tk2dCamera>().CameraSettings.orthographicSize = 5;
			go.AddComponent<SmoothFollow>();
			return go.transform;
		}

		/// <summary>
		/// The in-level HUD under the camera ("[UI]"): buttons, lives, beams, coins, power, timer, help panel,
		/// tutorial, joystick and the world backgrounds.
		/// </summary>
		static ControllerManager Hud(Transform camera)
		{
			Transform ui = Kit.Obj("[UI]", camera, 0, 0).transform;
			ui.localPosition = new Vector3(0, 0, 10);
			ControllerManager c = Kit.Obj("ControllerManager").AddComponent<ControllerManager>();

			c.buttonLeft = Button("ButtonLeft", ui, -6, -3.5f, "left_button");
			c.buttonRight = Button("ButtonRight", ui, -4.2f, -3.5f, "right_button");
			c.buttonRight1 = Button("ButtonRight1", ui, -3.4f, -3.5f, "right_button1");
			c.buttonJump = Button("ButtonJump", ui, 6.2f, -3.5f, "jump_button");
			c.buttonFighting = Button("ButtonPunch", ui, 4.4f, -3.5f, "punch_button");
			// The game hides the fire button by moving it to ten times its local position: the anchor keeps
			// its local y large, so that the hidden place is past 1000, where `show` leaves it out.
			Transform fireAnchor = Kit.Obj("AnchorFire", ui, 6.2f, -105).transform;
			c.buttonFire = Button("ButtonFire", fireAnchor, 0, 103, "fire_button");
			// The scene's button messages (tk2dButton's target and message in the inspector).
			c.buttonLeft.ButtonDownEvent += c.OnClickMoveLeftDown;
			c.buttonLeft.ButtonUpEvent += c.OnClickMoveLeftUp;
			c.buttonRight.ButtonDownEvent += c.OnClickMoveRightDown;
			c.buttonRight.ButtonUpEvent += c.OnClickMoveRightUp;
			c.buttonRight1.ButtonDownEvent += c.OnClickMoveRightDown;
			c.buttonRight1.ButtonUpEvent += c.OnClickMoveRightUp;

			c.lifeList = Icons("Lives", ui, 3.4f, "life");
			c.beamList = Icons("Beams", ui, 2.7f, "beam");
			c.panelCoin = Kit.Obj("PanelCoin", ui, -5.8f, 4.2f).transform;
			c.panelCoin.gameObject.AddComponent<tk2dSprite>().SetSprite("coin_icon");
			c.txtCoin = Kit.Text("txtCoin", c.panelCoin, "0");
			Transform power = Kit.Obj("PanelPower", ui, -3, 4.2f).transform;
			c.txtPower = Kit.Text("txtPower", power, "0");
			Transform timer = Kit.Obj("PanelTimer", ui, 0, 4.2f).transform;
			c.txtTimer = Kit.Text("txtTimer", timer, "00:00");

			c.tutorial = Kit.Obj("Tutorial", ui, 0, 0);
			c.tutorial.AddComponent<tk2dSprite>().SetSprite("tutorial");
			c.buttonSkip = Button("ButtonSkip", c.tutorial.transform, 5, 3, "skip_button");

			c.etcLeft = Kit.Obj("JoystickLeft", ui, -6, -2).AddComponent<ETCButton>();
			c.etcRight = Kit.Obj("JoystickRight", ui, -4, -2).AddComponent<ETCButton>();

			Transform bg = Kit.Obj("Backgrounds", camera, 0, 0).transform;
			bg.localPosition = new Vector3(0, 0, 20);
			c.bg1s = Backgrounds(bg, 1);
			c.bg2s = Backgrounds(bg, 2);
			c.bg3s = Backgrounds(bg, 3);
			c.bg4s = Backgrounds(bg, 4);

			GameObject help = Kit.Obj("PanelHelp", ui, 0, -10);
			help.AddComponent<PanelHelp>().txtHelp = Kit.Text("txtHelp", help.transform, "");
			return c;
		}

		static tk2dButton Button(string name, Transform parent, float x, float y, string sprite)
		{
			GameObject go = Kit.Obj(name, parent, x, y);
			go.AddComponent<tk2dSprite>().SetSprite(sprite);
			return go.AddComponent<tk2dButton>();
		}

		/// <summary>
		/// Six HUD slots; each one's first child is the filled icon.
		/// </summary>
		static List<LifeAndPowerIcon> Icons(string name, Transform ui, float y, string sprite)
		{
			Transform panel = Kit.Obj(name, ui, -6.5f, y).transform;
			var list = new List<LifeAndPowerIcon>();
			for (int i = 1; i <= 6; i++)
			{
				GameObject slot = Kit.Obj(sprite + i, panel, i * 0.5f, 0);
				slot.AddComponent<tk2dSprite>().SetSprite(sprite + "_slot");
				Kit.Obj("Full", slot.transform).AddComponent<tk2dSprite>().SetSprite(sprite);
				list.Add(slot.AddComponent<LifeAndPowerIcon>());
			}
			return list;
		}

		static GameObject[] Backgrounds(Transform parent, int world)
		{
			return new[] { "sky", "hills" }.Select(part =>
			{
				GameObject go = Kit.Obj("bg" + world + "_" + part, parent);
				go.AddComponent<tk2dSprite>().SetSprite("bg" + world + "_" + part);
				go.SetActive(false);
				return go;
			}).ToArray();
		}

		/// <summary>
		/// The NGUI root with the result and settings popups, UIMainManager, and the confirm popup.
		/// Buttons are `click PopupX OnClickY`.
		/// </summary>
		static void Popups(ControllerManager controller)
		{
			GameObject root = Kit.Obj("UIRoot");
			GameObject block = Kit.Obj("BlockUI");
			UIMainManager main = Kit.Obj("UIMainManager").AddComponent<UIMainManager>();
			main.uiRoot = root;
			main.blockUI = block;
			main.buttonPause = Button("ButtonPause", controller.panelCoin.parent, 6.8f, 4.2f, "pause_button");

			GameObject victory = Kit.Obj("PopupVictory", root.transform);
			PopupVictory v = victory.AddComponent<PopupVictory>();
			v.effectList = Enumerable.Range(1, 5).Select(i =>
			{
				GameObject e = Kit.Sprite("Effect" + i, victory.transform, "victory_effect" + i).gameObject;
				e.SetActive(false);
				return e;
			}).ToList();
			v.txtCoin = Kit.Label("txtCoin", victory.transform, "0");
			v.txtHighest = Kit.Label("txtHighest", victory.transform, "");
			v.txtClock = Kit.Label("txtClock", victory.transform, "");
			v.clock = Kit.Sprite("Clock", victory.transform, "clock").gameObject;
			v.panelButton = Kit.Obj("PanelButton", victory.transform, 0, 1000).transform; // slides in to -249
			v.buttonNext = Kit.Sprite("ButtonNext", v.panelButton, "next_button").gameObject;
			Kit.Sprite("ButtonReplay", v.panelButton, "replay_button");
			Kit.Sprite("ButtonMenu", v.panelButton, "menu_button");
			v.parentAnchor = victory.transform;
			v.coinSpriteAnchor = Kit.Obj("CoinAnchor", victory.transform, -100, 50).transform;
			victory.SetActive(false);
			main.popupVictory = victory;

			GameObject defeat = Kit.Obj("PopupDefeat", root.transform);
			PopupDefeat d = defeat.AddComponent<PopupDefeat>();
			d.txtCoin = Kit.Label("txtCoin", defeat.transform, "0");
			d.panelButton = Kit.Obj("PanelButton", defeat.transform, 0, 1000).transform; // slides in to -238
			d.gridButton = d.panelButton.gameObject.AddComponent<UIGrid>();
			foreach (string b in new[] { "replay", "map", "home", "shop" })
				Kit.Sprite("Button" + b, d.panelButton, b + "_button");
			defeat.SetActive(false);
			main.popupDefeat = defeat;

			GameObject finish = Kit.Obj("PopupFinishBoss", root.transform);
			PopupFinishBoss f = finish.AddComponent<PopupFinishBoss>();
			f.buttonTouch = Kit.Sprite("ButtonTouch", finish.transform, "touch_button").transform;
			f.buttonTouch.localPosition = new Vector3(0, -600, 0); // slides in to -293
			f.lightS = Kit.Sprite("Light", finish.transform, "light").gameObject;
			f.lightS.SetActive(false);
			f.mainFull = Kit.Sprite("MainFull", finish.transform, "main_full").gameObject;
			f.mainFull.SetActive(false);
			f.stars = Enumerable.Range(1, 5).Select(i =>
			{
				GameObject star = Kit.Sprite("Star" + i, finish.transform, "star").gameObject;
				star.AddComponent<TweenAlpha>().enabled = false;
				star.AddComponent<TweenScale>().enabled = false;
				star.SetActive(false);
				return star;
			}).ToList();
			finish.SetActive(false);
			main.popupFinishBoss = finish;

			GameObject settings = Slider("PopupSettings", root.transform);
			PopupSettings s = settings.AddComponent<PopupSettings>();
			s.tweenPosition = settings.GetComponent<TweenPosition>();
			s.tweenAlpha = settings.GetComponent<TweenAlpha>();
			s.buttonMusic = Kit.Sprite("ButtonMusic", settings.transform, "on_button");
			s.buttonSound = Kit.Sprite("ButtonSound", settings.transform, "on_button");
			foreach (string b in new[] { "replay", "map", "menu", "exit" })
				Kit.Sprite("Button" + b, settings.transform, b + "_button");

			Menus.Confirm();

			root.SetActive(false);
			block.SetActive(false);
		}

		/// <summary>
		/// A popup parked above the screen (y 1500) that its TweenPosition slides in and out.
		/// </summary>
		static GameObject Slider(string name, Transform parent)
		{
			GameObject go = Kit.Obj(name, parent, 0, 1500);
			go.AddComponent<UIWidget>();
			TweenPosition move = go.AddComponent<TweenPosition>();
			move.from = new Vector3(0, 1500, 0);
			move.to = Vector3.zero;
			move.duration = 0.3f;
			move.enabled = false;
			TweenAlpha alpha = go.AddComponent<TweenAlpha>();
			alpha.from = 0;
			alpha.to = 1;
			alpha.duration = 0.3f;
			alpha.enabled = false;
			return go;
		}
	}

	/// <summary>
	/// What the screen shows of the world itself: the hero, the camera, the help panel, and the enemies and
	/// platforms near the hero, as OnGUI labels that `show` prints.
	/// </summary>
	public class LevelView : MonoBehaviour
	{
		static string F(float v) { return v.ToString("0.0", CultureInfo.InvariantCulture); }

		void OnGUI()
		{
			Songoku hero = ControllerManager.Instance.songoku;
			if (hero == null) return;
			Vector3 p = hero.transform.position;
			bool help = PanelHelp.Instance.transform.localPosition.y > -5;
			GUI.Label(new Rect(0, 0, 960, 20), "hero " + F(p.x) + "," + F(p.y) + " facing " + (hero.transform.localScale.x < 0 ? "left" : "right")
				+ (hero.isSaiyan ? " saiyan" : "") + (hero.transform.parent != null ? " on " + hero.transform.parent.name : "") + " camera " + F(SmoothFollow.Instance.trans.position.x) + (help ? " help shown" : ""), GUI.skin.label);
			int row = 1;
			foreach (EnemyAI e in FindObjectsOfType<EnemyAI>())
			{
				Vector3 q = e.transform.position;
				if (Mathf.Abs(q.x - p.x) > 8) continue;
				GUI.Label(new Rect(0, 20 * row++, 960, 20), "enemy " + e.aiType + " " + F(q.x) + "," + F(q.y) + " hp " + e.HP
					+ " facing " + (e.FlipFace ? "right" : "left") + (e.isDie ? " dead" : ""), GUI.skin.label);
			}
			foreach (MonoBehaviour m in FindObjectsOfType<MonoBehaviour>())
			{
				if (!(m is PlatformMove || m is TrapBridge || m is TrapPlatform || m is TrapPlatformDrop) || m.transform.parent != null) continue;
				Vector3 q = m.transform.position;
				if (Mathf.Abs(q.x - p.x) <= 8) GUI.Label(new Rect(0, 20 * row++, 960, 20), "platform " + m.name + " " + F(q.x) + "," + F(q.y), GUI.skin.label);
			}
		}
	}
}
