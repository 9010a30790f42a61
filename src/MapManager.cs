/*
 * Runs the world and level map. When the horizontal world scroll view stops moving, the world
 * whose x position matches the view gets the background effect, and the page dot at the same index
 * is lit. ShowLevelInWorld tweens the world group up and slides the level group in, then scrolls
 * the level grid to the saved level for worldId. BackButton reverses that tween and resets the
 * level scroll, or loads the menu when worldId is not above zero. worldId is the state that
 * separates the two modes, and ShowLevelInWorld reads it, so it must be set before that call.
 */
using System.Collections.Generic;
using DG.Tweening;
using Torronor;
using UnityEngine;

public class MapManager : SingletonGame<MapManager>
{

    public List<Transform> levelWorldList;
    public List<GameObject> dotList;
    public List<GameObject> levelItemList;
    public Transform levelGroup;
    public UIScrollView scrollView;
    public UIScrollView scrollViewChild;
    public UIGrid gridChild;
    public Transform effectBack;
    public Transform worldGroup;
    public UILabel txtRuntime;
    public AnimationCurve curve;
    /// <summary>
    /// A value above zero means the level view is open; BackButton sets it back to 0 once the
    /// slide-out finishes.
    /// </summary>
    public int worldId { get; set; }
    private void Start()
    {
		Time.timeScale = 1;
        scrollView.onStoppedMoving += OnStoppedWorld;
        scrollView.onDragStarted += OnDragStartWorld;
        // Only the first dot is lit until OnStoppedWorld chooses one from the scroll position.
        dotList[0].SetActive(true);
        Singleton<AdmobManager>.Instance.HideBanner();
        SoundManager.Instance.PlayMusic(Constants.MENU_MUSIC);
        Singleton<GoogleAnalyticManager>.Instance.LogScreen(ScreenTrack.MapScene.ToString());
    }

    private void OnDragStartWorld()
    {
        effectBack.gameObject.SetActive(false);
    }

    private void OnStoppedWorld()
    {
        effectBack.gameObject.SetActive(true);
        // Positions are compared as rounded absolute x values. The view moves the opposite way
        // from a panel's offset, so a view at x = -640 matches a world at local x = 640.
        float pos = Mathf.RoundToInt(scrollView.transform.localPosition.x);
        int index = -1;
        for (int i = 0; i < levelWorldList.Count; i++)
        {
            if (Mathf.RoundToInt(Mathf.Abs(levelWorldList[i].localPosition.x)) == Mathf.RoundToInt(Mathf.Abs(pos)))
            {
                index = i;
                effectBack.parent = levelWorldList[i];
                effectBack.localPosition = Vector3.zero;
                break;
            }
        }
        for (int i = 0; i < dotList.Count; i++)
        {
            dotList[i].SetActive(false);
        }
        // dotList is indexed in step with levelWorldList, so after the clear only the matched
        // world's dot stays lit.
        dotList[index].SetActive(true);
    }

    public void OnClickBack()
    {
       BackButton();
    }

    void BackButton()
    {
        if (worldId > 0)
        {
            // Both groups tween over 0.58 s on the shared curve. The world group returns to y 0
            // while the level group drops to -1000.
            worldGroup.DOLocalMoveY(0, 0.58f).SetEase(curve);
            levelGroup.DOLocalMoveY(-1000, 0.58f).SetEase(curve).OnComplete(delegate
            {
                levelGroup.gameObject.SetActive(false);
                worldId = 0;
                scrollViewChild.transform.localPosition = Vector3.zero;
                scrollViewChild.panel.clipOffset = new Vector2(0, 0);
                gridChild.transform.localPosition = Vector3.zero;
            });
        }
        else
        {
            Application.LoadLevel("MenuScene");
        }
    }

    public void ShowLevelInWorld(string mapName)
    {
        levelGroup.gameObject.SetActive(true);
        worldGroup.DOLocalMoveY(1000, 0.58f).SetEase(curve);
        levelGroup.DOLocalMoveY(0, 0.58f).SetEase(curve);
        txtRuntime.text = mapName;
        var levelCurrent = GameSharedPref.GetLevelInWorld(worldId);
        // The saved level is treated as 1-based, so level 3 selects levelItemList[2]. The grid is
        // shifted by the negative of that item's x, which brings the item to the view's origin.
        gridChild.transform.localPosition = new Vector3(-levelItemList[levelCurrent - 1].transform.localPosition.x, gridChild.transform.localPosition.y);
    }
}
