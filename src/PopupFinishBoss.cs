/*
 * Boss reward popup. Show lights up starNumber stars and saves that count. The receive button then
 * slides in and clicks are accepted, either after 3 seconds when fewer than five stars were
 * earned, or through ShowMainFull. An accepted click hides this popup and opens the victory popup.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class PopupFinishBoss : Torronor.SingletonGame<PopupFinishBoss>
{
	public Transform buttonTouch;

	public GameObject lightS;

	public GameObject mainFull;

	public List<GameObject> stars;
	
	private bool IsClick = false;
	
	public void Show(int starNumber)
	{	
		// Earlier stars lose their alpha and scale tweens and are forced opaque, so only the last
		// star keeps its tweens. The list must hold at least starNumber entries.
		for (int i=1; i<=starNumber; i++)
		{
			if (i == starNumber)
			{
				stars[i-1].SetActive(true);
			}
			else if (i < starNumber)
			{
				stars[i-1].SetActive(true);

				Destroy(stars[i-1].GetComponent<TweenAlpha>());
				Destroy(stars[i-1].GetComponent<TweenScale>());

				Color color = stars[i-1].GetComponent<UIWidget>().color;

				stars[i-1].GetComponent<UIWidget>().color = new Color(color.r, color.g, color.b, 1);
			}
		}
		
		GameSharedPref.SetRecieveKillBoss(starNumber);

		if (starNumber < 5)
		{
			DOTween.Sequence().AppendInterval(3f).AppendCallback(delegate() 
			{
				buttonTouch.DOLocalMoveY(-293, 0.5f);
				IsClick = true;
			});
		}
	}

	public void ShowLight()
	{
		lightS.SetActive(true);
	}

	public void ShowMainFull()
	{
		mainFull.SetActive(true);

		DOTween.Sequence().AppendInterval(2f).AppendCallback(delegate() 
		{
			buttonTouch.DOLocalMoveY(-293, 0.5f);
			lightS.SetActive(false);
			IsClick = true;
		});
	}

	public void OnClickRecieve()
	{
		if (!IsClick) { return; }

		gameObject.SetActive(false);

		UIMainManager.Instance.ShowPopupVictory();
	}
}
