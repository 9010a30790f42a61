/*
 * Runs a boss fight as an endless loop of attack phases chained through DOTween callbacks, while
 * two coroutines started in Start keep the boss facing the player and drop beams. Each phase moves
 * the boss to the next point from GetTempStand and fires timed volleys. The volley that brings the
 * shared indexCheck counter to numberShoot resets it and starts the next phase: Stand1, Stand3,
 * Fly1, Fly2, Fly3, Stand2, then Stand1 again. Hits go through OnTriggerEnter2D and Hurt. At zero
 * HP, Death clears boss bullets and EndGame kills all tweens and coroutines, which ends the loop.
 */
using Torronor;
using UnityEngine;
using System.Collections;
using DG.Tweening;

[RequireComponent ( typeof(Collider2D)),RequireComponent ( typeof(Rigidbody2D))]
public class BossVegeta : EnemyBase
{
	#region animation

	[Header("Danh sách animation")]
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
	#endregion
	
	#region component
	[Header("Cấu hình boss")]
	public Transform stand1;
	public Transform stand2;
	public Transform stand3;

	public Transform fly1;
	public Transform fly2;
	public Transform fly3;

	public Transform bullet_point;
	public GameObject FireBoss;

	public Transform gunTip;

	public float fireRate;

	public int numberStar;

	public float timeSpawnBeam;

	public int numberShoot = 4;

	public int timeShootFollow = 4;
	
	#endregion
	
	#region Attribute

	/// <summary>
	/// Pool keys passed to PoolUtils.Spawn; each phase picks one of these to choose which bullet it
	/// fires.
	/// </summary>
	private string skill1 = "[BulletBoss]Vegeta";
	private string skill2 = "[Bullet]Boss2";
	private string skill3 = "[Bullet]Boss5";
	private string skill4 = "[Bullet]Boss6";

	/// <summary>
	/// Counts shots in the current phase; only the shot that brings it to numberShoot resets it and
	/// starts the next phase, so with numberShoot at zero or less no shot is scheduled and the loop
	/// stops.
	/// </summary>
	private int indexCheck = 0;
	/// <summary>
	/// The point the boss stands at or flies to; GetTempStand advances it, while ActionStand1 reads
	/// it without advancing.
	/// </summary>
	private Transform tempStand;

	/// <summary>
	/// Captured from HP in Start so BossHP can show the remaining fraction.
	/// </summary>
	private float maxHP;
	/// <summary>
	/// True for 0.5 s after a counted hit; hits arriving in that window are ignored entirely.
	/// </summary>
	private bool isHurt = false;
	private bool isDie   = false;
	#endregion

	#region Event Unity

	void Start ()
	{
		// ActionStand1 teleports to tempStand without calling GetTempStand, so it must already
		// hold stand1 here.
		tempStand = stand1;
		maxHP = HP;
		DeactiveMotorPlatform();
		StartCoroutine("CheckDirectionPlayer");
		StartCoroutine("SpawmBeam");
		ActionStand1();
		SoundManager.Instance.PlaySound("ve_haha");
	}
	#endregion

	/// <summary>
	/// Every timeSpawnBeam seconds, spawns a beam unless LevelManager already counts three or more,
	/// and raises that count.
	/// </summary>
	IEnumerator SpawmBeam(){
		while(true){
			yield return new WaitForSeconds(timeSpawnBeam);
			if(LevelManager.Instance.LimitBeam < 3){
				// The beam x is random between stand1 and stand3; its y sits half the boss
				// collider height above stand1.
				float point = Random.Range(stand1.position.x,stand3.position.x);
				PoolUtils.Spawn("[Beam]",new Vector3(point,stand1.position.y + collider2D.size.y/2),Quaternion.identity);
				LevelManager.Instance.LimitBeam++;
			}
		}	
	}
	/// <summary>
	/// Each physics step, turns the boss toward the player by x; while the player is dead the
	/// facing is left as is, and equal x counts as left.
	/// </summary>
	IEnumerator CheckDirectionPlayer(){
		while(true){
			yield return new WaitForFixedUpdate();
			if(!ControllerManager.GetSongoku().isDie){
				if(enemyTrans.position.x < ControllerManager.GetSongoku().transform.position.x){
					FlipRight();
				}else{
					FlipLeft();
				}
			}
		}
	}

	/// <summary>
	/// Advances through the cycle stand1, stand3, fly1, fly2, fly3, stand2, stand1 and returns the
	/// new point; null restarts at stand1, and a transform outside the cycle is returned unchanged.
	/// </summary>
	Transform GetTempStand(){
		if(tempStand == null){
			tempStand = stand1;
		}
		else if(tempStand == stand1){
			tempStand = stand3;
		}		
		else if(tempStand == stand3){
			tempStand = fly1;
		}		
		else if(tempStand == fly1){
			tempStand = fly2;
		}		
		else if(tempStand == fly2){
			tempStand = fly3;
		}		
		else if(tempStand == fly3){
			tempStand = stand2;
		}
		else if(tempStand == stand2){
			tempStand = stand1;
		}
		return tempStand;	
	}

