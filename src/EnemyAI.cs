/*
 * Drives one enemy's movement, facing, shooting, damage and death according to its aiType and
 * shootType. Start picks the movement routine, which is a walking coroutine, flying pass-through
 * or a looping DOTween path, and then sets the starting facing. Trigger contacts call Hurt, which
 * lowers HP and calls Death at zero. OnDetectedPlayer and OnNotDetectedPlayer stop or resume
 * walking, start or stop the facing and follow coroutines, and switch the isFire flag, which
 * Update turns into shots spaced by fireRateDelay through Shoot. The revert sign (1 while heading
 * left, -1 while heading right) flips together with the controller's walk direction and is
 * mirrored into the TargetTracker offset.
 */
using UnityEngine;
using System.Collections;
using Torronor;
using PathologicalGames;
using DG.Tweening;
using System.Collections.Generic;
//[NOTE]
//Điều khiển loại AI của enemy là walk hay fly(do client quy định)
public class EnemyAI : EnemyBase
{
    //*Hướng bắt đầu của enemy
    public enum BeginDirection
    {
        Left,
        Right
    }
    
    /// <summary>
    /// Loại Ai thích hợp.
    /// </summary>
    [Header("Điều khiển nhân vật")]
    public Transform gunTip;
    public GameObject fightTip;
    public EnemyAIType aiType;
    public EnemyShootType shootType;
    [Header("Danh sách animation")]
    [SpineAnimation]
    public string fireAnimation;
    [SpineAnimation]
    public string walkAnimation;
    [SpineAnimation]
    public string idleAnimation;
    [SpineAnimation]
    public string deathAnimation;
    [SpineAnimation]
    public string hitAnimation;
    [Header("Hướng bắt đầu của enemy")]
    public BeginDirection beginDirection;

    /// <summary>
    ///Bị tấn công và chết.
    /// </summary>
    [HideInInspector]
    public bool isHurt;
    [HideInInspector]
    public bool isDie;

    /// <summary>
    /// Bắt đầu bắn
    /// </summary>
    private bool isFire = false;
    //Thời gian bắn.
    private float nextFire = 0;
    //Thời gian đạn bắn
    [Header("Thời gian đạn bắn")]
    public float fireRateDelay = 0.2f;

    //Xác định hướng di chuyển
    private int revert = 1;
    private bool _isJumping;
    public bool isDebug = true;

    
    #region Hệ thống thanh máu
    /// <summary>
    /// Copy of HP taken in Start, used as the full value when the HP bar is shown after a hit.
    /// </summary>
    private float maxHP;
    #endregion
   

    #region Biến cho loại enemy di chuyển theo hoặc theo quỹ đạo được định sẵn

    [Header("(WalkAndFastAttack) tốc độ tấn công")]
    public float speedAttack = 2f;

    //(FlyFollowTarget) Lấy Collider của người chơi
    private Collider2D playerDetect;
    /// <summary>
    /// One 0.1 s delay created in Start and reused by WalkingAI and WalkForeverAI, so their probes
    /// run about ten times a second rather than every frame.
    /// </summary>
    private WaitForSeconds wait;
    /// <summary>
    /// Sibling TargetTracker; Start reads its range and perimeter offset x, and the sign of that
    /// offset x is rewritten whenever the enemy turns.
    /// </summary>
    private TargetTracker tracker;
    [Header("(FlyFollowTarget) tốc độ bay theo mục tiêu")]
    public float speedFollow = 2f;

    //Enemy sẽ bắn vị trí xung quanh nhưng gần người chơi => (x, y) thay đổi giữa x và x + khoảng trống
    private Vector3 posFightingTip;

    //Phạm vi detect giữa enemy và player
    private Vector3 range;

    /// <summary>
    /// Lấy vị trí từng sóng.
    /// </summary>
    //(FlyByPath)
    private Vector3 posPiece;

    //Vị trí ngẫu nhiên di chuyển của FlyFollowTarget
    [Range(0, 1.5f)]
    public float randomPosition;

