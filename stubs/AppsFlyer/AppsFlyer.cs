// Stand-in for the AppsFlyer SDK (plain stand-in, service not rebuilt): prints each call.
using UnityEngine;

public static class AppsFlyer
{
	public static void setAppsFlyerKey(string key) { Engine.Log("AppsFlyer setAppsFlyerKey " + key); }

	public static void setAppID(string appId) { Engine.Log("AppsFlyer setAppID " + appId); }

	public static void setCollectIMEI(bool collect) { Engine.Log("AppsFlyer setCollectIMEI " + collect); }

	public static void setCollectAndroidID(bool collect) { Engine.Log("AppsFlyer setCollectAndroidID " + collect); }

	public static void trackAppLaunch() { Engine.Log("AppsFlyer trackAppLaunch"); }
}
