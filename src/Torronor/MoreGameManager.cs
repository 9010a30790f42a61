/*
 * Builds the more-games screen. Start requests the list for the current user and game. A non-empty
 * reply is logged as a view, parsed into GameAd entries and handed to ShowMoreGame. ShowMoreGame
 * creates one MoreGameItem per entry under the grid and downloads each icon in its own coroutine.
 * The back button loads the scene named by the ad manager.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;

namespace Torronor
{
	public class MoreGameManager : Singleton<MoreGameManager>
	{
		public MoreGameItem item;
		public MoreGameItem itemP;
		public UIGrid grid;
		public ScreenType screenType;

		void Start()
		{
			HTTPClientMain.Instance.GET(RouterAds.GET_MOREGAMES,
				HTTPData.CreateData(
					new string[]
					{
						"userId",
						"gameId",
					},
					new string[]
					{
						TorronorAdManager.Instance.userId,
						TorronorAdManager.Instance.gameId
					}
				),
				callback =>
				{
					// An empty or missing reply leaves the screen without entries and logs no
					// view.
					if(callback.json != null && callback.json != string.Empty)
					{
						TorronorAdManager.Instance.PutViewMoreGame();
						GameAdData data = JsonUtils.ParserDataFromJsonString<GameAdData>(callback.json);
						ShowMoreGame(data.data.ToList());
					}
				});
			// Runs right after the request is issued, not in the callback.
			AdmobManager.Instance.HideBanner();
		}

		public void ShowMoreGame(List<GameAd> list)
		{
			for(int i = 0; i < list.Count; i++)
			{
				// PORTRAIT uses item; every other screen type uses itemP.
				GameObject mGameObject = NGUITools.AddChild(grid.gameObject,screenType == ScreenType.PORTRAIT ? item.gameObject : itemP.gameObject);
				MoreGameItem mItem = mGameObject.GetComponent<MoreGameItem>();
				mItem.url = list[i].url;
				mItem.adId = list[i]._id;
				mItem.txtName.text = list[i].gameName;
				StartCoroutine(DownloadIcon(mItem.image,list[i].icon));
			}

			// Called once after all children are added, so the grid lays them out in one pass.
			grid.Reposition();
		}

		IEnumerator DownloadIcon(UITexture icon ,string url)
		{
			WWW www = new WWW(url);
			yield return www;
			
			Shader shader = Shader.Find("Unlit/Transparent Colored");
		
			// The shader is only checked for existence; the icon keeps its placeholder when the
			// download reports an error.
			if(shader != null && www.error == null)
			{
				icon.mainTexture = www.texture;
			}
		}

        public void OnClickBack()
        {
            Application.LoadLevel(SingletonGame<TorronorAdManager>.Instance.moregamebackScene);
        }
	}
}
