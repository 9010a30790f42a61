// Boss levels: level 7 of each world through the example's MainGameScene (example/Scenes/Bosses.cs),
// then the rules of the HP bar, the finish popup and the attack stages.
using System.Linq;
using Torronor;
using UnityEngine;
using Xunit;

public class BossTests : Play
{
	/// <summary>Level 7 of the world, six lives, the given power, sound and music on.</summary>
	static void Boss(int world, int power)
	{
		PlayerPrefs.SetInt("current_world", world);
		PlayerPrefs.SetInt("current_level", 7);
		PlayerPrefs.SetInt("life", 6);
		PlayerPrefs.SetInt("kame", 2);
		PlayerPrefs.SetInt("power", power);
		PlayerPrefs.SetInt("music", 1);
		PlayerPrefs.SetInt("sound", 1);
	}

	static EnemyBase Boss() { return Object.FindObjectsOfType<EnemyBase>().FirstOrDefault(e => !(e is EnemyAI)); }

	static Vector3 BossAt() { return Boss().transform.position; }

	static float Bar() { return BossHP.Instance.barChild.ClipRect.width; }

	static int Lives() { return ControllerManager.Instance.totalLife; }

	static bool Shown(string name) { return GameObject.Find(name) != null; }

	static string[] Punch() { return new[] { "key S", "wait 0.5", "release S" }; }

	/// <summary>Keeps the hero out of every shot's way (the boss still faces him).</summary>
	static void Lift() { ControllerManager.GetSongoku().transform.position = new Vector3(0, 30, 0); }

	[Fact]
	public void TenshinhanFightEndsWithItsStarThenVictory()
	{
		Boss(1, 80);
		Start("MainGameScene", "key RightArrow", "wait 2.2", "release RightArrow");
		Assert.True(Saw("play Boss_A"));
		Assert.Equal("tenshinhan_avatar", BossHP.Instance.avatar.CurrentSpriteName);
		Assert.Equal(1f, Bar());
		Do(Punch());
		Do(Punch());
		Assert.Equal(40f, Boss().HP);
		Assert.Equal(0.2f, Bar(), 3);
		Assert.True(Lives() < 6);

		// The boss lands on the other stand (6,0) after its air stages; the hero meets it there.
		Do("wait 7.5", "key LeftArrow", "wait 0.8", "release LeftArrow", "wait 1.5");
		Assert.Equal(new Vector3(6, 0, 0), BossAt());
		Do(Punch());
		Assert.Empty(Object.FindObjectsOfType<BulletBoss>());
		Do("wait 2.5");
		Assert.Null(Boss());
		Assert.True(Shown("Star1"));
		Assert.False(Shown("Star2"));
		Assert.Equal(1, PlayerPrefs.GetInt("re_kill_boss1"));
		Do("wait 3", "click PopupFinishBoss OnClickRecieve", "wait 0.1");
		Assert.False(Shown("PopupFinishBoss"));
		Assert.True(Shown("PopupVictory"));

		// The clock counted into coins, the boss's win opens the next world; next goes to the map.
		Do("wait 8");
		Assert.Equal((2, 1), (GameSharedPref.GetMaxWorld(), GameSharedPref.GetLevelInWorld(2)));
		Do("click PopupVictory OnClickNext", "wait 0.1");
		Assert.Equal("MapScene", Engine.CurrentScene);
	}

	[Fact]
	public void PicolloWaitsForItsMinionsThenFallsToBeams()
	{
		Boss(2, 120);
		Start("MainGameScene", "key RightArrow", "wait 0.78", "release RightArrow", "wait 6.5");
		Assert.Equal("picolo_avatar", BossHP.Instance.avatar.CurrentSpriteName);
		Assert.Equal(2, Object.FindObjectsOfType<EnemyAI>().Length);
		Do(Punch());
		Do(Punch());
		Do(Punch());
		Do(Punch());
		Assert.Empty(Object.FindObjectsOfType<EnemyAI>());
		Assert.True(Saw("sound enemy_die"));

		// With its minions gone it lands on stand 3 (16,0); the hero's two beams (picked on the way) hit it.
		Do("key RightArrow", "wait 2.6", "release RightArrow", "wait 1.2");
		Assert.Equal(new Vector3(16, 0, 0), BossAt());
		Assert.Equal(2, ControllerManager.Instance.totalKame);
		Do("key A", "wait 0.1", "release A", "wait 0.6", "key A", "wait 0.1", "release A", "wait 0.5");
		Assert.True(Saw("sound pic_hit"));
		Do("wait 2");
		Assert.True(Shown("Star2"));
		Assert.False(Shown("Star3"));
	}