	/// <summary>
	/// Schedules shots at fireRate, 2×fireRate and so on: with numberShoot 4 and fireRate 0.5 they
	/// fall at 0.5, 1.0, 1.5 and 2.0 s, and the last one calls ActionStand3.
	/// </summary>
	public void ActionStand1(){
		enemyTrans.position = tempStand.position;
		for(int i = 1; i <= numberShoot ; i++){
			DOTween.Sequence().AppendInterval(fireRate*i).AppendCallback(()=>{
				SoundManager.Instance.PlaySound("ve_attack");
				SoundManager.Instance.PlaySound("ten_skill1");
				SetAnimationState(1,fireAnimation,false);
				// gunTip's local x is switched by FlipLeft and FlipRight, so bullets leave from
				// the side the boss faces.
				BulletBoss bulletBoss = PoolUtils.Spawn<BulletBoss>(skill1,gunTip.position,Quaternion.identity);
				bulletBoss.Move(FlipFace,bulletSpeed);
				indexCheck++;
				if(indexCheck == numberShoot){
					indexCheck = 0;
					ActionStand3();	
				}
			});
		}
	}

	/// <summary>
	/// Waits 1 s, teleports to the next point (stand3 after stand1), then repeats the same volley
	/// before handing over to ActionFly1.
	/// </summary>
	public void ActionStand3(){
		DOTween.Sequence().AppendInterval(1f).AppendCallback(()=>{
			enemyTrans.position = GetTempStand().position;
			for(int i = 1; i <= numberShoot ; i++){
				DOTween.Sequence().AppendInterval(fireRate*i).AppendCallback(()=>{
					SoundManager.Instance.PlaySound("ve_attack");
					SoundManager.Instance.PlaySound("ten_skill1");
					SetAnimationState(1,fireAnimation,false);
					BulletBoss bulletBoss = PoolUtils.Spawn<BulletBoss>(skill1,gunTip.position,Quaternion.identity);
					bulletBoss.Move(FlipFace,bulletSpeed);
					indexCheck++;
					if(indexCheck == numberShoot){
						indexCheck = 0;
						ActionFly1();
					}
				});
			}
		});
	}

	/// <summary>
	/// After a 1 s delay, glides in a straight line over 0.5 s to the next point (fly1), then fires
	/// from two fixed points instead of the gun tip.
	/// </summary>
	public void ActionFly1(){

		Vector3 [] paths = new Vector3 []{enemyTrans.position,GetTempStand().position};

		enemyTrans.DOPath(paths,0.5f,PathType.Linear,PathMode.Ignore,10,Color.green).SetDelay(1f).SetEase(Ease.Linear).OnComplete(()=>{
			// This loop and the next fire at the same times, one pair per tick, 1.5 units above
			// stand1 and stand3 with opposite Move flags; only the second loop counts, so the
			// phase ends after numberShoot pairs.
			for(int i = 1;i <= numberShoot ;i++){
				DOTween.Sequence().AppendInterval(fireRate*(i)).AppendCallback(()=>{
					SoundManager.Instance.PlaySound("ve_attack");
					SoundManager.Instance.PlaySound("ten_skill1");
					SetAnimationState(1,fireAnimation,false);
					BulletBoss bulletBoss = PoolUtils.Spawn<BulletBoss>(skill2,new Vector3(stand1.position.x,stand1.position.y + 1.5f),Quaternion.identity);
					bulletBoss.Move(false,bulletSpeed);
				});
			}
			for(int i = 1;i <= numberShoot ;i++){
				DOTween.Sequence().AppendInterval(fireRate*(i)).AppendCallback(()=>{
					SoundManager.Instance.PlaySound("ten_skill1");
					SetAnimationState(1,fireAnimation,false);
					BulletBoss bulletBoss = PoolUtils.Spawn<BulletBoss>(skill2,new Vector3(stand3.position.x,stand3.position.y + 1.5f),Quaternion.identity);
					bulletBoss.Move(true,bulletSpeed);
					indexCheck++;
					if(indexCheck == numberShoot){
						indexCheck = 0;
						ActionFly2();
					}
				});
			}
		});
	}

