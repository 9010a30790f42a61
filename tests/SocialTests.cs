// Social and analytics: FBManager's SDK starts, invite and feed, the push reward, the RenbeDor
// share-screenshot dialog (FBScript) and banner (BFNotification), and GoogleAnalyticManager's reports.
using System.Linq;
using Torronor;
using UnityEngine;
using Xunit;

/// <summary>
/// SDK and analytics calls are checked by the lines they log, and OnGUI output through Engine.Gui.
/// </summary>
public class SocialTests : Play
{
	const string Share = "tap 750 90"; // the dialog's send button on a 960x640 screen

	/// <summary>The y of the banner's label in the last frame's OnGUI, or null when none was drawn.</summary>
	static float? BannerY()
	{
		// Takes the first OnGUI record for the banner label, splits the text after " at " on
		// commas and reads the second field as y, so a tail " at 12,-35" gives -35.
		// InvariantCulture keeps the decimal point independent of the machine's locale.
		string item = Engine.Gui.FirstOrDefault(g => g.StartsWith("Label 'Come back"));
		return item == null ? (float?)null : float.Parse(item.Split(" at ")[1].Split(',')[1], System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact]
	public void SdksStartInviteAndFeedReachFacebookAndAPushGives100CoinsWithAPopup()
	{
		Start("MenuScene", "wait 0.2");
		// The menu start logs each SDK's init.
		Assert.True(Saw("RenbeDor Init"));
		Assert.True(Saw("OneSignal Init onesignal-app gcm-project"));
		Assert.True(Saw("AppsFlyer setAppsFlyerKey appsflyer-key"));
		Assert.True(Saw("AppsFlyer trackAppLaunch"));

		Do("click Menu OnClickFreeCoin");
		Assert.True(Saw("RenbeDor InviteFB"));
		FBManager.Instance.PostFeed("Beat 1-1", "Goku", "Run and punch", "http://store/game", "pic.png");
		// PostFeed logs its message and its name.
		Assert.True(Saw("RenbeDor PostFeed message='Beat 1-1' name='Goku'"));

		int coins = GameSharedPref.GetCoin();
		Do("notify Daily gift", "wait 0.5");
		// A push notification adds 100 coins and opens the Rewards popup.
		Assert.Equal(coins + 100, GameSharedPref.GetCoin());
		Assert.Equal("Rewards", PopupConfirm.Instance.txtTitle.text);
		Assert.Equal("You received 100 coins", PopupConfirm.Instance.txtMessage.text);
	}

	[Fact]
	public void ShareDialogRefusesAnEmptyMessageSharesATypedOneAndEscapeClosesIt()
	{
		Start("MenuScene", "wait 0.2", "click RenbeDorMain ShareDialog", "wait 0.1");
		// The empty dialog shows its placeholder text.
		Assert.Contains(Engine.Gui, g => g.StartsWith("Label 'Type your message here...'"));
		Do(Share, "wait 0.05");
		Assert.Contains(Engine.Gui, g => g.StartsWith("Label 'Please type something...'"));
		// Sending empty text shows a prompt and shares nothing.
		Assert.False(Saw("ShareScreenShot"));

		Do("type Nice level", "wait 0.05", Share, "wait 0.05");
		// The typed text is shared with a 960x640 screenshot, and the dialog removes itself.
		Assert.True(Saw("RenbeDor ShareScreenShot message='Nice level' screenshot 960x640"));
		Assert.Null(Object.FindObjectOfType<FBScript>());

		Do("click RenbeDorMain ShareDialog", "wait 0.1");
		Assert.NotNull(Object.FindObjectOfType<FBScript>());
		Do("key Escape", "wait 0.05");
		// A reopened dialog closes on Escape.
		Assert.Null(Object.FindObjectOfType<FBScript>());
	}

	[Fact]
	public void BannerSlidesInWithItsTextHoldsAndRemovesItself()
	{
		Start("MenuScene", "wait 0.2", "click RenbeDorMain Banner", "wait 0.1");
		// A negative y means the banner is still sliding in; a null result would also fail this
		// check.
		Assert.True(BannerY() < 0);
		Do("wait 0.5");
		Assert.Equal(0f, BannerY());
		Do("wait 0.8");
		// The banner holds at y 0 from 0.6 s to at least 1.4 s, is sliding out by 1.8 s, and by
		// 2.1 s is neither drawn nor present.
		Assert.Equal(0f, BannerY());
		Do("wait 0.4");
		Assert.True(BannerY() < 0);
		Do("wait 0.3");
		Assert.Null(BannerY());
		Assert.Null(Object.FindObjectOfType<BFNotification>());
	}

	[Fact]
	public void ScreensShopAndLevelEventsAreReported()
	{
		Start("MenuScene", "wait 0.2", "click Menu OnClickPlay", "wait 0.2");
		Assert.True(Saw("GoogleAnalytics StartSession"));
		Assert.True(Saw("GoogleAnalytics LogScreen MenuScene"));
		// Each scene reached logs LogScreen with its name.
		Assert.True(Saw("GoogleAnalytics LogScreen MapScene"));

		Start("ShopScene", "wait 0.2");
		Assert.True(Saw("GoogleAnalytics LogScreen ShopScene"));

		// A one-second clock runs out (level_time is the example's key); the replay is paused and left for the menu.
		PlayerPrefs.SetInt("level_time", 1);
		Start("MainGameScene", "wait 3.5", "click PopupDefeat OnClickReplay", "wait 0.1", "click ButtonPause", "wait 0.5",
			"click PopupSettings OnClickMenu", "wait 0.5");
		// Saw matches a substring, so the level id after the colon is not checked.
		Assert.True(Saw("GoogleAnalytics LogEvent LevelFail 'Level Failed : "));
		Assert.True(Saw("GoogleAnalytics LogEvent ClickReplayGameDefeat"));
		Assert.True(Saw("GoogleAnalytics LogEvent ClickExitMainGame"));
	}
}
