/*
 * Player character: turns motor state into Spine animations each frame and handles firing, melee,
 * hurt, transformation and death. Input from ControllerManager only sets flags or starts timed
 * actions; Update reads isFire and shoots at most once per fireRateDelay while ControllerManager's
 * totalKame is above zero. Hurt, Shoot and Death report back to ControllerManager for life, beams
 * and game over. Trigger contacts sort by tag into damage, checkpoint win or instant death.
 * Animation names carry an "lv1" or "lv2" marker that CurrentAnimation swaps for the current
 * level.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Pathfinding;
using PathologicalGames;

using Spine.Unity;

public class Songoku : CharacterBase {
    /// <summary>
    /// Level values are put into animation names as "lv" + level by CurrentAnimation.
    /// </summary>
    public const int LEVEL_NORMAL = 1;
    public const int LEVEL_XAYDA = 2;

    /// <summary>
    /// Overwritten in Start with the saved power value.
    /// </summary>
    [Header ("Chỉ số songoku")] public float attack;
    /// <summary>
    /// Minimum seconds between shots while fire is held; 0.2 allows at most five shots per second.
    /// </summary>
    [Header ("Thời gian đạn bắn")] public float fireRateDelay = 0.2f;
    /// <summary>
    /// Passed to BulletKame.Move with the facing sign.
    /// </summary>
    public float bulletSpeed = 8f;

    [Header ("Other Objects")] public Transform gunTip;
    public SongokuController2D songokuController2D;
    /// <summary>
    /// Layers tested by the upward line cast in EndHurt.
    /// </summary>
    public LayerMask layerCollideHurts;
    /// <summary>
    /// Layers tested by the downward line cast in Update that finds one-way platforms.
    /// </summary>
    public LayerMask layerCollidePlatformMove;
    /// <summary>
    /// Melee hitbox; active only for the first 0.2 s of each attack.
    /// </summary>
    public GameObject boxFighting;

    /// <summary>
    /// Blocks a new attack until 0.433 s after the previous one began.
    /// </summary>
    [HideInInspector] public bool isFighting;
    /// <summary>
    /// True only during the one-second transformation; Update returns early and ControllerManager
    /// ignores most input while it is set.
    /// </summary>
    [HideInInspector] public bool isSaiyan;
    private string fightAnim;

    private bool isFire;
    /// <summary>
    /// Time.time at which the next shot becomes allowed.
    /// </summary>
    private float nextFire;

    /// <summary>
    /// Keeps the jump animation while falling after a jump. Walking off a ledge leaves this false,
    /// so that fall takes the else branch and plays walk while moving.
    /// </summary>
    bool _isJumping;

    /// <summary>
    /// Value put into animation names; raised by ToSaiyan and dropped back by Shoot.
    /// </summary>
    private int level;
    /// <summary>
    /// Grace-period flag that Hurt checks and EndHurt clears.
    /// </summary>
    private bool isHurt;

    #region ANIMATION

    [Header ("Danh sách animation")]
    [SpineAnimation] public string shootAnimation;
    [SpineAnimation] public string[] fightAnimation;
    [SpineAnimation] public string walkAnimation;
    [SpineAnimation] public string jumpAnimation;
    [SpineAnimation] public string idleAnimation;
    [SpineAnimation] public string deathAnimation;
    [SpineAnimation] public string saiyanAnimation;
    [SpineAnimation] public string hitAnimation;
    [SpineAnimation] public string eatBloodAnimation;

    #endregion

    #region UNITY

    private Color currentColor;

    public Targetable target;

    /// <summary>
    /// Set on touching a checkpoint; from then on Hurt and Death do nothing.
    /// </summary>
    private bool IsWin;

    private void Start () {
        //Login: event callback
        skeletonAnimation.state.Complete += OnAnimationComplete;

        // Starts at the normal level so names resolve to "lv1".
        SetLevel (LEVEL_NORMAL);

        target.AddOnDetectedDelegate (OnDetected);
        target.AddOnNotDetectedDelegate (OnNotDetected);

        attack = GameSharedPref.GetPower ();
    }

    /// <summary>
    /// Checks EnemyAI, then BossAI, then EnemyAttackAI and notifies only the first match; BossAI
    /// gets the GameObject, the others this component.
    /// </summary>
    private void OnDetected (TargetTracker source) {
        if (source.GetComponent (typeof (EnemyAI))) {
            source.GetComponent<EnemyAI> ().OnDetectedPlayer (this);
        } else if (source.GetComponent (typeof (BossAI))) {
            source.GetComponent<BossAI> ().OnDetectedPlayer (gameObject);
        } else if (source.GetComponent (typeof (EnemyAttackAI))) {
            source.GetComponent<EnemyAttackAI> ().OnDetectedPlayer (this);
        }
    }

    private void OnNotDetected (TargetTracker source) {
        if (source.GetComponent (typeof (EnemyAI))) {
            source.GetComponent<EnemyAI> ().OnNotDetectedPlayer (this);
        } else if (source.GetComponent (typeof (BossAI))) {
            source.GetComponent<BossAI> ().OnNotDetectedPlayer (gameObject);
        } else if (source.GetComponent (typeof (EnemyAttackAI))) {
            source.GetComponent<EnemyAttackAI> ().OnNotDetectedPlayer (this);
        }
    }

    private void OnAnimationComplete (Spine.AnimationState state, int trackIndex, int loopCount) {
    }

    /// <summary>
    /// Ignored during the transform, during the post-hit grace period, after death and after
    /// reaching the checkpoint. The life is taken after the coroutines start, so if this hit
    /// reaches zero lives, Death runs while EndHurt is still pending.
    /// </summary>
    public void Hurt () {
        if (isSaiyan || isHurt || IsWin || isDie) {
            return;
        }

        Torronor.SoundManager.Instance.PlaySound ("lose_life1");
        isHurt = true;

        // EndHurt always starts. The flicker starts only if more than one life remains before this
        // hit: at 1 life there is no flicker, UpdateLife(-1) reaches 0 and Death follows.
        StartCoroutine ("EndHurt");
        if (Torronor.SingletonGame<ControllerManager>.Instance.totalLife > 1) {
            StartCoroutine ("HurtMesh");
        }

        Torronor.SingletonGame<ControllerManager>.Instance.UpdateLife (-1);
    }

    private IEnumerator EndHurt () {
        yield return new WaitForSeconds (1f);

        if (!isDie) {
            // Idle is only restored when alive, so the death animation is not replaced.
            SetAnimationName (CurrentAnimation (idleAnimation));
        }

        // Cleared before the recheck below so the nested Hurt is not blocked by its own guard.
        isHurt = false;
        // Turned back on first because the flicker may have left it off when stopped.
        meshRenderer.enabled = true;

        StopCoroutine ("HurtMesh");
        SetColor (Color.white);

        // A trigger enter fires only once, so this cast from the feet up the collider's height
        // catches a hazard the hero is still standing in and hurts again.
        bool isCollideHurt = Physics2D.Linecast (
            new Vector2 (characterTrans.position.x, characterTrans.position.y),
            new Vector2 (characterTrans.position.x, characterTrans.position.y + collider2D.size.y),
            layerCollideHurts
        );
        if (isCollideHurt) {
            Hurt ();
        }
    }

    private IEnumerator HurtMesh () {
        // Toggles visibility and tints red every 0.2 s, about five toggles in the one-second
        // grace, until EndHurt stops it by name.
        while (true) {
            yield return new WaitForSeconds (0.2f);
            meshRenderer.enabled = !meshRenderer.enabled;
            SetColor (Color.red);
        }
    }

    #endregion

    #region SAIYAN

    public void ToSaiyan () {
        // Pauses the controller for 1 s and raises the level, so names resolve to "lv2" from then
        // on; the level stays raised until Shoot lowers it after the last beam.
        if (isSaiyan || isDie) {
            return;
        }

        Torronor.SoundManager.Instance.PlaySound ("Power_Up_01");
        songokuController2D.StopController ();
        isSaiyan = true;
        SetLevel (LEVEL_XAYDA);
        // Played under its own name, not through CurrentAnimation, and on track 0 without looping.
        SetAnimationState (0, saiyanAnimation, false);

        DOTween.Sequence ().AppendInterval (1f)
            .AppendCallback (() => {
                songokuController2D.RunController ();
                SetAnimationName (CurrentAnimation (idleAnimation));
                isSaiyan = false;
            });
    }

    public bool IsSaiyan () {
        // Reports whether any beam charge is left (totalKame above 0), not whether the
        // transformation is running; Update and Shoot use it to gate shooting and the level drop.
        return Torronor.SingletonGame<ControllerManager>.Instance.totalKame > 0;
    }

    #endregion

    #region Fighting

    public void Fighting () {
        if (isFighting || isDie) {
            return;
        }

        Torronor.SoundManager.Instance.PlaySound ("Attack_Sword_01");

        boxFighting.SetActive (true);
        // Random.Range with ints excludes the upper bound, so every entry can be picked; needs at
        // least one entry. Track 1 plays over the movement on track 0.
        fightAnim = CurrentAnimation (fightAnimation[Random.Range (0, fightAnimation.Length)]);
        SetAnimationState (1, fightAnim, false);
        isFighting = true;

        // Two independent timers: the hitbox goes off at 0.2 s and a new attack is allowed at
        // 0.433 s.
        DOTween.Sequence ().AppendInterval (0.433f)
            .AppendCallback (() => {
                StopFighting ();
            });
        DOTween.Sequence ().AppendInterval (0.2f)
            .AppendCallback (() => {
                boxFighting.SetActive (false);
            });
    }

    public void StopFighting () {
        isFighting = false;
    }

    #endregion

    #region Fire

    public void Fire () {
        // Only a flag; Update does the actual shooting.
        isFire = true;
    }

    public void StopFire () {
        isFire = false;
    }

    private void Shoot () {
        Torronor.SoundManager.Instance.PlaySound ("Attack_Fire_02");
        Torronor.SingletonGame<SmoothFollow>.Instance.ShakeCamera (1.2f);
        // Random.Range(1, 3) gives 1 or 2, picking one of two pooled bullet prefabs. The bullet's
        // direction is the facing sign, +1 or -1, set in Update.
        BulletKame bullet = Torronor.PoolUtils.Spawn<BulletKame> ("[Bullet]Player" + Random.Range (1, 3), gunTip.position, Quaternion.identity);
        bullet.Move (characterTrans.localScale.x, bulletSpeed);

        // May move the fire button out of play when the count reaches 0.
        Torronor.SingletonGame<ControllerManager>.Instance.UpdateBeam (-1);

        // Checked after the decrement: with 1 beam left this shot brings it to 0, and 0.5 s later
        // names drop back to "lv1".
        if (!IsSaiyan ()) {
            DOTween.Sequence ().AppendInterval (0.5f)
                .AppendCallback (() => {
                    SetLevel (LEVEL_NORMAL);
                });
        }
    }

    #endregion

    public bool isDie { get; set; }

    public void Death () {
        // A checkpoint win or an earlier death blocks it, so the game-over path runs once.
        if (isDie || IsWin) {
            return;
        }


        Torronor.SoundManager.Instance.PlaySound ("lose_life1");
        isDie = true;
        songokuController2D.StopController ();
        SetAnimationState (0, deathAnimation, false);
        Torronor.SingletonGame<SmoothFollow>.Instance.StopCamera ();
        Torronor.SingletonGame<LevelManager>.Instance.EndBoss ();
        StartCoroutine ("EndGame");
    }

    /// <summary>
    /// Destroy takes effect after the current frame, so GameOver below still runs from this
    /// coroutine.
    /// </summary>
    private IEnumerator EndGame () {
        yield return new WaitForSeconds (1f);
        Destroy (gameObject);
        Torronor.SingletonGame<ControllerManager>.Instance.GameOver ();
    }

    #region Collider

    public override void OnCollisionEnter2D (Collision2D col) {
        // Solid contact with an enemy bullet only removes the bullet; damage comes from trigger
        // contacts.
        if (col.collider.CompareTag (Tags.BULLET_ENEMY)) {
            col.collider.GetComponent<BulletEnemy> ().DestroyBullet ();
        }
    }

    public override void OnTriggerEnter2D (Collider2D col) {

        if (col.CompareTag (Tags.BULLET_ENEMY)) {
            // During the grace period the bullet is neither removed nor shown as an impact; Hurt
            // below then returns early too.
            if (!isHurt) {
                if (col.GetComponent (typeof (BulletEnemy))) {
                    // Impact effect at half the collider's height, level with the body's middle.
                    Torronor.PoolUtils.Spawn ("[Effect]Fire2", new Vector3 (characterTrans.position.x, characterTrans.position.y + collider2D.size.y / 2f), Quaternion.identity);
                    col.GetComponent<BulletEnemy> ().DestroyBullet ();
                } else if (col.GetComponent (typeof (BulletBoss))) {
                    Torronor.PoolUtils.Spawn ("[Effect]Fire2", new Vector3 (characterTrans.position.x, characterTrans.position.y + collider2D.size.y / 2f), Quaternion.identity);
                    col.GetComponent<BulletBoss> ().DestroyBullet ();
                }
            }

            Hurt ();
        } else if (col.CompareTag (Tags.ENEMY)) {
            // Contact hurts only from an enemy with a live EnemyAI; other objects with this tag do
            // no damage.
            if (col.GetComponent (typeof (EnemyAI))) {
                EnemyAI enemyAI = col.GetComponent<EnemyAI> ();
                if (!enemyAI.isDie) {
                    Hurt ();
                }
            }
        } else if (col.CompareTag (Tags.BULLET_FIGHTING)) {
            // A melee hitbox counts when its parent has EnemyAI or the collider itself has BossAI.
            if (col.transform.parent != null && col.transform.parent.GetComponent (typeof (EnemyAI))) {
                Hurt ();
            } else if (col.GetComponent (typeof (BossAI))) {
                Hurt ();
            }
        } else if (col.CompareTag (Tags.TRAP)) {
            Hurt ();
        } else if (col.CompareTag (Tags.CHECK_POINT)) {
            // Setting IsWin after the checkpoint action makes the hero immune to hurt and death
            // from here on.
            col.GetComponent<CheckPoint> ().Action ();
            IsWin = true;
        } else if (col.CompareTag (Tags.AREA_DEATH)) {
            // Kills directly, bypassing the life count.
            Death ();
        }
    }
    #endregion

    #region OTHER FUNCTIONS

    public void SetLevel (int level) {
        this.level = level;
    }

    public string CurrentAnimation (string animation) {
        // With level 2, "walk_lv1" becomes "walk_lv2"; with level 1, "walk_lv2" becomes
        // "walk_lv1". A name with neither marker comes back unchanged.
        if (animation.Contains ("lv1")) {
            return animation.Replace ("lv1", "lv" + level);
        } else {
            return animation.Replace ("lv2", "lv" + level);
        }
    }

    #endregion

    private void Update () {
        // While transforming or dead, animation, facing, shooting, platform parenting and keyboard
        // input all pause.
        if (isSaiyan || isDie) {
            return;
        }

        //Login: code Animation
        if (_motor.motorState == PlatformerMotor2D.MotorState.Jumping ||
            (_isJumping && (_motor.motorState == PlatformerMotor2D.MotorState.Falling || _motor.motorState == PlatformerMotor2D.MotorState.FallingFast))) {
            _isJumping = true;
            if (GetStateAnimation () != CurrentAnimation (jumpAnimation) && !isFire) {
                // Sets a 0.001 s blend from idle to jump, so the change is effectively instant.
                skeletonAnimation.state.Data.SetMix (CurrentAnimation (idleAnimation), CurrentAnimation (jumpAnimation), 0.001f);
                SetAnimationState (0, CurrentAnimation (jumpAnimation), true);
            }
        } else {
            _isJumping = false;
            // Squared values avoid a square root: any speed of at least 0.1 counts as moving.
            if (_motor.velocity.sqrMagnitude >= 0.1f * 0.1f) {
                if (GetStateAnimation () != CurrentAnimation (walkAnimation) && !isFire && !isDie) {
                    SetAnimationState (0, CurrentAnimation (walkAnimation), true);
                }
            } else {
                // Idle is set only on the ground; standing still in another motor state keeps the
                // current animation.
                if (_motor.motorState == PlatformerMotor2D.MotorState.OnGround && GetStateAnimation () != CurrentAnimation (idleAnimation) && !isFire && !isDie) {
                    skeletonAnimation.state.Data.SetMix (CurrentAnimation (jumpAnimation), CurrentAnimation (idleAnimation), 0.001f);
                    SetAnimationState (0, CurrentAnimation (idleAnimation), true);
                }

            }

        }

        // switch direction!! 
        float scaleX = _motor.normalizedXMovement;
        // The dead zone of 0.01 keeps the current facing when horizontal input is near zero.
        if (scaleX >= 0.01f) {
            characterTrans.localScale = Vector3.one;
        } else if (scaleX <= -0.01f) {
            Vector3 reverse = Vector3.one;
            reverse.x *= -1;
            characterTrans.localScale = reverse;
        }

        //Control Fire and Fighting
        if (isFire && Time.time >= nextFire && IsSaiyan ()) {
            nextFire = Time.time + fireRateDelay;
            SetAnimationState (1, CurrentAnimation (shootAnimation), false);
            Shoot ();
        }

        //Login: position change Parent
        posOneWay.x = characterTrans.position.x;
        // Casts 0.4 units straight down; landing on a collider tagged ONEWAY makes the hero its
        // child so it is carried along with the platform.
        posOneWay.y = characterTrans.position.y - 0.4f;
        RaycastHit2D posUnderGround = Physics2D.Linecast (characterTrans.position, posOneWay, layerCollidePlatformMove);
        if (posUnderGround && posUnderGround.collider != null && posUnderGround.collider.CompareTag (Tags.ONEWAY)) {
            SetParent (posUnderGround.transform);
        } else {
            SetParent (null);
        }

        // Keyboard A holds fire and S starts a melee attack, matching the on-screen buttons.
        if (Input.GetKeyDown (KeyCode.A) && !isSaiyan) {
            Fire ();
        }
        if (Input.GetKeyUp (KeyCode.A) && !isSaiyan) {
            StopFire ();
        }
        if (Input.GetKeyDown (KeyCode.S) && !isSaiyan) {
            Fighting ();
        }
    }

    #region CONTROLL PARENT

    /// <summary>
    /// Reused end point of the downward cast, refilled every frame.
    /// </summary>
    private Vector2 posOneWay;

    public void SetParent (Transform parent) {
        // Passing null moves the hero back to the scene root.
        characterTrans.parent = parent;
    }

    #endregion

    #region SongokuController2D

    public void JumpPop (float jumpHeight) {
        // Forwarded to the controller.
        songokuController2D.JumpPop (jumpHeight);
    }

    public void ResetJump () {
        songokuController2D.ResetJump ();
    }
    #endregion
}
