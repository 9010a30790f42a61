/*
 * One entry in the more-games list: it shows a name and icon, and a click logs the ad id before
 * opening the entry's URL.
 */
using UnityEngine;


namespace Torronor
{
    public class MoreGameItem : MonoBehaviour
    {
        public UILabel txtName;
        public UITexture image;

        public string url;
        public string adId;

        /// <summary>
        /// url and adId are filled in by MoreGameManager.ShowMoreGame when the entry is created.
        /// </summary>
        private void OnClick()
        {
            TorronorAdManager.Instance.PutClickInMoreGame(adId);
            Application.OpenURL(url);
        }
    }
}
