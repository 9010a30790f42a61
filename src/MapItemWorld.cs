/*
 * A world button on the map. Worlds past the stored maximum are greyed out unless worldLock is
 * set, and a click on an open world hands its id and mapName to MapManager.
 */
using UnityEngine;
using Torronor;

public class MapItemWorld : MonoBase 
{
	public int worldId;

	public bool worldLock;

	public string mapName;

	public UILabel txtWorldName;

	private UISprite spriteMain;

	// Use this for initialization
	void Start () 
	{
		spriteMain = GetComponent<UISprite>();

		if (worldId > GameSharedPref.GetMaxWorld() && !worldLock)
		{
            spriteMain.spriteName = "khung_map_disable";
			txtWorldName.color = new Color(0.78f, 0.78f, 0.78f);
		}
	}

	public void OnClick()
	{
		SoundManager.Instance.PlaySound("button_click");

		if (worldLock || worldId > GameSharedPref.GetMaxWorld()) { return; }
		
		MapManager.Instance.worldId = worldId;
		MapManager.Instance.ShowLevelInWorld(mapName);
	}
}