    /// <summary>
    /// Đường dẫn được định sẵn (FlyByPath + Walk_ByPath).
    /// </summary>
    public Holoville.HOTween.Path.HOPath path;
    /// <summary>
    /// Passed to DOPath as the tween's duration, so a larger value makes each leg of the path
    /// slower.
    /// </summary>
    [Header("(FlyByPath) tốc độ bay của path")]
    public float speedPath = 2f;

    //Offset detectedplayer
    private float offset;

    /// <summary>
    /// Người chơi.
    /// </summary>
    private Songoku songoku;
    /// <summary>
    /// Holo Tween
    /// </summary>
    private Tweener tween;
    /// <summary>
    /// Toggled on every facing flip the path tween makes, so it is true after an odd number of
    /// flips; OnNotDetectedPlayer uses it to set the facing before resuming the tween.
    /// </summary>
    private bool IsChangeDirection = false;
    /// <summary>
    /// Set once by WalkForever so repeated trigger entries do not start a second WalkForeverAI
    /// loop.
    /// </summary>
    private bool isWalkForever = false;
    /// <summary>
    /// Scratch vectors for the mirrored tip positions; only x and y are written, so z keeps its
    /// previous value, zero at first.
    /// </summary>
    private Vector3 posFightTip;
    private Vector3 posGunTip;
    #endregion

    void Start()
    {
        tracker = GetComponent<TargetTracker>();
        // The configured x offset is stored once; later writes use revert * offset or -offset, so
        // the inspector value is the one used while heading left.
        offset = tracker.perimeterPositionOffset.x;
        wait = new WaitForSeconds(0.1f);
        maxHP = HP;
        range = tracker.range;
        // Detection range is zeroed at once and restored by the 0.01 s sequence below, so the
        // tracker detects nothing until after this Start has set movement and facing.
        tracker.range = new Vector3(0, 0, 0);

        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(0.01f).AppendCallback(() =>
        {
            tracker.range = range;
        });

        // Slient_Detected starts no movement here; Walk_Forever is not listed and only starts
        // moving when it enters a "GameController" trigger.
        switch(aiType)
        {
            case EnemyAIType.Walk_Only:
                Walking();
                break;
            case EnemyAIType.Walk_Fire:
                Walking();
                break;
            case EnemyAIType.Walk_FastAttack:
                Walking();
                break;
            case EnemyAIType.Fly_FollowTarget:
                Flying();
                break;
            case EnemyAIType.Fly_FollowTargetAndFire:
                Flying();
                break;
            // Fly_ByPath calls Flying like the other fliers, then starts the looping path tween
            // that OnDetectedPlayer pauses.
            case EnemyAIType.Fly_ByPath:
                Flying ();
                FlyByPath ();
                break;
            case EnemyAIType.Fly_SlientOneDirection:
                Flying ();
                break;          
            case EnemyAIType.Fly_SlientTwoDirection:
                Flying ();
                break;
            // Walk_ByPath moves only by its path tween; no walking coroutine or controller
            // direction is started here.
            case EnemyAIType.Walk_ByPath:
                WalkByPath ();
                break;
            case EnemyAIType.Walk_Detected:
                Walking ();
                break;
            case EnemyAIType.Slient_Detected:
                break;            
            default:
                break;
        }

        //Trigger revert or not
        if(beginDirection == BeginDirection.Left)
        {
            // A Left start faces left (false) with revert 1 and tracker offset +offset; a Right
            // start faces right with revert -1 and -offset.
            FlipFaceAsisX(false);
            revert = 1;
            tracker.perimeterPositionOffset = new Vector3(revert * offset, tracker.perimeterPositionOffset.y, tracker.perimeterPositionOffset.z);
        }
        else if(beginDirection == BeginDirection.Right)
        {
            FlipFaceAsisX(true);
            revert = -1;
            tracker.perimeterPositionOffset = new Vector3(revert * offset, tracker.perimeterPositionOffset.y, tracker.perimeterPositionOffset.z);
        }  
    }
    
