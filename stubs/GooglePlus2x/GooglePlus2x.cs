// Stand-in for the GooglePlus2x plug-in (plain stand-in, service not rebuilt): prints each call.
using UnityEngine;

public static class GooglePlus2x
{
	public static void showGooglePlus(string url = null)
	{
		Engine.Log("GooglePlus2x showGooglePlus" + (url == null ? "" : " " + url));
	}
}
