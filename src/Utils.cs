using UnityEngine;

/// <summary>
/// Shared helpers: timer text and prefab loading from Resources.
/// </summary>
public static class Utils {

	/// <summary>
	/// Seconds as minutes:seconds, e.g. 75 gives "01:15".
	/// </summary>
	public static string ConvertSecondToTimer(int second) {
		return string.Format("{0:00}:{1:00}", second / 60, second % 60);
	}

	/// <summary>
	/// Same as GoogleAnalyticManager's LoadPrefab, returning the object placed under parent.
	/// </summary>
	public static GameObject LoadPrefab(string path, bool setActive, bool dontDestroyOnLoad, Transform parent) {
		GameObject pref = (GameObject)GameObject.Instantiate(Resources.Load(path));
		string[] arrPath = path.Split(new char[]{'/'}, System.StringSplitOptions.RemoveEmptyEntries);
		pref.name = arrPath[arrPath.Length - 1];
		pref.transform.parent = parent;
		if (dontDestroyOnLoad) {
			GameObject.DontDestroyOnLoad(pref);
		}
		pref.SetActive(setActive);
		return pref;
	}
}
