/*
 * Every timeAttack seconds, plays the attack animation with the collider enabled. After half that
 * time it returns to idle and disables the collider, so contact is possible only during the attack
 * half.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;

public class TrapTreeMonster : TrapBase
{
    [Header("Thời gian tấn công")]
    public float timeAttack;
    public string prefixAnim;
    private tk2dSpriteAnimator anim;
    private bool isPlay;

    void Start()
    {
        anim = GetComponent<tk2dSpriteAnimator>();
        StartCoroutine("TrapAttack");
        // Calling Idle at start keeps the collider disabled until the first attack.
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
            collider2D.enabled = true;
            anim.Play(prefixAnim + "_Attack");
            DOTween.Sequence().AppendInterval(timeAttack / 2).AppendCallback(Idle);
            isPlay = true;
        }
    }

    void Idle()
    {
        collider2D.enabled = false;
        isPlay = false;
        anim.Play(prefixAnim + "_Idle");
    }
}