	[Fact]
	public void VegetaRunsItsStagesUntilTheHeroDiesThenDefeat()
	{
		Boss(3, 40);
		Start("MainGameScene", "wait 0.1");
		Assert.True(Saw("sound ve_haha"));
		Assert.Equal("vegeta_avatar", BossHP.Instance.avatar.CurrentSpriteName);
		Assert.Equal(new Vector3(16, 0, 0), BossAt());
		Do("wait 3.5");
		Assert.Equal(new Vector3(3, 0, 0), BossAt());
		Assert.False(Boss().FlipFace); // the hero (x 0) is on its left
		Do("wait 3.5");
		Assert.Equal(new Vector3(4, 4, 0), BossAt());
		Do("wait 30");
		Assert.True(ControllerManager.GetSongoku() == null);
		Assert.True(Shown("PopupDefeat"));
		Assert.True(Saw("sound defeat"));
		// EndBoss stopped it: no stage moves it any more.
		Vector3 at = BossAt();
		Do("wait 5");
		Assert.Equal(at, BossAt());
	}

	[Fact]
	public void Boss4ComesLowAndFallsToPunches()
	{
		Boss(4, 120);
		Start("MainGameScene", "wait 4", "key RightArrow", "wait 3.6", "release RightArrow");
		Assert.Equal("boss_avatar", BossHP.Instance.avatar.CurrentSpriteName);
		Assert.Equal(new Vector3(14, 1, 0), BossAt());
		Assert.True(Saw("sound eat_kame"));
		Do(Punch());
		Do("wait 0.1");
		Do(Punch());
		Do("wait 0.1");
		Do(Punch());
		Assert.True(Boss().HP <= 0);
		Do("wait 2.1");
		Assert.True(Shown("Star4"));
		Assert.Equal(1, PlayerPrefs.GetInt("re_kill_boss4"));

		// The last world's boss leads to the end scene.
		Do("wait 3", "click PopupFinishBoss OnClickRecieve", "wait 8", "click PopupVictory OnClickNext", "wait 0.1");
		Assert.Equal("EndGoku", Engine.CurrentScene);
	}

	[Fact]
	public void Boss4StopsWhenTheHeroDies()
	{
		Boss(4, 40);
		PlayerPrefs.SetInt("life", 1);
		Start("MainGameScene", "wait 4", "key RightArrow", "wait 3.6", "release RightArrow", "wait 1");
		Assert.True(Shown("PopupDefeat"));
		Vector3 at = BossAt();
		Do("wait 6");
		Assert.Equal(at, BossAt());
		Assert.Empty(Object.FindObjectsOfType<BulletBase>());
	}

	[Fact]
	public void BossAIDodgesBeamsSpawnsMinionsAndTheCheckPointWins()
	{
		Boss(5, 80);
		Start("MainGameScene", "key RightArrow", "wait 0.8", "release RightArrow", "wait 1.5", "key A", "wait 0.1", "release A");
		float top = 0;
		for (int i = 0; i < 40; i++)
		{
			Do("wait 0.05");
			top = Mathf.Max(top, BossAt().y);
		}
		Assert.True(top > 1.5f);
		Assert.Equal(160f, Boss().HP);

		Do("wait 2.5");
		Assert.Single(Object.FindObjectsOfType<EnemyAI>());

		Do("key RightArrow", "wait 1.3", "release RightArrow");
		Do(Punch());
		Do(Punch());
		Assert.True(Boss().HP <= 0);
		Assert.Equal(0f, Bar());
		Do("wait 1.2", "key RightArrow", "wait 2", "release RightArrow");
		Assert.Null(Boss());
		Assert.True(Shown("PopupVictory"));
	}

	[Fact]
	public void WinningAnEarlierWorldsBossAgainKeepsTheWorldsOpenedSince()
	{
		Boss(1, 40);
		PlayerPrefs.SetInt("world", 3);
		PlayerPrefs.SetInt("world_level_1", 7);
		PlayerPrefs.SetInt("world_level_2", 7);
		PlayerPrefs.SetInt("world_level_3", 4);
		Start("MainGameScene", "wait 0.1");
		Lift();
		ControllerManager.Instance.Win();
		Do("wait 8");
		Assert.Equal((3, 7, 4), (GameSharedPref.GetMaxWorld(), GameSharedPref.GetLevelInWorld(2), GameSharedPref.GetLevelInWorld(3)));
	}

	/// <summary>Killed by a punch while its next stage waits: it stays where it died and shoots no more.</summary>
	[Theory]
	[InlineData(1, 2f)]
	[InlineData(2, 2f)]
	[InlineData(3, 6f)]
	[InlineData(4, 5f)]
	public void ABossKilledBeforeItsNextStageStaysWhereItDied(int world, float at)
	{
		Boss(world, 120);
		Start("MainGameScene", "wait " + at);
		Boss().HP = 1;
		Vector3 where = BossAt();
		ControllerManager.GetSongoku().transform.position = where - new Vector3(1, 0, 0);
		Do(Punch());
		Assert.True(Boss().HP <= 0);
		Do("wait 1");
		Assert.Equal(where, BossAt());
		Assert.Empty(Object.FindObjectsOfType<BulletBoss>());
	}

