/*
 * Runs the main menu. On start it can wipe saved prefs, seeds first-run defaults, initialises
 * DOTween, and matches the sound and music button sprites to SoundManager state. It also destroys
 * a second OpenIABEventManager if one exists. Each button handler plays a click sound and then
 * toggles audio, loads a scene, shows the leaderboard or calls the invite. Escape opens an exit
 * confirmation that quits the application.
 */
using DG.Tweening;
using Holoville.HOTween;
using Torronor;
using UnityEngine;

public class MenuManager : SingletonGame<MenuManager>
{
    public UISprite buttonSound;
    public UISprite buttonMusic;
    /// <summary>
    /// When set, Start deletes every PlayerPrefs key before the first-run check, so the defaults
    /// below are written again.
    /// </summary>
    public bool clearData;

    void Awake()
    {
        // Analytics is initialised in Awake, before this screen log and before Start runs.
        Singleton<GoogleAnalyticManager>.Instance.Init();
        Singleton<GoogleAnalyticManager>.Instance.LogScreen(ScreenTrack.MenuScene.ToString());
    }
    // Use this for initialization
    void Start()
    {
        if (clearData)
        {
            PlayerPrefs.DeleteAll();
        }

        // This block runs while IsFirst is false and ends with SetFirst. It writes the starting
        // life, kame and power, 100 coins and max world 1.
        if (!GameSharedPref.IsFirst())
        {
            GameSharedPref.SetLife(GameSharedPref.MIN_LIFE);
            GameSharedPref.SetKame(GameSharedPref.MIN_KAME);
            GameSharedPref.SetPower(GameSharedPref.MIN_POWER);
            GameSharedPref.SetCoin(100);
            GameSharedPref.SetMaxWorld(1);
            SoundManager.Instance.SoundOn();
            SoundManager.Instance.MusicOn();
            GameSharedPref.SetFirst();
        }
        DOTween.Init(null, null, null);
        if (SoundManager.Instance.IsMusicOn)
        {
            buttonMusic.spriteName = "MUSIC_ON";
        }
        else
        {
            buttonMusic.spriteName = "MUSIC_OFF";
        }
        if (SoundManager.Instance.IsSoundOn)
        {
            buttonSound.spriteName = "SOUND_ON";
        }
        else
        {
            buttonSound.spriteName = "SOUND_OFF";
        }
        var eventManagers = FindObjectsOfType(typeof(OpenIABEventManager));
        // Only the entry at index 1 is destroyed, so if there are two instances, one remains.
        if (eventManagers.Length > 1)
        {
            Destroy((eventManagers[1] as OpenIABEventManager).gameObject);
        }
        Singleton<AdmobManager>.Instance.HideBanner();
        SoundManager.Instance.PlayMusic(Constants.MENU_MUSIC);
        GameSharedPref.SetNewWorld();
    }

    public void OnClickSound()
    {
        SoundManager.Instance.PlaySound("button_click");
        if (SoundManager.Instance.IsSoundOn)
        {
            buttonSound.spriteName = "SOUND_OFF";
            SoundManager.Instance.SoundOff();
        }
        else
        {
            buttonSound.spriteName = "SOUND_ON";
            SoundManager.Instance.SoundOn();
        }
    }

    public void OnClickMusic()
    {
        SoundManager.Instance.PlaySound("button_click");
        if (SoundManager.Instance.IsMusicOn)
        {
            buttonMusic.spriteName = "MUSIC_OFF";
            SoundManager.Instance.MusicOff();
        }
        else
        {
            buttonMusic.spriteName = "MUSIC_ON";
            SoundManager.Instance.MusicOn();
        }
        // Called after both branches, so the menu track is requested again whichever way the music
        // setting changed.
        SoundManager.Instance.PlayMusic(Constants.MENU_MUSIC);
    }

    public void OnClickPlay()
    {
        SoundManager.Instance.PlaySound("button_click");
        Application.LoadLevel("MapScene");
    }

    public void OnClickShop()
    {
        SoundManager.Instance.PlaySound("button_click");
        Application.LoadLevel("ShopScene");
    }

    public void OnClickLeaderBoard()
    {
        SoundManager.Instance.PlaySound("button_click");
        SingletonGame<GPSManager>.Instance.AuthenticateAndShowLeaderBoard();
    }

    public void OnClickFreeCoin()
    {
        SoundManager.Instance.PlaySound("button_click");
       RenbeDor.BF.InviteFB();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SoundManager.Instance.PlaySound("button_click");
            // Only a confirm callback is passed, and confirming quits the application.
            SingletonGame<PopupConfirm>.Instance.Show("EXIT GAME", Constants.MENU_EXIT_GAME,delegate { Application.Quit(); });
        }
    }
}
