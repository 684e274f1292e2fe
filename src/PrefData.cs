/*
 * Keeps player progress in PlayerPrefs behind static helpers: coins, current skin, bought skins,
 * ad removal, game themes and the daily ad-watch count. Awake seeds each missing key with a
 * default and resets the ad count on a new day; anything read before it runs falls back to
 * PlayerPrefs' own defaults. Flags are stored as text such as "true" and "false", skin ownership
 * uses the skin index itself as the key, and coin changes raise the static CoinChange event.
 */
using System;
using SnakeBalls;
using UnityEngine;

public class PrefData : MonoBehaviour
{
	/// <summary>
	/// Ad views counted today, loaded from the ADTimes key in Awake; EndView hides its watch-ad
	/// button at 5 or more.
	/// </summary>
	public static int ADTimes;

	public static Action CoinChange;

	private void Awake()
	{
		if (!PlayerPrefs.HasKey("Skin"))
		{
			PlayerPrefs.SetInt("Skin", 0);
		}
		if (!PlayerPrefs.HasKey("Coins"))
		{
			PlayerPrefs.SetInt("Coins", 0);
		}
		if (!PlayerPrefs.HasKey("FirstPay"))
		{
			PlayerPrefs.SetString("FirstPay", "true");
		}
		if (!PlayerPrefs.HasKey("GiftBought"))
		{
			PlayerPrefs.SetString("GiftBought", "have");
		}
		if (!PlayerPrefs.HasKey("Day"))
		{
			PlayerPrefs.SetString("Day", DateTime.Now.Day.ToString());
		}
		// Only the day of the month is compared: stored "14" with today the 15th resets ADTimes to
		// 0 and stores "15". On a first run Day was just written, so nothing resets.
		if (!DateTime.Now.Day.ToString().Equals(PlayerPrefs.GetString("Day", "0")))
		{
			PlayerPrefs.SetInt("ADTimes", 0);
			PlayerPrefs.SetString("Day", DateTime.Now.Day.ToString());
		}
		if (!PlayerPrefs.HasKey("UnlockAll"))
		{
			PlayerPrefs.SetString("UnlockAll", "false");
		}
		if (!PlayerPrefs.HasKey("IsAdRemove"))
		{
			PlayerPrefs.SetString("IsAdRemove", "false");
		}
		if (!PlayerPrefs.HasKey("priceMin"))
		{
			PlayerPrefs.SetInt("priceMin", 200);
		}
		if (!PlayerPrefs.HasKey("skinCountHave"))
		{
			PlayerPrefs.SetInt("skinCountHave", 1);
		}
		if (!PlayerPrefs.HasKey("GameTheme"))
		{
			PlayerPrefs.SetString("GameTheme", GameTheme.Christmas.ToString());
		}
		// Casts each index to GameTheme, so this relies on the enum's values running 0, 1, 2 and
		// so on without gaps.
		for (int i = 0; i < Enum.GetNames(typeof(GameTheme)).Length; i++)
		{
			if (!PlayerPrefs.HasKey("GameTheme_" + (GameTheme)i))
			{
				PlayerPrefs.SetInt("GameTheme_" + (GameTheme)i, 0);
			}
		}
		// Base and Christmas are marked unlocked on every launch, whatever was stored.
		PlayerPrefs.SetInt("UnLockedGameTheme_" + GameTheme.Base.ToString(), 1);
		PlayerPrefs.SetInt("UnLockedGameTheme_" + GameTheme.Christmas.ToString(), 1);
		ADTimes = PlayerPrefs.GetInt("ADTimes");
	}

	public static void SetPriceMin(int value)
	{
		PlayerPrefs.SetInt("priceMin", value);
	}

	public static int GetPriceMin()
	{
		return PlayerPrefs.GetInt("priceMin");
	}

	/// <summary>
	/// Counts configured skins that are not locked; each IsLockedSkin call may write a default lock
	/// entry as a side effect.
	/// </summary>
	public static int GetSkinHave()
	{
		int count = 0;
		for (int i = 0; i < SkinConfig.Instance.Infos.Count; i++)
		{
			if (!IsLockedSkin(SkinConfig.Instance.Infos[i].skinIndex))
			{
				count++;
			}
		}
		return count;
	}

	public static void AddCoins(int value)
	{
		// Read-modify-write of the stored total; listeners run after the new value is saved, so
		// GetCoins already returns it.
		PlayerPrefs.SetInt("Coins", GetCoins() + value);
		if (CoinChange != null)
		{
			CoinChange();
		}
	}

	public static void ReduceCoins(int value)
	{
		// No lower bound is applied: reducing 100 coins by 150 stores -50.
		PlayerPrefs.SetInt("Coins", GetCoins() - value);
		if (CoinChange != null)
		{
			CoinChange();
		}
	}

	public static int GetCoins()
	{
		return PlayerPrefs.GetInt("Coins");
	}

	public static void UpdateCurrentSkin(int SkinIndex)
	{
		PlayerPrefs.SetInt("Skin", SkinIndex);
	}