    /// <summary>
    /// Hurt this instance.
    /// </summary>
    public void Hurt()
    {
  
        // isHurt acts as a 0.334 s window: a second hit during the red flash is ignored and does
        // no damage, and nothing happens once dead.
        if (!isHurt && !isDie)
        {
            //(FlyFollowTarget+ Walk_ByPath) Tạm dừng di chuyển khi bị tấn công
            isHurt = true;

            //Hiệu ứng màu
            SetColor(Color.red);
            SmoothFollow.Instance.ShakeCamera(0.15f);

            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(0.334f).AppendCallback(() =>
            {
                SetColor(Color.white);
                isHurt = false;
            });

            if(aiType != EnemyAIType.Fly_ByPath)
            {
                Sequence wait = DOTween.Sequence();
                wait.AppendInterval(0.5f).AppendCallback(() =>
                    {
                        if(!isHurt)
                        {
                            
                        }
                });
            }
            else
            {
                
            }
                     
            //Cập nhật thanh máu
			HP -= ControllerManager.GetSongoku().attack;

			// Each hit removes the player's attack value, e.g. HP 30 and attack 10 shows 20/30
			// after the first hit, and the third hit reaches 0, hides the bar and calls Death.
			if(HP <= 0)
			{
				enemyHPBar.Hide();
				Death();
			}
			else
			{
				enemyHPBar.Show(HP, maxHP);
			}

        }
    }
    public void Death()
    {
        // isDie makes this run once; shots and walking stop at once, while the reward and Destroy
        // wait 0.5 s, leaving time for the non-looping death animation on track 1.
        if (!isDie)
        {
            SoundManager.Instance.PlaySound("enemy_die");
            isDie = true;
            StopFire();
            SetAnimationState(1, deathAnimation, false);
            enemyController2D.StopWalk();
            
            Sequence seq = DOTween.Sequence();

            seq.AppendInterval(0.5f).AppendCallback(() =>
            {
                AddReward();
                Destroy(gameObject);
            });
        }
    }
    public void Fire()
    {
        // Non_Shoot enemies never set isFire, so Update never calls Shoot for them; for the rest
        // this only sets the flag and Update does the timing.
        if (shootType != EnemyShootType.Non_Shoot)
        {
            isFire = true;
        }
    }
    public void StopFire()
    {
        isFire = false;
        // Also hides fightTip, which Shoot shows for Fighting enemies, in case its timed hide has
        // not run yet.
        fightTip.SetActive(false);
    }

