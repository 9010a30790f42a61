// The world map and level tiles, and the save rules they rest on: level and world unlocking.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test seeds the save either with Prefs or with GameSharedPref setters, then reads sprites
/// and labels through MenuPlay's helpers.
/// </summary>
public class MapTests : MenuPlay
{
	[Fact]
	public void LockedWorldIsGreyAndRefusedOpenWorldSlidesInItsLevels()
	{
		// Only world 1 and its first level are reached.
		Prefs(("world", 1), ("world_level_1", 1), ("sound", 1), ("music", 1));
		Start("MapScene", "wait 0.1");
		Assert.Equal(("khung_map", "khung_map_disable"), (Sprite("World1"), Sprite("World2")));
		Do("click World2 OnClick", "wait 1");
		Assert.True(Saw("sound button_click"));
		// Clicking the locked world still plays the click sound, but no LevelGroup appears.
		Assert.Null(GameObject.Find("LevelGroup"));

		// The dots and the highlight follow where the swipe stops.
		Do("click ScrollWorlds Next", "wait 0.1");
		// After Next, Dot2 exists and Dot1 does not, and EffectBack sits under World2.
		Assert.Equal((false, true), (GameObject.Find("Dot1") != null, GameObject.Find("Dot2") != null));
		Assert.Equal("World2", GameObject.Find("EffectBack").transform.parent.name);
		Do("click ScrollWorlds Previous", "click World1 OnClick", "wait 1");
		Assert.Equal("World 1", GameObject.Find("txtRuntime").GetComponent<UILabel>().text);
		// Opening world 1 slides LevelGroup to y 0 and WorldGroup to y 1000.
		Assert.Equal(0, GameObject.Find("LevelGroup").transform.localPosition.y, 1);
		Assert.Equal(1000, GameObject.Find("WorldGroup").transform.localPosition.y, 1);

		Do("click Map OnClickBack", "wait 1");
		Assert.Null(GameObject.Find("LevelGroup"));
		Assert.Equal("MapScene", Engine.CurrentScene);
		// The first Back closes the levels and stays on the map; only a second Back leaves for the
		// menu.
		Do("click Map OnClickBack", "wait 0.1");
		Assert.Equal("MenuScene", Engine.CurrentScene);
	}

	[Fact]
	public void LevelTilesShowBestScoresLockAboveTheReachedLevelAndStartAnOpenOne()
	{
		// World 1 is reached up to 7, world 2 up to level 3, and a best of 55 is saved for 2-1.
		Prefs(("world", 2), ("world_level_1", 7), ("world_level_2", 3), ("max_coin_2_1", 55));
		Start("MapScene", "wait 0.1", "click World2 OnClick", "wait 1");
		Assert.Equal("55", Text("Level1", "txtScore"));
		// Level 3 is open, level 4 is locked, and level 7 shows the boss frame in its locked form.
		Assert.Equal(("khung_level", "khung_level_lock", "khung_level_boss_lock"), (Sprite("Level3"), Sprite("Level4"), Sprite("Level7")));

		Do("click Level4 OnClick", "wait 0.1");
		// A locked tile does nothing: the scene stays and no current level is stored.
		Assert.Equal(("MapScene", 0), (Engine.CurrentScene, GameSharedPref.GetCurrentLevel()));

		Do("click Map OnClickBack", "wait 1", "click World1 OnClick", "wait 1");
		Assert.Equal("khung_level_boss", Sprite("Level7"));
		Do("click Level7 OnClick", "wait 0.1");
		// The open boss tile of world 1 stores world 1, level 7 and loads the game.
		Assert.Equal((1, 7), (GameSharedPref.GetCurrentWorld(), GameSharedPref.GetCurrentLevel()));
		Assert.Equal("MainGameScene", Engine.CurrentScene);
	}

	[Fact]
	public void ClearingLevelsUnlocksTheNextLevelAndAfterTheBossTheNextWorld()
	{
		GameSharedPref.SetMaxWorld(1);
		GameSharedPref.SetCurrentLevel(1, 3);
		GameSharedPref.SetLevelInWorld(1, 3);
		GameSharedPref.SetNextLevel(3);
		GameSharedPref.SetNextLevel(2);
		// SetNextLevel(3) raises world 1 from 3 to 4, and SetNextLevel(2) afterwards does not
		// lower it.
		Assert.Equal(4, GameSharedPref.GetLevelInWorld(1));

		GameSharedPref.SetLevelInWorld(1, 7);
		GameSharedPref.SetNextLevel(7);
		// Clearing level 7 keeps world 1 at 7 and opens world 2 at level 1.
		Assert.Equal((7, 2, 1), (GameSharedPref.GetLevelInWorld(1), GameSharedPref.GetMaxWorld(), GameSharedPref.GetLevelInWorld(2)));

		// World 4 is the last: its boss opens nothing more.
		GameSharedPref.SetMaxWorld(4);
		GameSharedPref.SetCurrentWorld(4);
		GameSharedPref.SetLevelInWorld(4, 7);
		GameSharedPref.SetNextLevel(7);
		Assert.Equal((4, 7), (GameSharedPref.GetMaxWorld(), GameSharedPref.GetLevelInWorld(4)));
	}

	[Fact]
	public void TheMenuOpensAWorldWhoseBossWasBeatenOnce()
	{
		Prefs(("first", 1), ("world", 2), ("world_level_2", 7));
		Start("MenuScene", "wait 0.1");
		// A menu start with world 2's boss beaten raises the max world to 3 at level 1. A later
		// start keeps level 4 in world 3 rather than resetting a world already open.
		Assert.Equal((3, 1), (GameSharedPref.GetMaxWorld(), GameSharedPref.GetLevelInWorld(3)));

		GameSharedPref.SetLevelInWorld(3, 4);
		Start("MenuScene", "wait 0.1");
		Assert.Equal((3, 4), (GameSharedPref.GetMaxWorld(), GameSharedPref.GetLevelInWorld(3)));
	}
}
