/*
 * Fetches game info and ads from the RouterAds routes and sends usage logs to AD_GAME_LOGS, all as
 * HTTPClientMain GET calls. Start can optionally load ads, then requests game info, which may show
 * TorronorPopupUpdate, and logs an active-play entry. Loading ads takes two chained requests:
 * first the active config, then the ad list. The list is cached in gameList, so later loads only
 * run the callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Torronor{
public class TorronorAdManager : SingletonGame<TorronorAdManager>
{
		
	/// <summary>
	/// Null until the ad list arrives. While it is non-null, GetAds makes no request.
	/// </summary>
	public List<GameAd> gameList{get;set;}


	public AdConfig adConfig{get;set;}

	public GameAd gameInfo{get;set;}

	public string userId;

	public string gameId;


	/// <summary>
	/// Compared against the server's gameConfig.version: server 5 against 4 shows the update popup,
	/// while 4 against 4 does not.
	/// </summary>
	public int gameVersion;


	public string moregamebackScene;

	public bool autoLoadAd;
	private void Start()
	{
			
			if(autoLoadAd)
			{
				LoadAd();

			}


		// These requests do not wait on one another, so their callbacks may arrive in any order.
		GetGameInfo();

		PutActivePlayGame();


	}


	public void GetGameInfo()
	{
		
		HTTPClientMain.Instance.GET(RouterAds.GET_GAME_INFO,HTTPData.CreateData(new string[]{"gameId"},new string[]{TorronorAdManager.Instance.gameId}),(HTTPResponseCallback callback)=>{

			if(callback.json != null && callback.json != string.Empty)
			{

				// Errors while parsing, logging the version or checking the version are only
				// logged. gameInfo keeps anything assigned before the throw.
				try
				{
					gameInfo = JsonUtils.ParserDataFromJsonString<GameInfoData>(callback.json).data;

					Debug.Log(gameInfo.gameConfig.version);

					CheckVersionUpdate();


				}
				
				catch(Exception)
				{
					Debug.LogError("[FAIL] - Get HTTPData Failed");
				}

			}

		});

	}

	/// <summary>
	/// Until game info has arrived, this uses the overload that takes no argument.
	/// </summary>
	public void ShowGooglePlus()
	{
		if(gameInfo !=  null)
		{
			GooglePlus2x.showGooglePlus(gameInfo.gPlus);
		}else
		{
			GooglePlus2x.showGooglePlus();
		}
		
	}

	public void CheckVersionUpdate()
	{
		// Needs gameInfo and its gameConfig to be set. It is called only after the parse succeeds.
		if(gameInfo.gameConfig.version > gameVersion)
		{
			SingletonGame<TorronorPopupUpdate>.Instance.Show(gameInfo);

		}


	}


	public void LoadAd(System.Action callback)
	{
		GetAds(callback);

	}

	public void LoadAd()
	{
		GetAds(null);

	}

	// function get data from server
	public void GetAds(Action getCallback)
	{
		// With a cached list, the callback runs at once, inside this call.
		if(gameList != null)
		{
			if(getCallback != null)
				getCallback();
			return;
		}

		

		HTTPClientMain.Instance.GET(RouterAds.GET_ACTIVE_GAME,HTTPData.CreateData(new string[]{"userId","gameId"},new string[]{userId,gameId}),

			(HTTPResponseCallback active)=>{

				// This try covers only the first response. The inner callback runs later, in its
				// own coroutine, outside it.
				try
				{
					


					// An empty body, the literal "null", or a null config ends the chain without
					// calling getCallback.
					if(active.json != null && active.json != string.Empty && active.json != "null")
					{
						
						
						adConfig = JsonUtils.ParserDataFromJsonString<AdConfigData>(active.json).data;


						if(adConfig != null)
						{
							
							HTTPClientMain.Instance.GET(RouterAds.GET_ALL_ADS,HTTPData.CreateData(new string[]{"userId","gameId"},new string[]{userId,gameId}),
								(HTTPResponseCallback callback)=>{
									

									if(callback.json != null && callback.json != string.Empty)
									{
										

										


											Debug.Log(callback.json);
											gameList = JsonUtils.ParserDataFromJsonString<GameAdData>(callback.json).data.ToList();

										// "random" shuffles the list by sorting on fresh Guids.
										// Any other value keeps the order the server sent.
										if(adConfig.displayType == "random")
										{
											gameList = gameList.OrderBy(d=>Guid.NewGuid()).ToList();	
										}
											
										
											
											// Each ItemAd present at this moment gets LoadAd and
											// then ReloadAd. ItemAds created later are not reached
											// here.
											ItemAd[] 	ads = GameObject.FindObjectsOfType<ItemAd>();
											
											

											if(ads.Length > 0)
											{
												for(int i=0;i<ads.Length;i++)
												{
													
													ads[i].LoadAd();
													ads[i].ReloadAd();

												}
											}
											
											
											// This is the only place the callback runs after a
											// network load, and it runs after gameList is stored.
											if(getCallback != null)
											getCallback();



										

									}

								});
						}
					}

				}catch(Exception)
				{
					Debug.LogError("[FAIL] - Get HTTPData Failed");
				}
				
			});

		
	}


	/// <summary>
	/// The log calls are fire-and-forget GETs with empty callbacks. If the key and value arrays
	/// differ in length, CreateData returns an empty dictionary and the request carries no
	/// parameters.
	/// </summary>
	public void PutViewAd(string adId)
	{
		
		HTTPClientMain.Instance.GET(RouterAds.AD_GAME_LOGS,HTTPData.CreateData(new []{"objectType","detail","type","userId"},new []{LogType.GAME_AD_LOG,adId,LogType.VIEW_LOG,userId}),(HTTPResponseCallback callback)=>{

		});
	}

	public void PutClickAd(string adId)
	{

		
		HTTPClientMain.Instance.GET(RouterAds.AD_GAME_LOGS,HTTPData.CreateData(new []{"objectType","detail","type","userId"},new []{LogType.GAME_AD_LOG,adId,LogType.CLICK_LOG,userId}),(HTTPResponseCallback callback)=>{

		});
	}

	/// <summary>
	/// Same as LoadAd(), so it makes no request once gameList is cached.
	/// </summary>
	public void PingServer()
	{
		LoadAd();


	}

	public void PutActivePlayGame()
	{
		HTTPClientMain.Instance.GET(RouterAds.AD_GAME_LOGS,HTTPData.CreateData(new []{"objectType","detail","type","userId"},new []{LogType.ACTIVE_IN_DAY_LOG,gameId,LogType.VIEW_LOG,userId}),(HTTPResponseCallback callback)=>{

		});
	}

	/// <summary>
	/// The exit-game and more-game logs send no detail, so they use three keys.
	/// </summary>
	public void PutViewExitGame()
	{

		HTTPClientMain.Instance.GET(RouterAds.AD_GAME_LOGS,HTTPData.CreateData(new []{"objectType","type","userId"},new []{LogType.EXIT_GAME_LOG,LogType.VIEW_LOG,userId}),(HTTPResponseCallback callback)=>{

		});
	}

	public void PutClickInExitGame()
	{
		HTTPClientMain.Instance.GET(RouterAds.AD_GAME_LOGS,HTTPData.CreateData(new []{"objectType","type","userId"},new []{LogType.EXIT_GAME_CLICK_LOG,LogType.CLICK_LOG,userId}),(HTTPResponseCallback callback)=>{

		});
	}

	public void PutViewMoreGame()
	{
		HTTPClientMain.Instance.GET(RouterAds.AD_GAME_LOGS,HTTPData.CreateData(new []{"objectType","type","userId"},new []{LogType.MOREGAME_LOG,LogType.VIEW_LOG,userId}),(HTTPResponseCallback callback)=>{

		});
	}

	public void PutClickInMoreGame(string adId)
	{
		HTTPClientMain.Instance.GET(RouterAds.AD_GAME_LOGS,HTTPData.CreateData(new []{"objectType","detail","type","userId"},new []{LogType.CLICK_AD_IN_MOREGAME,adId,LogType.CLICK_LOG,userId}),(HTTPResponseCallback callback)=>{

		});
	}

	public void GetLeaderBoard()
	{

	}

	public void PutScore(int score)
	{

	}


}


}
