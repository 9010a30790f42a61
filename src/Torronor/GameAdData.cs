/*
 * JSON list of promoted games; each GameAd also keeps the images ItemAd downloads for it.
 */
using UnityEngine;

namespace Torronor
{
	public class GameAdData  
	{
		public bool status;
		public GameAd[] data;
	}

	public class GameAd
	{
		public string _id;
		public string gameName;
		public string smallImageUrl;
		public string bigImageUrl;
		public string icon;
		public string url;
		public string gPlus;
		public GameConfig gameConfig;
		public bool adStatus;
		public bool isMoregame;
		public bool status;

		/// <summary>
		/// ItemAd stores downloaded or fallback images here, so later displays skip the download.
		/// </summary>
		public Texture2D textureAdSmall;
		public Texture2D textureAdFull;
	}
}
