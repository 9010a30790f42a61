// Stand-in for the AdMob ad service (plain stand-in, service not rebuilt): prints each call.
using UnityEngine;

public class AdmobManager : Torronor.Singleton<AdmobManager>
{
	public void ShowBanner() { Engine.Log("Admob ShowBanner"); }

	public void HideBanner() { Engine.Log("Admob HideBanner"); }

	public void ShowInterstitial() { Engine.Log("Admob ShowInterstitial"); }
}
