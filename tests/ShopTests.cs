// The shop: upgrades bought with coins by tier, in-app coin packs and upgrades that the
// billing stand-in refuses, and a purchase that the test itself makes succeed.
using OnePF;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test saves its counts with Prefs and drives ShopScene, then reads purchases back through
/// GameSharedPref and the shop's labels.
/// </summary>
public class ShopTests : MenuPlay
{
	[Fact]
	public void BuyingWithCoinsTakesTheShownPriceAndMovesToTheNextTier()
	{
		Prefs(("sound", 1), ("life", 2), ("kame", 2), ("power", 40), ("coin", 5000));
		Start("ShopScene", "wait 0.1");
		// At 2 lives the heart upgrade shows 300 coins or 0.99$.
		Assert.Equal(("300", "0.99$"), (Text("ShopHeart", "txtCoin"), Text("ShopHeart", "txtMoney")));

		Do("click ShopHeart OnClickBuyCoin", "wait 0.5");
		Assert.Equal("Are you sure to buy?", Text("panelPopup", "txtMessage"));
		// After Yes, 3.5 s is given before the coins and lives are read.
		Do("click PopupConfirm OnClickYes", "wait 3.5");
		// 5000 - 300 = 4700 coins, and lives go from 2 to 3.
		Assert.Equal((4700, 3), (GameSharedPref.GetCoin(), GameSharedPref.GetLife()));
		// The next heart tier shows 2000 coins or 4.99$, and a third heart icon appears.
		Assert.Equal(("4700", "2000", "4.99$"), (Text("Shop", "txtCoin"), Text("ShopHeart", "txtCoin"), Text("ShopHeart", "txtMoney")));
		Assert.NotNull(GameObject.Find("ShopHeartIcon3"));
		Assert.Null(GameObject.Find("ShopHeartIcon4"));

		Do("click ShopPower OnClickBuyCoin", "wait 0.5", "click PopupConfirm OnClickYes", "wait 3.5");
		// The power upgrade costs 400, taking 4700 to 4300, raises power from 40 to 60 and shows
		// 2400 for the next tier.
		Assert.Equal((4300, 60, "2400"), (GameSharedPref.GetCoin(), GameSharedPref.GetPower(), Text("ShopPower", "txtCoin")));
	}

	[Fact]
	public void TooFewCoinsOpensTheInAppPanelAndTheTopTierIsRefused()
	{
		Prefs(("life", 6), ("kame", 2), ("power", 40), ("coin", 100));
		Start("ShopScene", "wait 0.1");
		// At 6 lives the heart shows Max.
		Assert.Equal("Max", Text("ShopHeart", "txtCoin"));
		Assert.NotNull(GameObject.Find("max"));

		Do("click ShopHeart OnClickBuyCoin", "wait 0.5");
		Assert.Equal("Max level reached", Text("panelPopup", "txtMessage"));
		Do("click PopupConfirm OnClickYes", "wait 0.5", "click ShopKame OnClickBuyCoin", "wait 0.5", "click PopupConfirm OnClickYes", "wait 1");
		// Nothing changes: the top heart is refused, and 100 coins are too few for the beam
		// upgrade, which slides PanelInApp to x 0.
		Assert.Equal((100, 6, 2), (GameSharedPref.GetCoin(), GameSharedPref.GetLife(), GameSharedPref.GetKame()));
		Assert.Equal(0, GameObject.Find("PanelInApp").transform.localPosition.x, 1);
		Assert.NotNull(GameObject.Find("ButtonShop"));

		Do("click Shop OnClickBackShop", "wait 1");
		// Back slides the panel out to x 1500 and removes ButtonShop.
		Assert.Equal(1500, GameObject.Find("PanelInApp").transform.localPosition.x, 1);
		Assert.Null(GameObject.Find("ButtonShop"));
	}

	[Fact]
	public void BillingAnswersUnpaidSoNothingIsGranted()
	{
		Prefs(("life", 2), ("kame", 2), ("power", 40), ("coin", 100));
		Start("ShopScene", "wait 0.1", "click Pack2500 OnClick", "wait 0.5");
		// The pack's failure shows in the popup and is logged with its SKU.
		Assert.Equal("Buy Failed 2500 coins", Text("panelPopup", "txtMessage"));
		Assert.True(Saw("LogEvent InAppFail 'Buy InApp Failed sku : item199a'"));

		Do("click PopupConfirm OnClickYes", "click ShopKame OnClickBuyInApp", "wait 0.5");
		Assert.True(Saw("OpenIAB purchaseProduct item099a"));
		Assert.True(Saw("LogEvent InAppFail 'Buy InApp Failed sku : item099a'"));
		// The in-app beam upgrade also fails, leaving coins and beams as saved.
		Assert.Equal((100, 2), (GameSharedPref.GetCoin(), GameSharedPref.GetKame()));
	}

	[Fact]
	public void ASucceededPurchaseGrantsItsCoinsOnceAfterComingBackToTheShop()
	{
		Prefs(("first", 1), ("life", 2), ("kame", 2), ("power", 40), ("coin", 100));
		// The shop is left for the menu and opened again before the purchase.
		Start("ShopScene", "wait 0.1", "click Shop OnClickBack", "wait 0.1", "click Menu OnClickShop", "wait 0.1");
		Do("click Pack2500 OnClick", "wait 0.5");
		// purchaseSucceededEvent is invoked directly with the pack's SKU after the click.
		OpenIABEventManager.purchaseSucceededEvent(Purchase.CreateFromSku("item199a"));
		Do("wait 0.5");
		// 100 + 2500 = 2600, shown on the shop label and in the popup, and the purchase is
		// consumed.
		Assert.Equal(2600, GameSharedPref.GetCoin());
		Assert.Equal(("2600", "Buy Success 2500 coins"), (Text("Shop", "txtCoin"), Text("panelPopup", "txtMessage")));
		Assert.True(Saw("OpenIAB consumeProduct Purchase item199a"));

		// An upgrade bought with money goes up one tier, coins untouched; the event names the SKU bought.
		Do("click PopupConfirm OnClickYes", "click ShopKame OnClickBuyInApp");
		OpenIABEventManager.purchaseSucceededEvent(Purchase.CreateFromSku("item099a"));
		Do("wait 3.5");
		// Coins stay at 2600, beams go from 2 to 3, and the next tier shows 2200.
		Assert.Equal((2600, 3, "2200"), (GameSharedPref.GetCoin(), GameSharedPref.GetKame(), Text("ShopKame", "txtCoin")));
		Assert.True(Saw("LogEvent InAppSuccess 'Buy InApp Success sku : item099a'"));
	}
}
