/// <summary>
/// How an enemy attacks: not at all, a straight shot, a cannon arc, a shot that follows the hero,
/// or with its fists.
/// </summary>
public enum EnemyShootType {
	Non_Shoot,
	ShootStraight,
	ShootCannon,
	ShootFollow,
	Fighting
}
