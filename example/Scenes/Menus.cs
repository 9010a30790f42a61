// The menu scenes: Loading, MenuScene, MapScene, ShopScene and EndGoku, and the sound manager and
// confirm popup that every scene needs. Shown things stay within x/y ±1000 (the example hides what is parked there).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Torronor;

namespace Scenes
{
	public static class Menus
	{
		/// <summary>
		/// Sound() turns each name into a clip through Kit.Clip, in this order.
		/// </summary>
		static readonly string[] musics = { Constants.MENU_MUSIC, Constants.MAIN_MUSIC, "Stage_A", "Stage_B", "Boss_A", "Boss_B", "time_tick" };

		static readonly string[] sounds = { "button_click", "Attack_Fire_02", "Attack_Sword_01", "Cha_Jump_01", "Power_Up_01",
			"break", "defeat", "victory", "eat_coin", "eat_kame", "eat_life", "enemy_die", "explosion_single", "kame",
			"lose_life1", "pic_hit", "pic_skill1", "pic_skill2", "ten_hit", "ten_skill1", "ten_skill2", "ten_skill3",
			"ve_attack", "ve_haha", "ve_hurt" };

		/// <summary>
		/// Each scene name maps to the method that builds that scene.
		/// </summary>
		public static void Register()
		{
			Engine.RegisterScene("Loading", Loading);
			Engine.RegisterScene("MenuScene", Menu);
			Engine.RegisterScene("MapScene", Map);
			Engine.RegisterScene("ShopScene", Shop);
			Engine.RegisterScene("EndGoku", EndGoku);
		}

		/// <summary>
		/// The scene's SoundManager with a named clip for every music and sound the game plays.
		/// </summary>
		public static SoundManager Sound()
		{
			// Each call builds a new manager with fresh lists. Menu, Map, Shop and EndGoku each
			// call it once; Loading does not.
			SoundManager sound = Kit.Obj("SoundManager").AddComponent<SoundManager>();
			sound.musics = new List<AudioClip>();
			sound.sounds = new List<AudioClip>();
			foreach (string name in musics) sound.musics.Add(Kit.Clip(name));
			foreach (string name in sounds) sound.sounds.Add(Kit.Clip(name));
			return sound;
		}

		/// <summary>
		/// The confirm popup: its panel waits at y 1500 and slides in; the fade shows behind it.
		/// </summary>
		public static PopupConfirm Confirm()
		{
			// Both tweens start at the waiting state, the panel at y 1500 and the fade at alpha 0,
			// run for 0.3 s, and are left disabled when built.
			GameObject go = Kit.Obj("PopupConfirm");
			PopupConfirm popup = go.AddComponent<PopupConfirm>();
			popup.fade = Kit.Sprite("fade", go.transform, "fade").gameObject;
			popup.panelPopup = Kit.Obj("panelPopup", go.transform, 0, 1500);
			popup.txtTitle = Kit.Label("txtTitle", popup.panelPopup.transform, "");
			popup.txtMessage = Kit.Label("txtMessage", popup.panelPopup.transform, "");
			popup.tweenPosition = popup.panelPopup.AddComponent<TweenPosition>();
			popup.tweenPosition.from = new Vector3(0, 1500, 0);
			popup.tweenPosition.duration = 0.3f;
			popup.tweenPosition.enabled = false;
			popup.tweenAlpha = popup.fade.AddComponent<TweenAlpha>();
			popup.tweenAlpha.from = 0;
			popup.tweenAlpha.duration = 0.3f;
			popup.tweenAlpha.enabled = false;
			return popup;
		}

		/// <summary>
		/// Loading gets services but no sound or popup. The light and full logo start hidden, and
		/// LoadingClip, on the same object, later shows them.
		/// </summary>
		static void Loading()
		{
			Services.Ensure();
			LoadingManager loading = Kit.Obj("Loading").AddComponent<LoadingManager>();
			loading.light = Kit.Sprite("light", loading.transform, "light").gameObject;
			loading.rotate = loading.light.AddComponent<Rotate>();
			loading.light.SetActive(false);
			loading.full = Kit.Sprite("full", loading.transform, "loading_full").gameObject;
			loading.full.SetActive(false);
			loading.gameObject.AddComponent<LoadingClip>();
		}

		static void Menu()
		{
			Services.Ensure();
			Sound();
			Confirm();
			MenuManager menu = Kit.Obj("Menu").AddComponent<MenuManager>();
			menu.buttonSound = Kit.Sprite("ButtonSound", menu.transform, "SOUND_ON");
			menu.buttonMusic = Kit.Sprite("ButtonMusic", menu.transform, "MUSIC_ON");
			AdSlots.Build(menu.transform);
		}

