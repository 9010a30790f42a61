/*
 * Runs a Spine-animated boss whose attacks loop through four timed phases chained by DOTween
 * callbacks. Two coroutines run alongside it: one turns the boss toward the player and the other
 * drops beams between the two stand points. In each phase, numberShoot delayed callbacks share the
 * indexCheck counter, and the callback that brings it to numberShoot starts the next phase and
 * resets it to zero. Player hits lower HP and refresh the boss HP display. At zero HP the boss
 * clears its bullets, kills all tweens and coroutines, ends the level and shows the finish popup
 * after two seconds.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;
using DG.Tweening;
using Torronor;

public class BossTenshinhan : EnemyBase
{
    [SpineAnimation]
    [Header("Danh sách animation")]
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
    [Header("Cấu hình boss")]
    public Transform pointStand1, pointStand2, pointFly;
    public GameObject FireBoss;
    public Transform pointBullet1, pointBullet2;
    public Transform gunTip;
    public float fireRate;
    public float timeSpawnBeam;
    public int numberStar;
    public int numberShoot = 4;
    /// <summary>
    /// Counts the callbacks fired in the current phase. All four phases share it, so it only stays
    /// correct while one phase's callbacks run at a time.
    /// </summary>
    private int indexCheck;
    /// <summary>
    /// The stand point the boss returns to. It starts at pointStand1 and switches each time skill 3
    /// calls GetTempStand.
    /// </summary>
    private Transform tempStand;
    /// <summary>
    /// Pool keys for each phase's bullets: skill1 is fired from the gun tip, skill2 as rings in the
    /// air, skill4 as rings from pointBullet1 or pointBullet2, and skill3 as a left-right pair.
    /// </summary>
    string skill1 = "[Bullet]Boss2", skill2 = "[Bullet]Boss4", skill3 = "[Bullet]Boss3", skill4 = "[Bullet]Boss5";
    /// <summary>
    /// Starting HP, sent with the current HP to the boss HP display.
    /// </summary>
    private float maxHP;
    /// <summary>
    /// isHurt limits damage to one hit per half second, and isDie lets Death run only once.
    /// </summary>
    private bool isHurt, isDie;

    // Use this for initialization
    void Start()
    {
        tempStand = pointStand1;
        // HP is read before any hit, so the display measures against the full value.
        maxHP = HP;
        DeactiveMotorPlatform();
        StartCoroutine("CheckDirectionPlayer");
        StartCoroutine("SpawmBeam");
        // Starts the attack loop. Each phase starts the next one itself, so this is the only entry
        // into the loop from outside it.
        ActionShootSkill1();
    }

    IEnumerator SpawmBeam()
    {
        while (true)
        {
            // The wait comes first, so the first beam appears only after timeSpawnBeam seconds.
            yield return new WaitForSeconds(timeSpawnBeam);
            // The beam count in LevelManager is checked against 3 and raised here. This coroutine
            // never lowers it.
            if (SingletonGame<LevelManager>.Instance.LimitBeam < 3)
            {
                float point = Random.Range(pointStand1.position.x, pointStand2.position.x);
                PoolUtils.Spawn("[Beam]", new Vector3(point, pointStand1.position.y + collider2D.size.y / 2), Quaternion.identity);
                SingletonGame<LevelManager>.Instance.LimitBeam++;
            }
        }
    }

    IEnumerator CheckDirectionPlayer()
    {
        while (true)
        {
            // Checks once per physics step. While Songoku is dead, the boss keeps its last facing.
            yield return new WaitForFixedUpdate();
            if (!ControllerManager.GetSongoku().isDie)
            {
                if (enemyTrans.position.x < ControllerManager.GetSongoku().transform.position.x)
                {
                    FlipRight();
                }
                else{
                    FlipLeft();
                }
            }
        }
    }

    void ActionShootSkill1()
    {
        // Snaps to the stand point chosen by the previous cycle's skill 3.
        enemyTrans.position = tempStand.position;
        for (int j = 1; j <= numberShoot; j++)
        {
            // Sequence j fires at fireRate * j. For example, with fireRate 0.5 and numberShoot 4,
            // shots come at 0.5, 1, 1.5 and 2 seconds, and the fourth shot starts skill 2.
            DOTween.Sequence().AppendInterval(fireRate * j).AppendCallback(() =>
            {
                SoundManager.Instance.PlaySound("ten_skill1");
                SetAnimationState(1, fireAnimation, false);
                BulletBoss bullet = PoolUtils.Spawn<BulletBoss>(skill1, gunTip.position, Quaternion.identity);
                bullet.Move(FlipFace, bulletSpeed);
                indexCheck++;
                if (indexCheck == numberShoot)
                {
                    ActionShootSkill2();
                    indexCheck = 0;
                }
            });

        }
    }

    void ActionShootSkill2()
    {
        // A two-point linear path from the current spot to pointFly. The boss waits one second and
        // then moves over one second.
        Vector3[] paths = new[]{
            enemyTrans.position,
            pointFly.position,
        };
        enemyTrans.DOPath(paths, 1f, PathType.Linear, PathMode.Ignore, 10, Color.green).SetDelay(1f).SetEase(Ease.Linear).OnComplete(() =>
        {
            // The volleys are scheduled only in OnComplete, so the boss is already airborne when
            // it fires.
            FireBoss.SetActive(true);
            for (int j = 1; j <= numberShoot; j++)
            {
                DOTween.Sequence().AppendInterval(fireRate * j).AppendCallback(() =>
                {
                    SetAnimationState(1, fireAnimation, false);
                    SoundManager.Instance.PlaySound("ten_skill2");
                    for (int i = 0; i < 8; i++)
                    {
                        // Eight bullets rotated 45 degrees apart form a full ring around the gun
                        // tip.
                        BulletBoss bullet = PoolUtils.Spawn<BulletBoss>(skill2, gunTip.position, Quaternion.Euler(0, 0, i * 45));
                        bullet.Move(FlipFace, bulletSpeed);
                    }
                    indexCheck++;
                    if (indexCheck == numberShoot)
                    {
                        ActionShootSkill2Expand();
                        indexCheck = 0;
                    }
                });
            }
        });
    }

    void ActionShootSkill2Expand()
    {
        Transform[] points = new[]{
            pointBullet1,
            pointBullet2
        };
        for (int j = 1; j <= numberShoot; j++)
        {
            DOTween.Sequence().AppendInterval(fireRate * j).AppendCallback(() =>
            {
                SoundManager.Instance.PlaySound("ten_skill1");
                SetAnimationState(1, fireAnimation, false);
                // Each volley picks one of the two points at random.
                Vector3 start = points[Random.Range(0, points.Length)].position;
                for (int i = 0; i < 8; i++)
                {
                    BulletBoss bullet = PoolUtils.Spawn<BulletBoss>(skill4, start, Quaternion.Euler(0, 0, i * 45));
                    bullet.Move(FlipFace, bulletSpeed);
                }
                indexCheck++;
                if (indexCheck == numberShoot)
                {
                    ActionShootSkill3();
                    indexCheck = 0;
                }
            });

        }
    }

    void ActionShootSkill3()
    {
        // GetTempStand switches the stand, so each cycle lands on the other stand point, and the
        // next skill 1 snaps to the same point.
        Vector3[] paths = new[]{
            enemyTrans.position,
            GetTempStand().position
        };
        enemyTrans.DOPath(paths, 0.5f, PathType.Linear, PathMode.Ignore, 10, Color.green).SetDelay(1f).SetEase(Ease.Linear).OnComplete(() =>
        {
            SoundManager.Instance.PlaySound("ten_skill3");
            FireBoss.SetActive(false);
            SetAnimationState(1, fireAnimation, false);
            BulletBoss bulletLeft = PoolUtils.Spawn<BulletBoss>(skill3, enemyTrans.position, Quaternion.identity);
            // Two bullets spawned at the same spot are moved with opposite facing flags.
            bulletLeft.Move(true, bulletSpeed);
            BulletBoss bulletRight = PoolUtils.Spawn<BulletBoss>(skill3, enemyTrans.position, Quaternion.identity);
            bulletRight.Move(false, bulletSpeed);

            // After a two-second pause, the loop returns to the first phase.
            DOTween.Sequence().AppendInterval(2).AppendCallback(() =>
            {
                ActionShootSkill1();
            });
        });
    }

    /// <summary>
    /// Switches between the stands: pointStand1 gives pointStand2, and null, pointStand2 or any
    /// other value gives pointStand1.
    /// </summary>
    Transform GetTempStand()
    {
        if (tempStand == null)
        {
            tempStand = pointStand1;
        }
        else if (tempStand == pointStand1)
        {
            tempStand = pointStand2;
        }
        else
        {
            tempStand = pointStand1;
        }
        return tempStand;
    }

    void FlipLeft()
    {
        FlipFaceAsisX(false);
        // Mirrors the gun tip's x offset to the side the boss faces and keeps its y.
        gunTip.localPosition = new Vector3(-0.51f, gunTip.localPosition.y);

    }

    void FlipRight()
    {
        FlipFaceAsisX(true);
        gunTip.localPosition = new Vector3(0.51f, gunTip.localPosition.y);
    }

    /// <summary>
    /// Damage equals Songoku's attack. A hit arriving within 0.5 seconds of the last accepted one
    /// is ignored, because only the delayed callback clears isHurt. The display is updated before
    /// Death so it shows the final HP.
    /// </summary>
    void Hurt()
    {
        if (!isHurt)
        {
            SoundManager.Instance.PlaySound("ten_hit");
            isHurt = true;
            SetAnimationState(1, hitAnimation, false);
            DOTween.Sequence().AppendInterval(.5f).AppendCallback(() =>
            {
                isHurt = false;
            });
            HP -= ControllerManager.GetSongoku().attack;
            if (HP <= 0)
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
    /// Every BulletBoss in the scene is despawned before the death animation plays on track 0.
    /// EndGame then stops the loop and the coroutines.
    /// </summary>
    void Death()
    {
        if (!isDie)
        {
            var allBullet = FindObjectsOfType<BulletBoss>();
            if (allBullet.Length > 0)
            {
                for (int i = 0; i < allBullet.Length; i++)
                {
                    PoolUtils.Despawn(allBullet[i].transform);
                }
            }
            isDie = true;
            SetAnimationState(0, deathAnimation, false);
            ActiveMotorPlatform();
            EndGame();
            // This sequence is created after EndGame's KillAll, so it survives it and shows the
            // popup with numberStar before destroying the boss.
            DOTween.Sequence().AppendInterval(2).AppendCallback(() =>
            {
                SingletonGame<UIMainManager>.Instance.ShowPopupFinishBoss(numberStar);
                Destroy(gameObject);
            });
        }
    }

    /// <summary>
    /// Both tags deal damage through Hurt, but only player bullets are despawned. The fire effect
    /// spawns even when Hurt ignores the hit.
    /// </summary>
    public override void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag(Tags.BOX_FIGHTING))
        {
            PoolUtils.Spawn("[Effect]Fire2", new Vector3(enemyTrans.position.x, enemyTrans.position.y + collider2D.size.y / 2), Quaternion.identity);
            Hurt();
        }
        else if (col.CompareTag(Tags.BULLET_PLAYER))
        {
            PoolUtils.Spawn("[Effect]Fire2", new Vector3(enemyTrans.position.x, enemyTrans.position.y + collider2D.size.y / 2), Quaternion.identity);
            PoolUtils.Despawn(col.transform);
            Hurt();
        }
    }

    public void EndGame()
    {
        // KillAll kills every tween without completing it, so no pending callback fires. This
        // stops the attack loop and the hurt timer.
        DOTween.KillAll();
        // Stops the facing and beam coroutines.
        StopAllCoroutines();
        SingletonGame<ControllerManager>.Instance.EndLevel();
    }
}
