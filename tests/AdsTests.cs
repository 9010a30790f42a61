// Ads and more games: the services' TorronorAdManager, the menu's ItemAd slots, the update and
// exit popups and the MoreGame scene, against the ad server stand-in serving a temp folder each test writes.
using System;
using System.IO;
using System.Linq;
using Torronor;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test and disposes it afterwards, so Dispose stops the
/// server and deletes that test's folder even when an assertion fails.
/// </summary>
public class AdsTests : Play, IDisposable
{
	/// <summary>
	/// Serve writes these bytes as small.png, the only image file the server holds until a test
	/// copies it under another name.
	/// </summary>
	const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAIAAAABCAIAAAB7QOjdAAAADUlEQVR42mM4YaMBRAAJewJZ/tB7xAAAAABJRU5ErkJggg==";

	/// <summary>
	/// The folder being served, shared by Serve and StopServing, or null when none is, so a second
	/// StopServing deletes nothing.
	/// </summary>
	static string folder;

	/// <summary>JSON written with single quotes for readability.</summary>
	internal static string J(string text) { return text.Replace('\'', '"'); }

	/// <summary>
	/// Starts the ad server stand-in on a new temp folder holding small.png and the given route answers
	/// (name, text, name, text...); the next scene's services use it.
	/// </summary>
	internal static void Serve(params string[] routes)
	{
		// Stops any earlier server and deletes its folder first, so calling Serve twice in one
		// test leaves nothing behind.
		StopServing();
		folder = Directory.CreateTempSubdirectory("ads-test-").FullName;
		File.WriteAllBytes(Path.Combine(folder, "small.png"), Convert.FromBase64String(Png));
		// Arguments are read as name/answer pairs and each becomes name.json; a trailing name with
		// no answer fails the i + 1 test and is skipped, and Serve() with no arguments writes only
		// small.png, so every route is missing.
		for (int i = 0; i + 1 < routes.Length; i += 2)
			File.WriteAllText(Path.Combine(folder, routes[i] + ".json"), routes[i + 1]);
		// The tests expect each {base} in an answer to come back as this URL: an ad url of
		// '{base}/store/ad2' is opened as Host.AdsUrl + "/store/ad2".
		Host.AdsUrl = AdServer.Start(folder);
	}

	internal static void StopServing()
	{
		// The server stops before its folder is deleted, and AdsUrl is cleared so a scene started
		// after this sees an empty URL.
		AdServer.Stop();
		Host.AdsUrl = "";
		if (folder != null) Directory.Delete(folder, true);
		folder = null;
	}

	public void Dispose() { StopServing(); }

	/// <summary>
	/// Answer for getGameInfo; in these tests version 2 shows no update popup and 3 shows it, and
	/// forced makes the popup's cancel quit the game.
	/// </summary>
	static string Info(int version, bool forced)
	{
		return J("{'status':true,'data':{'_id':'game','gameConfig':{'version':" + version + ",'forceUpdate':"
			+ (forced ? "true" : "false") + ",'message':'New version!','url':'{base}/store/game'}}}");
	}

	/// <summary>
	/// Answer for getActiveGame: timeChange is the seconds a slot keeps an ad before rotating
	/// (after Config(2, ...) a wait of 2 moves ItemAdSmall on), displayType the rotation order.
	/// </summary>
	static string Config(int timeChange, string displayType)
	{
		return J("{'status':true,'data':{'timeChange':" + timeChange + ",'displayType':'" + displayType + "'}}");
	}

	// Three ads; the second one's small image is missing on the server.
	static readonly string Ads = J("{'status':true,'data':["
		+ "{'_id':'ad1','smallImageUrl':'{base}/small.png?1','bigImageUrl':'{base}/small.png?1b','url':'{base}/store/ad1'},"
		+ "{'_id':'ad2','smallImageUrl':'{base}/none.png','bigImageUrl':'{base}/small.png?2b','url':'{base}/store/ad2'},"
		+ "{'_id':'ad3','smallImageUrl':'{base}/small.png?3','bigImageUrl':'{base}/small.png?3b','url':'{base}/store/ad3'}]}");

	/// <summary>The name of the texture an ItemAd slot shows ("none" when empty).</summary>
	static string Shown(string slot)
	{
		Texture t = GameObject.Find(slot).GetComponent<UITexture>().mainTexture;
		return t == null ? "none" : t.name;
	}