	/// <summary>
	/// Shows FireBoss, glides over 1 s to fly2, then fires double-size bullets along curved paths
	/// that end in a fire effect.
	/// </summary>
	public void ActionFly2(){

		Vector3 [] paths = new Vector3 []{enemyTrans.position,GetTempStand().position};

		FireBoss.SetActive(true);

		enemyTrans.DOPath(paths,1f,PathType.Linear,PathMode.Ignore,10,Color.green).SetDelay(1f).SetEase(Ease.Linear).OnComplete(()=>{
			for(int i = 1;i <= numberShoot ;i++){
				DOTween.Sequence().AppendInterval(fireRate*(i)).AppendCallback(()=>{
					SoundManager.Instance.PlaySound("ve_attack");
					SoundManager.Instance.PlaySound("ten_skill1");
					SetAnimationState(1,fireAnimation,false);
					BulletBoss bulletBoss = PoolUtils.Spawn<BulletBoss>(skill3,gunTip.position,Quaternion.identity);
					bulletBoss.transform.localScale = Vector3.one * 2;

					// The curve runs from the gun tip through bullet_point to where the player
					// stands at the moment of firing; the target is not updated afterwards.
					Vector3 [] pathMove = new Vector3 []{bulletBoss.transform.position,bullet_point.position,ControllerManager.GetSongoku().transform.position};
					
					// Duration grows with bulletSpeed: bulletSpeed 10, timeShootFollow 4 and a
					// fixedDeltaTime of 0.02 give 0.8 s.
					bulletBoss.transform.DOPath(pathMove,bulletSpeed*timeShootFollow*Time.fixedDeltaTime,PathType.CatmullRom,PathMode.TopDown2D,10).SetLookAt(-1f).SetEase(Ease.Linear)
						.OnComplete(()=>{
							PoolUtils.Spawn("[Effect]Fire2",bulletBoss.transform.position,Quaternion.identity);
							bulletBoss.DestroyBullet();});
					
					indexCheck++;
					if(indexCheck == numberShoot){
						indexCheck = 0;
						ActionFly3();
					}
				});
			}
		});
	}

	/// <summary>
	/// Same as ActionFly2 but with the skill4 bullet and fly3 as destination; FireBoss stays shown
	/// and the phase hands over to ActionStand2.
	/// </summary>
	public void ActionFly3(){

		Vector3 [] paths = new Vector3 []{enemyTrans.position,GetTempStand().position};

		FireBoss.SetActive(true);

		enemyTrans.DOPath(paths,1f,PathType.Linear,PathMode.Ignore,10,Color.green).SetDelay(1f).SetEase(Ease.Linear).OnComplete(()=>{
			for(int i = 1;i <= numberShoot ;i++){
				DOTween.Sequence().AppendInterval(fireRate*(i)).AppendCallback(()=>{
					SoundManager.Instance.PlaySound("ve_attack");
					SoundManager.Instance.PlaySound("ten_skill1");
					SetAnimationState(1,fireAnimation,false);
					BulletBoss bulletBoss = PoolUtils.Spawn<BulletBoss>(skill4,gunTip.position,Quaternion.identity);
					bulletBoss.transform.localScale = Vector3.one * 2;
					
					Vector3 [] pathMove = new Vector3 []{bulletBoss.transform.position,bullet_point.position,ControllerManager.GetSongoku().transform.position};
					
					bulletBoss.transform.DOPath(pathMove,bulletSpeed*timeShootFollow*Time.fixedDeltaTime,PathType.CatmullRom,PathMode.TopDown2D,10).SetLookAt(-1f).SetEase(Ease.Linear)
						.OnComplete(()=>{
							PoolUtils.Spawn("[Effect]Fire2",bulletBoss.transform.position,Quaternion.identity);
							bulletBoss.DestroyBullet();});
					
					indexCheck++;
					if(indexCheck == numberShoot){
						indexCheck = 0;
						ActionStand2();
					}
				});
			}
		});
	}