	public static int GetCurrentSkin()
	{
		return PlayerPrefs.GetInt("Skin");
	}

	public static void BoughtSkin(int skinIndex)
	{
		// Writing "false" under the skin's index key is what IsLockedSkin reads as owned.
		PlayerPrefs.SetString(skinIndex.ToString(), "false");
		TJGA.Event("BuySkin_" + (SkinType)skinIndex + "_" + skinIndex);
	}

	private static bool CheckAllSkinUnlock()
	{
		for (int i = 0; i < SkinConfig.Instance.Infos.Count; i++)
		{
			if (IsLockedSkin(i))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Skin 0 is never locked and the UnlockAll flag unlocks everything. Otherwise a skin never
	/// queried gets "true" (locked) written under its index key, so skin 3 reads locked until
	/// BoughtSkin(3) stores "false".
	/// </summary>
	public static bool IsLockedSkin(int skinIndex)
	{
		if (skinIndex == 0)
		{
			return false;
		}
		if (PlayerPrefs.GetString("UnlockAll", "false").Equals("true"))
		{
			return false;
		}
		if (!PlayerPrefs.HasKey(skinIndex.ToString()))
		{
			PlayerPrefs.SetString(skinIndex.ToString(), "true");
		}
		return PlayerPrefs.GetString(skinIndex.ToString()).Equals("true");
	}

	public static bool IsFirstPay()
	{
		return PlayerPrefs.GetString("FirstPay").Equals("true");
	}

	public static bool IsGiftBought()
	{
		// True on a fresh install, since Awake seeds GiftBought with "have".
		return PlayerPrefs.GetString("GiftBought").Equals("have");
	}

	public static void UnlockAllSkin()
	{
		PlayerPrefs.SetString("UnlockAll", "true");
	}

	public static bool IsUnlockAllSkin()
	{
		// True if the UnlockAll flag is set or no configured skin reads as locked.
		return PlayerPrefs.GetString("UnlockAll").Equals("true") || PrefData.CheckAllSkinUnlock();
	}

	public static void RemoveAD()
	{
		PlayerPrefs.SetString("IsAdRemove", "true");
	}

	public static void HuiFuAD()
	{
		PlayerPrefs.SetString("IsAdRemove", "false");
	}

	public static bool IsNoAD()
	{
		return PlayerPrefs.GetString("IsAdRemove").Equals("true");
	}

	public static bool CheckAllLevelUnlock()
	{
		// Checks challenge indices 0 to 49; the first incomplete one returns false.
		for (int i = 0; i < 50; i++)
		{
			if (!ChallengeCompletionSave.GetChallengeCompleted(i))
			{
				return false;
			}
		}
		return true;
	}

	public static GameTheme GetUseGameTheme()
	{
		// Falls back to Christmas when no theme was chosen; Enum.Parse throws if the stored text
		// is not a GameTheme name.
		return (GameTheme)Enum.Parse(typeof(GameTheme), PlayerPrefs.GetString("UseGameTheme", GameTheme.Christmas.ToString()));
	}

	public static void SetUseGameTheme(GameTheme gameTheme)
	{
		PlayerPrefs.SetString("UseGameTheme", gameTheme.ToString());
	}

	public static int GetGameThemePrice(GameTheme gameTheme)
	{
		return PrefData.gameThemePrice[(int)gameTheme];
	}

	public static bool IsUnLockedGameTheme(GameTheme gameTheme)
	{
		// Themes without a stored flag read as locked through the 0 default.
		return PlayerPrefs.GetInt("UnLockedGameTheme_" + gameTheme.ToString(), 0) == 1;
	}

	public static void SetUnLockGameTheme(GameTheme gameTheme)
	{
		PlayerPrefs.SetInt("UnLockedGameTheme_" + gameTheme.ToString(), 1);
	}

	public static int GetUnLockGameThemeCount()
	{
		int count = 0;
		for (int i = 0; i < Enum.GetNames(typeof(GameTheme)).Length; i++)
		{
			if (IsUnLockedGameTheme((GameTheme)i))
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Returns the cheapest locked skin, or -1 when all are owned. A price of 0 keeps being
	/// replaced, because lowestPrice == 0 still counts as "nothing picked". Example: locked prices 300,
	/// 150, 150 give the first 150 skin.
	/// </summary>
	public static int GetLuckdrawSkin()
	{
		int result = -1;
		int lowestPrice = 0;
		for (int i = 0; i < SkinConfig.Instance.Infos.Count; i++)
		{
			if (IsLockedSkin(SkinConfig.Instance.Infos[i].skinIndex))
			{
				if (SkinConfig.Instance.Infos[i].skinPrice < lowestPrice || lowestPrice == 0)
				{
					result = SkinConfig.Instance.Infos[i].skinIndex;
					lowestPrice = SkinConfig.Instance.Infos[i].skinPrice;
				}
			}
		}
		return result;
	}

	private static readonly int[] gameThemePrice = new int[]
	{
		0,
		0,
		200,
		200,
		200
	};
}
