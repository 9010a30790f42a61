/*
 * Update-prompt popup shown by moving it to the world origin and hidden by moving it 1500 units
 * away. It refuses to open while the exit popup is showing. Download opens the game's configured
 * URL, and cancel quits the app when the update is forced.
 */
using UnityEngine;
using System;

namespace Torronor
{
	public class TorronorPopupUpdate : SingletonGame<TorronorPopupUpdate>
	{
		public static bool IsShow;
        public UILabel txtMessage;

        public GameAd GameAd { get; set; }

		public void Show(GameAd gameAd)
		{
			if(TorronorPopupExit.IsShow)
				return;

			transform.position = Vector3.zero;
			this.GameAd = gameAd;
			IsShow = true;
			// gameAd must carry a gameConfig; the message shown comes from it.
			txtMessage.text = gameAd.gameConfig.message;
		}

		public void OnClickDownload()
		{
			Application.OpenURL (GameAd.gameConfig.url);
			Hide ();
		}

        public void OnCancel(Action callback)
        {
            // Hide and the callback still run after Quit, which Unity ignores in the editor.
            if (GameAd.gameConfig.forceUpdate){
                Application.Quit();
            }

            Hide ();

			if(callback != null) {
				callback();
			}
		}

		void Hide()
		{
			transform.position = Vector3.one * 1500;
			IsShow = false;
		}

		/// <summary>
		/// Only invokes the callback; the popup state is untouched.
		/// </summary>
		public void Custom(Action callback)
		{
			if(callback != null) {
				callback();
			}
		}
	}
}
