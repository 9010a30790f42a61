using UnityEngine;
using Torronor;

/// <summary>
/// Per-level game state: the test switch that forces the world-4 backgrounds, and the current
/// "world-level" that analytics reports.
/// </summary>
public class GameManager : SingletonGame<GameManager> {

	public bool test;
	[HideInInspector]
	public string level;

	void Awake() {
		level = GameSharedPref.GetCurrentWorld() + "-" + GameSharedPref.GetCurrentLevel();
	}

	public void ShowGooglePlus() {
		SingletonGame<TorronorAdManager>.Instance.ShowGooglePlus();
	}
}