    /// <summary>
    /// Shoot this instance.
    /// </summary>
    public void Shoot()
    {
        if (shootType == EnemyShootType.ShootStraight || 
            shootType == EnemyShootType.ShootCannon ||
            shootType == EnemyShootType.ShootFollow)
        {
            // The gun tip is mirrored to the facing side before a bullet spawns there.
            FlipGunTip(FlipFace);

            //Biến hướng di chuyển of Bullte: n nhở enum(shootCannon bắn hướng cố định or nghiêng), bullet => for enemy
            if (shootType == EnemyShootType.ShootFollow)
            {
                // ShootFollow aims gunTip along the line between enemy and player; leaving only
                // the z and w components reduces the rotation to a turn about the z axis, and the
                // bullet spawns with it.
                Quaternion lookRotation = Quaternion.LookRotation(transform.position - ControllerManager.GetSongoku().transform.position);
                lookRotation.x = 0;
                lookRotation.y = 0;
                gunTip.rotation = lookRotation;
                BulletEnemy bulletSpawn = PoolUtils.Spawn<BulletEnemy>(bullet, gunTip.position, gunTip.rotation);
                bulletSpawn.Action(shootType, FlipFace, bulletSpeed, enemyTrans);
            }
            else
            {
                // Straight and cannon shots spawn unrotated; BulletEnemy.Action receives the shoot
                // type, facing, speed and this enemy's transform.
                BulletEnemy bulletSpawn = PoolUtils.Spawn<BulletEnemy>(bullet, gunTip.position, Quaternion.identity);
                bulletSpawn.Action(shootType, FlipFace, bulletSpeed, enemyTrans);
            }
        }
        else if (shootType == EnemyShootType.Fighting)
        {
            fightTip.SetActive(true);
            FlipFightingTip(FlipFace);

            // The fight tip stays active for fireRateDelay minus 0.1 s, e.g. 0.1 s with the
            // default 0.2, and Update can start the next swing after fireRateDelay.
            Sequence seq = DOTween.Sequence();
            //RateFight
            seq.AppendInterval(fireRateDelay - 0.1f).AppendCallback(() =>
            {
                fightTip.SetActive(false);
            });
        }
    }
    public override void OnTriggerEnter2D(Collider2D col)
    {
        //WalkForever, khi vào vùng target sẽ lặp liên tục
        if (col.CompareTag(Tags.GAME_CONTROLLER))
        {
            // Only Walk_Forever enemies react to the GameController trigger; WalkForever's own
            // flag keeps repeat entries from restarting it.
            if (aiType == EnemyAIType.Walk_Forever)
                WalkForever();
        }
        else if (col.CompareTag(Tags.BOX_FIGHTING))
        {
            // Dust appears half the collider height above the enemy's pivot; melee and bullet hits
            // both go through Hurt, so the isHurt window limits both.
            PoolUtils.Spawn("[Effect]Dust2", new Vector3(enemyTrans.position.x, enemyTrans.position.y + collider2D.size.y / 2),
                Quaternion.identity);
            Hurt();
        }
        else if(col.CompareTag(Tags.BULLET_PLAYER))
        {
            PoolUtils.Spawn("[Effect]Dust1", new Vector3(enemyTrans.position.x, enemyTrans.position.y + collider2D.size.y / 2),
                Quaternion.identity);

             SoundManager.Instance.PlaySound("explosion_single");

            Hurt();
            // The player's bullet is removed on contact even when Hurt ignored the hit because the
            // enemy was hurt or dead.
            col.GetComponent<BulletKame>().DestroyBullet();
        }
        else if (col.CompareTag(Tags.AREA_DEATH))
        {
            // A death area removes the enemy directly, skipping Death, so no sound, reward or
            // death animation.
            Destroy(gameObject);
        }
    }
    //(DirectionPlayerDetected: Ai enemy quay mặt theo vậy trí người chơi 2 hướng khi detected player).
    void Update()
    {
        //*Animation
        if (enemyController2D.direction != 0)
            SetAnimationName(walkAnimation);
        else
            SetAnimationName(idleAnimation);

        //(Direction)
        if (enemyController2D.direction == 1f)
        {
            // Facing follows the controller direction each frame: 1 faces right (true), -1 faces
            // left; at 0 facing is left to the direction coroutines or path callbacks.
            FlipFaceAsisX(true);
        }
        else if (enemyController2D.direction == -1f)
        {
            FlipFaceAsisX(false);
        }
			
        //*Check for attack
        if (isFire && Time.time >= nextFire && !isDie)
        {
            // With fireRateDelay 0.2 and the flag set at t = 1.0, shots fire on the first frames
            // at or after 1.0, 1.2, 1.4 and so on, each replaying the fire animation on track 1.
            nextFire = Time.time + fireRateDelay;
            SetAnimationState(1, fireAnimation, false);
            Shoot();
        }
    }
    //Change the player offset trigger
    private void ChangeOffsetDetectedLeft()
    {
        // Same as ChangeOffset: after 0.02 s the tracker offset x becomes revert * offset.
        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(0.02f).AppendCallback(() =>
        {
            tracker.perimeterPositionOffset = new Vector3(revert * offset, tracker.perimeterPositionOffset.y, tracker.perimeterPositionOffset.z);
        });
    }
    private void ChangeOffsetDetectedRight()
    {   
        // After 0.02 s the tracker offset x becomes -offset regardless of revert, the right-facing
        // value Start uses.
        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(0.02f).AppendCallback(() =>
            {
                tracker.perimeterPositionOffset = new Vector3(-offset, tracker.perimeterPositionOffset.y, tracker.perimeterPositionOffset.z);
            });
        
    }

    #region HandleBy method

