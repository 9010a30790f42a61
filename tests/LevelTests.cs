// A level of MainGameScene through the example's scene and commands, then the rules they rest on:
// life and beam counts, the hurt grace and animation names.
using System.Collections.Generic;
using System.Linq;
using Torronor;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test writes its starting save with Level, loads MainGameScene with Run and continues in
/// the same level with Go or Do. Positions are world units, and each "wait" lets that many seconds
/// pass before the next command runs.
/// </summary>
public class LevelTests : Play
{
	/// <summary>
	/// The saved world, level, lives and beams, 100 coins, power 40, sound and music on; begin_x and
	/// level_time are the example's keys (where the hero starts, a shorter clock).
	/// </summary>
	static void Level(int world, int level, int life = 2, int kame = 2, int beginX = 0, int time = 0)
	{
		// Each call rewrites every one of these keys. A second Level in the same test therefore
		// starts again from 100 coins and the given counts, while keys it does not name, such as
		// world_level_1 or max_coin_1_2, keep their saved values. With level_time saved as 0, the
		// pause test expects a replayed clock of 150.
		var prefs = new Dictionary<string, int> { ["current_world"] = world, ["current_level"] = level, ["life"] = life,
			["kame"] = kame, ["coin"] = 100, ["power"] = 40, ["music"] = 1, ["sound"] = 1, ["begin_x"] = beginX, ["level_time"] = time };
		foreach (var p in prefs) PlayerPrefs.SetInt(p.Key, p.Value);
	}

	/// <summary>
	/// These four read the singleton and the hero again on every access, so none of them keeps a
	/// reference from before a second Run in the same test.
	/// </summary>
	static ControllerManager Hud { get { return ControllerManager.Instance; } }
	static Songoku Hero { get { return ControllerManager.GetSongoku(); } }
	static float X { get { return Hero.transform.position.x; } }
	static float Y { get { return Hero.transform.position.y; } }

	/// <summary>
	/// Walk("ButtonRight", "2") gives "click ButtonRight down", "wait 2", "click ButtonRight up".
	/// The seconds stay a string because they are spliced into the command text.
	/// </summary>
	static string[] Walk(string button, string seconds)
	{
		return new[] { "click " + button + " down", "wait " + seconds, "click " + button + " up" };
	}

	/// <summary>Loads the level, lets its first frame start it, then runs commands and Walk(...) lists in order.</summary>
	static void Run(params object[] steps)
	{
		Start("MainGameScene", "wait 0.1");
		Go(steps);
	}

	/// <summary>
	/// Go continues in the level already loaded, without reloading it. A step is either one command
	/// string or a string[] such as Walk returns, and any other object throws InvalidCastException
	/// at the cast.
	/// </summary>
	static void Go(params object[] steps)
	{
		foreach (object step in steps)
			if (step is string command) Do(command);
			else Do((string[])step);
	}

	/// <summary>
	/// A slot counts only when the icon and its first child are both active, so an active icon with
	/// that child hidden counts as empty. At the start of 1-1 with kame 3, three beam icons are
	/// active yet none is filled. An icon without children makes GetChild(0) throw.
	/// </summary>
	static int Filled(List<LifeAndPowerIcon> icons)
	{
		return icons.Count(i => i.gameObject.activeSelf && i.transform.GetChild(0).gameObject.activeSelf);
	}

	/// <summary>
	/// Visibility is read from position, not activeSelf: a local y of 1000 or more counts as
	/// hidden.
	/// </summary>
	static bool FireShown { get { return Hud.buttonFire.transform.localPosition.y < 1000; } }
	static bool Shown(string name) { return GameObject.Find(name) != null; }
	static int Count<T>() where T : Component { return Object.FindObjectsOfType<T>().Length; }
	/// <summary>
	/// Matches whole log lines, where Saw matches any substring, so one play of a sound can be told
	/// from two.
	/// </summary>
	static int Sounds(string name) { return Engine.Lines.Count(l => l == "sound " + name); }
	/// <summary>
	/// FirstOrDefault gives null when no enemy of the type exists, and a caller reading .transform
	/// then fails with a NullReferenceException rather than an assertion.
	/// </summary>
	static EnemyAI Enemy(EnemyAIType type) { return Object.FindObjectsOfType<EnemyAI>().FirstOrDefault(e => e.aiType == type); }

