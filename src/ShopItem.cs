/*
 * Drives one shop entry that upgrades a level-based stat (heart, kame or power) for coins or
 * through an in-app purchase. Each method reads the current level from GameSharedPref and looks up
 * price, SKU and cap state by that level through ShopManager, rather than caching it. Both
 * purchase paths, on success, call CheckBuyItem. CheckBuyItem applies the upgrade, refreshes the
 * labels through LoadIcon and plays a ShopManager effect on the newly filled icon.
 */
using UnityEngine;
using Torronor;
using System.Collections.Generic;
using DG.Tweening;

public class ShopItem : MonoBase {
	public string title;
	public int coin;
	public float money;
	public string sku;

	public ShopItemType type;

	public List<GameObject> iconList;

	public UILabel txtTitle;
	public UILabel txtCoin;
	public UILabel txtMoney;
	public GameObject maxSprite;

	/// <summary>
	/// True while a purchase effect is playing. It is set in CheckBuyItem and cleared only in the
	/// effect completion callbacks, and while it is set OnClickBuyCoin opens no confirmation.
	/// </summary>
	bool effectRun;
	// Use this for initialization
	void Start () {
		txtTitle.text = title;
		txtCoin.text = coin.ToString ();
		txtMoney.text = money + "$";
		maxSprite.SetActive (false);

		// Replaces the coin and money labels just filled from the inspector fields with
		// level-based prices, or with Max once the level reaches its cap.
		LoadIcon ();

	}
	public void OnClickBuyCoin(){
		if (IsMax ()) {
			PopupConfirm.Instance.Show ("Warning", Constants.SHOP_MAX_ITEM, () => {
			});
			return;
		}
		if (!effectRun) {
			PopupConfirm.Instance.Show ("Confirm", Constants.SHOP_BUY_ITEM, () => {
				// The price is read again at confirmation time for the current level. If the
				// stored coins fall short, the in-app shop is opened instead.
				if (GetCoin () <= GameSharedPref.GetCoin()) {
					GameSharedPref.SetCoin ((int)-GetCoin ());
					CheckBuyItem ();
				} else {
					ShopManager.Instance.OnClickInApp ();
				}
			});
		}

	}
	public void OnClickBuyInApp(){
		if (IsMax ())
			return;
		// The SKU is looked up at the current level. A failed purchase only sends an analytics
		// event.
		InAppManager.Instance.PurchaseProduct (GetSku(), (result) => {
			if(result.success){
				GoogleAnalyticManager.Instance.ReportEvent(EventCategory.InAppSuccess, "Buy InApp Success sku : " + GetSku());
				CheckBuyItem ();
			}else{
				GoogleAnalyticManager.Instance.ReportEvent(EventCategory.InAppFail, "Buy InApp Failed sku : " + GetSku());
			}
		});
	}
	public void CheckBuyItem(){

		if(type == ShopItemType.Heart){
			GameSharedPref.SetLife(1);
			GoogleAnalyticManager.Instance.ReportEvent(EventCategory.BuyLife, "Buy Life success : " + GameSharedPref.GetLife()
				                                          + " || Coin : " + GameSharedPref.GetCoin());
		}
		else if(type == ShopItemType.Kame){
			GameSharedPref.SetKame(1);
			GoogleAnalyticManager.Instance.ReportEvent(EventCategory.BuyKame, "Buy Kame success : " + GameSharedPref.GetKame()
				+ " || Coin : " + GameSharedPref.GetCoin());
		}
		else if(type == ShopItemType.Power){
			GameSharedPref.SetPower(20);
			GoogleAnalyticManager.Instance.ReportEvent(EventCategory.BuyPower, "Buy Power success : " + GameSharedPref.GetPower()
				+ " || Coin : " + GameSharedPref.GetCoin());
		}

		LoadIcon ();

		ShopManager.Instance.UpdateCoin ();

		effectRun = true;

		if (type == ShopItemType.Heart) {
			// Indexes with the new level minus one, which is the icon LoadIcon just activated;
			// going from 2 to 3 lives picks iconList[2]. Its first child is shrunk to zero so the
			// completion callback can scale it back up.
			var icon = iconList[GameSharedPref.GetLife()-1].transform.parent;
			icon.GetChild(0).localScale = Vector3.zero;

			ShopManager.Instance.EffectHeart (icon, () => {
				icon.GetChild(0).DOScale(1, 0.5f);
				effectRun = false;
			});
		} else if (type == ShopItemType.Kame) {
			var icon = iconList[GameSharedPref.GetKame()-1].transform.parent;
			icon.GetChild(0).localScale = Vector3.zero;

			ShopManager.Instance.EffectKame (icon, () => {
				icon.GetChild(0).DOScale(1, 0.5f);
				effectRun = false;
			});
		} else if (type == ShopItemType.Power) {
			// Power is counted in steps of 20, so power 80 maps to iconList[3].
			var icon = iconList[GameSharedPref.GetPower ()/20-1].transform.parent;
			icon.GetChild(0).localScale = Vector3.zero;

			ShopManager.Instance.EffectPower (icon, () => {
				icon.GetChild(0).DOScale(1, 0.5f);
				effectRun = false;
			});
		}

	}