    public void WalkDetectedAction()
    {
        // DirectionAI keeps the enemy facing the player; the walk is turned only when the player
        // is behind it, that is facing right with the player to the left, or facing left with the
        // player to the right.
        StartCoroutine("DirectionAI");

        //If face right and player is at left-> target move to left, trigger playerOffset = -offset
        if (FlipFace && ControllerManager.GetSongoku().transform.position.x < enemyTrans.position.x)
        {
            revert *= -1;
            enemyController2D.RevertWalk();
            ChangeOffsetDetectedLeft();
        }//If face left and player is at right -> target move to right, trigger playerOffset = offset
        else if (!FlipFace)
        {

            if (ControllerManager.GetSongoku().transform.position.x > enemyTrans.position.x)
            {
                revert *= -1;
                enemyController2D.RevertWalk();
                ChangeOffsetDetectedRight();
            }
        }
    }
    public void SlientDetectedAction()
    {
        StartCoroutine("DirectionAI");
        enemyController2D.Walk();
        // Walking(false) runs CheckDirection and a WalkingAI loop with no edge or wall probes, so
        // the enemy never turns on its own.
        Walking(false);

        if(ControllerManager.GetSongoku().transform.position.x < enemyTrans.position.x)
        {
            // ResetWalk clears both flags first because the controller gives left priority when
            // both are set; if the player's x equals the enemy's, neither branch runs and
            // CheckDirection's direction stays.
            enemyController2D.ResetWalk();
            enemyController2D.MoveLeft();
            ChangeOffsetDetectedLeft();
        }
        else if (ControllerManager.GetSongoku().transform.position.x > enemyTrans.position.x)
        {
            enemyController2D.ResetWalk();
            enemyController2D.MoveRight();
            ChangeOffsetDetectedRight();
        }

    }

    #endregion

    #region Detect player
    public void OnDetectedPlayer(Songoku songoku)
    {
        // songoku is stored for DirectionAI and FlyFollowAI, which read it every fixed step; the
        // switch then decides per aiType whether to stop walking, start those coroutines, fire or
        // speed up.
        this.songoku = songoku;
        switch (aiType)
        {
            case EnemyAIType.Walk_Fire:
                enemyController2D.StopWalk();
                Fire();
                break;
            case EnemyAIType.Slient_FireOneDirection:
                Fire();
                break;
            case EnemyAIType.Slient_FireTwoDirection:
                StartCoroutine("DirectionAI");
                Fire();
                break;
            case EnemyAIType.Walk_FastAttack:
                Fire();
                // Walk_FastAttack keeps walking at speedAttack times the base ground speed, e.g. 2
                // doubles it, until OnNotDetectedPlayer resets it.
                enemyController2D.MoveFast(speedAttack);
                break;
            case EnemyAIType.Fly_FollowTarget:
                StartCoroutine("DirectionAI");
                StartCoroutine("FlyFollowAI");
                break;
            case EnemyAIType.Fly_FollowTargetAndFire:
                StartCoroutine("DirectionAI");
                StartCoroutine("FlyFollowAI");
                Fire();
                break;
            case EnemyAIType.Fly_ByPath:

                // A path flyer without a gun keeps following its path; one with a gun pauses the
                // tween, turns to the player and fires. tween is set only when Start ran
                // FlyByPath.
                if(shootType != EnemyShootType.Non_Shoot)
                {
                    StartCoroutine("DirectionAI");
                    if(tween.IsPlaying())
                        tween.Pause();

                    if(songoku.transform.position.x > enemyTrans.position.x)
                    {
                        FlipFaceAsisX(true);    
                    }
                    else
                    {
                        FlipFaceAsisX(false);
                    }
                    Fire();
                    
                }
                break;
            case EnemyAIType.Fly_SlientOneDirection:
                Fire();
                break;
            case EnemyAIType.Fly_SlientTwoDirection:
                StartCoroutine("DirectionAI");
                Fire();
                break;
            case EnemyAIType.Walk_Detected:
                enemyController2D.StopWalk();
                Fire();
                break;
            case EnemyAIType.Slient_Detected:
                enemyController2D.StopWalk();
                Fire();
                break;
            default:
                break;
        }




    }
    public void OnNotDetectedPlayer(Songoku songoku)
    {
        switch (aiType)
        {
            case EnemyAIType.Walk_Fire:
                enemyController2D.Walk();
                StopFire();
                break;
            case EnemyAIType.Slient_FireOneDirection:
                StopFire();
                break;
            case EnemyAIType.Slient_FireTwoDirection:
                StopCoroutine("DirectionAI");
                StopFire();
                break;
            case EnemyAIType.Walk_FastAttack:
                // Restores the ground speed captured in the controller's Start.
                enemyController2D.ResetMoveFast();
                StopFire();
                break;
            case EnemyAIType.Fly_FollowTarget:
                StopCoroutine("DirectionAI");
                StopCoroutine("FlyFollowAI");
                break;
            case EnemyAIType.Fly_FollowTargetAndFire:
                StopCoroutine("DirectionAI");
                StopCoroutine("FlyFollowAI");
                StopFire();
                break;
            case EnemyAIType.Fly_ByPath:

                if(shootType != EnemyShootType.Non_Shoot)
                {
                    StopCoroutine("DirectionAI");
                    // The four branches leave the enemy facing right when IsChangeDirection is
                    // true and left when it is false, undoing any turn DirectionAI made while
                    // paused, then resume the tween.
                    if(!tween.IsPlaying())
                    {
                        if( FlipFace && !IsChangeDirection)
                        {
                            FlipFaceAsisX(false);
                            tween.Play();
                        }
                        else if(FlipFace && IsChangeDirection)
                        {
                            tween.Play();
                        }
                        else if(!FlipFace && !IsChangeDirection)
                        {
                            tween.Play();
                        }
                        else if(!FlipFace && IsChangeDirection)
                        {
                            FlipFaceAsisX(true);     
                            tween.Play();
                        }

                        

                        
                    }
                    StopFire();
                }
                break;
            case EnemyAIType.Fly_SlientOneDirection:
                StopFire();
                break;
            case EnemyAIType.Fly_SlientTwoDirection:
                StopCoroutine("DirectionAI");
                StopFire();
                break;
            case EnemyAIType.Walk_Detected:
                enemyController2D.Walk();
                StopFire();
                break;
            case EnemyAIType.Slient_Detected:
                StopFire();
                break;
            default:
                break;
        }
    }
    void SlientDetectedStop()
    {
        // Undoes SlientDetectedAction's facing loop and firing and stops the walk.
        StopCoroutine("DirectionAI");
        StopFire();
        enemyController2D.StopWalk();
    }
    #endregion

