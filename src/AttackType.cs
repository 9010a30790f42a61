/// <summary>
/// How a tree gun's bullets move: a chop, thrown with physics, several directions at once or
/// rotating.
/// </summary>
public enum AttackType {
	Chop,
	Physic,
	PhysicBulletMultiDirection,
	PhysicBulletRotation
}
