/*
 * Manages the in-game UI overlay. ShowRoot and HideRoot switch the root and the input-blocking
 * layer together and hide or show the joystick to match; each popup method calls ShowRoot before
 * activating its popup. The pause button, subscribed in Start, opens the settings popup after a
 * short delay.
 */
using UnityEngine;
using DG.Tweening;
using Torronor;

public class UIMainManager : Torronor.SingletonGame<UIMainManager>
{
	public GameObject uiRoot,blockUI;
        [Header("victory và defeat và boss")]
        public GameObject popupVictory, popupDefeat,popupFinishBoss;
        [Space(10)]
        public tk2dButton buttonPause;

        void Start()
        {
                buttonPause.ButtonDownEvent += OnClickPause;
        }
        #region root
        public void ShowRoot()
        {
                ControllerManager.Instance.HideJoyStick();
                uiRoot.SetActive(true);
                blockUI.SetActive(true);
        }
        public void HideRoot()
        {
                ControllerManager.Instance.ShowJoyStick();
                uiRoot.SetActive(false);
                blockUI.SetActive(false);
        }
        /// <summary>
        /// Turns on only the blocking layer, leaving the root and joystick as they are.
        /// </summary>
        public void ShowBlock()
        {
                blockUI.SetActive(true);
        }
        #endregion
        void OnClickPause(tk2dButton source)
        {
                // A click while the root is already open is ignored.
                if(uiRoot.activeSelf)
                        return;                
                SoundManager.Instance.PlaySound("button_click");
                Sequence mySeq = DOTween.Sequence();
                mySeq.AppendInterval(0.1f);
                mySeq.AppendCallback(() =>
                {
                        // Checked again because the root may have opened during the 0.1 second
                        // wait.
                        if(!uiRoot.activeSelf)
                                ShowPopupSetting();
                });
        }
	#region Popup setting
        public void ShowPopupSetting()
        {
                // Settings stay closed once the game is over.
                if(ControllerManager.Instance.gameOver)
                        return;
                ShowRoot();
                PopupSettings.Instance.Show();
	}
	#endregion
	#region popup Victory && Defeat
	public void ShowPopupVictory()
	{
		ShowRoot();
		// The popup object is activated before its Show is called.
		popupVictory.SetActive(true);
		PopupVictory.Instance.Show();
	}
	public void ShowPopupDefeat()
	{
		ShowRoot();
		popupDefeat.SetActive(true);
		PopupDefeat.Instance.Show();
	}
        public void ShowPopupFinishBoss(int numberStar)
        {
                // Once the reward flag for this star count is stored, the normal victory popup is
                // shown in place of the boss one.
                if(GameSharedPref.IsRecieveKillBoss(numberStar))
                {
                        ShowPopupVictory();
                }
                else
                {
                        ShowRoot();
                popupFinishBoss.SetActive(true);
                PopupFinishBoss.Instance.Show(numberStar);
                }
        }
        #endregion
}
