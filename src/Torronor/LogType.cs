/*
 * String constants naming the kinds of ad and more-games log events, so callers share one spelling
 * for each.
 */
namespace Torronor
{
	public class LogType
	{
		public const string	MOREGAME_LOG 				= "moregame";
		public const string GAME_AD_LOG 				= "gameAd";
		public const string ACTIVE_IN_DAY_LOG 			= "activeInDay";
		public const string INSTALL_IN_DAY_LOG			= "installInDay";
		public const string CLICK_LOG 					= "click";
		public const string CLICK_AD_IN_MOREGAME 		= "clickAdInMoreGame";
		public const string VIEW_LOG					= "view";
		public const string INSTALL_LOG 				= "install";
		public const string EXIT_GAME_LOG				= "exitGame";
		public const string EXIT_GAME_CLICK_LOG			= "clickInExitGame";
	}
}