	/// <summary>
	/// Hides FireBoss, glides to stand2, shakes the camera and fires two skill2 bullets with
	/// opposite Move flags, then sends curved skill4 bullets from fly1 or fly3.
	/// </summary>
	public void ActionStand2(){
		
		Vector3 [] paths = new Vector3 []{enemyTrans.position,GetTempStand().position};

		FireBoss.SetActive(false);

		enemyTrans.DOPath(paths,0.5f,PathType.Linear,PathMode.Ignore,10,Color.green).SetDelay(1f).SetEase(Ease.Linear).OnComplete(()=>{
			SmoothFollow.Instance.ShakeCamera(0.5f);
			SoundManager.Instance.PlaySound("ve_attack");
			SoundManager.Instance.PlaySound("ten_skill1");
			SetAnimationState(1,fireAnimation,false);
			BulletBoss bulletBoss = PoolUtils.Spawn<BulletBoss>(skill2,gunTip.position,Quaternion.identity);
			bulletBoss.Move(true,bulletSpeed);
			BulletBoss bulletBoss1 = PoolUtils.Spawn<BulletBoss>(skill2,gunTip.position,Quaternion.identity);
			bulletBoss1.Move(false,bulletSpeed);
			Vector3 [] pos = new Vector3 []{fly1.position,fly3.position};
			for(int i = 1; i <= numberShoot ; i++){
				// Integer Random.Range excludes the upper bound, so the index is 0 or 1; pos1 is
				// declared inside the loop, so each callback keeps its own pick.
				Vector3 pos1 = pos[Random.Range(0,pos.Length)];
				DOTween.Sequence().AppendInterval(fireRate*i).AppendCallback(()=>{

					SoundManager.Instance.PlaySound("ten_skill1");
					SetAnimationState(1,fireAnimation,false);
					BulletBoss bulletBoss2 = PoolUtils.Spawn<BulletBoss>(skill4,pos1,Quaternion.identity);
					Vector3 [] pathMove = new Vector3 []{bulletBoss2.transform.position,bullet_point.position,ControllerManager.GetSongoku().transform.position};				
					bulletBoss2.transform.DOPath(pathMove,bulletSpeed*timeShootFollow*Time.fixedDeltaTime,PathType.CatmullRom,PathMode.TopDown2D,10).SetLookAt(-1f).SetEase(Ease.Linear)
						.OnComplete(()=>{
							PoolUtils.Spawn("[Effect]Fire2",bulletBoss2.transform.position,Quaternion.identity);
							bulletBoss2.DestroyBullet();
						});
					
					indexCheck++;
					if(indexCheck == numberShoot){
						indexCheck = 0;
						// Moves tempStand from stand2 back to stand1 so ActionStand1, which reads
						// tempStand directly, restarts the loop at stand1.
						GetTempStand();
						ActionStand1();
					}
				});
			}
		});
	}


	#region Hit 
	/// <summary>
	/// The ±0.51 offsets mirror the gun tip to the facing side and keep its height.
	/// </summary>
	private void FlipLeft ()
	{
		FlipFaceAsisX (false);
		gunTip.localPosition = new Vector3(-0.51f,gunTip.localPosition.y);
	}

	private void FlipRight ()
	{
		FlipFaceAsisX (true);
		gunTip.localPosition = new Vector3(0.51f,gunTip.localPosition.y);
	}

	// Hurt
	void Hurt ()
	{
		if (!isHurt) {
			SoundManager.Instance.PlaySound("ve_hurt");
			isHurt = true;
			SetAnimationState(1,hitAnimation,false);
			DOTween.Sequence().AppendInterval(0.5f).AppendCallback(()=>{
				isHurt = false;
			});

			// Each counted hit removes the player's attack value; the bar is refreshed in both
			// branches, and HP at or below zero starts Death.
			HP -= ControllerManager.GetSongoku().attack;
			if(HP <= 0){
				BossHP.Instance.Show(HP,maxHP);
				Death();
			}else{
				BossHP.Instance.Show(HP,maxHP);
			}		
		}
	}
	#endregion
	
	#region private methods
	void Death ()
	{
		// The isDie guard makes any later call do nothing.
		if (!isDie) {

			// Returns every BulletBoss in the scene to the pool, including those still on their
			// paths.
			BulletBoss [] lbullet = FindObjectsOfType<BulletBoss>();
			if(lbullet.Length > 0){
				for(int i = 0 ; i < lbullet.Length ; i++){
					PoolUtils.Despawn(lbullet[i].transform);
				}
			}

			isDie = true;
			SetAnimationState(0,deathAnimation,false);
			ActiveMotorPlatform();
			// EndGame kills every tween first, so the 2 s sequence below is created afterwards and
			// survives to show the finish popup and destroy the boss.
			EndGame();
			DOTween.Sequence().AppendInterval(2).AppendCallback(()=>{
				UIMainManager.Instance.ShowPopupFinishBoss(numberStar);
				Destroy(gameObject);
			});				
		}
	}
	#endregion

	#region Unity event
	public override void OnTriggerEnter2D (Collider2D col)
	{
		// Melee boxes and player bullets both go through Hurt; a player bullet is also returned to
		// its pool.
		if (col.CompareTag (Tags.BOX_FIGHTING)) {
			PoolUtils.Spawn("[Effect]Fire2",new Vector3(enemyTrans.position.x,enemyTrans.position.y + collider2D.size.y/2),Quaternion.identity);
			Hurt ();
		} else if (col.CompareTag (Tags.BULLET_PLAYER)) {
			PoolUtils.Spawn("[Effect]Fire2",new Vector3(enemyTrans.position.x,enemyTrans.position.y + collider2D.size.y/2),Quaternion.identity);
			PoolUtils.Despawn(col.transform);
			Hurt();
		}
	}
	#endregion

	#region end game
	public void EndGame(){
		// Kills every DOTween tween in the game, which cancels pending volleys and the isHurt
		// reset; StopAllCoroutines then ends the facing and beam loops.
		DOTween.KillAll();
		StopAllCoroutines();
		ControllerManager.Instance.EndLevel();
	}
	#endregion
}