		/// <summary>
		/// The worlds sit 300 apart, and ScrollSwipe's step is also 300, so one swipe moves exactly
		/// one world.
		/// </summary>
		static void Map()
		{
			Services.Ensure();
			Sound();
			MapManager map = Kit.Obj("Map").AddComponent<MapManager>();
			map.worldGroup = Kit.Obj("WorldGroup", map.transform).transform;
			map.scrollView = Scroll("ScrollWorlds", map.worldGroup);
			map.scrollView.gameObject.AddComponent<ScrollSwipe>().step = 300;
			map.levelWorldList = new List<Transform>();
			map.dotList = new List<GameObject>();
			for (int i = 1; i <= GameSharedPref.MAX_WORLD; i++)
			{
				MapItemWorld world = Kit.Sprite("World" + i, map.scrollView.transform, "khung_map").gameObject.AddComponent<MapItemWorld>();
				// World i sits at (i - 1) × 300, so world 1 is at 0 and world 3 at 600. Each world
				// also gets its own hidden dot.
				world.transform.localPosition = new Vector3((i - 1) * 300, 0, 0);
				world.worldId = i;
				world.mapName = "World " + i;
				world.txtWorldName = Kit.Label("txtWorldName", world.transform, world.mapName);
				map.levelWorldList.Add(world.transform);
				GameObject dot = Kit.Sprite("Dot" + i, map.worldGroup, "dot_active").gameObject;
				dot.SetActive(false);
				map.dotList.Add(dot);
			}
			// The back effect is parented under the first world.
			map.effectBack = Kit.Sprite("EffectBack", map.levelWorldList[0], "effect_back").transform;

			// The level list is parked 1000 down and made inactive at the end of the method.
			map.levelGroup = Kit.Obj("LevelGroup", map.transform, 0, -1000).transform;
			map.txtRuntime = Kit.Label("txtRuntime", map.levelGroup, "");
			map.scrollViewChild = Scroll("ScrollLevels", map.levelGroup);
			map.gridChild = Kit.Obj("GridLevels", map.scrollViewChild.transform).AddComponent<UIGrid>();
			map.levelItemList = new List<GameObject>();
			for (int i = 1; i <= GameSharedPref.MAX_LEVEL; i++)
			{
				MapItemLevel level = Kit.Sprite("Level" + i, map.gridChild.transform, "khung_level").gameObject.AddComponent<MapItemLevel>();
				// The levels sit 150 apart, and only the last (i == MAX_LEVEL) is marked as the
				// boss level.
				level.transform.localPosition = new Vector3((i - 1) * 150, 0, 0);
				level.level = i;
				level.levelBoss = i == GameSharedPref.MAX_LEVEL;
				level.txtScore = Kit.Label("txtScore", level.transform, "");
				level.txtLevel = Kit.Label("txtLevel", level.transform, "");
				map.levelItemList.Add(level.gameObject);
			}
			map.levelGroup.gameObject.SetActive(false);
		}

		/// <summary>
		/// The panel and the scroll view share one object, which is the object that ScrollSwipe
		/// later moves.
		/// </summary>
		static UIScrollView Scroll(string name, Transform parent)
		{
			GameObject go = Kit.Obj(name, parent);
			go.AddComponent<UIPanel>();
			return go.AddComponent<UIScrollView>();
		}

		static void Shop()
		{
			Services.Ensure();
			Sound();
			Confirm();
			ShopManager shop = Kit.Obj("Shop").AddComponent<ShopManager>();
			shop.txtCoin = Kit.Label("txtCoin", shop.transform, "");
			shop.shop = Kit.Obj("PanelShop", shop.transform).transform;
			// The in-app panel is parked 1500 to the right of the main shop panel.
			shop.shopInApp = Kit.Obj("PanelInApp", shop.transform, 1500).transform;
			shop.buttonShop = Kit.Sprite("ButtonShop", shop.transform, "btn_shop").gameObject;
			shop.buttonShop.SetActive(false);
			shop.IconHeart = Kit.Sprite("IconHeart", shop.transform, "icon_heart").transform;
			shop.IconKame = Kit.Sprite("IconKame", shop.transform, "icon_kame").transform;
			shop.IconPower = Kit.Sprite("IconPower", shop.transform, "icon_power").transform;
			// All three icons start at (-622, -597).
			foreach (Transform icon in new[] { shop.IconHeart, shop.IconKame, shop.IconPower })
				icon.localPosition = new Vector3(-622, -597, 0);

			// The three rows stack at y -300, 0 and 300 under the shop panel.
			Upgrade("ShopHeart", "Life", ShopItemType.Heart, "icon_heart", shop.shop, -300);
			Upgrade("ShopKame", "Kame", ShopItemType.Kame, "icon_kame", shop.shop, 0);
			Upgrade("ShopPower", "Power", ShopItemType.Power, "icon_power", shop.shop, 300);

			// These four SKUs are among the ones in Services.Skus. Each object is named after its
			// coin count, for example Pack2500.
			Pack("item099a", 1000, 0.99f, shop.shopInApp);
			Pack("item199a", 2500, 1.99f, shop.shopInApp);
			Pack("item499a", 7000, 4.99f, shop.shopInApp);
			Pack("item899a", 15000, 8.99f, shop.shopInApp);
		}

