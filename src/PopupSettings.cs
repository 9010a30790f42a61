/*
 * Handles the in-game settings popup. Show pauses the game by setting time scale to 0 and plays
 * the slide and fade tweens forward; Hide restores time scale 1 and plays them in reverse. The
 * sound and music buttons show on or off sprites that follow SoundManager state. The menu, map and
 * replay actions set time scale to 1 before loading a scene. The menu exit and the restart are
 * reported to analytics with the level and remaining time.
 */
using DG.Tweening;
using Holoville.HOTween;
using Torronor;
using UnityEngine;

public class PopupSettings : SingletonGame<PopupSettings>
{
    public UISprite buttonMusic;
    public UISprite buttonSound;
    public TweenPosition tweenPosition;
    public TweenAlpha tweenAlpha;

    void Start()
    {
        if (SoundManager.Instance.IsMusicOn)
        {
            buttonMusic.spriteName = "on_button";
        }
        else
        {
            buttonMusic.spriteName = "off_button";
        }
        if (SoundManager.Instance.IsSoundOn)
        {
            buttonSound.spriteName = "on_button";
        }
        else
        {
            buttonSound.spriteName = "off_button";
        }
    }

    public void Show()
    {
        // Time scale 0 stops time-scaled updates while the popup is open. Hide sets it back to 1,
        // and so does each scene-change handler.
        Time.timeScale = 0;
        tweenPosition.Play(true);
        tweenAlpha.Play(true);
    }

    public void Hide()
    {
        Time.timeScale = 1;
        tweenPosition.PlayReverse();
        tweenAlpha.PlayReverse();
    }

    public void OnClickSound()
    {
        if (SoundManager.Instance.IsSoundOn)
        {
            buttonSound.spriteName = "off_button";
            SoundManager.Instance.SoundOff();
        }
        else
        {
            buttonSound.spriteName = "on_button";
            SoundManager.Instance.SoundOn();
        }
    }

    public void OnClickMusic()
    {
        if (SoundManager.Instance.IsMusicOn)
        {
              buttonMusic.spriteName = "off_button";
              SoundManager.Instance.MusicOff();
        }
        else
        {
            buttonMusic.spriteName = "on_button";
            SoundManager.Instance.MusicOn();
        }
        // Both branches end by requesting the gameplay track, not the menu track.
        SoundManager.Instance.PlayMusic(Constants.MAIN_MUSIC);
    }

    public void OnClickMenu()
    {
        Time.timeScale = 1;
        Application.LoadLevel("MenuScene");
        // Application.LoadLevel finishes at the end of the frame, so LevelManager and GameManager
        // can still be read here after the call.
        Singleton<GoogleAnalyticManager>.Instance.ReportEvent(EventCategory.ClickExitMainGame, "Time :" + Utils.ConvertSecondToTimer(SingletonGame<LevelManager>.Instance.GetTimeRemaining()) + " || Level : " + SingletonGame<GameManager>.Instance.level);

    }

    public void OnClickMap()
    {
        Time.timeScale = 1;
        Application.LoadLevel("MapScene");
    }


    public void OnClickReplay()
    {
        // Replay needs confirmation, and time scale stays at 0 until the player confirms. On
        // confirm, the restart event is sent before the main game scene loads.
        SingletonGame<PopupConfirm>.Instance.Show("Confirm", Constants.POPUP_SETTING,
           delegate
           {
               Time.timeScale = 1;
               Singleton<GoogleAnalyticManager>.Instance.ReportEvent(EventCategory.ClickRestartGame, "Level : " + SingletonGame<GameManager>.Instance.level + " || Time : " + Utils.ConvertSecondToTimer(SingletonGame<LevelManager>.Instance.GetTimeRemaining()));
               Application.LoadLevel("MainGameScene");
           });

    }

    public void OnClickExit()
    {
        // Hide sets time scale back to 1 first, so this time-scaled sequence can run. After one
        // tweenPosition duration the slide-out has finished, and the UI root is then hidden.
        Hide();DOTween.Sequence().AppendInterval(tweenPosition.duration).AppendCallback(delegate
        {
            SingletonGame<UIMainManager>.Instance.HideRoot();
        });
    }
}