	[Fact]
	public void StartSpawnsTheHeroWithTheSavedHudWorldTutorialAndMusic()
	{
		// Level 1-1 with four lives and three beam slots; with beginX 0 the hero is expected at
		// the origin.
		Level(1, 1, life: 4, kame: 3);
		Run();
		Assert.Equal(Vector3.zero, Hero.transform.position);
		// The view stops at the CameraPoint box's left edge (-5) plus its half width (7.5).
		Assert.Equal(2.5f, SmoothFollow.Instance.trans.position.x, 3);
		Assert.Equal("100", Hud.txtCoin.text);
		Assert.Equal("40", Hud.txtPower.text);
		Assert.Equal(4, Filled(Hud.lifeList));
		Assert.Equal(3, Hud.beamList.Count(b => b.gameObject.activeSelf));
		Assert.Equal(0, Filled(Hud.beamList));
		Assert.True(Shown("bg1_sky") && Shown("bg1_hills") && !Shown("bg2_sky"));
		// On 1-1 the tutorial and the fire button are up at the start. ButtonSkip takes both away,
		// and 3-2 starts without either.
		Assert.True(Shown("Tutorial") && FireShown);
		Assert.True(Saw("play Stage_A"));

		Do("click ButtonSkip", "wait 0.1");
		Assert.False(Shown("Tutorial") || FireShown);
		Go(Walk("ButtonRight", "2"));
		// Two seconds of walking right put the hero near x 10. The camera is expected at most 1.5
		// units behind him and never ahead.
		Assert.InRange(SmoothFollow.Instance.trans.position.x, X - 1.5f, X);

		Level(3, 2);
		Run();
		Assert.True(Shown("bg3_sky") && !Shown("bg1_sky") && !Shown("Tutorial") && !FireShown);
	}

	[Fact]
	public void ButtonsJoystickAndKeysMoveJumpPunchAndFireWhileBeamsLast()
	{
		Level(1, 2);
		Run("click ButtonRight down", "wait 0.4");
		Assert.Equal("right_button_active", Hud.buttonRight.GetComponent<tk2dSprite>().CurrentSpriteName);
		Do("click ButtonRight up");
		// Precision 1 compares after rounding to one decimal, so X must be within about 0.05 of 2.
		// Each 0.2 s of input is expected to move one unit, so 0.4 s gives 2 and the following
		// inputs step x to 1, 2, 1, 2.
		Assert.Equal(2, X, 1);
		Go(Walk("ButtonLeft", "0.2"));
		Assert.Equal(1, X, 1);
		// Walking left turns the hero by setting localScale.x to -1.
		Assert.Equal(-1, Hero.transform.localScale.x);
		Go(Walk("JoystickRight", "0.2"));
		Assert.Equal(2, X, 1);
		Do("key LeftArrow", "wait 0.2", "release LeftArrow");
		Assert.Equal(1, X, 1);
		Do("key RightArrow", "wait 0.2", "release RightArrow");
		Assert.Equal(2, X, 1);

		Do("click ButtonJump down", "wait 0.3");
		// Holding jump for 0.3 s, and later the up arrow, each take him above 1.5. The wait 1 in
		// between lets the first jump end before the second.
		Assert.True(Y > 1.5f);
		Do("click ButtonJump up", "wait 1", "key UpArrow", "wait 0.3");
		Assert.True(Y > 1.5f);
		Do("release UpArrow", "wait 1", "key S", "wait 0.1");
		// Both S and the punch button switch on boxFighting.
		Assert.True(Hero.boxFighting.activeSelf);
		Do("release S", "wait 0.5", "click ButtonPunch down", "wait 0.1");
		Assert.True(Hero.boxFighting.activeSelf);
		Do("wait 0.5", "key A", "wait 0.3", "release A");
		// With no beam collected, A fires nothing.
		Assert.Equal(0, Count<BulletKame>());

		// The beam at 8 gives one shot; the second press finds none.
		Go(Walk("ButtonRight", "1.4"), "wait 1.2", "click ButtonFire down", "wait 0.5", "click ButtonFire up");
		// From x 2, 1.4 s carries him about 7 units to x 9, past the beam at 8. One Attack_Fire_02
		// line and totalKame 0 show the single shot used it up, and the fire button goes away with
		// it.
		Assert.Equal(1, Sounds("Attack_Fire_02"));
		Assert.Equal(0, Hud.totalKame);
		Assert.False(FireShown);
		Do("key A", "wait 0.3", "release A");
		Assert.Equal(1, Sounds("Attack_Fire_02"));
	}