		/// <summary>
		/// An upgrade row: six slots, each holding the icon that shows one tier.
		/// </summary>
		static void Upgrade(string name, string title, ShopItemType type, string icon, Transform parent, float y)
		{
			ShopItem item = Kit.Obj(name, parent, 0, y).AddComponent<ShopItem>();
			item.title = title;
			item.type = type;
			item.txtTitle = Kit.Label("txtTitle", item.transform, "");
			item.txtCoin = Kit.Label("txtCoin", item.transform, "");
			item.txtMoney = Kit.Label("txtMoney", item.transform, "");
			item.maxSprite = Kit.Sprite("max", item.transform, "max_level").gameObject;
			item.iconList = new List<GameObject>();
			for (int i = 1; i <= 6; i++)
			{
				// The slots sit at x 60 to 360 (i × 60). Each icon is named after its row, for
				// example ShopHeartIcon3.
				GameObject slot = Kit.Obj("Slot" + i, item.transform, i * 60, 0);
				item.iconList.Add(Kit.Sprite(name + "Icon" + i, slot.transform, icon).gameObject);
			}
		}

		static void Pack(string sku, int coin, float money, Transform parent)
		{
			InAppItem item = Kit.Obj("Pack" + coin, parent).AddComponent<InAppItem>();
			item.sku = sku;
			item.coin = coin;
			item.money = money;
			item.txtCoin = Kit.Label("txtCoin", item.transform, "");
			item.txtMoney = Kit.Label("txtMoney", item.transform, "");
		}

		static void EndGoku()
		{
			Services.Ensure();
			Sound();
			Confirm();
			Kit.Obj("EndGoku").AddComponent<EndGokuManager>();
		}
	}

	/// <summary>
	/// The loading screen's animation clip: it plays LoadingManager's animation events in order over three
	/// seconds (the light turns, the full logo, the light off, then the menu). The skip button
	/// (`click Loading OnClickSkip`) leaves before it ends.
	/// </summary>
	public class LoadingClip : MonoBehaviour
	{
		void Start()
		{
			StartCoroutine(Play());
		}

		/// <summary>
		/// In total, the light shows at 0.5 s, the full logo at 1.5 s, the light hides at 2.5 s,
		/// and the menu follows at 3 s.
		/// </summary>
		IEnumerator Play()
		{
			// Loading() added this component to the same object as LoadingManager, so the lookup
			// finds it.
			LoadingManager loading = GetComponent<LoadingManager>();
			yield return new WaitForSeconds(0.5f);
			loading.ShowLight();
			yield return new WaitForSeconds(1f);
			loading.ShowFull();
			yield return new WaitForSeconds(1f);
			loading.HideLight();
			yield return new WaitForSeconds(0.5f);
			loading.GotoMenu();
		}
	}

	/// <summary>
	/// A player's swipe over the world list (`click ScrollWorlds Next|Previous`): the drag starts, the
	/// scroll view moves one world over, and it stops there, as NGUI reports a finished drag.
	/// </summary>
	public class ScrollSwipe : MonoBehaviour
	{
		public float step;

		/// <summary>
		/// Next moves the content left, toward negative x, which brings the following world into
		/// view.
		/// </summary>
		public void Next() { Swipe(-step); }

		public void Previous() { Swipe(step); }

		void Swipe(float dx)
		{
			UIScrollView view = GetComponent<UIScrollView>();
			// Either callback is called only when something is attached to it.
			if (view.onDragStarted != null) view.onDragStarted();
			// x stays between -step × (worlds - 1) and 0. For example, with 4 worlds and step 300
			// the range is -900 to 0, so Next at -900 stays at -900.
			float x = Mathf.Clamp(transform.localPosition.x + dx, -step * (MapManager.Instance.levelWorldList.Count - 1), 0);
			transform.localPosition = new Vector3(x, 0, 0);
			if (view.onStoppedMoving != null) view.onStoppedMoving();
		}
	}
}
