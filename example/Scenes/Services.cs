// The services object that the game keeps across scenes (ads, in-app, social, analytics).
using System.Collections.Generic;
using UnityEngine;
using Torronor;
using RenbeDor;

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
			// A fresh start of the game: the popups' shared flags begin cleared.
			TorronorPopupExit.IsShow = false;
			TorronorPopupUpdate.IsShow = false;
			Textures("new_game", "RenbeDor/Sprites/Common/fade", "RenbeDor/Sprites/Facebook/bg_help",
				"RenbeDor/Sprites/Facebook/send", "RenbeDor/Sprites/Facebook/bg_small_help",
				"RenbeDor/Sprites/Topup/button_exit", "RenbeDor/Sprites/Facebook/texbox");
			Engine.RegisterResource("RenbeDor/Sprites/InputName/box_name", new Texture2D(320, 64));
			Engine.RegisterResource("RenbeDor/Fonts/TAHOMABD", new Font("TAHOMABD"));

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
			fb.oneSignalId = "onesignal-app";
			fb.googleProject = "gcm-project";
			fb.adFlyerKey = "appsflyer-key";
			Kit.Obj("RenbeDorMain", go.transform).AddComponent<RenbeDorMain>().gameObject.AddComponent<RenbeDorDialogs>();

			GameObject update = Kit.Obj("PopupUpdate", go.transform);
			update.transform.position = Vector3.one * 1500;
			update.AddComponent<TorronorPopupUpdate>().txtMessage = Kit.Label("txtMessage", update.transform, "");
			update.AddComponent<PopupUpdateCancel>();

			GameObject exit = Kit.Obj("PopupExit", go.transform);
			exit.transform.localPosition = Vector3.one * 2000;
			ItemAd itemAd = AdSlots.Slot("ItemAdExit", exit.transform, DisplayTypeAd.Big, 100);
			// A tap on the exit ad (`click ItemAdExit OnClick`) is the ad's click and an exit-game ad click.
			itemAd.gameObject.AddComponent<AdExitClick>();
			itemAd.gameObject.SetActive(false);
			exit.AddComponent<TorronorPopupExit>().itemAd = itemAd;
		}

		static void Textures(params string[] paths)
		{
			foreach (string path in paths) Engine.RegisterResource(path, new Texture2D(1, 1));
		}
	}

	/// <summary>
	/// The update popup's cancel button: NGUI calls TorronorPopupUpdate.OnCancel with no callback
	/// (`click PopupUpdate OnClickCancel`; download is `click PopupUpdate OnClickDownload`).
	/// </summary>
	public class PopupUpdateCancel : MonoBehaviour
	{
		public void OnClickCancel()
		{
			GetComponent<TorronorPopupUpdate>().OnCancel(null);
		}
	}

	/// <summary>
	/// What the RenbeDor SDK does to show its share-screenshot dialog and its banner: it adds the
	/// game's FBScript or BFNotification to its own object. Nothing in the game asks for them, so
	/// the example's `click RenbeDorMain ShareDialog` / `click RenbeDorMain Banner` do.
	/// </summary>
	public class RenbeDorDialogs : MonoBehaviour
	{
		public void ShareDialog()
		{
			if (GetComponent<FBScript>() == null) gameObject.AddComponent<FBScript>();
		}

		public void Banner()
		{
			gameObject.AddComponent<BFNotification>().SetParameters(2f, "Come back for your daily coins!");
		}
	}
}
