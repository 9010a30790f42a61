/*
 * Single-game response wrapper, plus version and update settings attached to a GameAd.
 */
using UnityEngine;

namespace Torronor
{
	public class GameInfoData  
	{
		public bool status;
		public GameAd data;
	}
	
	public class GameConfig
	{
		public int version;
		public bool forceUpdate;
		public string message;
		public string url;
	}
}
