// The loading screen and the menu, and the sound manager's saved on/off flags.
using Torronor;
using UnityEngine;
using Xunit;

/// <summary>
/// Finding the menu scenes' objects by name (labels share names like txtCoin under different parents).
/// </summary>
public abstract class MenuPlay : Play
{
	/// <summary>
	/// Looks only at the direct children of the first object named parent and returns the first
	/// child with a matching name, or null. A missing parent makes Find return null, and the
	/// .transform read throws.
	/// </summary>
	protected static GameObject Child(string parent, string name)
	{
		foreach (Transform t in GameObject.Find(parent).transform)
			if (t.name == name) return t.gameObject;
		return null;
	}

	protected static string Text(string parent, string name)
	{
		// A null from Child makes GetComponent throw, so a missing label fails the test at this
		// point.
		return Child(parent, name).GetComponent<UILabel>().text;
	}

	protected static string Sprite(string name)
	{
		// Reads the first object with that name anywhere, so it suits names that are unique in the
		// scene.
		return GameObject.Find(name).GetComponent<UISprite>().spriteName;
	}

	protected static void Prefs(params (string key, int value)[] prefs)
	{
		// Writes each pair with SetInt, in the order given, before a scene is started.
		foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
	}
}

public class MenuTests : MenuPlay
{
	[Fact]
	public void LoadingShowsTheTurningLightAndLeavesForTheMenu()
	{
		// The clip's events: the light at 0.5 s, the full logo at 1.5 s, the light off at 2.5 s, the menu at 3 s.
		Start("Loading", "wait 0.6");
		GameObject light = GameObject.Find("light");
		// At 0.6 s the light exists and turns at speed 0.5, but the full logo has not appeared
		// yet.
		Assert.Equal(0.5f, light.GetComponent<Rotate>().speed);
		Assert.Null(GameObject.Find("full"));
		Do("wait 1");
		// A second later the light has turned more than 5 degrees and the logo is there.
		Assert.True(light.transform.localRotation.eulerAngles.z > 5);
		Assert.NotNull(GameObject.Find("full"));
		Do("wait 1");
		Assert.Null(GameObject.Find("light"));
		// By 2.6 s the light is gone but the scene is still Loading; half a second later it has
		// moved on to the menu.
		Assert.Equal("Loading", Engine.CurrentScene);
		Do("wait 0.5");
		Assert.Equal("MenuScene", Engine.CurrentScene);

		// Skip leaves for the menu at once.
		Start("Loading", "wait 0.6", "click Loading OnClickSkip", "wait 0.1");
		Assert.Equal("MenuScene", Engine.CurrentScene);
	}

	[Fact]
	public void FirstLaunchStoresTheStartingValuesAndALaterOneKeepsTheSave()
	{
		Start("MenuScene", "wait 0.1");
		// With no save, the first menu start writes 2 lives, 2 beams, power 40 and 100 coins, and
		// opens world 1 at level 1.
		Assert.Equal((2, 2, 40, 100), (GameSharedPref.GetLife(), GameSharedPref.GetKame(), GameSharedPref.GetPower(), GameSharedPref.GetCoin()));
		Assert.Equal((1, 1), (GameSharedPref.GetMaxWorld(), GameSharedPref.GetLevelInWorld(1)));
		Assert.True(SoundManager.Instance.IsSoundOn && SoundManager.Instance.IsMusicOn);
		Assert.True(Saw("play menu_music"));

		GameSharedPref.SetCoin(50);
		GameSharedPref.SetLife(3);
		Start("MenuScene", "wait 0.1");
		// The expected 150 coins and 5 lives equal the 50 and 3 saved here plus the first-launch
		// 100 and 2.
		Assert.Equal((150, 5), (GameSharedPref.GetCoin(), GameSharedPref.GetLife()));
	}

	[Fact]
	public void SoundAndMusicTogglesSwapTheirSpritesSaveAndStopTheMusic()
	{
		Start("MenuScene", "wait 0.1", "click Menu OnClickSound", "click Menu OnClickMusic", "wait 0.1");
		Assert.Equal(("SOUND_OFF", "MUSIC_OFF"), (Sprite("ButtonSound"), Sprite("ButtonMusic")));
		// Turning both off swaps both sprites, writes 0 to both keys and stops menu_music.
		Assert.Equal((0, 0), (PlayerPrefs.GetInt("sound"), PlayerPrefs.GetInt("music")));
		Assert.False(GameObject.Find("menu_music").GetComponent<AudioSource>().isPlaying);

		// The saved choice is shown on the next launch; music on plays the menu track again.
		Start("MenuScene", "wait 0.1");
		Assert.Equal(("SOUND_OFF", "MUSIC_OFF"), (Sprite("ButtonSound"), Sprite("ButtonMusic")));
		Do("click Menu OnClickMusic", "click Menu OnClickSound", "wait 0.1");
		Assert.Equal(("SOUND_ON", "MUSIC_ON"), (Sprite("ButtonSound"), Sprite("ButtonMusic")));
		// Turning music back on plays menu_music again within the same scene.
		Assert.True(GameObject.Find("menu_music").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void MenuButtonsReachTheMapShopLeaderboardInviteAndExit()
	{
		Start("MenuScene", "wait 0.1", "click Menu OnClickLeaderBoard", "click Menu OnClickFreeCoin");
		// Both buttons are checked only by the lines they log.
		Assert.True(Saw("GPS AuthenticateAndShowLeaderBoard"));
		Assert.True(Saw("RenbeDor InviteFB"));

		Do("key Escape", "wait 0.5", "release Escape");
		// Escape opens the confirm popup with the exit title, and Yes logs Quit.
		Assert.Equal("EXIT GAME", Text("panelPopup", "txtTitle"));
		Assert.True(GameObject.Find("panelPopup").transform.localPosition.y < 1000);
		Do("click PopupConfirm OnClickYes", "wait 0.5");
		Assert.True(Saw("Quit"));

		Do("click Menu OnClickPlay", "wait 0.1");
		// Play leads to the map and Shop to the shop.
		Assert.Equal("MapScene", Engine.CurrentScene);
		Start("MenuScene", "wait 0.1", "click Menu OnClickShop", "wait 0.1");
		Assert.Equal("ShopScene", Engine.CurrentScene);
	}
}
