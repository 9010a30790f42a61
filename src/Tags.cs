/*
 * Gathers tag names as string constants for tag comparisons. Each value has to match a tag defined
 * in the Unity project's tag settings, or comparisons against it will not match any object.
 */
using UnityEngine;

public class Tags  {

	public const string PLAYER			= "Player";
	public const string ENEMY			= "Enemy";
	public const string UNTAGGED 		= "Untagged";
	public const string BULLET_ENEMY	= "BulletEnemy";
	public const string BULLET_PLAYER	= "BulletPlayer";
	public const string BULLET_FIGHTING	= "BulletFighting";
	public const string TRAP			= "Trap";
	public const string ONEWAY			= "OneWay";
	public const string GAME_CONTROLLER	= "GameController";
	public const string BOX				= "Box";
	public const string BOX_FIGHTING	= "BoxFighting";
	public const string CHECK_POINT		= "CheckPoint";
	public const string CAMERA_POINT	= "CameraPoint"; 
	public const string AREA_DEATH		= "AreaDeath";
	public const string PANEL_HELP		= "PanelHelp";
}
