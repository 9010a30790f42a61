/// <summary>
/// Holds shared fixed values: two music keys, a package identifier, version number 2, four pooled
/// effect names, a 0.3 coin bonus ratio, two 100-coin rewards and four confirmation prompts.
/// ExplosionArrs is static but not readonly, so its entries can be replaced at run time.
/// </summary>
public class Constants {

	public const string MENU_MUSIC 	= "menu_music";
	public const string MAIN_MUSIC 	= "play_music";

	public const string PACKAGE_NAME		 		= "com.lorlelin.dragon.adventures";

	public const int VERSION 						= 2;
	public static string[] ExplosionArrs 			= new string[]{"[Effect]Attack", "[Effect]Dust1", "[Effect]Dust2", "[Effect]Fire"};
	public const float RATIO_COIN_BONUS 			= 0.3f;
	public const int COIN_INVITE_FRIENDS 			= 100;
	public const int COIN_PUSH_NOTIFICATION 		= 100;

	public const string SHOP_BUY_ITEM 				= "Are you sure to buy?";
	public const string SHOP_MAX_ITEM 				= "Max level reached";
	public const string MENU_EXIT_GAME 				= "Are you sure to exit game?";
	public const string POPUP_SETTING 				= "Are you sure to restart level?";
}
