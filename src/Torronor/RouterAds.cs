/*
 * Server route paths for ad requests; MoreGameManager passes GET_MOREGAMES to HTTPClientMain.
 */
namespace Torronor
{
	public class RouterAds
	{
		public const string GET_ALL_ADS = "/getAllAds/";
		public const string GET_ACTIVE_GAME = "/getActiveGame/";
		public const string AD_GAME_LOGS =  "/addLogs/";
		public const string GET_ADMOB_CONFIG = "/getAdmobConfig/";
		public const string GET_MOREGAMES = "/getMoreGames/";
		public const string GET_AD_SERVER_CONFIG = "/getAdServerConfig/";
		public const string GET_GAME_INFO = "/getGameInfo/";
	}
}
