/*
 * Shop scene singleton. Start shows the stored coin count and the banner ad and logs the screen.
 * Two panels slide horizontally to switch between the coin shop and the in-app shop. The lookup
 * methods return a coin price, store price or sku for an item type and tier from parallel tables.
 * The Effect methods fly a shared icon to the screen centre and then on to a target before calling
 * back.
 */
using UnityEngine;
using Torronor;
using DG.Tweening;
using System;

public class ShopManager : SingletonGame<ShopManager>
{
	// UI Main scene shop
	public UILabel txtCoin;

	public Transform shop;

	public Transform shopInApp;

	public GameObject buttonShop;


	// Animation
	public AnimationCurve animCurve;


	// Icon can get coin
	public Transform IconHeart;
	public Transform IconKame;
	public Transform IconPower;

	// Data shop
	private float[] coinHeart = { 0, 0, 300, 2000, 15000, 100000};

	/// <summary>
	/// Like the heart table above, each table is indexed by tier and lines up across types, so the
	/// same index in the coin, price and sku tables describes one offer. Tiers 0 and 1 hold zeros
	/// and empty skus.
	/// </summary>
	private float[] coinKame = { 0, 0, 500, 2200, 9000, 40000};

	private float[] coinPower = { 0, 0, 400, 2400, 12000, 70000};

	private float[] inAppsHeart = { 0, 0, 0.99f, 4.99f, 24.99f, 124.99f };

	private float[] inAppsKame = { 0, 0, 0.99f, 2.99f, 8.99f, 26.99f };

	private float[] inAppsPower = { 0, 0, 0.99f, 3.99f, 15.99f, 63.99f };

	private string[] skuinAppsHeart = { string.Empty, string.Empty, "item099a", "item499a", "item2499a", "item12499a" };

	private string[] skuinAppsKame = { string.Empty, string.Empty, "item099a", "item299a", "item899a", "item2699a" };

	private string[] skuinAppsPower = { string.Empty, string.Empty, "item099a", "item399a", "item1599a", "item6399a" };
	


	void Start()
	{
		UpdateCoin();

		AdmobManager.Instance.ShowBanner();

		GoogleAnalyticManager.Instance.LogScreen(ScreenTrack.ShopScene.ToString());
	}

	public void UpdateCoin()
	{
		txtCoin.text = GameSharedPref.GetCoin().ToString();
	}

	public void OnClickBack()
	{
		SoundManager.Instance.PlaySound("button_click");

		Application.LoadLevel("MenuScene");
	}

	public void OnClickBackShop()
	{
		SoundManager.Instance.PlaySound("button_click");

		buttonShop.SetActive(false);
		// Going back hides buttonShop at once, while OnClickInApp shows it only after the in-app
		// panel has arrived.
		shopInApp.DOLocalMoveX(1500, 0.6f).SetEase(animCurve);
		shop.DOLocalMoveX(0, 0.6f).SetEase(animCurve);
	}

	public void OnClickInApp()
	{
		SoundManager.Instance.PlaySound("button_click");

		shopInApp.DOLocalMoveX(0, 0.6f).SetEase(animCurve).OnComplete(delegate() 
		{
			buttonShop.SetActive(true);
		});
		shop.DOLocalMoveX(-1500, 0.6f).SetEase(animCurve);
	}

	/// <summary>
	/// An index outside 0–5 throws. A type with no match returns 0, as in GetBuyInApp, while GetSku
	/// returns an empty string.
	/// </summary>
	public float GetBuyCoin(ShopItemType type, int index)
	{
		if (type == ShopItemType.Heart)
		{
			return coinHeart[index];
		}
		else if (type == ShopItemType.Kame)
		{
			return coinKame[index];
		}
		else if (type == ShopItemType.Power)
		{
			return coinPower[index];
		}

		return 0;
	}

	public float GetBuyInApp(ShopItemType type, int index)
	{
		if (type == ShopItemType.Heart)
		{
			return inAppsHeart[index];
		}
		else if (type == ShopItemType.Kame)
		{
			return inAppsKame[index];
		}
		else if (type == ShopItemType.Power)
		{
			return inAppsPower[index];
		}

		return 0;
	}

	public string GetSku(ShopItemType type, int index)
	{
		if (type == ShopItemType.Heart)
		{
			return skuinAppsHeart[index];
		}
		else if (type == ShopItemType.Kame)
		{
			return skuinAppsKame[index];
		}
		else if (type == ShopItemType.Power)
		{
			return skuinAppsPower[index];
		}

		return string.Empty;
	}

	/// <summary>
	/// The icon grows to scale 100 while moving to the centre for 2 seconds, then shrinks to 20
	/// while moving to icon's local position for 0.5 seconds. It is then put back at a fixed start
	/// position, and callback, which may be null, runs 0.2 seconds later.
	/// </summary>
	public void EffectHeart(Transform icon, Action callback)
	{
		Sequence sequencer = DOTween.Sequence();

		IconHeart.DOScale(100, 2f);
		IconHeart.DOScale(20, 0.5f).SetDelay(2f);

		sequencer.Append(IconHeart.DOLocalMove(Vector3.zero, 2f))
			.Append(IconHeart.DOLocalMove(icon.localPosition, 0.5f).OnComplete(delegate() 
			{			
				IconHeart.localPosition = new Vector3(-622, -597);

				DOTween.Sequence().AppendInterval(0.2f).AppendCallback(delegate() 
				{
					if (callback != null) { callback(); }
				});
			}));
	}

	/// <summary>
	/// Same steps as EffectHeart, applied to IconKame.
	/// </summary>
	public void EffectKame(Transform icon, Action callback)
	{
		Sequence sequencer = DOTween.Sequence();
		
		IconKame.DOScale(100, 2f);
		IconKame.DOScale(20, 0.5f).SetDelay(2f);
		
		sequencer.Append(IconKame.DOLocalMove(Vector3.zero, 2f))
			.Append(IconKame.DOLocalMove(icon.localPosition, 0.5f).OnComplete(delegate() 
			{			
				IconKame.localPosition = new Vector3(-622, -597);

				DOTween.Sequence().AppendInterval(0.2f).AppendCallback(delegate() 
				{
					if (callback != null) { callback(); }
				});
			}));
	}

	/// <summary>
	/// Same steps as EffectHeart, applied to IconPower.
	/// </summary>
	public void EffectPower(Transform icon, Action callback)
	{
		Sequence sequencer = DOTween.Sequence();
		
		IconPower.DOScale(100, 2f);
		IconPower.DOScale(20, 0.5f).SetDelay(2f);
		
		sequencer.Append(IconPower.DOLocalMove(Vector3.zero, 2f))
			.Append(IconPower.DOLocalMove(icon.localPosition, 0.5f).OnComplete(delegate() 
			{			
				IconPower.localPosition = new Vector3(-622, -597);

				DOTween.Sequence().AppendInterval(0.2f).AppendCallback(delegate() 
				{
					if (callback != null) { callback(); }
				});
			}));
	}
}