    public void Walking()
    {
        Walking(true);
    }
    public void Walking(bool IsRay)
    {
         // Sets the controller's starting direction from beginDirection, then starts WalkingAI;
         // with IsRay false that loop only waits.
         CheckDirection();
         StartCoroutine(WalkingAI(IsRay));
    }
    public void Flying()
    {
        //*Passthru
        DeacticePlayerPlatform();
    }
    public void FlyByPath()
    {
        SetAnimationState(1, walkAnimation, true);
        // speedPath is the duration; points are relative to the current position, and the path
        // repeats forever back and forth (Yoyo) at linear speed.
        tween = enemyTrans.DOPath(path.Points,speedPath,PathType.CatmullRom, PathMode.TopDown2D).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear).SetRelative(true)
            .OnStart(() =>
            {
                // Runs once when the tween starts: a second point to the right (x > 0) flips the
                // facing. path.Points needs at least two entries.
                if(path.Points[1].x > 0)
                {
                    FlipFaceAsisX(!FlipFace);
                    IsChangeDirection = !IsChangeDirection;
                }
            }).OnStepComplete(() =>
            {
                // Each completed leg reverses the motion, so the facing flips and
                // IsChangeDirection toggles with it.
                FlipFaceAsisX(!FlipFace);
                IsChangeDirection = !IsChangeDirection;

            });
    }
    public void WalkByPath()
    {
        // Same looping path as FlyByPath with resolution 10; this tween is not kept in the tween
        // field.
        enemyTrans.DOPath(path.Points,speedPath,PathType.CatmullRom, PathMode.TopDown2D, 10, null).
            SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear).SetRelative(true).OnStart(() =>
             {
                if(path.Points[1].x > 0)
                {
                    FlipFaceAsisX(!FlipFace);
                    IsChangeDirection = !IsChangeDirection;
                }
             })
            .OnStepComplete(() =>
            {
                FlipFaceAsisX(!FlipFace);
                IsChangeDirection = !IsChangeDirection;

            });
    }

    /// <summary>
    /// WalkForever.
    /// </summary>
    public void WalkForever()
    {
        // Only the first GameController trigger starts the walk; later calls return here.
        if(isWalkForever)
            return;

        isWalkForever = true;
        CheckDirection();
        StartCoroutine("WalkForeverAI");
    }
    //=> Enemy move and check wall|ground is valid
    IEnumerator WalkingAI(bool IsRay)
    {
        while (true)
        {
            yield return wait;

            if (IsRay)
            {
                // Probes look toward the heading side (revert 1 heads left, so x - size * revert
                // lies left): a vertical ground line half a width ahead from 0.4 above to 0.5
                // below the pivot, and a wall line from the centre to a full width ahead at 0.4
                // up. E.g. width 1, position (5, 0), revert 1: ground (4.5, 0.4)-(4.5, -0.5), wall
                // (5, 0.4)-(4, 0.4).
                bool isCollideUnderGround = Physics2D.Linecast(new Vector2(enemyTrans.position.x - (collider2D.size.x * 0.5f * revert), (enemyTrans.position.y) + 0.4f),
                                                          new Vector2(enemyTrans.position.x - (collider2D.size.x * 0.5f  * revert), (enemyTrans.position.y) - 0.5f),
                                                          groundLayerMask);

                bool isCollideOnGround = Physics2D.Linecast(new Vector2(enemyTrans.position.x, (enemyTrans.position.y) + 0.4f),
                                                          new Vector2(enemyTrans.position.x - (collider2D.size.x) * revert, (enemyTrans.position.y) + 0.4f),
                                                          groundLayerMask);

                if (isDebug)
                {
                    Debug.DrawLine(new Vector2(enemyTrans.position.x - (collider2D.size.x * 0.5f * revert), (enemyTrans.position.y) + 0.4f),
                                    new Vector2(enemyTrans.position.x - (collider2D.size.x * 0.5f * revert), (enemyTrans.position.y)- 0.5f),Color.blue);

                    Debug.DrawLine(new Vector2(enemyTrans.position.x, enemyTrans.position.y + 0.4f),
                                   new Vector2(enemyTrans.position.x - (collider2D.size.x) * revert, enemyTrans.position.y + 0.4f), Color.cyan);
                }

                // && binds before ||, so a missing ledge turns the enemy even while hurt, but a
                // wall turns it only when not hurt.
                if (!isCollideUnderGround || isCollideOnGround && !isHurt)
                {
                    // revert, the controller direction and the tracker offset flip together so
                    // later probes, movement and detection all point the new way.
                    revert *= -1;
                    //Send signal to switch
                    enemyController2D.RevertWalk();

                    //Change trigger offset
                    ChangeOffset();
                }

            }
        }
    }
    IEnumerator WalkForeverAI()
    {
        while(true)
        {
            yield return wait;
            
            //If collide wall
            bool isCollideOnGround = Physics2D.Linecast(new Vector2(enemyTrans.position.x, (enemyTrans.position.y) + 0.2f),
                                                      new Vector2(enemyTrans.position.x - (collider2D.size.x) * revert, (enemyTrans.position.y) + 0.2f),
                                                      groundLayerMask);
            // Only a wall probe 0.2 above the pivot; with no ledge probe, this walker turns at
            // walls only.
            if (isCollideOnGround)
            {
                revert *= -1;

                //Change trigger offset
                ChangeOffset();

                //Send a signal to switch direction
                enemyController2D.RevertWalk();

            }

        }
    }
    IEnumerator DirectionAI()
    {
        while(true)
        {
            yield return new WaitForFixedUpdate();

            // Does nothing until OnDetectedPlayer has stored songoku; an equal x faces left.
            if(songoku != null)
            {
                if (songoku.transform.position.x > enemyTrans.position.x)
                {    
                    FlipFaceAsisX(true);
                }
                else
                {
                    FlipFaceAsisX(false);  
                }
            }
        }
    }  
    IEnumerator DirectionDetectedAI()
    {
        while(true)
        {
            yield return new WaitForFixedUpdate();

            // Like DirectionAI but fetches the player from ControllerManager each step and
            // reapplies the tracker offset from revert; facing changes, revert does not.
            if(ControllerManager.GetSongoku().transform.position.x > enemyTrans.position.x)
            {
                FlipFaceAsisX(true);
                ChangeOffset();
            }
            else
            {
                FlipFaceAsisX(false);
                ChangeOffset();
            }
        }
    }
    IEnumerator FlyFollowAI()
    {
        while (true)
        {
            yield return new WaitForFixedUpdate();
            //Calculate views player
            if(randomPosition > 0)
            {
                // Each step picks a new random target: x between the player's x and that x plus
                // half this enemy's collider height, y randomPosition above the player, z 0; the
                // enemy moves speedFollow * deltaTime of the way there, e.g. 2 * 0.02 = 4% per
                // step.
                enemyTrans.position = Vector3.Lerp(enemyTrans.position, new Vector3(Random.Range(songoku.transform.position.x, 
                                                    songoku.transform.position.x + (collider2D.size.y / 2)), 
                                                                                                        songoku.transform.position.y + randomPosition), speedFollow * Time.deltaTime);
            }
            else
            {
                // Without randomPosition it closes on the player's exact position by the same
                // fraction.
                enemyTrans.position = Vector3.Lerp(enemyTrans.position, songoku.transform.position, speedFollow * Time.deltaTime);
            }
        }
    }

    #region Test
    public void WalkDetected()
    {
    }
    public void SlientDetected()
    {

    }

    #endregion 

    #region WalkingAI and FlyingAI
    /// <summary>
    /// WalkingAI
    /// </summary>
    void CheckDirection()
    {
        // Sets only one controller flag; the flag for the other side is not cleared here.
        if(beginDirection == BeginDirection.Left)
        {
            enemyController2D.MoveLeft();
        }
        else
        {
            enemyController2D.MoveRight();
        }
    }
    private void ChangeOffset()
    {
        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(0.02f).AppendCallback(() =>
            {
                // The lambda reads revert when it runs 0.02 s later, not when it is queued, so a
                // second turn inside that time is still reflected.
                tracker.perimeterPositionOffset = new Vector3(revert * offset, tracker.perimeterPositionOffset.y, tracker.perimeterPositionOffset.z);
            });
    }
    #endregion
    #region FlipFace
    public override void FlipFaceAsisX(bool flip)
    {
        base.FlipFaceAsisX(flip);
    }
    public void FlipFightingTip(bool flip)
    {
        //If face-right positive & not fix
        if (flip)
        {
            // Local x becomes positive when facing right and negative when facing left, mirrored
            // only when the sign is wrong: -0.6 with flip true becomes 0.6, while 0.6 stays.
            if (fightTip.transform.localPosition.x < 0)
            {
                posFightTip.x = -fightTip.transform.localPosition.x;
                posFightTip.y = fightTip.transform.localPosition.y;
                fightTip.transform.localPosition = posFightTip;
            }
        }
        else
        {
            if (fightTip.transform.localPosition.x > 0)
            {
                posFightTip.x = -fightTip.transform.localPosition.x;
                posFightTip.y = fightTip.transform.localPosition.y;
                fightTip.transform.localPosition = posFightTip;
            }
        }
    }
    /// <summary>
    /// FlipGunTip => for Enemy only.
    /// </summary>
    /// <param name="flip">If set to <c>true</c> flip.</param>
    public void FlipGunTip(bool flip)
    {
        //If face-right positive & not fix
        if (flip)
        {
            // Same mirroring as FlipFightingTip, applied to gunTip.
            if (gunTip.localPosition.x < 0)
            {
                posGunTip.x = -gunTip.localPosition.x;
                posGunTip.y = gunTip.localPosition.y;
                gunTip.localPosition = posGunTip;
            }
        }
        else
        {
            if (gunTip.localPosition.x > 0)
            {
                posGunTip.x = -gunTip.localPosition.x;
                posGunTip.y = gunTip.localPosition.y;
                gunTip.localPosition = posGunTip;
            }
        }
    }
    #endregion
}
