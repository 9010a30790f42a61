/*
 * Drives a grounded boss through the platformer motor and EnemyController2D. Start runs coroutines
 * that face the player and probe for walls, shoot on a timer, call the teleport hook and
 * optionally spawn minions. Detection callbacks from BulletKame set isDetectd, which pauses facing
 * and shooting and may make the boss jump to dodge. Update only picks body animations from the
 * motor state and paces the fire animation; the Move and Jump methods forward to enm2D.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Torronor;
using DG.Tweening;

public class BossAI : EnemyBase {
	
	[Header ("Điều khiển nhân vật")]
	public Transform gunTip;
	public GameObject fightTip;
	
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
	
	public LayerMask collideLayerMask;
	public List<BulletBoss> bullets;
	
	[Header ("Cấu hình độ khó")]
	public float timeShoot;
	[Header ("Thời gian đạn bắn")]
	public float fireRateDelay = 0.2f;
	[Header ("Thời gian teleport")]
	public float timeTeleportMin;
	public float timeTeleportMax;
	[Header ("Sinh quân địch")]
	public bool spawnChildEnemy;
	public float timeSpawn;
	public List<EnemyAI> enemies;
	[Header ("đậu thần")]
	public float timeBeamMin;
	public float timeBeamMax;
	[Header ("Tỉ lệ né đòn")]
	public float ratioExp;
	 
	[HideInInspector]
	public bool isHurt;
	[HideInInspector]
	public bool isDie;
	private float maxHP;
	private bool isFire;
	private float nextFire;
	private Songoku songoku;
	bool _isJumping;
	private int revert = 1;
	private bool isCollideWall;
	private bool isDetectd;
	[HideInInspector]
	public bool isTeleport;
	int hitCombo;
	
	void Start()
	{
		maxHP = HP;
		StartCoroutine("CheckCollideWall");
		StartCoroutine("CheckShoot");
		StartCoroutine("Teleport");
		StartCoroutine("SpawnBeam");
		
		if(spawnChildEnemy)
		{
			StartCoroutine("SpawnChildEnemy");
		}		
	}
	
	/// <summary>
	/// Runs roughly every 16 ms. The player is looked up on the first pass and cached in songoku.
	/// </summary>
	IEnumerator CheckCollideWall() {
		while (true)
		{
			yield return new WaitForSeconds(0.016f);
			
			if(songoku == null)
			{
				songoku = ControllerManager.GetSongoku();
			}

			// While revert is 1 this casts one unit left, 0.2 above the feet; each wall hit flips
			// revert, so the next cast goes the other way.
			isCollideWall = Physics2D.Linecast(new Vector2(enemyTrans.position.x, enemyTrans.position.y + 0.2f), new Vector2(enemyTrans.position.x - 1f * revert, enemyTrans.position.y + 0.2f), collideLayerMask);
		
			// While a kame is detected the boss keeps its current facing.
			if(!isDetectd)
			{
				if(enemyTrans.position.x < songoku.transform.position.x)
				{
					FlipRight();
				}
				else
				{
					FlipLeft();
				}
			}
			
			if(isCollideWall)
			{
				revert *= -1;
			}
		}
	}
	

	
	/// <summary>
	/// A tick that falls while dodging or teleporting is skipped, not delayed.
	/// </summary>
	IEnumerator CheckShoot()
	{
		while(true)
		{
			yield return new WaitForSeconds(timeShoot);

			if(!isDetectd && !isTeleport)
			{
				Shoot();
			}
		}
	}
	
	IEnumerator Teleport()
	{
		while (true) {
			yield return new WaitForSeconds(timeTeleportMin);
			_TelePort();
		}
	}

	void _TelePort()
	{
	}
	
	/// <summary>
	/// Every timeSpawn seconds this spawns a random prefab from enemies at the boss's mid-height.
	/// </summary>
	IEnumerator SpawnChildEnemy()
	{
		while (true) {
			yield return new WaitForSeconds(timeSpawn);
			PoolUtils.Spawn(enemies[Random.Range(0, enemies.Count)].transform, new Vector3(enemyTrans.position.x, enemyTrans.position.y + collider2D.size.y / 2), Quaternion.identity);		
		}
	}
	
	IEnumerator SpawnBeam ()
	{
		while (true) {
			yield return null;
		}
	
	}
	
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
	
	public void OnDetectedPlayer(GameObject goDetect)
	{
		if(isDie)
			return;
		
		isDetectd = true;
		
		if(goDetect.GetComponent(typeof(BulletKame))) //Nếu bị kame
		{
			// Random.Range(0, 100) yields 0 to 99, so with ratioExp 30 the boss jumps on 31 to 99,
			// about 69% of detections.
			if(Random.Range(0, 100) > ratioExp)
			{
				Jump();
			}
		}
		else
		{
				// The values 61 to 99 give a 39% chance of the star effect; otherwise the defiant
				// animation plays on track 1.
				if(Random.Range(0, 100) > 60)
				{
					PoolUtils.Spawn("[Effect]Star", new Vector3(enemyTrans.position.x, enemyTrans.position.y + collider2D.size.y / 2), Quaternion.identity);
					DOTween.Sequence()
					.AppendInterval(0.2f)
					.AppendCallback(() => {

					});
				}
				else
				{
					SetAnimationState(1, defiantAnimation, false);
				}
		}
	}
	
	/// <summary>
	/// Clears detection so facing and shooting resume, and halts any walk.
	/// </summary>
	public void OnNotDetectedPlayer(GameObject goDetect)
	{
		isDetectd = false;
		StopWalk();
	}
	
	/// <summary>
	/// Picks one of the bullets prefabs at random and sends it the way the boss faces; FlipFace is
	/// true after FlipRight.
	/// </summary>
	public void Shoot()
	{
		SetAnimationState(1, fireAnimation, false);
		BulletBoss bullet = PoolUtils.Spawn<BulletBoss>(bullets[Random.Range(0, bullets.Count)].transform, gunTip.position, Quaternion.identity);
		bullet.Move(FlipFace, bulletSpeed);
	}
	
	/// <summary>
	/// Hits are ignored for 0.321 s after one lands. hitCombo counts landed hits, and every second
	/// one calls _TelePort, so hits 2, 4 and 6 trigger it.
	/// </summary>
	public void Hurt()
	{
		
		if(!isHurt && !isDie)
		{
			isHurt = true;
			PoolUtils.Spawn(Constants.ExplosionArrs [Random.Range(0, Constants.ExplosionArrs.Length)], new Vector3(enemyTrans.position.x, enemyTrans.position.y + collider2D.size.y / 2), Quaternion.identity);
			DOTween.Sequence()
			.AppendInterval(0.321f)
			.AppendCallback(() => {
				isHurt = false;
			});
			HP -= ControllerManager.GetSongoku().attack;
			
			if(HP <= 0)
			{
				SingletonGame<BossHP>.Instance.Show(HP, maxHP);
				Death();
			}
			else
			{
				SingletonGame<BossHP>.Instance.Show(HP, maxHP);
				
			}

			hitCombo++;
			
			if(hitCombo >= 2)
			{
				hitCombo = 0;
				_TelePort();
			}
		}
	}
	
 	/// <summary>
 	/// Coroutines stop first so no shots or spawns run during the 1 s before the object is
 	/// destroyed.
 	/// </summary>
 	public void Death()
	{
		if(!isDie)
		{
			StopAllCoroutines();			
			isDie = true;
			StopWalk();
			SetAnimationState(0, deathAnimation, false);
			
			DOTween.Sequence()
				.AppendInterval(1f)
				.AppendCallback(() => {
					Destroy(gameObject);
				});
				
		}
	}
	
	/// <summary>
	/// Sets the flag that Update reads to replay the fire animation; StopFire clears it and also
	/// hides fightTip.
	/// </summary>
	public void Fire()
	{
		isFire = true;
	}

	public void StopFire()
	{
		isFire = false;
		fightTip.SetActive(false);
	}

	
	public override void OnTriggerEnter2D (Collider2D col)
	{
		if(col.CompareTag(Tags.BOX_FIGHTING))
		{
			Hurt();
		}
		else if(col.CompareTag(Tags.BULLET_PLAYER))
		{					
			PoolUtils.Despawn(col.transform);
			Hurt();
		}
	}

	/// <summary>
	/// Chooses base-track animations from the motor state. _isJumping keeps the jump animation
	/// through the fall after a jump, but not through a fall off a ledge. An animation is set only
	/// when it differs from the stored name, so looping walk or idle does not restart every frame.
	/// </summary>
	void Update()
	{

		if(isDie)
			return;
		
		if(_motor.motorState == PlatformerMotor2D.MotorState.Jumping || (_isJumping && (_motor.motorState == PlatformerMotor2D.MotorState.Falling || _motor.motorState == PlatformerMotor2D.MotorState.FallingFast)))
		{
			// jumping or falling
			_isJumping = true;
			if (GetStateAnimation() != jumpAnimation)
			{
				SetAnimationState(0, jumpAnimation, false);
			}
						
		}
		else if (_motor.motorState == PlatformerMotor2D.MotorState.Running)
		{
			_isJumping = false;
			
			// running or standing still
			if (_motor.velocity.sqrMagnitude >= Mathf.Pow(0.25f, 2))
			{
				if (GetStateAnimation() != walkAnimation)
				{
					SetAnimationState(0, walkAnimation, true);
				}
			}
			else
			{
				if (GetStateAnimation() != idleAnimation)
				{
					SetAnimationState(0, idleAnimation, true);
				}
			}
		}
		
		var normalizedHorizontalSpeed = _motor.normalizedXMovement;
		// With fireRateDelay 0.2 the track-1 fire animation replays at most five times per second
		// while isFire is set.
		if(isFire && Time.time >= nextFire)
		{
			nextFire = Time.time + fireRateDelay;	//phai dat len dau
			
			SetAnimationState(1, fireAnimation, false);
		}
	}
	
	public void MoveLeft()
	{
		enm2D.Walk();
		enm2D.ResetWalk();
		enm2D.MoveLeft();
	}
	
	public void MoveRight()
	{
		enm2D.Walk();
		enm2D.ResetWalk();
		enm2D.MoveRight();
	}
	
	/// <summary>
	/// The controller's Jump is followed 0.2 s later by JumpUp.
	/// </summary>
	public void Jump()
	{
		enm2D.Jump();
		
		DOTween.Sequence()
			.AppendInterval(0.2f)
			.AppendCallback(() => {
				enm2D.JumpUp();
		});
	}
	
	/// <summary>
	/// Starts walking left and jumps 0.6 s later while still moving; MoveRightJump mirrors this to
	/// the right.
	/// </summary>
	public void MoveLeftJump()
	{
		enm2D.Walk();
		enm2D.ResetWalk();
		enm2D.MoveLeft();	
		
		DOTween.Sequence()
			.AppendInterval(0.6f)
			.AppendCallback(() => {
				enm2D.Jump();
		});
	}
	
	public void MoveRightJump()
	{
		enm2D.Walk();
		enm2D.ResetWalk();
		enm2D.MoveRight();		
		
		DOTween.Sequence()
			.AppendInterval(0.6f)
			.AppendCallback(() => {
				enm2D.Jump();
		});
	}
	
	public void StopWalk()
	{
		enm2D.StopWalk();
	}
}