	[Fact]
	public void CoinsLifeBeamBoxAndJumpPadGiveWhatTheyHold()
	{
		Level(1, 2);
		// 1.4 s from 0 reaches about x 7. Three coins on the way make 103, and that total is
		// already written to prefs while the level is still running.
		Run("click ButtonRight down", "wait 1.4");
		Assert.Equal("103", Hud.txtCoin.text);
		Assert.Equal(103, PlayerPrefs.GetInt("coin"));

		Do("wait 0.6");
		// By about x 10 he has picked up a beam: he turns Saiyan, the fire button appears and one
		// beam slot fills.
		Assert.True(Hero.isSaiyan && FireShown);
		Assert.Equal(1, Filled(Hud.beamList));
		Do("wait 1.2", "click ButtonRight up");

		// The box at 12 breaks into 2 coins, a beam and a life.
		Go(Walk("ButtonRight", "0.75"), "key S", "wait 0.2", "release S");
		Assert.False(Shown("Box"));
		// Only names starting with "[" are compared, and sorting by name makes the order in which
		// the box spawns them irrelevant.
		Assert.Equal(new[] { "[BeamBox]", "[CoinsBox]", "[CoinsBox]", "[LifeBox]" },
			Object.FindObjectsOfType<ItemBase>().Where(i => i.name.StartsWith("[")).Select(i => i.name).OrderBy(n => n));

		// The pad at 16 throws him 4 high; once he has left it the jump is 2 again.
		Do("click ButtonRight down");
		// Each of the 20 samples first runs a 0.1 s wait and then reads Y, so Max covers two
		// seconds of the held walk. The peak must round to 4.0.
		Assert.Equal(4, Enumerable.Range(0, 20).Max(i => { Do("wait 0.1"); return Y; }), 1);
		// Once he has left the pad, the motor's jumpHeight is back to 2, so the pad's height does
		// not stay on the motor.
		Assert.Equal(2, Hero.GetComponent<PlatformerMotor2D>().jumpHeight);

		// The life past the first enemy makes up a lost one.
		Level(1, 2, beginX: 60);
		Run();
		// Hurt from 2 lives leaves 1. Then 0.7 s to the right, about 3.5 units, reaches the life,
		// which fills the second slot and is removed from the scene.
		Hero.Hurt();
		Assert.Equal(1, Filled(Hud.lifeList));
		Go(Walk("ButtonRight", "0.7"));
		Assert.Equal(2, Filled(Hud.lifeList));
		Assert.False(Shown("Life"));
	}

	[Fact]
	public void EnemiesActOnSightTakePowerFromHpAndDieWithTheirReward()
	{
		// Walk_Fire stops and fires straight; its bullet costs a life.
		Level(1, 2, life: 6, beginX: 76);
		// From 76, 0.6 s brings him to about 79, where the gunner has already fired one enemy
		// bullet.
		Run(Walk("ButtonRight", "0.6"));
		EnemyAI gunner = Enemy(EnemyAIType.Walk_Fire);
		float stop = gunner.transform.position.x;
		Assert.Equal(1, Count<BulletEnemy>());
		Do("wait 1.5");
		// This is exact equality: any drift of the gunner over the 1.5 s fails, so it must stand
		// still while firing.
		Assert.Equal(stop, gunner.transform.position.x);
		Assert.True(Hud.totalLife < 6);

		// Two punches at power 40 take its 80 HP: the bar shows half, then it dies once with its coin.
		Go(Walk("ButtonRight", "0.5"), "key S", "wait 0.1", "release S");
		// The bar's clip width is read as the HP fraction, 40 / 80 = 0.5.
		Assert.Equal(40, gunner.HP);
		Assert.Equal(0.5f, gunner.GetComponent<EnemyHPBar>().barChild.ClipRect.width);
		Assert.True(gunner.GetComponent<EnemyHPBar>().barMain.activeSelf);
		Do("wait 0.5", "key S", "wait 0.1", "release S", "wait 0.6");
		// A destroyed Unity Object converts to false, so this passes only once the gunner is gone.
		Assert.False(gunner);
		Assert.Equal(1, Sounds("enemy_die"));
		// Either the dropped coin still lies there or the hero has already eaten it.
		Assert.True(Shown("[CoinsBox]") || Saw("sound eat_coin"));

		// The follower comes down to the hero; Slient_Detected walks up to him.
		Level(1, 2, life: 6, beginX: 174);
		Run(Walk("ButtonRight", "0.6"), "wait 2");
		// After two seconds the follower must be within half a unit of the hero's x.
		Assert.InRange(Enemy(EnemyAIType.Fly_FollowTarget).transform.position.x, X - 0.5f, X + 0.5f);
		Level(1, 2, life: 6, beginX: 132);
		Run("wait 2");
		// Starting at 132 with no input, the Slient_Detected enemy must be below x 137 after 2 s.
		Assert.True(Enemy(EnemyAIType.Slient_Detected).transform.position.x < 137);
	}