	[Fact]
	public void BarShowsTheFractionLeftUnclamped()
	{
		Boss(1, 40);
		Start("MainGameScene", "wait 0.1");
		Lift();
		BossHP.Instance.Show(30, 120);
		Assert.Equal(0.25f, Bar());
		BossHP.Instance.Show(-40, 200);
		Assert.Equal(-0.2f, Bar());
	}

	[Fact]
	public void FinishPopupLightsStarsUpToTheCountSavesTheFlagAndWaitsForItsButton()
	{
		Boss(1, 40);
		Start("MainGameScene", "wait 0.1");
		Lift();
		// The flag stored by an earlier kill skips the popup: victory at once.
		PlayerPrefs.SetInt("re_kill_boss3", 1);
		UIMainManager.Instance.ShowPopupFinishBoss(3);
		Assert.True(Shown("PopupVictory"));
		Assert.False(Shown("PopupFinishBoss"));
		Assert.Equal(1, PlayerPrefs.GetInt("re_kill_boss3"));

		Start("MainGameScene", "wait 0.1");
		Lift();
		PlayerPrefs.DeleteKey("re_kill_boss3");
		UIMainManager.Instance.ShowPopupFinishBoss(3);
		PopupFinishBoss popup = PopupFinishBoss.Instance;
		Assert.Equal(new[] { true, true, true, false, false }, popup.stars.Select(s => s.activeSelf));
		// Earlier stars lose their tweens and show fully; the last one keeps them.
		Do("wait 0.1");
		Assert.Null(popup.stars[0].GetComponent<TweenAlpha>());
		Assert.Equal(1f, popup.stars[1].GetComponent<UIWidget>().color.a);
		Assert.NotNull(popup.stars[2].GetComponent<TweenScale>());
		Assert.Equal(1, PlayerPrefs.GetInt("re_kill_boss3"));

		Do("wait 2", "click PopupFinishBoss OnClickRecieve");
		Assert.True(Shown("PopupFinishBoss"));
		Do("wait 1.6");
		Assert.Equal(-293f, popup.buttonTouch.localPosition.y, 3);
		Do("click PopupFinishBoss OnClickRecieve", "wait 0.1");
		Assert.True(Shown("PopupVictory"));

		// Five stars: the button waits for the full view (ShowMainFull), then comes 2 s later.
		Start("MainGameScene", "wait 0.1");
		Lift();
		UIMainManager.Instance.ShowPopupFinishBoss(5);
		popup = PopupFinishBoss.Instance;
		Do("wait 4");
		Assert.Equal(-600f, popup.buttonTouch.localPosition.y);
		popup.ShowLight();
		popup.ShowMainFull();
		Assert.True(popup.lightS.activeSelf && popup.mainFull.activeSelf);
		Do("wait 2.6");
		Assert.Equal(-293f, popup.buttonTouch.localPosition.y, 3);
		Assert.False(popup.lightS.activeSelf);
	}

	[Fact]
	public void StagesMoveOnAfterTheirShotsAndLoop()
	{
		Boss(1, 40);
		Start("MainGameScene", "wait 0.1");
		Lift();
		BossTenshinhan boss = (BossTenshinhan)Boss();
		Do("wait 2"); // skill 1: four shots from stand 1, 0.5 s apart
		Assert.Equal(4, Count("sound ten_skill1"));
		Assert.Equal(new Vector3(12, 0, 0), BossAt());
		Do("wait 2.1"); // then up to the fly point, on fire
		Assert.Equal(new Vector3(9, 4, 0), BossAt());
		Assert.True(boss.FireBoss.activeSelf);
		Do("wait 2"); // skill 2: four rings
		Assert.Equal(4, Count("sound ten_skill2"));
		Do("wait 2"); // its follow-up: four rings from the bullet points
		Assert.Equal(8, Count("sound ten_skill1"));
		Do("wait 1.6"); // skill 3: down onto stand 2, one wave each way
		Assert.Equal(new Vector3(6, 0, 0), BossAt());
		Assert.False(boss.FireBoss.activeSelf);
		Assert.Equal(1, Count("sound ten_skill3"));
		Do("wait 4"); // the next lap shoots from stand 2
		Assert.Equal(12, Count("sound ten_skill1"));
		Assert.Equal(new Vector3(6, 0, 0), BossAt());
		Do("wait 8"); // and lands on stand 1
		Assert.Equal(2, Count("sound ten_skill3"));
		Assert.Equal(new Vector3(12, 0, 0), BossAt());
		// A beam every 5 s while fewer than 3 are out: none is picked up, so it stopped at 3.
		Assert.Equal(3, LevelManager.Instance.LimitBeam);
		Assert.Equal(3, Object.FindObjectsOfType<Beam>().Length);
	}

	static int Count(string line) { return Engine.Lines.Count(l => l == line); }
}
