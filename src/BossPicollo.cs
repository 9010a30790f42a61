/*
 * Drives a boss that loops through attack phases, each started from a DOTween callback of the one
 * before. Start records full HP, starts one coroutine that turns the boss and its gun tip toward
 * the player and one that drops beams, then opens the loop. The loop runs twin-direction shots, a
 * move with rows of falling bullets, a flight that summons two enemies, idling until no EnemyAI
 * remains, then shots aimed by facing. Melee or player-bullet hits lower HP, and at zero the boss
 * clears its bullets, ends the level and shows the finish popup.
 */
using UnityEngine;
using System.Collections;
using Soul;
using DG.Tweening;
using Torronor;
using System.Collections.Generic;
public class BossPicollo : EnemyBase
{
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
	public Transform pointStand1;
	public Transform pointStand2;
	public Transform pointStand3;
	public Transform pointFly;
	public Transform pointIdle;
	public Transform pointBullet1;
	public Transform pointBullet2;
	public GameObject FireBoss;
	public Transform gunTip;
	public float fireRate;
	public float timeSpawnBeam;
	public float timeSpawnEnemy;
	public List<EnemyAI> enemies;
	public int numberStar;

	/// <summary>
	/// Shots per shooting phase; a phase hands over only when indexCheck reaches this value, so
	/// with zero or less no callback is scheduled and the loop stops.
	/// </summary>
	public int numberShoot = 4;
	/// <summary>
	/// Shared by all three shooting phases and reset to 0 when it reaches numberShoot, which works
	/// because only one phase schedules shots at a time.
	/// </summary>
	private int indexCheck;
	private Transform tempStand;
	private float maxHP;
	private bool isHurt;
	private bool isDie;
	private string skill1 = "[Bullet]Boss2";
	private string skill2 = "[Bullet]Boss4";
	private string skill3 = "[Bullet]Boss3";
	private string skill4 = "[Bullet]Boss5";

	void Start()
	{
		tempStand = pointStand1;
		maxHP = HP;
		DeactiveMotorPlatform ();
		StartCoroutine ("CheckDirectionPlayer");
		StartCoroutine ("SpawmBeam");
		ActionShootSkill1 ();
	}

	IEnumerator SpawmBeam ()
	{
		while (true) {
			yield return new WaitForSeconds (timeSpawnBeam);
			// Caps live beams at three; this loop only ever increments LimitBeam.
			if (LevelManager.Instance.LimitBeam < 3) {
				float point = Random.Range (pointStand1.position.x, pointStand2.position.x);
				PoolUtils.Spawn ("[Beam]", new Vector3 (point, pointStand1.position.y + this.collider2D.size.y / 2), Quaternion.identity);
				LevelManager.Instance.LimitBeam++;
			}
		}
	}

	IEnumerator CheckDirectionPlayer ()
	{
		while (true) {
			yield return new WaitForFixedUpdate ();
			if (ControllerManager.GetSongoku ().isDie == false) {
				// Checked every physics step while the player is alive; after the player dies the
				// boss keeps its last facing.
				if (enemyTrans.position.x < ControllerManager.GetSongoku ().transform.position.x) {
					FlipRight ();
				} else {
					FlipLeft ();
				}
			}
		}
	}

	/// <summary>
	/// Snaps to tempStand without a tween, then schedules shots at fireRate × i seconds; with
	/// numberShoot 4 and fireRate 0.5 they fire at 0.5, 1, 1.5 and 2 s, and the fourth starts phase
	/// two.
	/// </summary>
	void ActionShootSkill1 ()
	{
		enemyTrans.position = tempStand.position;
		for (int i = 1; i <= numberShoot; i++) {
			DOTween.Sequence ().AppendInterval (fireRate * i).AppendCallback (() => {
				SoundManager.Instance.PlaySound("pic_skill1");
				SetAnimationState (1, fireAnimation, false);
				BulletBoss bullet = PoolUtils.Spawn<BulletBoss> (skill1, gunTip.position, Quaternion.identity);
				bullet.Move (true, bulletSpeed);
				BulletBoss bullet2 = PoolUtils.Spawn<BulletBoss> (skill1, gunTip.position, Quaternion.identity);
				bullet2.Move (false, bulletSpeed);
				indexCheck++;
				if (indexCheck == numberShoot) {
					ActionShootSkill2 ();
					indexCheck = 0;
				}
			});
		}
	}

