/*
 * Exit popup opened with Escape. It is shown by moving it to the local origin and hidden by moving
 * it 2000 units away, and it keeps the static IsShow flag that TorronorPopupUpdate checks. Showing
 * logs a view; Try logs two clicks and opens the featured game's URL.
 */
using UnityEngine;
using System;

namespace Torronor
{
	public class TorronorPopupExit : SingletonGame<TorronorPopupExit>
	{
		public ItemAd itemAd;

		/// <summary>
		/// Static and shared with TorronorPopupUpdate, so the two popups never open over each
		/// other.
		/// </summary>
		public static bool IsShow = false;

		public void Show(Action callback)
		{
			IsShow = true;
			TorronorAdManager.Instance.PutViewExitGame();
			itemAd.gameObject.SetActive(true);
			transform.localPosition = Vector3.zero;
			if(callback != null) {
				callback();
			}
		}

		public void Hide(Action callback)
		{
			itemAd.gameObject.SetActive(false);
			transform.localPosition = Vector3.one * 2000;
			IsShow = false;

			if(callback != null) {
				callback();
			}
		}

		public void OnClickTry()
		{
			// Nothing happens until itemAd has a game loaded.
			if(itemAd.gameAd == null)
				return;

			TorronorAdManager.Instance.PutClickInExitGame();
			TorronorAdManager.Instance.PutClickAd(itemAd.gameAd._id);
			Application.OpenURL(itemAd.gameAd.url);
		}

		public void OnClickExit()
		{
			Application.Quit();
		}

		public void OnClickCancel()
		{
			Hide(null);
		}

		void Update()
		{
			// Escape while the popup is already open calls Show again, which logs another view.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				if(TorronorPopupUpdate.IsShow)
					return;

				Show(null);
				
			}	
		}
	}
}
