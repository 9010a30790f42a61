using UnityEngine;
using Torronor;
using DG.Tweening;
using System;

public class PopupConfirm : SingletonGame<PopupConfirm> {

	public UILabel txtTitle;
	public UILabel txtMessage;
	public GameObject panelPopup;
	public GameObject fade;
	private Action OnYesActionP;
	private Action OnNoActionP;

	public TweenPosition tweenPosition;
	public TweenAlpha tweenAlpha;

	// Use this for initialization
	void Start () {
		fade.SetActive(false);
	}

	public void Show(string title, string message, Action OnYesAction) {
		Show (title, message, OnYesAction, null);
	}

	/// <summary>
	/// Handlers replace any set by an earlier Show, so only the latest pair runs.
	/// </summary>
	public void Show(string title, string message, Action OnYesAction, Action OnNoAction) {
		fade.SetActive(true);

		txtTitle.text = title;
		txtMessage.text = message;
		OnYesActionP = OnYesAction;
		OnNoActionP = OnNoAction;

		tweenPosition.Play (true);
		tweenAlpha.Play (true);
	}

	public void Hide() {

		tweenAlpha.PlayReverse ();
		tweenPosition.PlayReverse ();

		// The backdrop turns off only after the slide-out tween's duration, so it stays up while
		// the panel leaves; the wait runs in real time, so it also ends while the game is paused.
		DOTween.Sequence ().AppendInterval(tweenPosition.duration).AppendCallback (() => {
			fade.SetActive(false);
		}).SetUpdate(true);
	}

	public void OnClickYes() {
		SoundManager.Instance.PlaySound ("button_click");
		if (OnYesActionP != null) {
			OnYesActionP();
		}

		Hide ();
	}

	public void OnClickNo() {
		SoundManager.Instance.PlaySound ("button_click");
		if (OnNoActionP != null) {
			OnNoActionP();
		}

		Hide ();
	}

	/// <summary>
	/// Closing counts as a no, but plays no click sound.
	/// </summary>
	public void OnClickExit() {
		if (OnNoActionP != null) {
			OnNoActionP();
		}

		Hide ();
	}
}
