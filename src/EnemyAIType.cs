/// <summary>
/// The behaviours an EnemyAI can take: walkers, silent ones that wait or fire, and flyers.
/// </summary>
public enum EnemyAIType {
	Walk_Only,
	Walk_Forever,
	Walk_Fire,
	Walk_FastAttack,
	Walk_ByPath,
	Walk_Detected,
	Slient_Detected,
	Slient_FireOneDirection,
	Slient_FireTwoDirection,
	Fly_FollowTarget,
	Fly_FollowTargetAndFire,
	Fly_ByPath,
	Fly_SlientOneDirection,
	Fly_SlientTwoDirection
}