	[Fact]
	public void AdSlotsRotateLogViewsAndClicksAndEscapeShowsTheExitPopupWithAnAd()
	{
		// Version 2 is not newer, so the menu opens without the update popup, the first ad fills
		// both slots and a view of ad1 is logged.
		Serve("getGameInfo", Info(2, false), "getActiveGame", Config(2, "order"), "getAllAds", Ads);
		Start("MenuScene", "wait 1");
		Assert.False(TorronorPopupUpdate.IsShow);
		Assert.EndsWith("small.png?1", Shown("ItemAdSmall"));
		Assert.EndsWith("small.png?1b", Shown("ItemAdBig"));
		Assert.True(Saw("addLogs objectType=gameAd&detail=ad1&type=view&userId=player"));

		Do("wait 2");
		// After timeChange seconds the slots move to ad2; its small image is missing, so the small
		// slot shows the texture named new_game while the big one shows ad2's big image.
		Assert.Equal("new_game", Shown("ItemAdSmall"));
		Assert.EndsWith("small.png?2b", Shown("ItemAdBig"));
		// The click is logged against the ad the slot now shows, and that ad's url is opened.
		Do("click ItemAdSmall OnClick");
		Assert.True(Saw("addLogs objectType=gameAd&detail=ad2&type=click&userId=player"));
		Assert.True(Saw("OpenURL " + Host.AdsUrl + "/store/ad2"));

		// Escape is held for 0.1 s and released; the exit popup that opens shows ad1's big image.
		Do("key Escape", "wait 0.1", "release Escape");
		Assert.True(TorronorPopupExit.IsShow);
		Assert.True(Saw("addLogs objectType=exitGame&type=view"));
		Assert.EndsWith("small.png?1b", Shown("ItemAdExit"));
		Do("click PopupExit OnClickTry");
		Assert.True(Saw("addLogs objectType=clickInExitGame&type=click"));
		Assert.True(Saw("addLogs objectType=gameAd&detail=ad1&type=click"));
		Assert.True(Saw("OpenURL " + Host.AdsUrl + "/store/ad1"));
		// Cancel hides the popup and removes its ad slot without quitting; only a second Escape
		// followed by Exit quits.
		Do("click PopupExit OnClickCancel");
		Assert.False(TorronorPopupExit.IsShow);
		Assert.Null(GameObject.Find("ItemAdExit"));
		Assert.False(Saw("Quit"));
		Do("key Escape", "wait 0.1", "click PopupExit OnClickExit");
		Assert.True(Saw("Quit"));
	}

	[Fact]
	public void ABigImageThatFailedIsFetchedAgainWhenTheAdComesBack()
	{
		Serve("getActiveGame", Config(2, "order"), "getAllAds",
			J("{'status':true,'data':[{'_id':'ad1','smallImageUrl':'{base}/small.png','bigImageUrl':'{base}/big.png','url':'{base}/store/ad1'}]}"));
		Start("MenuScene", "wait 1");
		// big.png does not exist yet, so the big slot stays empty.
		Assert.Equal("none", Shown("ItemAdBig"));
		File.Copy(Path.Combine(folder, "small.png"), Path.Combine(folder, "big.png"));
		// With one ad and timeChange 2, the next rotation brings ad1 back; its big image is
		// requested again and now loads from the copied small.png, whose width the assertion
		// checks.
		Do("wait 2");
		Assert.Equal(2, GameObject.Find("ItemAdBig").GetComponent<UITexture>().mainTexture.width);
	}

