/*
 * A shop entry for one in-app product: Start shows its coin amount and price, and both click
 * handlers start a purchase of sku. The purchase callback stores coin through GameSharedPref,
 * refreshes the shop's coin label and reports the outcome.
 */
using UnityEngine;
using Torronor;

public class InAppItem : MonoBase
{
	public int coin;

	public float money;
	
	public string sku;

	public UILabel txtCoin;

	public UILabel txtMoney;
	
	private void Start()
	{
		txtCoin.text = coin.ToString();
		txtMoney.text = money + "$";
	}

	public void OnClick()
	{
		Buy();
	}

	public void OnClickBuy()
	{
		Buy();
	}

	private void Buy()
	{
		InAppManager.Instance.PurchaseProduct(sku, delegate(PurchaseCallBack result) 
		{
			if (result.success)
			{
				// This runs only after the store reports success. The shop label is refreshed next
				// so that it shows the new stored count.
				GameSharedPref.SetCoin(coin);
				ShopManager.Instance.UpdateCoin();

				GoogleAnalyticManager.Instance.ReportEvent(EventCategory.InAppSuccess, "Buy InApp Success sku : " + sku);

				PopupConfirm.Instance.Show("In-app", "Buy Success " + coin + " coins", null);
			}
			else
			{
				GoogleAnalyticManager.Instance.ReportEvent(EventCategory.InAppFail, "Buy InApp Failed sku : " + sku);
				PopupConfirm.Instance.Show("In-app", "Buy Failed " + coin + " coins", null);
			}	
		});
	}
}
