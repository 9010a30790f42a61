/*
 * Wraps a GoogleAnalyticsV3 reference as a scene singleton. It starts a session in Start, forwards
 * events and screen names while the reference is set, and disposes it when destroyed.
 */
using UnityEngine;
using Torronor;

public class GoogleAnalyticManager : Singleton<GoogleAnalyticManager>
{
	public GoogleAnalyticsV3 googleAnalytic;

	void Start()
	{
		googleAnalytic.StartSession();
	}

	public void Init()
	{
		
	}
	
	public void ReportEvent(EventCategory eventType, string message)
	{
		if (googleAnalytic != null)
			googleAnalytic.LogEvent(eventType.ToString (), message, "", 0);
	}

	public void LogScreen(string screen)
	{
		if (googleAnalytic != null)
			googleAnalytic.LogScreen(screen);
	}

	private static T LoadPrefab<T>(string path, bool setActive, bool dontDetroyOnLoad) where T : MonoBehaviour {
		// Instantiates the resource and names it after the last path segment, so "UI/Popup"
		// becomes "Popup". The component is fetched before the object is activated or deactivated.
		GameObject pref = (GameObject)GameObject.Instantiate (Resources.Load (path));
		string[] arrPath = path.Split(new char[]{'/'}, System.StringSplitOptions.RemoveEmptyEntries);
		pref.name = arrPath[arrPath.Length - 1];
		if (dontDetroyOnLoad) {
			GameObject.DontDestroyOnLoad(pref);
		}
		T comp = pref.GetComponent<T>();
		pref.SetActive(setActive);
		return comp;
	}

	public void OnDestroy()
	{
		if (googleAnalytic != null)
			googleAnalytic.Dispose();
	}
}