	[Theory]
	[InlineData(252)] [InlineData(260)] [InlineData(268)] [InlineData(276)] [InlineData(284)] [InlineData(292)]
	[InlineData(300)] [InlineData(308)] [InlineData(316)] [InlineData(324)] [InlineData(332)] [InlineData(340)]
	[InlineData(348)] [InlineData(356)] [InlineData(364)] [InlineData(372)]
	public void EachTrapHurtsTheHeroWhoStaysOnIt(int x)
	{
		// The hero starts 4 units left of the trap and walks 0.8 s, about 4 units, onto it. For
		// 252 he starts at 248, stops near 252 and then stands there for 3 s.
		Level(1, 2, life: 6, beginX: x - 4);
		Run(Walk("ButtonRight", "0.8"), "wait 3");
		Assert.True(Hud.totalLife < 6);
	}

	[Fact]
	public void SignAndSupporterShowTheirMessageWhilePlatformsMove()
	{
		Level(1, 2, beginX: 17);
		Run(Walk("ButtonRight", "0.6"));
		// From 17, 0.6 s reaches about 20, where the panel slides to y -2.76. At about 23 it is
		// back at -10.
		Assert.Equal("Press S or the punch button to punch", PanelHelp.Instance.txtHelp.text);
		Assert.Equal(-2.76f, PanelHelp.Instance.transform.localPosition.y, 3);
		Go(Walk("ButtonRight", "0.6"));
		Assert.Equal(-10, PanelHelp.Instance.transform.localPosition.y);
		Go(Walk("ButtonRight", "0.5"));
		// At about 25.5 the supporter shows its beam message along with the kame sound, and by
		// about 28.5 the panel has left again.
		Assert.Equal("Pick up beams, then fire with A", PanelHelp.Instance.txtHelp.text);
		Assert.True(Saw("sound kame"));
		Go(Walk("ButtonRight", "0.6"));
		Assert.Equal(-10, PanelHelp.Instance.transform.localPosition.y);

		// The waiting platform at 31 starts with the hero on it and carries him.
		Transform platform = GameObject.Find("PlatformWait").transform;
		Do("wait 1");
		// The platform has not moved from 31 while he stands short of it. Stepping on makes it his
		// parent, so it carries him past 32 and his world x matches its own.
		Assert.Equal(31, platform.position.x);
		Go(Walk("ButtonRight", "0.5"), "wait 1");
		Assert.Equal(platform, Hero.transform.parent);
		Assert.True(platform.position.x > 32);
		Assert.Equal(platform.position.x, X, 3);

		// The bridge falls, the platform sinks.
		Level(1, 2, beginX: 376);
		// From 376, about 4 units brings him onto the bridge, and 1.5 s later the bridge is gone.
		// After 1.6 s more of walking right, TrapPlatform is expected at y -0.9.
		Run(Walk("ButtonRight", "0.8"), "wait 1.5");
		Assert.False(Shown("TrapBridge"));
		Do("click ButtonRight down", "wait 1.6");
		Assert.Equal(-0.9f, GameObject.Find("TrapPlatform").transform.position.y, 3);
	}

