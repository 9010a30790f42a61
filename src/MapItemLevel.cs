/*
 * One level button on the world map. Each time it is enabled, it reads the best score and the
 * stored level for MapManager's current world and picks locked or unlocked colours and sprite. A
 * click while unlocked saves the chosen level and loads the game scene.
 */
using Torronor;
using UnityEngine;

public class MapItemLevel : MonoBase 
{
	public int level;

	public bool levelBoss;

	public UILabel txtScore;

	public UILabel txtLevel;

	private UISprite spriteMain;

	private bool isLock = false;

	private void OnEnable()
	{
		if (spriteMain == null)
		{
			spriteMain = GetComponent<UISprite>();
		}

		txtScore.text = GameSharedPref.GetMaxCoinLevel(MapManager.Instance.worldId, level).ToString();
		txtLevel.text = level.ToString();

        int levelCurrent = GameSharedPref.GetLevelInWorld(MapManager.Instance.worldId);

		// Levels above the stored level are locked. With a stored level of 3, levels 1–3 are open
		// and level 4 onward is locked.
		if (level > levelCurrent)
		{
			isLock = true;
			txtLevel.color = new Color(0.78f, 0.78f, 0.78f);
			if (levelBoss)
			{
                spriteMain.spriteName = "khung_level_boss_lock";
			}
			else
			{
                spriteMain.spriteName = "khung_level_lock";
			}
		}
		else
		{
			isLock = false;
			txtLevel.color = new Color(1f, 0.94f, 0f);
			if (levelBoss)
			{
                spriteMain.spriteName = "khung_level_boss";
			}
			else
			{
                spriteMain.spriteName = "khung_level";
			}
		}
	}

	private void OnClick()
	{
		if (!isLock)
		{
			SoundManager.Instance.PlaySound("button_click");
			GameSharedPref.SetCurrentLevel(MapManager.Instance.worldId, level);
			Application.LoadLevel("MainGameScene");
		}
	}
}
