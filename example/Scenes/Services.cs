// The services object that the game keeps across scenes (ads, in-app, social, analytics).
using System.Collections.Generic;
using UnityEngine;
using Torronor;

namespace Scenes
{
	public static class Services
	{
		/// <summary>
		/// The shop's coin packs and upgrades, as ShopManager and the InAppItems name them.
		/// </summary>
		public static readonly List<string> Skus = new List<string> {
			"item099a", "item199a", "item299a", "item399a", "item499a", "item899a",
			"item1599a", "item2499a", "item2699a", "item6399a", "item12499a" };

		/// <summary>
		/// Builds the services object once; later scenes find it kept.
		/// </summary>
		public static void Ensure()
		{
			if (GameObject.Find("[Services]") != null) return;
			GameObject go = new GameObject("[Services]");
			Object.DontDestroyOnLoad(go);

			go.AddComponent<HTTPClientMain>().url = Host.AdsUrl;
			TorronorAdManager ads = go.AddComponent<TorronorAdManager>();
			ads.userId = "player";
			ads.gameId = "game";
			ads.gameVersion = Constants.VERSION;
			ads.autoLoadAd = Host.AdsUrl != "";
			ads.moregamebackScene = "MenuScene";

			go.AddComponent<OpenIABEventManager>();
			InAppManager inApp = go.AddComponent<InAppManager>();
			inApp.skuListAndroid = Skus;

			GoogleAnalyticManager analytics = go.AddComponent<GoogleAnalyticManager>();
			analytics.googleAnalytic = go.AddComponent<GoogleAnalyticsV3>();

			FBManager fb = go.AddComponent<FBManager>();
			fb.InitFacebook = true;
			fb.InitGCM = true;
			fb.InitAdFlyer = true;

			GameObject update = new GameObject("PopupUpdate");
			update.transform.parent = go.transform;
			update.transform.position = Vector3.one * 1500;
			update.AddComponent<TorronorPopupUpdate>().txtMessage = Kit.Label("txtMessage", update.transform, "");

			GameObject exit = new GameObject("PopupExit");
			exit.transform.parent = go.transform;
			exit.transform.localPosition = Vector3.one * 2000;
			GameObject slot = new GameObject("ItemAdExit");
			slot.transform.parent = exit.transform;
			slot.AddComponent<UITexture>();
			ItemAd itemAd = slot.AddComponent<ItemAd>();
			itemAd.displayType = DisplayTypeAd.Big;
			itemAd.idAd = 100;
			slot.SetActive(false);
			exit.AddComponent<TorronorPopupExit>().itemAd = itemAd;
		}
	}
}