	void ActionShootSkill2 ()
	{
		Vector3[] paths = new Vector3[2];
		paths [0] = enemyTrans.position;
		// GetTempStand advances the stand before the move, so a boss at stand 1 walks to stand 2
		// after a 1 s delay.
		paths [1] = GetTempStand ().position;
		enemyTrans.DOPath (paths, 0.5f, PathType.Linear, PathMode.Full3D, 10, Color.green).SetEase (Ease.Linear).SetDelay (1f).OnComplete (() => {
			for (int i = 1; i <= numberShoot; i++) {
				DOTween.Sequence ().AppendInterval (fireRate * i).AppendCallback (() => {
					Transform[] points = {pointBullet1,pointBullet2};
					// The random choice also sets which way the row spreads: leftward from
					// pointBullet1, rightward from pointBullet2.
					int index = Random.Range(0, points.Length);
					Transform point = points[index];
					SoundManager.Instance.PlaySound("pic_skill2");
					SetAnimationState (1, fireAnimation, false);
					// One k is shared by the eight delayed callbacks of this volley and grows as
					// each runs, giving offsets 0, 2.2, 4.4 … 15.4, spaced 0.1 s apart.
					int k = 0;
					for (int j = 0; j < 8; j++) {
						DOTween.Sequence ().AppendInterval (j * 0.1f).AppendCallback (() => {
							if (index == 0) {
								BulletBoss bullet = PoolUtils.Spawn<BulletBoss> (skill2, new Vector3 (point.position.x - 2.2f * k, point.position.y), Quaternion.identity);
								bullet.Move (true, bulletSpeed, "down");
							} else {
								BulletBoss bullet = PoolUtils.Spawn<BulletBoss> (skill2, new Vector3 (point.position.x + 2.2f * k, point.position.y), Quaternion.identity);
								bullet.Move (true, bulletSpeed, "down");
							}
							k++;
						});
						
					}
					indexCheck++;
					if (indexCheck == numberShoot) {
						ActionSpawn ();
						indexCheck = 0;
					}
					
				});
			}
		});
	}

	void ActionSpawn ()
	{
		Vector3[] paths = new Vector3[2];
		paths [0] = enemyTrans.position;
		paths [1] = pointFly.position;
		enemyTrans.DOPath (paths, 0.5f, PathType.Linear, PathMode.Full3D, 10, Color.green).SetEase (Ease.Linear).SetDelay (1f).OnComplete (() => {
			// Multiplying the whole vector by 1.2 moves the first enemy away from the origin, so
			// (5, 2, 0) becomes (6, 2.4, 0).
			PoolUtils.Spawn (enemies [Random.Range (0, enemies.Count)].transform, enemyTrans.position * 1.2f, Quaternion.identity);
			PoolUtils.Spawn (enemies [Random.Range (0, enemies.Count)].transform, enemyTrans.position, Quaternion.identity);
			DOTween.Sequence ().AppendInterval (1f).AppendCallback (()=>{
				ActionIdle ();
			});
		});
	}

	void ActionIdle ()
	{
		Vector3[] paths = new Vector3[2];
		paths [0] = enemyTrans.position;
		paths [1] = pointIdle.position;
		enemyTrans.DOPath (paths, 1f, PathType.Linear, PathMode.Full3D, 10, Color.green).SetEase (Ease.Linear).SetDelay (1f).OnComplete (() => {
			StartCoroutine ("CheckEnemyDeath");
		});
	}

	/// <summary>
	/// Scene-wide search each physics step, so any EnemyAI, summoned here or not, keeps the boss
	/// idle.
	/// </summary>
	IEnumerator CheckEnemyDeath ()
	{
		while (true) {
			yield return new WaitForFixedUpdate ();
			EnemyAI[] gos = FindObjectsOfType<EnemyAI>();
			if (gos.Length == 0) {
				ActionShootSkill3 ();
				StopCoroutine("CheckEnemyDeath");
			}
		}
	}

