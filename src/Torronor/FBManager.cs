/*
 * Starts third-party services on Start, based on the inspector flags: RenbeDorMain.Init, OneSignal
 * push setup with HandleNotification as the handler, and AppsFlyer launch tracking with IMEI and
 * Android ID collection turned off. Invite and feed calls are passed straight to
 * RenbeDorFB.Instance.
 */
using UnityEngine;
using RenbeDor;
using System.Collections.Generic;
using Torronor;

namespace Torronor
{
public class FBManager : SingletonGame<FBManager> {

	// Use this for initialization
	void Start () {

		if(InitFacebook)
		{
			RenbeDorMain.Instance.Init();
		}
		if(InitGCM)
		{
			OneSignal.Init(oneSignalId, googleProject, HandleNotification);

		}
		if(InitAdFlyer)
		{
			AppsFlyer.setAppsFlyerKey(adFlyerKey);
			AppsFlyer.setAppID("YOUR_APPSFLYER_APP_ID");
			AppsFlyer.setCollectIMEI(false);
			AppsFlyer.setCollectAndroidID(false);
			AppsFlyer.trackAppLaunch();
		}
	}
	public bool InitFacebook;
	public bool InitGCM;
	public bool InitAdFlyer;
	public string googleProject;
	public string oneSignalId;
	[Header("AdFlyer Settings")]
	public string adFlyerKey;
	public void InviteFriend()
	{
		RenbeDorFB.Instance.InviteFB();
    }

    public void PostFeed(string message, string name, string description, string link, string picture)
    {
        RenbeDorFB.Instance.PostFeed(message, name, description, link, picture);
    }


    /// <summary>
    /// OneSignal calls this for each notification, whatever its message, data or active state. It
    /// calls SetCoin with the push reward and shows a reward popup only if a PopupConfirm instance
    /// exists. The popup's confirm action is empty.
    /// </summary>
    private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {

		GameSharedPref.SetCoin(Constants.COIN_PUSH_NOTIFICATION);
        if(SingletonGame<PopupConfirm>.Instance != null)
        {
            SingletonGame<PopupConfirm>.Instance.Show("Rewards","You received "+Constants.COIN_PUSH_NOTIFICATION+" coins",()=>{

			});
		}


    }


}
}
