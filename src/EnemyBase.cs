/*
 * Shared base for enemies. Awake caches the transform, motor, Spine skeleton, collider, renderer,
 * HP bar and controller so subclass Start methods can use them. The class wraps Spine facing and
 * animation calls, keeping the last requested animation name for GetStateAnimation, and spawns
 * coin, beam and life pickups as rewards.
 */
using UnityEngine;
using DG.Tweening;
using Torronor;
using Spine;

public class EnemyBase : MonoBehaviour {

	[HideInInspector]
	public Transform enemyTrans;
	protected SkeletonAnimation skeletonAnimation;
	protected BoxCollider2D collider2D;
	protected MeshRenderer meshRederer;
	protected PlatformerMotor2D _motor;
	protected float currentIndexScale;
	protected EnemyHPBar enemyHPBar;

	[HideInInspector]
	public EnemyController2D enemyController2D;
	protected EnemyController2D enm2D;

	protected string animationName;
	
	[Header ("Chỉ số enemy")]
	public float attack;	
	public float HP;
	public Transform bullet;
	
	[Header ("Chỉ số Bullet")]
	public float bulletSpeed;

	[Header ("LayerMask Cho từng AI")]
	public LayerMask groundLayerMask;
	public LayerMask playerlayerMask;
	
	[Header ("Phần thưởng Enemy khi chết")]
	public int rewardCoin;
	public int rewardBeam;
	public int rewardLife;
	
	void Awake()
	{	

		enemyTrans = transform;
		_motor = GetComponent<PlatformerMotor2D>();
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		collider2D = GetComponent<BoxCollider2D>();
		meshRederer = GetComponent<MeshRenderer>();		
		// Records the starting y scale.
		currentIndexScale = enemyTrans.localScale.y;
		enemyHPBar = GetComponent<EnemyHPBar>();
		// enemyController2D and enm2D hold the same component; one is public for other classes and
		// one protected for subclasses.
		enemyController2D = GetComponent<EnemyController2D>();
		enm2D = GetComponent<EnemyController2D>();
	}
	
	public virtual void OnCollisionEnter2D(Collision2D col)
	{
		
	}
	
	public virtual void OnTriggerEnter2D(Collider2D col)
	{
		
	}
	
	public virtual void OnTriggerExit2D(Collider2D col)
	{
		
	}
	
	/// <summary>
	/// Reads the skeleton's x mirroring; both bosses set it true when facing right.
	/// </summary>
	public bool FlipFace
	{
		get{return skeletonAnimation.skeleton.flipX;}
	}
	
	public virtual void FlipFaceAsisX(bool flip)
	{
		skeletonAnimation.skeleton.flipX = flip;
	}
	
	public void FlipFaceAsisY(bool flip)
	{
		skeletonAnimation.skeleton.flipY = flip;
	}
	
	public void SetAnimationName(string animationName)
	{
		this.animationName = animationName;
		this.skeletonAnimation.AnimationName = animationName;
	}
	
	/// <summary>
	/// Both this and SetAnimationName overwrite the stored name whatever the track. So a fire
	/// animation on track 1 makes GetStateAnimation return it, and BossAI's Update then reapplies
	/// walk or idle on track 0.
	/// </summary>
	public void SetAnimationState(int trackIndex, string animationName, bool loop)
	{
		this.animationName = animationName;
		this.skeletonAnimation.state.SetAnimation(trackIndex, animationName, loop);
	}
	
	public string GetStateAnimation()
	{
		return animationName;
	}
	
	public void DeacticePlayerPlatform()
	{
		enemyController2D.enabled = false;
	}
	
	public void DeactiveMotorPlatform()
	{
		_motor.enabled = false;
	}
	
	public void ActiveMotorPlatform()
	{
		_motor.enabled = true;
	}
	
	/// <summary>
	/// Each count spawns that many pickups 0.6 above the enemy's origin and drops them; a count of
	/// zero or less spawns none.
	/// </summary>
	public void AddReward()
	{
		if(rewardCoin > 0)
		{
			for(int i = 0; i < rewardCoin; i++)
			{
				Coin coin = PoolUtils.Spawn<Coin>("[CoinsBox]", new Vector3 (enemyTrans.position.x, enemyTrans.position.y + 0.6f), Quaternion.identity);
				coin.Drop();
			}
		}
		
		if(rewardBeam > 0)
		{
			for(int i = 0; i < rewardBeam; i++)
			{
				Beam beam = PoolUtils.Spawn<Beam>("[BeamBox]", new Vector3 (enemyTrans.position.x, enemyTrans.position.y + 0.6f), Quaternion.identity);
				beam.Drop();
			}
		}
		
		if(rewardLife > 0)
		{
			for(int i = 0; i < rewardLife; i++)
			{
				Life life = PoolUtils.Spawn<Life>("[LifeBox]", new Vector3 (enemyTrans.position.x, enemyTrans.position.y + 0.6f), Quaternion.identity);
				life.Drop();
			}
		}		
	}
	
	public void SetColor(Color color)
	{
		skeletonAnimation.skeleton.SetColor(color);
	}
}