	public void LoadIcon(){

		int level = 0;

		if (type == ShopItemType.Heart) {
			level = GameSharedPref.GetLife ();
			if(level == GameSharedPref.MAX_LIFE){
				maxSprite.SetActive(true);
			}
			// The max sprite turns on only at exactly the cap, while the price labels switch to
			// Max at or above it.
			if(level >= GameSharedPref.MAX_LIFE){
				txtCoin.text = "Max";
				txtMoney.text = "Max";
			}else{
				txtCoin.text = ShopManager.Instance.GetBuyCoin(type, level).ToString();
				txtMoney.text = ShopManager.Instance.GetBuyInApp(type, level) + "$";
			}

		} else if (type == ShopItemType.Kame) {
			level = GameSharedPref.GetKame ();
			if(level == GameSharedPref.MAX_KAME){
				maxSprite.SetActive(true);
			}
			if(level >= GameSharedPref.MAX_KAME){
				txtCoin.text = "Max";
				txtMoney.text = "Max";
			}else{
				txtCoin.text = ShopManager.Instance.GetBuyCoin(type, level).ToString();
				txtMoney.text = ShopManager.Instance.GetBuyInApp(type, level) + "$";
			}
		} else if (type == ShopItemType.Power) {
			// Integer division; power 50 gives level 2, and level 6 is treated as the cap here.
			level = GameSharedPref.GetPower () / 20;
			if(level == 6){
				maxSprite.SetActive(true);
			}
			if(level >= 6){
				txtCoin.text = "Max";
				txtMoney.text = "Max";
			}else{
				txtCoin.text = ShopManager.Instance.GetBuyCoin(type, level).ToString();
				txtMoney.text = ShopManager.Instance.GetBuyInApp(type, level) + "$";
			}
		}

		// Shows the first level icons and hides the rest; level 3 shows indices 0 to 2.
		for (int i = 0; i < iconList.Count; i++) {
			if(i < level){
				iconList[i].SetActive(true);
			}else{
				iconList[i].SetActive(false);
			}
		}
	}

	public string GetSku() {
		int level = 0;

		if (type == ShopItemType.Heart) {
			level = GameSharedPref.GetLife ();
			return ShopManager.Instance.GetSku(type, level);
		} else if (type == ShopItemType.Kame) {
			level = GameSharedPref.GetKame ();
			return ShopManager.Instance.GetSku(type, level);
		} else if (type == ShopItemType.Power) {
			level = GameSharedPref.GetPower () / 20;
			return ShopManager.Instance.GetSku(type, level);
		}

		// Any other item type yields an empty SKU.
		return string.Empty;
	}
	public float GetCoin() {
		int level = 0;

		if (type == ShopItemType.Heart) {
			level = GameSharedPref.GetLife ();
			return ShopManager.Instance.GetBuyCoin(type, level);
		} else if (type == ShopItemType.Kame) {
			level = GameSharedPref.GetKame ();
			return ShopManager.Instance.GetBuyCoin(type, level);
		} else if (type == ShopItemType.Power) {
			level = GameSharedPref.GetPower () / 20;
			return ShopManager.Instance.GetBuyCoin(type, level);
		}

		return 0;
	}

	/// <summary>
	/// Relies on GameSharedPref's cap flags rather than the level comparisons in LoadIcon. Other
	/// item types are never at max.
	/// </summary>
	public bool IsMax(){
		if(type == ShopItemType.Heart){
			if(GameSharedPref.IsMaxLife){
				return true;
			}
		}else if(type == ShopItemType.Kame){
			if(GameSharedPref.IsMaxKame){
				return true;
			}
		}else if(type == ShopItemType.Power){
			if(GameSharedPref.IsMaxPower){
				return true;
			}
		}	
		return false;
	}
}