	void ActionShootSkill3 ()
	{
		Vector3[] paths = new Vector3[2];
		paths [0] = enemyTrans.position;
		paths [1] = GetTempStand ().position;
		enemyTrans.DOPath (paths, 1f, PathType.Linear, PathMode.Full3D, 10, Color.green).SetEase (Ease.Linear).SetDelay (1f).OnComplete (() => {
			for (int i = 1; i <= numberShoot; i++) {
				DOTween.Sequence ().AppendInterval (fireRate * i).AppendCallback (() => {
					SoundManager.Instance.PlaySound("pic_skill1");
					SetAnimationState (1, fireAnimation, false);
					BulletBoss bullet = PoolUtils.Spawn<BulletBoss> (skill1, gunTip.position, Quaternion.identity);
					// Fires only toward the current facing, which the direction coroutine keeps
					// pointed at the player.
					bullet.Move (FlipFace, bulletSpeed);
					indexCheck++;
					if (indexCheck == numberShoot) {
						DOTween.Sequence ().AppendInterval (1.5f).AppendCallback (()=>{
							// Third stand advance of the loop: from stand 1, phase two goes to 2,
							// phase three to 3 and this returns to 1, so phase one restarts at
							// stand 1.
							tempStand = GetTempStand ();
							ActionShootSkill1 ();
						});
						indexCheck = 0;
					}
				});
			}
		});
	}

	/// <summary>
	/// A tempStand that matches none of the three stand points is returned unchanged.
	/// </summary>
	Transform GetTempStand ()
	{
		if (tempStand == null) {
			tempStand = pointStand1;
		} else if (tempStand == pointStand1) {
			tempStand = pointStand2;
		} else if (tempStand == pointStand2) {
			tempStand = pointStand3;
		} else if (tempStand == pointStand3) {
			tempStand = pointStand1;
		}
		return tempStand;
	}


	void FlipLeft ()
	{
		FlipFaceAsisX (false);
		gunTip.localPosition = new Vector3 (-1.03f, gunTip.localPosition.y);
	}

	void FlipRight ()
	{
		FlipFaceAsisX (true);
		gunTip.localPosition = new Vector3 (1.03f, gunTip.localPosition.y);
	}

	void Hurt ()
	{
		// Hits during the 0.5 s window are ignored completely, damage included.
		if (!isHurt) {
			SoundManager.Instance.PlaySound ("pic_hit");
			isHurt = true;
			SetAnimationState (1, hitAnimation, false);
			DOTween.Sequence ().AppendInterval (0.5f).AppendCallback (() => {
				isHurt = false;
			});
			// HP can go below zero, and the bar is shown with that value before Death runs.
			HP -= ControllerManager.GetSongoku ().attack;
			if (HP <= 0) {
				BossHP.Instance.Show (HP, maxHP);
				Death ();
			} else {
				BossHP.Instance.Show (HP, maxHP);
			}
		}
	}

	void Death ()
	{
		if (!isDie) {
			// Covers boss bullets from every phase, returning each one to the pool.
			BulletBoss[] bullets = FindObjectsOfType<BulletBoss> ();
			if (bullets.Length > 0) {
				for (int i = 0; i < bullets.Length; i++) {
					PoolUtils.Despawn (bullets [i].transform);
				}
			}
			isDie = true;
			SetAnimationState (0, deathAnimation, false);
			ActiveMotorPlatform ();
			EndGame ();
			// Created after EndGame's KillAll, so this delayed popup and destroy are not killed
			// with the other tweens.
			DOTween.Sequence ().AppendInterval (2).AppendCallback (() => {
				UIMainManager.Instance.ShowPopupFinishBoss (numberStar);
				Destroy(this.gameObject);
			});
		}
	}

	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag (Tags.BOX_FIGHTING)) {
			PoolUtils.Spawn ("[Effect]Fire2", new Vector3 (enemyTrans.position.x, enemyTrans.position.y + this.collider2D.size.y / 2), Quaternion.identity);
			Hurt ();
		} else if (col.CompareTag (Tags.BULLET_PLAYER)) {
			PoolUtils.Spawn ("[Effect]Fire2", new Vector3 (enemyTrans.position.x, enemyTrans.position.y + this.collider2D.size.y / 2), Quaternion.identity);
			// Unlike a melee hitbox, a player bullet is returned to the pool on contact.
			PoolUtils.Despawn (col.transform);
			Hurt ();
		}
	}


	public void EndGame ()
	{
		// Kills every running tween without completing it, so no pending phase move, shot or
		// summon runs after the end.
		DOTween.KillAll ();
		StopAllCoroutines ();
		ControllerManager.Instance.EndLevel ();
	}

}
