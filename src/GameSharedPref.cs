/*
 * Stores player resources and world progress in Unity PlayerPrefs as ints under fixed string keys,
 * and a key that has never been set reads as 0. The coin, life, kame and power setters add a delta
 * to the stored value and then clamp the result. Progress is kept as the highest unlocked world,
 * the unlocked level in each world, and the current world and level, which SetNextLevel and
 * SetNewWorld move forward.
 */
using UnityEngine;

public class GameSharedPref {
	public const int MIN_LIFE = 2;
	public const int MIN_KAME = 2;
	public const int MIN_POWER = 40;
	public const int MAX_LIFE = 6;
	public const int MAX_KAME = 6;
	public const int MAX_POWER = 120;
	public const int MAX_LEVEL = 7;
	public const int MAX_WORLD = 4;

	public static void SetCoin(int coin) {
		// The argument is a delta, so a negative value spends coins; a sum below zero is stored as
		// 0, for example 10 + (-15) stores 0.
		int tmp = PlayerPrefs.GetInt ("coin") + coin;
		if (tmp < 0)
			tmp = 0;
		PlayerPrefs.SetInt ("coin", tmp);
	}
	
	public static int GetCoin() {
		return PlayerPrefs.GetInt ("coin");
	}
	
	public static void SetLife(int life) {
		int tmp = PlayerPrefs.GetInt ("life") + life;
		// A sum of zero or less resets to MIN_LIFE instead of 0, so 1 + (-3) stores 2, while a sum
		// of 1 is kept as it is.
		if (tmp <= 0)
			tmp = MIN_LIFE;
		if (tmp >= MAX_LIFE)
			tmp = MAX_LIFE;

		PlayerPrefs.SetInt ("life", tmp);
	}
	
	public static int GetLife() {
		return PlayerPrefs.GetInt ("life");
	}
	
	public static void SetKame(int kame) {
		int tmp = PlayerPrefs.GetInt ("kame") + kame;
		if (tmp <= 0)
			tmp = MIN_KAME;
		if (tmp >= MAX_KAME)
			tmp = MAX_KAME;
		PlayerPrefs.SetInt ("kame", tmp);
	}
	
	public static int GetKame() {
		return PlayerPrefs.GetInt ("kame");
	}

	public static void SetPower(int power) {
		// Clamping works as in SetLife: 100 + 40 stores 120, 30 + (-50) stores 40, and sums from 1
		// to 39 are kept unchanged.
		int tmp = PlayerPrefs.GetInt ("power") + power;
		if (tmp <= 0)
			tmp = MIN_POWER;
		if (tmp >= MAX_POWER)
			tmp = MAX_POWER;
		PlayerPrefs.SetInt ("power", tmp);
	}

	public static int GetPower() {
		return PlayerPrefs.GetInt ("power");
	}

	#region check max
	/// <summary>
	/// An exact match can hold because the setters cap each value at its maximum.
	/// </summary>
	public static bool IsMaxLife {
		get { return GetLife () == MAX_LIFE; }
	}
	
	public static bool IsMaxKame {
		get { return GetKame () == MAX_KAME; }
	}
	
	public static bool IsMaxPower {
		get { return GetPower () == MAX_POWER; }
	}
	#endregion
	
	#region world
	public static bool IsFirst() {
		// This is false until SetFirst has run, because a missing key reads as 0.
		return  PlayerPrefs.GetInt ("first") == 1;
	}
	
	public static void SetFirst() {
		PlayerPrefs.SetInt ("first", 1);
	}
	
	public static void SetMaxCoinLevel(int world, int level, int coin) {
		// Only a higher coin count replaces the stored best, so the first positive count for a
		// level is always kept.
		int maxCoin = GetMaxCoinLevel (world, level);
		if (coin > maxCoin)
			PlayerPrefs.SetInt ("max_coin_" + world + "_" + level, coin);
	}
	
	public static int GetMaxCoinLevel(int world, int level) {
		return PlayerPrefs.GetInt ("max_coin_" + world + "_" + level);
	}
	
	public static void SetCurrentLevel(int world, int level) {
		SetCurrentWorld (world);
		PlayerPrefs.SetInt ("current_level", level);
	}
	
