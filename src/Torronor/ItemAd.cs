/*
 * Shows one ad image from the ad manager's gameList and rotates through it. Init restores this
 * slot's position from PlayerPrefs under "indexAd" plus idAd and shows an ad. The Reload coroutine
 * then loads the next one every adConfig.timeChange seconds, or every 12 seconds without a config.
 * Each shown ad is reported as a view, and a click reports it and opens its url. All instances
 * read the same GameAd objects, so images cached on them are shared.
 */
using UnityEngine;
using System.Collections;

namespace Torronor
{
	public class ItemAd : MonoBehaviour 
	{
		public GameAd gameAd { get; set; }

		public DisplayTypeAd displayType;

		public int idAd;

		private UITexture texture; 

		private WWW www;

		private int indexAd;

		public GameAd GetAdDisplay()
		{
			if (SingletonGame<TorronorAdManager>.Instance.gameList == null)
				return null;

			GameAd gameAd = SingletonGame<TorronorAdManager>.Instance.gameList[indexAd];

			// The index is saved after incrementing but before wrapping. With 3 games and indexAd
			// 2, game 2 is returned, 3 is saved and the field resets to 0; Init later reads 3 and
			// resets it to 0 as well.
			indexAd++;
			PlayerPrefs.SetInt("indexAd" + idAd, indexAd);
			if (indexAd >= SingletonGame<TorronorAdManager>.Instance.gameList.Count)
			{
				indexAd = 0;
			}

			return gameAd;
		}

		void OnEnable()
		{
			if (SingletonGame<TorronorAdManager>.Instance.gameList != null && SingletonGame<TorronorAdManager>.Instance.gameList.Count > 0)
				Init();
		}

		void Init()
		{
			// Stops any earlier Reload loop and downloads, so repeated enables never run two
			// rotation loops.
			StopAllCoroutines();

			indexAd = PlayerPrefs.GetInt("indexAd" + idAd);
			if (indexAd >= SingletonGame<TorronorAdManager>.Instance.gameList.Count)
				indexAd = 0;

			LoadAd();

			ReloadAd();
		}
				
		void OnClick()
		{
			if (gameAd != null)
			{
				SingletonGame<TorronorAdManager>.Instance.PutClickAd(gameAd._id);
				Application.OpenURL(gameAd.url);
			}
		}

		public void LoadAd()
		{
			this.gameAd = GetAdDisplay();
			
			if (this.gameAd == null)
				return;

			SingletonGame<TorronorAdManager>.Instance.PutViewAd(gameAd._id);

			SetTexture(gameAd);
		}

		public void ReloadAd()
		{
			StartCoroutine("Reload");
		}


		IEnumerator Reload()
		{

			while (true)
			{
				// timeChange is an int taken as seconds; a value of 0 would swap the ad every
				// frame.
				yield return new WaitForSeconds(SingletonGame<TorronorAdManager>.Instance.adConfig == null ? 12f : SingletonGame<TorronorAdManager>.Instance.adConfig.timeChange);

				LoadAd();
			}
		}

		public void SetTexture(GameAd gameAd)
		{
			if (texture == null)
				texture = GetComponent<UITexture>();
			
			// The URL for the display type must be non-empty, otherwise nothing changes and the
			// previous texture stays. The shader lookup only gates showing a cached image; the
			// shader itself is never assigned.
			if (displayType == DisplayTypeAd.Small && gameAd.smallImageUrl != string.Empty && gameAd.smallImageUrl != null)
			{

				if (gameAd.textureAdSmall != null)
				{
					Shader shader = Shader.Find("Unlit/Transparent Colored");
					
					if (shader != null)
					{
						texture.mainTexture = gameAd.textureAdSmall;					
					}
				}
				else
				{
					// Shows the small image once it arrives and fetches the big one unseen, so a
					// Big slot can reuse it.
					StartCoroutine(GetTextureSmall2D(gameAd, true));

					if (gameAd.bigImageUrl != string.Empty && gameAd.bigImageUrl != null)
						StartCoroutine(GetTextureFull2D(gameAd, false));
				}
				
			}
			else if (displayType == DisplayTypeAd.Big && gameAd.bigImageUrl != string.Empty && gameAd.bigImageUrl != null)
			{
				
				if (gameAd.textureAdFull != null)
				{
					Shader shader = Shader.Find("Unlit/Transparent Colored");
					
					if (shader != null)
					{
						texture.mainTexture = gameAd.textureAdFull;
					}
				}
				else
				{
					if (gameAd.smallImageUrl != string.Empty && gameAd.smallImageUrl != null)
						StartCoroutine(GetTextureSmall2D(gameAd, false));

					StartCoroutine(GetTextureFull2D(gameAd, true));
				}

			}
		}

		IEnumerator GetTextureSmall2D(GameAd gameAd, bool IsShow)
		{		
			WWW www = new WWW( gameAd.smallImageUrl );
			yield return www;

			Shader shader = Shader.Find("Unlit/Transparent Colored");

			if (shader != null)
			{
				if (IsShow)
				{
					// A failed small download shows and caches the Resources texture "new_game",
					// so that URL is not requested again.
					if (www.error != null)
					{
						texture.mainTexture = Resources.Load("new_game", typeof(Texture2D)) as Texture2D;
					}
					else
					{
						texture.mainTexture = www.texture;
					}
				}
				
				if (www.error != null)
				{
					gameAd.textureAdSmall = Resources.Load("new_game", typeof(Texture2D)) as Texture2D; 
				}
				else
				{
					gameAd.textureAdSmall = www.texture;
				}
			}

		}

		IEnumerator GetTextureFull2D(GameAd gameAd, bool IsShow)
		{
			WWW www = new WWW( gameAd.bigImageUrl );
			yield return www;
			
			Shader shader = Shader.Find("Unlit/Transparent Colored");
			
			if (shader != null)
			{
				if (IsShow && www.error == null)
				{
					texture.mainTexture = www.texture;
				}
				
				// Unlike the small image, a failed download stores nothing, so it is tried again.
				if (www.error == null)
					gameAd.textureAdFull = www.texture;
			}
		}
	}
}
