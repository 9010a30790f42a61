/*
 * Drives the level HUD and turns on-screen input into hero actions. Start hooks tk2d button events
 * and ETC joystick listeners to handlers that forward to SongokuController2D or Songoku, most of
 * them dropped while songoku.isSaiyan is true. It also fills coin, power, life and beam displays
 * from GameSharedPref, starts the per-second countdown and turns on the current world's
 * backgrounds. SetController must hand over the hero before input or a timeout, since handlers and
 * countdown dereference songoku. Life and beam counts live in totalLife and totalKame; the beam
 * count also decides where the fire button sits.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using TouchScript.Gestures;
using System;
using System.Collections.Generic;
using Pathfinding;
using PathologicalGames;
using DG.Tweening;
using Facebook.Unity;

using Pathfinding.Examples;
using Torronor;

/// <summary>
/// The hero reaches this object through SingletonGame&lt;ControllerManager&gt;.Instance to report
/// hits, beam use and game over.
/// </summary>
public class ControllerManager : SingletonGame<ControllerManager> {

    [HideInInspector]
    public SongokuController2D songokuController;
    [HideInInspector]
    public Songoku songoku;

    public tk2dButton buttonLeft;
    public tk2dButton buttonRight;
    public tk2dButton buttonRight1;
    public tk2dButton buttonJump;
    public tk2dButton buttonFire;
    public tk2dButton buttonFighting;

    public List<LifeAndPowerIcon> lifeList;
    public List<LifeAndPowerIcon> beamList;
    public tk2dTextMesh txtCoin;
    public tk2dTextMesh txtPower;
    public tk2dTextMesh txtTimer;
    public Transform panelCoin;

    [Header ("Hướng dẫn nút bấm")]
    public GameObject tutorial;
    public tk2dButton buttonSkip;

    /// <summary>
    /// Stays at Vector3.zero until SetCurrentCheckPoint is called, so GoToCheckPoint before that
    /// moves the hero to the world origin.
    /// </summary>
    private Vector3 currentCheckPoint;
    /// <summary>
    /// Designed local position of the fire button. Scaling it by 10 moves the button out to ten
    /// times its distance from the parent origin, e.g. (2,-1,0) becomes (20,-10,0); that is how the
    /// button is taken out of play.
    /// </summary>
    private Vector3 posFire;

    public ETCButton etcLeft;
    public ETCButton etcRight;

    /// <summary>
    /// Coins picked up in this level only, summed by UpdateCoin, separate from the saved coin
    /// total.
    /// </summary>
    [HideInInspector]
    public int totalCoinEat;

    public bool gameOver { get; set; }

    public GameObject[] bg1s;
    public GameObject[] bg2s;
    public GameObject[] bg3s;
    public GameObject[] bg4s;

    private tk2dSprite btnLeftSprite;
    private tk2dSprite btnRightSprite;

    [HideInInspector]
    public int numberLife;
    [HideInInspector]
    public int numberKame;
    [HideInInspector]
    public int totalLife;
    [HideInInspector]
    public int totalKame;

    #region UNITY
    void Start () {
        // Must run before LoadLifeAndBeam, which moves the button relative to this captured
        // position.
        posFire = buttonFire.transform.localPosition;
        buttonFire.ButtonDownEvent += OnClickShootDown;
        buttonFire.ButtonUpEvent += OnClickShootUp;

        buttonJump.ButtonDownEvent += OnClickJumpDown;
        buttonJump.ButtonUpEvent += OnClickJumpUp;

        buttonFighting.ButtonDownEvent += OnClickFightingDown;
        buttonFighting.ButtonUpEvent += OnClickFightingUp;


        btnLeftSprite = buttonLeft.GetComponent<tk2dSprite>();
        btnRightSprite = buttonRight.GetComponent<tk2dSprite>();

        ShowCoin ();
        ShowPower ();
        UpdateTimer ();
        LoadLifeAndBeam ();

        // These joystick handlers mirror the tk2d move handlers, but the two release listeners do
        // not check isSaiyan.
        etcLeft.onDown.AddListener (SongokuMoveLeft);
        etcRight.onDown.AddListener (SongokuMoveRight);
        etcLeft.onUp.AddListener (SongokuMoveLeftUp);
        etcRight.onUp.AddListener (SongokuMoveRightUp);


        #region Thực hiện show nền hay ẩn nền.
        // The test flag overrides the saved world; a world number outside 1 to 4 turns on no
        // background set.
        if (GameManager.Instance.test) {
            foreach (GameObject bg in bg4s) { bg.SetActive (true); }
        } else if (GameSharedPref.GetCurrentWorld() == 1) {
            foreach (GameObject bg in bg1s) { bg.SetActive (true); }
        } else if (GameSharedPref.GetCurrentWorld() == 2) {
            foreach (GameObject bg in bg2s) { bg.SetActive (true); }
        } else if (GameSharedPref.GetCurrentWorld() == 3) {
            foreach (GameObject bg in bg3s) { bg.SetActive (true); }
        } else if (GameSharedPref.GetCurrentWorld() == 4) {
            foreach (GameObject bg in bg4s) { bg.SetActive (true); }
        }
        #endregion

        //Login: tutorial before start
        if (GameSharedPref.GetCurrentWorld () + "-" + GameSharedPref.GetCurrentLevel () == "1-1") {
            // Only when world and level join to "1-1". Putting the fire button back undoes the
            // move LoadLifeAndBeam made, so the tutorial can show it.
            tutorial.SetActive (true);
            buttonSkip.ButtonDownEvent += OnClickSkipTutorial;
            buttonFire.transform.localPosition = posFire;
        } else {
            tutorial.SetActive (false);
        }
    }

    private void OnClickSkipTutorial (tk2dButton source) {
        SoundManager.Instance.PlaySound ("button_click");
        // After a 0.016 s delay the button goes back out of play, where it stays until UpdateBeam
        // raises totalKame above zero.
        DOTween.Sequence ().AppendInterval (0.016f)
            .AppendCallback (() => {
                buttonFire.transform.localPosition = posFire * 10;
                Destroy (tutorial);
            });
    }
    #endregion

    #region Song Oku Move

    private void SongokuRelease () {
        // Releases both directions and resets both arrow sprites; does nothing during the
        // transformation.
        if (songoku.isSaiyan) {
            return;
        }

        songokuController.MoveLeftUp ();
        songokuController.MoveRightUp ();
        btnLeftSprite.SetSprite("left_button");
        btnRightSprite.SetSprite("right_button");
    }

    private void SongokuMoveRightUp () {
        // No isSaiyan guard, so lifting a joystick side always stops that direction, even
        // mid-transformation.
        songokuController.MoveRightUp ();
        btnRightSprite.SetSprite("right_button");
    }

    private void SongokuMoveLeftUp () {
        songokuController.MoveLeftUp ();
        btnLeftSprite.SetSprite("left_button");
    }

    private void SongokuMoveRight () {
        // Pressing one direction lights only that arrow and resets the other, so both never show
        // as active.
        if (songoku.isSaiyan) {
            return;
        }

        songokuController.MoveRight ();
        btnLeftSprite.SetSprite("left_button");
        btnRightSprite.SetSprite("right_button_active");
    }

    private void SongokuMoveLeft () {
        if (songoku.isSaiyan) {
            return;
        }

        songokuController.MoveLeft ();
        btnLeftSprite.SetSprite("left_button_active");
        btnRightSprite.SetSprite("right_button");
    }

    #endregion

    #region JoyStick

    /// <summary>
    /// Counterpart of HideJoyStick, which EndLevel calls.
    /// </summary>
    public void ShowJoyStick () {
        etcLeft.gameObject.SetActive (true);
        etcRight.gameObject.SetActive (true);
    }

    public void HideJoyStick () {
        etcLeft.gameObject.SetActive (false);
        etcRight.gameObject.SetActive (false);
    }

    #endregion

    #region BUTTON CONTROL

    //Nút di chuyển trái

    public void OnClickMoveLeftDown (tk2dButton source) {
        if (songoku.isSaiyan) {
            return;
        }

        songokuController.MoveLeft ();
        btnLeftSprite.SetSprite("left_button_active");
        btnRightSprite.SetSprite("right_button");
    }

    public void OnClickMoveLeftUp (tk2dButton source) {
        // A release arriving during the transformation is dropped, so the arrow sprite stays
        // active and MoveLeftUp is not sent.
        if (songoku.isSaiyan) {
            return;
        }

        songokuController.MoveLeftUp ();
        btnLeftSprite.SetSprite("left_button");
    }

    //Nút di chuyển phải
    public void OnClickMoveRightDown (tk2dButton source) {
        if (songoku.isSaiyan) {
            return;
        }

        songokuController.MoveRight ();
        btnLeftSprite.SetSprite("left_button");
        btnRightSprite.SetSprite("right_button_active");
    }

    public void OnClickMoveRightUp (tk2dButton source) {
        if (songoku.isSaiyan) {
            return;
        }

        songokuController.MoveRightUp ();
        btnRightSprite.SetSprite("right_button");
    }

    //Nút Skill Fire
    public void OnClickShootDown (tk2dButton source) {
        if (songoku.isSaiyan) {
            return;
        }

        // Only sets Songoku's fire flag; shots are spawned by Songoku.Update at fireRateDelay
        // intervals while beams remain.
        this.songoku.Fire ();
    }
    public void OnClickShootUp (tk2dButton source) {
        if (songoku.isSaiyan) {
            return;
        }

        // Clearing the flag is what ends continuous firing.
        this.songoku.StopFire ();
    }

    //Nút Jump
    private void OnClickJumpDown (tk2dButton source) {
        if (songoku.isSaiyan) {
            return;
        }

        // Press and release are forwarded separately so the controller can use the hold time.
        songokuController.Jump ();
    }

    private void OnClickJumpUp (tk2dButton source) {
        if (songoku.isSaiyan) {
            return;
        }

        songokuController.JumpUp ();
    }

    //Nút Fighting
    private void OnClickFightingDown (tk2dButton source) {
        if (songoku.isSaiyan) {
            return;
        }

        songoku.Fighting ();
    }


    private void OnClickFightingUp (tk2dButton source) { }
    #endregion

    #region HELP_ROOM
    /// <summary>
    /// Returns null until SetController has been called.
    /// </summary>
    public static Songoku GetSongoku () {
        return SingletonGame<ControllerManager>.Instance.songoku;
    }

    public void SetCurrentCheckPoint (Vector3 checkPoint) {
        this.currentCheckPoint = checkPoint;
    }

    public void GoToCheckPoint () {
        // Moves only the position; life, beam and timer are left as they are.
        songoku.transform.position = currentCheckPoint;
    }

    public void SetController (Songoku songoku) {
        // The controller is taken from the hero's own GameObject, so the two fields always refer
        // to the same character.
        this.songokuController = songoku.GetComponent<SongokuController2D> ();
        this.songoku = songoku;
    }

    #endregion

    #region LIFE AND BEAM

    private void LoadLifeAndBeam () {
        // Every level starts with lives full and totalKame at 0, so the fire button starts out of
        // play.
        numberLife = GameSharedPref.GetLife ();
        numberKame = GameSharedPref.GetKame ();
        totalLife = numberLife;
        totalKame = 0;

        buttonFire.transform.localPosition = posFire * 10;
        ShowLife ();
        ShowBeam ();
    }

    //1.Hiển thị sinh mệnh
    private void ShowLife () {
        // Three passes: hide every slot and clear its fill, show the first numberLife slots, then
        // fill the first totalLife. With capacity 3 and 2 lives, three icons show and two are
        // filled. Needs lifeList.Count at least numberLife and totalLife no more than that; a
        // count at or below zero fills none.
        for (int i = 0; i < lifeList.Count; i++) {
            lifeList[i].gameObject.SetActive (false);
            lifeList[i].DeactiveChild ();
        }
        for (int i = 0; i < numberLife; i++) {
            lifeList[i].gameObject.SetActive (true);
        }
        for (int i = 0; i < totalLife; i++) {
            lifeList[i].ActiveChild ();
        }
    }

    //2.Hiển thị số đạn
    private void ShowBeam () {
        // Same three passes as ShowLife using numberKame and totalKame; needs beamList.Count at
        // least numberKame.
        for (int i = 0; i < beamList.Count; i++) {
            beamList[i].gameObject.SetActive (false);
            beamList[i].DeactiveChild ();
        }
        for (int i = 0; i < numberKame; i++) {
            beamList[i].gameObject.SetActive (true);
        }
        for (int i = 0; i < totalKame; i++) {
            beamList[i].ActiveChild ();
        }
    }

    /// <summary>
    /// At zero or below the hero dies, but the HUD is still refreshed. A gain past the saved
    /// maximum is clamped and redrawn, and then the callback is skipped.
    /// </summary>
    public void UpdateLife (int life, Action callback = null) {
        this.totalLife += life;
        if (totalLife <= 0) {
            songoku.Death ();
        }
        // The cap is the saved life value read fresh each call. With a cap of 3 and 3 lives, +1
        // gives 4, is cut back to 3 and the callback is skipped; going from 1 to 0 calls Death,
        // then redraws and runs the callback.
        if (totalLife > GameSharedPref.GetLife()) {
            totalLife = GameSharedPref.GetLife();
            ShowLife ();
        } else {
            ShowLife ();
            if (callback != null) {
                callback ();
            }
        }
    }

    public void UpdateBeam (int beam, Action callback = null) {
        // Button placement follows the new count: from 0, +1 gives 1 and restores the button; from
        // 1, -1 gives 0 and moves it out again.
        totalKame += beam;
        if (totalKame <= 0) {
            buttonFire.transform.localPosition = posFire * 10;
        } else {
            buttonFire.transform.localPosition = posFire;
        }

        // Capped by the saved beam value; a gain past it is cut back and, as with lives, the
        // callback is skipped.
        if (totalKame > GameSharedPref.GetKame()) {
            totalKame = GameSharedPref.GetKame();
            ShowBeam ();
        } else {
            ShowBeam ();
            if (callback != null) {
                callback ();
            }
        }
    }

    #endregion

    #region COIN and POWER
    public void UpdateCoin (int coin) {
        totalCoinEat += coin;
        // The shown total is read back from GameSharedPref after the write rather than computed
        // here.
        GameSharedPref.SetCoin (coin);
        txtCoin.text = GameSharedPref.GetCoin().ToString();
    }

    public void ShowCoin () {
        this.txtCoin.text = GameSharedPref.GetCoin().ToString();
    }


    public void ShowPower () {
        this.txtPower.text = GameSharedPref.GetPower().ToString();
    }

    #endregion

    #region TIMER

    //Hiển thị thời gian
    public void UpdateTimer () {
        // Started by name so EndLevel and the loop itself can stop it with
        // StopCoroutine("StartLevel").
        StartCoroutine ("StartLevel");
    }

    private IEnumerator StartLevel () {
        while (true) {
            yield return new WaitForSeconds (1f);
            // Post-decrement: time gets the value before the decrement. With LevelManager.time at
            // 11, time is 11 and the field becomes 10; the tick music starts on the pass that
            // reads 10.
            int time = LevelManager.Instance.time--;
            if (time == 10) {
                SoundManager.Instance.StopAllMusic ();
                SoundManager.Instance.PlayMusic ("time_tick");
            }
            // Stopping the coroutine from inside still lets the rest of this pass run, so the text
            // below shows the final value before the loop ends at its next yield.
            if (time <= 0) {
                this.gameOver = true;
                songoku.Death ();
                StopCoroutine ("StartLevel");
            }
            this.txtTimer.text = Utils.ConvertSecondToTimer (time);
        }
    }
    #endregion

    #region RESULT
    /// <summary>
    /// Reached from Songoku.EndGame one second after death.
    /// </summary>
    public void GameOver () {
        EndLevel ();

        UIMainManager.Instance.ShowPopupDefeat();
    }

    public void Win () {
        EndLevel ();

        UIMainManager.Instance.ShowPopupVictory();
    }

    public void EndLevel () {
        // Stopping the countdown first keeps it from calling Death after a win or defeat popup is
        // up.
        StopCoroutine ("StartLevel");
        UIMainManager.Instance.ShowBlock ();
        HideJoyStick ();
    }

    //Login: animation shake when eat coin
    public void ShakePanelCoin () {
        // Shakes the coin panel's scale for 0.2 s with strength 0.1, vibrato 2 and randomness 10,
        // then sets the scale back to one so a cut-short or overlapping shake cannot leave it
        // resized.
        panelCoin.DOShakeScale (0.2f, 0.1f, 2, 10)
            .OnComplete (() => {
                panelCoin.localScale = Vector3.one;
            });
    }

    #endregion
}