	[Fact]
	public void TheDropPlatformFallsWithItsBoxOffThenStandsAgainInItsPlace()
	{
		Level(1, 2, beginX: 396);
		// With no input, by 2.9 s the platform at the start point 396 has dropped below y -1 with
		// its collider off.
		Run("wait 2.9");
		Transform drop = GameObject.Find("TrapPlatformDrop").transform;
		Assert.True(drop.position.y < -1);
		Assert.False(drop.GetComponent<Collider2D>().enabled);
		Do("wait 2.5");
		// 2.5 s later it must be back exactly at its start with the collider on, so a platform
		// still on its way back fails.
		Assert.Equal(new Vector3(396, -0.4f, 0), drop.position);
		Assert.True(drop.GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void ABoxsDropsLandOnTheGroundAndArePickedUpThere()
	{
		Level(1, 2, beginX: 11);
		// From 11 a punch reaches the box at 12 at once, and 4 s is given for all four drops to
		// settle.
		Run("key S", "wait 0.2", "release S", "wait 4");
		ItemBase[] drops = Object.FindObjectsOfType<ItemBase>().Where(i => i.name.StartsWith("[")).ToArray();
		Assert.Equal(4, drops.Length);
		// Each rests with its box's bottom on the ground's top (y 0).
		Assert.All(drops, d => Assert.Equal(0.3f, d.transform.position.y, 3));

		// Past the jump pad and back: both coins and the beam.
		Go(Walk("ButtonRight", "2"), "wait 1", Walk("ButtonLeft", "1.4"), "wait 1");
		// The 100 saved coins plus the two box coins make 102, and the fire button shows the beam
		// was taken too.
		Assert.Equal(("102", 102), (Hud.txtCoin.text, PlayerPrefs.GetInt("coin")));
		Assert.True(FireShown);
	}

	[Fact]
	public void AWalkByPathEnemyWalksItsPathAndTurnsAtEachEnd()
	{
		Level(1, 2, beginX: 104);
		Run("wait 3.4");
		EnemyAI walker = Enemy(EnemyAIType.Walk_ByPath);
		Assert.InRange(walker.transform.position.x, 108, 109);
		// FlipFace changes between the two checks, so within those 3 s the walker must have
		// reached an end of its path and turned.
		Assert.True(walker.FlipFace);
		Do("wait 3");
		Assert.InRange(walker.transform.position.x, 110, 111);
		Assert.False(walker.FlipFace);
	}

	[Fact]
	public void AWalkForeverEnemyTurnsAtAWall()
	{
		// It starts right in its zone at 69; the wall is at 73.
		Level(1, 2, beginX: 63);
		Run("wait 2.5");
		EnemyAI walker = Enemy(EnemyAIType.Walk_Forever);
		// From 63 with no input, after 2.5 s the walker is expected between 70 and 72 with
		// FlipFace false.
		Assert.InRange(walker.transform.position.x, 70, 72);
		Assert.False(walker.FlipFace);
	}

	[Fact]
	public void DeathAtNoLivesInAreaDeathOrAtTimeOutShowsTheDefeatWithTheCoinsEaten()
	{
		Level(1, 2, life: 1, beginX: 50);
		// With a single life, 3 s of walking right from 50, about 15 units, costs that life and
		// ends the game.
		Run("click ButtonRight down", "wait 3");
		Assert.Equal(0, Hud.totalLife);
		Assert.True(Saw("sound defeat"));
		Assert.True(Shown("PopupDefeat"));

		Level(1, 2, time: 3);
		// Level writes the coins back to 100 and sets a 3 s clock. 1.2 s of walking eats three
		// coins, and the 4 s wait outlasts the clock.
		Run(Walk("ButtonRight", "1.2"), "wait 4");
		Assert.True(Hud.gameOver);
		Assert.Equal("3", PopupDefeat.Instance.txtCoin.text);
		// The eaten coins were saved as they came and are kept, not added twice.
		Assert.Equal(103, PlayerPrefs.GetInt("coin"));

		// The death strip at 406; the defeat's buttons lead on (replay, map, home, shop).
		Level(1, 2, beginX: 402);
		// From 402, holding right for 2 s reaches the strip four units on.
		Run("click ButtonRight down", "wait 2");
		Assert.True(Shown("PopupDefeat"));
		Do("click PopupDefeat OnClickShop", "wait 0.1");
		Assert.Equal("ShopScene", Engine.CurrentScene);
	}

	[Fact]
	public void TheClockTicksEachSecondPlaysTheTickAtTenAndEndsTheGameAtZero()
	{
		Level(1, 2, time: 12);
		Run("wait 1.1");
		// After 1.1 s the counter already reads 11 while the label still shows 00:12, so the label
		// is expected to trail the counter by one. Two seconds later it reads 00:10, and time_tick
		// has played by then.
		Assert.Equal("00:12", Hud.txtTimer.text);
		Assert.Equal(11, LevelManager.Instance.time);
		Do("wait 2");
		Assert.Equal("00:10", Hud.txtTimer.text);
		Assert.True(Saw("play time_tick"));
		// 13.1 s in, the label is 00:00 and the hero is dead; the defeat popup follows within one
		// more second.
		Do("wait 10");
		Assert.Equal("00:00", Hud.txtTimer.text);
		Assert.True(Hero.isDie);
		Do("wait 1");
		Assert.True(Shown("PopupDefeat"));
	}

	[Fact]
	public void TheCheckPointWinsCountsTimeIntoCoinsSavesAndUnlocksTheNextLevel()
	{
		Level(1, 2, time: 30, beginX: 410);
		// world_level_1 at 2 makes 1-2 the highest level reached, and winning it is expected to
		// raise that value to 3.
		PlayerPrefs.SetInt("world_level_1", 2);
		// From 410, about 4 units to the right reaches the checkpoint.
		Run(Walk("ButtonRight", "0.8"), "wait 0.2");
		Assert.True(Shown("PopupVictory"));
		Assert.True(Saw("sound victory"));
		Assert.Equal("00:30", PopupVictory.Instance.txtClock.text);
		Do("wait 5");
		// 30 s left: one coin per 3 s.
		Assert.Equal("10", PopupVictory.Instance.txtCoin.text);
		Assert.Equal("00:00", PopupVictory.Instance.txtClock.text);
		// The 100 saved coins plus the 10 won make 110, and the best for world 1 level 2 is stored
		// under max_coin_1_2.
		Assert.Equal(110, PlayerPrefs.GetInt("coin"));
		Assert.Equal(10, PlayerPrefs.GetInt("max_coin_1_2"));
		Assert.Equal("Highest : 10", PopupVictory.Instance.txtHighest.text);
		Assert.Equal(3, PlayerPrefs.GetInt("world_level_1"));
		Do("click PopupVictory OnClickNext", "wait 0.1");
		// Next loads MainGameScene again with level 3 as the current level.
		Assert.Equal(3, GameSharedPref.GetCurrentLevel());
		Assert.Equal("MainGameScene", Engine.CurrentScene);
	}

	[Fact]
	public void PauseStopsTheClockTogglesSoundAndLeadsToReplayMenuAndMap()
	{
		Level(1, 2);
		Run("wait 1.5", "click ButtonPause", "wait 0.5");
		// Pausing sets timeScale to 0 and brings PopupSettings to the local origin.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(Vector3.zero, PopupSettings.Instance.transform.localPosition);
		int time = LevelManager.Instance.time;
		Do("wait 3", "click PopupSettings OnClickSound", "click PopupSettings OnClickMusic");
		// Three seconds while paused must leave the level's counter unchanged.
		Assert.Equal(time, LevelManager.Instance.time);
		Assert.Equal("off_button", PopupSettings.Instance.buttonSound.spriteName);
		// Both toggles are off, and the sound button shows its off sprite.
		Assert.False(SoundManager.Instance.IsMusicOn || SoundManager.Instance.IsSoundOn);
		Do("click PopupSettings OnClickMusic", "click PopupSettings OnClickSound", "click PopupSettings OnClickExit", "wait 1.5");
		Assert.True(SoundManager.Instance.IsMusicOn && SoundManager.Instance.IsSoundOn);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("UIRoot"));
		// With both toggled back, Exit restores timeScale 1 and removes UIRoot, and the counter
		// runs again during the 1.5 s wait.
		Assert.True(LevelManager.Instance.time < time);

		Do("click ButtonPause", "wait 0.5", "click PopupSettings OnClickReplay", "wait 0.5");
		Assert.Equal("Are you sure to restart level?", PopupConfirm.Instance.txtMessage.text);
		// The replay asks first and keeps the game paused while it asks.
		Assert.Equal(0, Time.timeScale);
		// No keeps the pause, and the backdrop leaves with the popup.
		Do("click PopupConfirm OnClickNo", "wait 1");
		Assert.False(PopupConfirm.Instance.fade.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Do("click PopupSettings OnClickReplay", "wait 0.5", "click PopupConfirm OnClickYes", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		// Yes restarts the clock: with level_time saved as 0, the counter is expected at 150.
		Assert.Equal(150, LevelManager.Instance.time);
		// Menu and Map each get a fresh Run. Leaving from the pause popup must put timeScale back
		// to 1, since it is global and the next scene would otherwise start frozen.
		foreach (var (button, scene) in new[] { ("OnClickMenu", "MenuScene"), ("OnClickMap", "MapScene") })
		{
			Run("click ButtonPause", "wait 0.5", "click PopupSettings " + button, "wait 0.1");
			Assert.Equal(scene, Engine.CurrentScene);
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void LifeAndBeamCountsClampToTheSavedMaximumAndCallBackOnlyBelowIt()
	{
		Level(1, 2, life: 3, kame: 2);
		Run();
		int calls = 0;
		// calls counts callbacks. -1 (3 to 2) and the first +1 (2 to 3) call back, while the
		// second +1 would pass 3, so it is clamped without a call and calls ends at 2.
		Hud.UpdateLife(-1, () => calls++);
		Assert.Equal(2, Hud.totalLife);
		Hud.UpdateLife(1, () => calls++);
		Hud.UpdateLife(1, () => calls++);
		Assert.Equal(3, Hud.totalLife);
		Assert.Equal(3, Filled(Hud.lifeList));
		Assert.Equal(2, calls);

		Hud.UpdateBeam(1, () => calls++);
		Assert.True(FireShown);
		// Beams start empty with a maximum of 2. +1 calls back (calls 3), and +2 from 1 would
		// reach 3, so it is clamped to 2 with no callback.
		Hud.UpdateBeam(2, () => calls++);
		Assert.Equal(2, Hud.totalKame);
		Assert.Equal(3, calls);
		Hud.UpdateBeam(-2);
		Assert.False(FireShown);
		Assert.Equal(0, Filled(Hud.beamList));

		// Taking the 3 lives down to 0 kills the hero.
		Hud.UpdateLife(-3);
		Assert.True(Hero.isDie);
	}

	[Fact]
	public void AHitCostsOneLifeThenTheHeroIsSafeForASecond()
	{
		Level(1, 2, life: 6, beginX: 248);
		// From 248, 4 units puts him on the saw at 252, and the first touch costs one of his 6
		// lives.
		Run(Walk("ButtonRight", "0.8"), "wait 0.1");
		Assert.Equal(5, Hud.totalLife);
		Hero.Hurt();
		// A Hurt call inside the grace is ignored, so 0.7 s later the count is still 5.
		Do("wait 0.7");
		Assert.Equal(5, Hud.totalLife);
		// The grace ends; the saw still touching him hurts again.
		Do("wait 0.3");
		Assert.Equal(4, Hud.totalLife);

		// No hit while turning Saiyan.
		Hero.isSaiyan = true;
		// isSaiyan is set directly rather than through a beam. The 1.1 s wait outlasts the
		// one-second grace, so only isSaiyan can keep the count at 4 against both the saw and the
		// Hurt call.
		Do("wait 1.1");
		Hero.Hurt();
		Assert.Equal(4, Hud.totalLife);
	}

	[Fact]
	public void AnimationNamesFollowTheHerosLevel()
	{
		Level(1, 2, beginX: 6);
		Run();
		// CurrentAnimation is expected to swap a name's level suffix for the hero's current level,
		// lv2 to lv1 here, and to pass a name without one, such as death, unchanged.
		Assert.Equal("walk_lv1", Hero.CurrentAnimation("walk_lv2"));
		Assert.Equal("death", Hero.CurrentAnimation("death"));
		Go(Walk("ButtonRight", "0.5"));
		// 2.5 units from 6 take him past the beam at 8, so the state is saiyan and names map to
		// lv2.
		Assert.Equal("saiyan", Hero.GetStateAnimation());
		Assert.Equal("walk_lv2", Hero.CurrentAnimation("walk_lv1"));
		Do("wait 1.1", "key RightArrow", "wait 0.2");
		// 1.1 s later the state is no longer saiyan, and walking reports walk_lv2.
		Assert.Equal("walk_lv2", Hero.GetStateAnimation());
		// The last shot brings level 1 back half a second later.
		Do("release RightArrow", "key A", "wait 0.3", "release A", "wait 0.5");
		Assert.Equal("idle_lv1", Hero.CurrentAnimation("idle_lv2"));
	}
}
