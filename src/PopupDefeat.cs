/*
 * Defeat popup singleton. Show stops the music, plays the defeat sound, hides the joystick, slides
 * the button panel in, shows the coins eaten and logs the state of the run. Each button plays a
 * click sound and loads another scene; replay and shop log an analytics event first.
 */
using UnityEngine;
using Torronor;
using DG.Tweening;

public class PopupDefeat : SingletonGame<PopupDefeat> 
{
	public UILabel txtCoin;

	public Transform panelButton;

	public UIGrid gridButton;
	
	public void Show()
	{
		SoundManager.Instance.StopAllMusic();
		SoundManager.Instance.PlaySound("defeat");

		ControllerManager.Instance.HideJoyStick();

		// The interstitial is requested only when the 0.5-second slide of the button panel
		// completes.
		panelButton.DOLocalMoveY(-238, 0.5f).OnComplete(delegate() 
		{
			AdmobManager.Instance.ShowInterstitial();
		});

		// The coins collected in this level were saved as they were eaten; they are only shown.
		// Unlike a win, no time is counted down into coins.
		txtCoin.text = ControllerManager.Instance.totalCoinEat.ToString();		

		GoogleAnalyticManager.Instance.ReportEvent(EventCategory.LevelFail, "Level Failed : " + GameSharedPref.GetCurrentWorld() + "-" + GameSharedPref.GetCurrentLevel() + 
			" || Coin Eat : " + ControllerManager.Instance.totalCoinEat +
			" || Time : " + Utils.ConvertSecondToTimer(LevelManager.Instance.GetTimeRemaining()) +
			" || Life : " + GameSharedPref.GetLife() + 
			" || Kame : " + GameSharedPref.GetKame() + 
			" || Power : " + GameSharedPref.GetPower());
	}

	public void OnClickHome()
	{
		SoundManager.Instance.PlaySound("button_click");

		Application.LoadLevel("MenuScene");
	}

	public void OnClickMap()
	{
		SoundManager.Instance.PlaySound("button_click");

		Application.LoadLevel("MapScene");
	}

	public void OnClickReplay()
	{
		SoundManager.Instance.PlaySound("button_click");

		// The event is sent before LoadLevel, which leaves this scene.
		GoogleAnalyticManager.Instance.ReportEvent(EventCategory.ClickReplayGameDefeat, "Level : " + GameManager.Instance.level);
		Application.LoadLevel("MainGameScene");
	}

	public void OnClickShop()
	{
		SoundManager.Instance.PlaySound("button_click");

		GoogleAnalyticManager.Instance.ReportEvent(EventCategory.ClickShopInDefeatScreen, "Click Shop In Defeat : " + GameManager.Instance.level + 
			" || Life : " + GameSharedPref.GetLife() + 
			" || Kame : " + GameSharedPref.GetKame() + 
			" || Power : " + GameSharedPref.GetPower());

		Application.LoadLevel("ShopScene");
	}
}
