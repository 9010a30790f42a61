/*
 * Runs a tree turret. After timeStart it attacks every timeAttack seconds: it plays the attack
 * animation, then returns to idle after 0.5 s. 0.2 s into the attack, it spawns pooled bullets at
 * gunTip in a pattern set by attackType. isPlay blocks a new attack until Idle clears it.
 */
using DG.Tweening;
using Torronor;
using UnityEngine;
using System.Collections;

public class TrapTreeGun : TrapBase
{
    [Header("Thời gian tấn công")]
    public float timeAttack;
    public string prefixAnim;
    public Transform bullet;
    public Transform gunTip;
    public AttackType attackType;
    [Header("Tốc độ đạn")]
    public float speedBullet;

    public int numberDirectionBullet;
    public float angle;
    private tk2dSpriteAnimator anim;
    private tk2dSpriteAnimator animFire;
    private bool isPlay;

    void Start()
    {
        anim = GetComponent<tk2dSpriteAnimator>();
        DOTween.Sequence().AppendInterval(timeStart).AppendCallback(delegate { StartCoroutine("TrapAttack"); });
        // Idle runs at start, so the idle animation plays and isPlay is false during the timeStart
        // wait.
        Idle();
    }

    IEnumerator TrapAttack()
    {
        while (true)
        {
            yield return new WaitForSeconds(timeAttack);
            Attack();
        }
    }

    void Attack()
    {
        if (!isPlay)
        {
            DOTween.Sequence().AppendInterval(0.2f).AppendCallback(delegate
                {
                    if (attackType == AttackType.PhysicBulletMultiDirection)
                    {
                        // With numberDirectionBullet = 3, ceil(-1.5) = -1 and ceil(1.5) = 2, so i
                        // runs from -1 to 1. Bullets then fire at the trap angle plus angle, plus
                        // 0 and minus angle. With 4, i runs from -2 to 1, so the four shots lean
                        // to one side.
                        for (int i = Mathf.CeilToInt(-numberDirectionBullet / 2.0f); i < Mathf.CeilToInt(numberDirectionBullet / 2.0f); i++)
                        {
                            BulletTreeGun fireBall = PoolUtils.Spawn<BulletTreeGun>(bullet, gunTip.position, Quaternion.Euler(new Vector3(0, 0, itemTrans.localEulerAngles.z - i * angle)));
                            fireBall.Move(gameObject, speedBullet, attackType);
                        }
                    }
                    else if (attackType == AttackType.PhysicBulletRotation)
                    {
                        // Eight bullets 45 degrees apart cover a full circle, whatever the trap's
                        // own rotation.
                        for (int i = 0; i < 8; i++)
                        {
                            BulletTreeGun fireBall = PoolUtils.Spawn<BulletTreeGun>(bullet, gunTip.position, Quaternion.Euler(new Vector3(0, 0, i * 45)));
                            fireBall.Move(gameObject, speedBullet, attackType);
                        }
                    }
                    else
                    {
                        // Any other attackType fires a single bullet along the trap's rotation.
                        BulletTreeGun fireBall = PoolUtils.Spawn<BulletTreeGun>(bullet, gunTip.position, itemTrans.rotation);
                        fireBall.Move(gameObject, speedBullet, attackType);
                    }
                });

            anim.Play(prefixAnim + "_Attack");
            // Idle clears isPlay after 0.5 s, so if timeAttack is under 0.5 the next tick's attack
            // is skipped.
            DOTween.Sequence().AppendInterval(0.5f).AppendCallback(Idle);
            isPlay = true;
        }
    }

    void Idle()
    {
        isPlay = false;
        anim.Play(prefixAnim + "_Idle");
    }
}
