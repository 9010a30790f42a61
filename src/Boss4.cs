/*
 * Runs a boss that floats between preset points using tweens instead of the platformer motor, and
 * alternates two attack phases. Start launches the coroutines. Move and MoveDown hand control to
 * each other from their tween callbacks, counting shots in numberTop and numberDown.
 * CheckDirectionPlayer keeps the boss and gun tip facing the player, and SpawmBeam drops beam
 * pickups. Hits arrive through OnTriggerEnter2D and go to Hurt, then Death, which calls EndGame
 * before it schedules the finish popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Torronor;
using PathologicalGames;
using DG.Tweening;

public class Boss4 : EnemyBase {
	
	[Header ("Danh sách animation")]
	[SpineAnimation]
	public string fireAnimation;
	[SpineAnimation]
	public string walkAnimation;
	[SpineAnimation]
	public string jumpAnimation;
	[SpineAnimation]
	public string idleAnimation;
	[SpineAnimation]
	public string deathAnimation;
	[SpineAnimation]
	public string hitAnimation;
	[SpineAnimation]
	public string defiantAnimation;

	[Header ("Cấu hình boss")]
	public List<Transform> points;
	public List<Transform> pointDowns;
	public List<Transform> pointGrass;
	public List<Transform> pointBeam;
	public Transform gunTip;
	public float fireRate;
	public float timeSpawnBeam;
	public int numberStar;
	
	public int numberShoot = 4;
	private float maxHP;
	private bool isHurt;
	private bool isDie;
	private int numberTop = 6;
	private int numberDown = 2;

	/// <summary>
	/// The motor is switched off so the DOMove tweens alone place the boss; Death switches it back
	/// on.
	/// </summary>
	void Start()
	{
		maxHP = HP;
		DeactiveMotorPlatform();
		StartCoroutine("Move");
		StartCoroutine("CheckDirectionPlayer");
		StartCoroutine("SpawmBeam");
	}
	
	
	/// <summary>
	/// Every timeSpawnBeam seconds this picks a random x between the first two pointBeam markers
	/// and spawns a beam half a collider height above the first marker. The shared
	/// LevelManager.LimitBeam counter caps this at three beams, and nothing in this class lowers
	/// the counter.
	/// </summary>
	IEnumerator SpawmBeam()
	{
		while(true)
		{
			yield return new WaitForSeconds(timeSpawnBeam);					
			if(LevelManager.Instance.LimitBeam < 3)
			{
				var point = Random.Range(pointBeam[0].position.x, pointBeam[1].position.x);
				PoolUtils.Spawn("[Beam]", new Vector3(point, pointBeam[0].position.y + collider2D.size.y / 2), Quaternion.identity);
				LevelManager.Instance.LimitBeam++;
			}
		}
	}
	
	/// <summary>
	/// Top phase: it waits 3, 4 or 5 seconds (integer Random.Range excludes 6), then tweens to a
	/// random point over 2 s and fires. The completion callback swaps to MoveDown once numberTop
	/// hits zero. The first top phase fires six times; later ones fire five because MoveDown resets
	/// the count to 5.
	/// </summary>
	IEnumerator Move()
	{
		while(true)
		{			
			yield return new WaitForSeconds(Random.Range(3, 6));
			Transform p = points[Random.Range(0, points.Count)];
			enemyTrans.DOMove(p.position, 2f)
			.OnComplete(() => {
				Shoot ();
				numberTop--;
				if(numberTop == 0)
				{
					StopCoroutine("Move");
					StartCoroutine("MoveDown");
					numberDown = 2;
				}
			});
		}
	}
	/// <summary>
	/// Lower phase with the same timing, using pointDowns and Shoot1; after two shots it restarts
	/// Move.
	/// </summary>
	IEnumerator MoveDown()
	{
		while(true)
		{
			yield return new WaitForSeconds(Random.Range(3, 6));
			Transform p = pointDowns[Random.Range(0, pointDowns.Count)];
			enemyTrans.DOMove(p.position, 2f)
			.OnComplete(() => {
				Shoot1 ();
				numberDown--;
				if(numberDown == 0)
				{
					StopCoroutine("MoveDown");
					StartCoroutine("Move");
					numberTop = 5;
				}
			});
		}
	}
	
	IEnumerator CheckDirectionPlayer()
	{
		while (true) {
			yield return new WaitForFixedUpdate();
			if(!ControllerManager.GetSongoku().isDie)
			{
				if(enemyTrans.position.x < ControllerManager.GetSongoku().transform.position.x)
				{
					FlipRight();
				}
				else
				{
					FlipLeft();
				}
			}
			
		}
	}
	
	/// <summary>
	/// Schedules two aimed shots, at 0.5 s and 1.0 s. Each bullet tweens to the player's position
	/// at firing time, 0.2 above it. The tween lasts bulletSpeed * 5 * fixedDeltaTime seconds, so
	/// 10 * 5 * 0.02 gives 1 s. On arrival the bullet leaves a fire effect and is destroyed.
	/// </summary>
	void Shoot()
	{
		for(int i = 0; i < 2; i++)
		{
			
			DOTween.Sequence()
			.AppendInterval(i * 0.5f + 0.5f)
			.AppendCallback(() => {
				SetAnimationState(1, fireAnimation, false);
				BulletBoss bullet = PoolUtils.Spawn<BulletBoss>("[Bullet]Boss5", gunTip.position, Quaternion.identity);
				
				bullet.transform.DOMove(new Vector3(ControllerManager.GetSongoku().transform.position.x, ControllerManager.GetSongoku().transform.position.y + 0.2f), bulletSpeed * 5f * Time.fixedDeltaTime)
				.OnComplete(() => {
						PoolUtils.Spawn("[Effect]Fire2", bullet.transform.position, Quaternion.identity);
						bullet.DestroyBullet();
				});
				
			});
		}
	}
	
	/// <summary>
	/// Fires a pair of ground bullets from the two pointGrass markers, one moved with true and the
	/// other with false.
	/// </summary>
	void Shoot1()
	{
		SetAnimationState(1, fireAnimation, false);

		BulletBoss bullet1 = PoolUtils.Spawn<BulletBoss>("[Bullet]Boss3", pointGrass[0].position, Quaternion.identity);
		bullet1.Move(true,bulletSpeed);
		BulletBoss bullet2 = PoolUtils.Spawn<BulletBoss>("[Bullet]Boss3", pointGrass[1].position, Quaternion.identity);
		bullet2.Move(false,bulletSpeed);
	}

	/// <summary>
	/// gunTip x is mirrored to ±1.03 along with the skeleton so shots spawn on the side the boss
	/// faces.
	/// </summary>
	private void FlipLeft()
	{
		FlipFaceAsisX(false);
		gunTip.localPosition = new Vector3(-1.03f, gunTip.localPosition.y);
	}
	
	private void FlipRight()
	{
		FlipFaceAsisX(true);
		gunTip.localPosition = new Vector3(1.03f, gunTip.localPosition.y);
	}
	
	/// <summary>
	/// isHurt ignores further hits for 0.5 s after one lands. HP drops by the player's attack, and
	/// the HP bar is updated before the death check.
	/// </summary>
	void Hurt()
	{
		if(!isHurt)
		{

			SoundManager.Instance.PlaySound("ve_hurt");
			isHurt = true;
			
			SetAnimationState(1, hitAnimation, false);
			DOTween.Sequence()
			.AppendInterval(0.5f)
			.AppendCallback(() => {
				isHurt = false;
			});
			HP -= ControllerManager.GetSongoku().attack;
			
			if(HP <= 0f)
			{
				SingletonGame<BossHP>.Instance.Show(HP, maxHP);
				Death();
			}
			else
			{
				SingletonGame<BossHP>.Instance.Show(HP, maxHP);
			}
		}
		
	}
	
	/// <summary>
	/// Enemy bullets still in the scene are returned to the pool first. The 2 s popup sequence is
	/// built after EndGame on purpose, since its KillAll would otherwise cancel it.
	/// </summary>
	void Death()
	{
		if(!isDie)
		{
			BulletBoss[] bullets = FindObjectsOfType<BulletBoss>();
			if(bullets.Length > 0)
			{
				for(int i = 0; i < bullets.Length; i++)
				{
					PoolUtils.Despawn(bullets[i].transform);
				}
			}
			
			isDie = true;
			SetAnimationState(0, deathAnimation, false);
			ActiveMotorPlatform();
			EndGame();
			DOTween.Sequence()
				.AppendInterval(2f)
				.AppendCallback(() => {
				UIMainManager.Instance.ShowPopupFinishBoss(numberStar);

					Destroy(gameObject);
			});
		}
	}

	/// <summary>
	/// Both the melee hitbox and player bullets deal damage; the bullet is despawned so it cannot
	/// hit twice.
	/// </summary>
	public override void OnTriggerEnter2D (Collider2D col)
	{
		if(col.CompareTag(Tags.BOX_FIGHTING))
		{
			PoolUtils.Spawn("[Effect]Fire2", new Vector3(enemyTrans.position.x, enemyTrans.position.y + collider2D.size.y / 2), Quaternion.identity);
			Hurt();
		}
		else if(col.CompareTag(Tags.BULLET_PLAYER))
		{		
			PoolUtils.Spawn("[Effect]Fire2", new Vector3(enemyTrans.position.x, enemyTrans.position.y + collider2D.size.y / 2), Quaternion.identity);
			PoolUtils.Despawn(col.transform);
			Hurt();
		}
	}
	
 	public void EndGame()
	{
		// KillAll kills every running tween without completing it, so the pending move and shot
		// callbacks never run.
		DOTween.KillAll();
		StopAllCoroutines();
		ControllerManager.Instance.EndLevel();
	}
}