	[Theory]
	[InlineData(2, false)]
	[InlineData(3, true)]
	public void UpdatePopupShowsOnlyWhenTheServerVersionIsHigher(int version, bool shown)
	{
		Serve("getGameInfo", Info(version, false));
		Start("MoreGame", "wait 0.5");
		// The message text stays empty when the popup never showed.
		Assert.Equal(shown, TorronorPopupUpdate.IsShow);
		Assert.Equal(shown ? "New version!" : "", TorronorPopupUpdate.Instance.txtMessage.text);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void UpdatePopupCancelHidesOrQuitsWhenForcedAndDownloadOpensTheUrl(bool forced)
	{
		Serve("getGameInfo", Info(3, forced));
		Start("MoreGame", "wait 0.5", "key Escape", "wait 0.1", "release Escape");
		// Escape while the update popup is up does not open the exit popup.
		Assert.False(TorronorPopupExit.IsShow);
		Do("click PopupUpdate OnClickCancel");
		Assert.False(TorronorPopupUpdate.IsShow);
		// Cancel quits only when the update is forced.
		Assert.Equal(forced, Saw("Quit"));

		// Calling the manager directly brings the popup back; Download then opens the game's url
		// and hides it.
		TorronorAdManager.Instance.CheckVersionUpdate();
		Assert.True(TorronorPopupUpdate.IsShow);
		Do("click PopupUpdate OnClickDownload");
		Assert.True(Saw("OpenURL " + Host.AdsUrl + "/store/game"));
		Assert.False(TorronorPopupUpdate.IsShow);
	}

	[Fact]
	public void RotationResumesFromTheSavedIndexAndWraps()
	{
		Serve("getActiveGame", Config(1, "order"), "getAllAds", Ads);
		Start("Loading", "wait 0.5");
		// The saved index is set after the Loading scene and before the menu reads it.
		PlayerPrefs.SetInt("indexAd1", 2);
		Start("MenuScene", "wait 0.1");
		// Index 2 is the third ad and the stored value becomes 3, one past the ad shown; after
		// timeChange 1 s, 3 is past the last of three ads, so rotation wraps to the first and
		// stores 1.
		Assert.EndsWith("small.png?3", Shown("ItemAdSmall"));
		Assert.Equal(3, PlayerPrefs.GetInt("indexAd1"));
		Do("wait 1");
		Assert.EndsWith("small.png?1", Shown("ItemAdSmall"));
		Assert.Equal(1, PlayerPrefs.GetInt("indexAd1"));
	}

	[Theory]
	[InlineData("null", 0)]
	[InlineData("{'status':true,'data':{'timeChange':5,'displayType':'random'}}", 3)]
	public void AnActiveConfigLoadsTheWholeAdListAndNoneLoadsNothing(string config, int count)
	{
		// The answer 'null' means no config: no list loads, the small slot stays empty and no ad
		// is logged; a random config still loads all three ads, so the ids are sorted before
		// comparing.
		Serve("getActiveGame", J(config), "getAllAds", Ads);
		Start("MenuScene", "wait 1");
		// gameList can be null when nothing loaded, hence ?. and ?? 0.
		Assert.Equal(count, TorronorAdManager.Instance.gameList?.Count ?? 0);
		if (count > 0)
			Assert.Equal(new[] { "ad1", "ad2", "ad3" }, TorronorAdManager.Instance.gameList.Select(a => a._id).OrderBy(s => s));
		else
			Assert.Equal("none", Shown("ItemAdSmall"));
		Assert.Equal(count > 0, Saw("objectType=gameAd"));
	}

	[Fact]
	public void MoreGamesListsTheServersGamesOpensATappedOneAndGoesBack()
	{
		Serve("getMoreGames", J("{'status':true,'data':["
			+ "{'_id':'m1','gameName':'Space Run','icon':'{base}/small.png?m1','url':'{base}/store/m1'},"
			+ "{'_id':'m2','gameName':'Jungle Jump','icon':'{base}/small.png?m2','url':'{base}/store/m2'}]}"));
		Start("MoreGame", "wait 0.5");
		MoreGameItem[] items = UnityEngine.Object.FindObjectsOfType<MoreGameItem>();
		Assert.Equal(new[] { "Space Run", "Jungle Jump" }, items.Select(i => i.txtName.text));
		// Each icon texture is named by its URL, so the part after '?' tells which game's icon a
		// tile shows.
		Assert.Equal(new[] { "m1", "m2" }, items.Select(i => i.image.mainTexture.name.Split('?')[1]));
		Assert.True(Saw("addLogs objectType=moregame&type=view&userId=player"));

		// The test expects the clicked clone to be Space Run's tile, so m1 is logged and opened.
		Do("click MoreGameItemP(Clone) OnClick");
		Assert.True(Saw("addLogs objectType=clickAdInMoreGame&detail=m1&type=click"));
		Assert.True(Saw("OpenURL " + Host.AdsUrl + "/store/m1"));
		Do("click MoreGameManager OnClickBack", "wait 0.1");
		Assert.Equal("MenuScene", Engine.CurrentScene);
	}

	[Fact]
	public void AnEmptyMoreGamesAnswerListsNothing()
	{
		// No routes: getMoreGames has no answer file, so no tile is made and no view is logged.
		Serve();
		Start("MoreGame", "wait 0.5");
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<MoreGameItem>());
		Assert.False(Saw("objectType=moregame"));
	}
}
