/*
 * Victory popup singleton. Show plays the win sound, switches on five effects half a second apart,
 * and shows the coins eaten and the time left. If time remains, the RunTime coroutine counts it
 * down, paying one coin each time a counter reaches zero and flying a pooled coin sprite to the
 * coin label. When the time runs out, or was already zero, ShowCoin saves progress, coins and the
 * level's best score, slides in the buttons, and reports to the leaderboard and analytics.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using Torronor;

public class PopupVictory : SingletonGame<PopupVictory>
{
	public List<GameObject> effectList;

	public UILabel txtCoin;

	public UILabel txtHighest;

	public UILabel txtClock;

	public GameObject clock;

	public GameObject buttonNext;

	public Transform panelButton;

	public Transform parentAnchor;

	public Transform coinSpriteAnchor;
	
	private int totalCoinEat;

	private int totalTimeRemaining;

	private int ratio;

	private float timeRun = 0.015f;
	
	public void Show()
	{
		SoundManager.Instance.StopAllMusic();
		SoundManager.Instance.PlaySound("victory");

		// These callbacks fire later, so the fields set below are ready when the 2.5-second
		// callback reads totalTimeRemaining. effectList needs at least five entries, and index 4
		// is enabled before index 3.
		DOTween.Sequence().AppendInterval(0.5f).AppendCallback(delegate()
		{
			effectList[0].SetActive(true);
		});
		
		DOTween.Sequence().AppendInterval(1.0f).AppendCallback(delegate()
		{
			effectList[1].SetActive(true);
		});
		
		DOTween.Sequence().AppendInterval(1.5f).AppendCallback(delegate()
		{
			effectList[2].SetActive(true);
		});
		
		DOTween.Sequence().AppendInterval(2.0f).AppendCallback(delegate()
		{
			effectList[4].SetActive(true);
		});
		
		DOTween.Sequence().AppendInterval(2.5f).AppendCallback(delegate()
		{
			effectList[3].SetActive(true);

			// timeRun is the pause per counted second, shorter for longer times so the whole
			// countdown stays near 2.5–3 seconds. For example, 120 seconds left gives 0.02, about
			// 2.4 seconds in all.
			if (totalTimeRemaining > 0)
			{
				if (totalTimeRemaining <= 50)
				{
					timeRun = 0.05f;
				}
				else if (totalTimeRemaining > 50 && totalTimeRemaining <= 90)
				{
					timeRun = 0.03f;
				}
				else if (totalTimeRemaining > 90 && totalTimeRemaining <= 150)
				{
					timeRun = 0.02f;
				}
				else
				{
					timeRun = 0.01f;
				}
				
				StartCoroutine ("RunTime");
			}
		});
		

		
		
		totalCoinEat = ControllerManager.Instance.totalCoinEat;
		totalTimeRemaining = LevelManager.Instance.GetTimeRemaining();
		
		// ratio is how many counted seconds earn one bonus coin. If the constant were 0.25, ratio
		// would be 4.
		ratio = Mathf.RoundToInt(1 / Constants.RATIO_COIN_BONUS);
		txtClock.text = Utils.ConvertSecondToTimer(totalTimeRemaining);
		txtCoin.text = totalCoinEat.ToString();
		txtHighest.text = "Highest : " + GameSharedPref.GetMaxCoinLevel(GameSharedPref.GetCurrentWorld(), GameSharedPref.GetCurrentLevel());
		
		// With no time left, the countdown is skipped and the results are saved at once. The
		// 2.5-second callback then starts nothing.
		if (totalTimeRemaining <= 0)
		{
			clock.SetActive(false);
			ShowCoin();
		}
	}

	IEnumerator RunTime()
	{
		while(true)
		{
			yield return new WaitForSeconds(timeRun);
			
			totalTimeRemaining--;
			ratio--;

			// When the counter runs out, one coin is added and a coin sprite flies from the clock
			// to the coin anchor over 0.4 seconds. The sprite is despawned after that same time,
			// and the counter is reset.
			if (ratio <= 0)
			{
				totalCoinEat++;
				
				txtCoin.text = totalCoinEat.ToString();
				Transform coinSprite = PoolUtils.Spawn("[CoinDecor]", clock.transform.position, Quaternion.identity);
				coinSprite.parent = parentAnchor;
				coinSprite.localScale = Vector3.one;
				
				coinSprite.DOLocalMove(coinSpriteAnchor.localPosition, 0.4f).OnComplete(delegate()
				{
					SoundManager.Instance.PlaySound("eat_coin");
				});
				PoolUtils.Despawn(coinSprite, 0.4f);
				ratio = Mathf.RoundToInt(1 / Constants.RATIO_COIN_BONUS);
			}

			if (totalTimeRemaining <= 0)
			{
				clock.SetActive(false);
				StopCoroutine("RunTime");
				ShowCoin();
			}
				
			txtClock.text = Utils.ConvertSecondToTimer(totalTimeRemaining);
		}
	}

	private void ShowCoin()
	{
		GameSharedPref.SetNextLevel(GameSharedPref.GetCurrentLevel());
	
		// Only the difference from the coins eaten in play is passed here, that is, the coins won
		// by the countdown.
		GameSharedPref.SetCoin(totalCoinEat - ControllerManager.Instance.totalCoinEat);
		GameSharedPref.SetMaxCoinLevel(GameSharedPref.GetCurrentWorld(), GameSharedPref.GetCurrentLevel(), totalCoinEat);
		
		txtHighest.text = "Highest : " + GameSharedPref.GetMaxCoinLevel(GameSharedPref.GetCurrentWorld(), GameSharedPref.GetCurrentLevel());

		txtHighest.transform.DOLocalMoveY(68, 0.5f);
		
		panelButton.DOLocalMoveY(-249, 0.5f).OnComplete(delegate() 
		{
			AdmobManager.Instance.ShowInterstitial();
		});

		
		GPSManager.Instance.PutLevel(GameSharedPref.GetCurrentWorld(), GameSharedPref.GetCurrentLevel());
		GPSManager.Instance.PutHighestScore();

		GoogleAnalyticManager.Instance.ReportEvent(EventCategory.LevelPassed, "Level Passed : " + GameSharedPref.GetCurrentWorld() + "-" + GameSharedPref.GetCurrentLevel() + 
			" || Coin : " + totalCoinEat +
			" || Highest : " + GameSharedPref.GetMaxCoinLevel(GameSharedPref.GetCurrentWorld(), GameSharedPref.GetCurrentLevel()) + 
			" || Time : " + Utils.ConvertSecondToTimer(LevelManager.Instance.GetTimeRemaining()) +
			" || Life : " + GameSharedPref.GetLife() + 
			" || Kame : " + GameSharedPref.GetKame() + 
			" || Power : " + GameSharedPref.GetPower());

		// The boss event is sent once per world. The flag stored after it keeps later wins from
		// sending it again.
		if (LevelManager.Instance.levelBoss && !GameSharedPref.IsSentBoss(GameSharedPref.GetCurrentWorld()))
		{
			GoogleAnalyticManager.Instance.ReportEvent(EventCategory.LevelPassedBOSS, "Level Passed BOSS: " + GameSharedPref.GetCurrentWorld() + "-" + GameSharedPref.GetCurrentLevel() + 
				" || Coin : " + totalCoinEat +
				" || Highest : " + GameSharedPref.GetMaxCoinLevel(GameSharedPref.GetCurrentWorld(), GameSharedPref.GetCurrentLevel()) + 
				" || Time : " + Utils.ConvertSecondToTimer(LevelManager.Instance.GetTimeRemaining()) +
				" || Life : " + GameSharedPref.GetLife() + 
				" || Kame : " + GameSharedPref.GetKame() + 
				" || Power : " + GameSharedPref.GetPower());

			GameSharedPref.SetSentBoss(GameSharedPref.GetCurrentWorld());
		}
	}

	public void OnClickMenu()
	{
		SoundManager.Instance.PlaySound("button_click");

		GameManager.Instance.ShowGooglePlus();
		Application.LoadLevel("MenuScene");
	}

	public void OnClickReplay()
	{
		SoundManager.Instance.PlaySound("button_click");

		GoogleAnalyticManager.Instance.ReportEvent(EventCategory.ClickReplayGameVictory, "Level : " + GameManager.Instance.level);
		Application.LoadLevel("MainGameScene");
	}

	public void OnClickNext()
	{
		SoundManager.Instance.PlaySound("button_click");

		// Win game
		if (GameSharedPref.GetCurrentLevel() == GameSharedPref.MAX_LEVEL)
		{
			// At the last level, the map opens if another world exists, and otherwise the end
			// scene loads. Below the last level, the next level is stored and played.
			if (GameSharedPref.GetCurrentWorld() + 1 <= GameSharedPref.MAX_WORLD)
			{
				Application.LoadLevel("MapScene");
			}
			else
			{
				Application.LoadLevel("EndGoku");
			}
		}
		else
		{
			GameSharedPref.SetCurrentLevel(GameSharedPref.GetCurrentWorld(), GameSharedPref.GetCurrentLevel() + 1);
			Application.LoadLevel("MainGameScene");
		}
	}
}