	public static int GetCurrentLevel() {
		return PlayerPrefs.GetInt ("current_level");
	}
	
	public static void SetMaxWorld(int world) {
		PlayerPrefs.SetInt ("world", world);
		// Unlocking a world also opens level 1 in it and overwrites any level already stored for
		// that world.
		SetLevelInWorld (world, 1);
	}
	
	public static int GetMaxWorld() {
		return PlayerPrefs.GetInt ("world");
	}
	
	public static void SetCurrentWorld(int world) {
		PlayerPrefs.SetInt ("current_world", world);
	}
	
	public static int GetCurrentWorld() {
		return PlayerPrefs.GetInt ("current_world");
	}
	
	public static void SetLevelInWorld(int world, int level) {
		PlayerPrefs.SetInt ("world_level_" + world, level);
	}
	
	public static int GetLevelInWorld(int world) {
		return PlayerPrefs.GetInt ("world_level_" + world);
	}
	
	/// <summary>
	/// Unlocks the level after the one just cleared, unless that level is behind the unlocked one.
	/// Clearing 7 keeps 7 and may open the next world, up to world 4, unless it is open already.
	/// </summary>
	public static void SetNextLevel(int level) {
		// Progress is compared against the current world, so that world must be set first, as
		// SetCurrentLevel does.
		var lev = GetLevelInWorld (GetCurrentWorld ());
		if (level >= lev) {
			int tmp = level + 1;
			if (tmp > MAX_LEVEL) {
				if (GetMaxWorld() < MAX_WORLD) {
					// For example, clearing level 7 in world 2 with max world 2 gives tmp = 8; 3
					// is at most 4 and greater than 2, so world 3 opens.
					if (GetCurrentWorld() + 1 <= MAX_WORLD && GetCurrentWorld() + 1 > GetMaxWorld()) 
						SetMaxWorld(GetCurrentWorld() + 1);
				}
			}
			SetLevelInWorld(GetCurrentWorld(), tmp > MAX_LEVEL? MAX_LEVEL: tmp);
		}
	}
	
	public static void SetNewWorld() {
		// Each unlock runs only once, guarded by a flag keyed on the next world's number.
		if (PlayerPrefs.GetInt ("new_world" + (GetMaxWorld() + 1)) == 1)
			return;

		// The next world opens only when the highest world has its last level unlocked; a max
		// world of 0, 1, or 7 or more matches no branch.
		if (GetMaxWorld() == 2 && GetLevelInWorld(2) == MAX_LEVEL) {
			SetMaxWorld(3);
			PlayerPrefs.SetInt ("new_world3", 1);
		}
		else if (GetMaxWorld() == 3 && GetLevelInWorld(3) == MAX_LEVEL) {
			SetMaxWorld(4);
			PlayerPrefs.SetInt ("new_world4", 1);
		}
		else if (GetMaxWorld() == 4 && GetLevelInWorld(4) == MAX_LEVEL) {
			SetMaxWorld(5);
			PlayerPrefs.SetInt ("new_world5", 1);
		}
		else if (GetMaxWorld() == 5 && GetLevelInWorld(5) == MAX_LEVEL) {
			SetMaxWorld(6);
			PlayerPrefs.SetInt ("new_world6", 1);
		}
		else if (GetMaxWorld() == 6 && GetLevelInWorld(6) == MAX_LEVEL) {
			SetMaxWorld(7);
			PlayerPrefs.SetInt ("new_world7", 1);
		}
	}

	public static bool IsSentBoss(int world) {
		// This flag reads 1 after SetSentBoss, and no code here clears it.
		return PlayerPrefs.GetInt ("sent_boss" + world) == 1;
	}

	public static void SetSentBoss(int world) {
		PlayerPrefs.SetInt ("sent_boss" + world, 1);
	}

	public static void SetRecieveKillBoss(int boss) {
		PlayerPrefs.SetInt ("re_kill_boss" + boss, 1);
	}
	
	public static bool IsRecieveKillBoss(int boss) {
		return PlayerPrefs.GetInt ("re_kill_boss" + boss) == 1;
	}
	#endregion
}
