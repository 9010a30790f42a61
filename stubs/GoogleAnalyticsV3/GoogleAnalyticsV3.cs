// Stand-in for Google Analytics V3 (plain stand-in, service not rebuilt): prints each call.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void StartSession() { Engine.Log("GoogleAnalytics StartSession"); }

	public void LogScreen(string title) { Engine.Log("GoogleAnalytics LogScreen " + title); }

	public void LogEvent(string category, string action, string label, long value)
	{
		Engine.Log("GoogleAnalytics LogEvent " + category + " '" + action + "' '" + label + "' " + value);
	}

	public void Dispose() { Engine.Log("GoogleAnalytics Dispose"); }
}
