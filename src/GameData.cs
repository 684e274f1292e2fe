/*
 * Stores the player's settings, records, coins, theme unlocks and reward timers in PlayerPrefs
 * through static properties, and saves a GameView2 round in progress to three text files under the
 * persistent data path. SaveGameProgress writes a main file (row, shot position, ball count,
 * revive flag, ad reward count), a box file and a prop file. LoadGameProgress reads them back in
 * that order and rebuilds the round through GameView2's add methods, and ClearGameProgress deletes
 * them. The class also holds color helpers: hex conversion, a six-segment hue wheel and a fixed
 * theme palette.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public class GameData
{
	/// <summary>
	/// The main progress file holds five lines, in the order SaveGameProgress writes them and
	/// LoadGameProgress reads them back.
	/// </summary>
	private static string GameProgressPath = Application.persistentDataPath + "/GameProgress";

	private static string GameProgressPath_Box = Application.persistentDataPath + "/GameProgressBox";

	private static string GameProgressPath_Prop = Application.persistentDataPath + "/GameProgressProp";

	public static bool NoAds
	{
		get
		{
			// Stored as 1 or 0; a missing key reads as 0, so the default is false.
			return PlayerPrefs.GetInt("NoAds") > 0;
		}
		set
		{
			if (value)
			{
				PlayerPrefs.SetInt("NoAds", 1);
			}
			else
			{
				PlayerPrefs.SetInt("NoAds", 0);
			}
		}
	}

	public static int MaxScore
	{
		get
		{
			return PlayerPrefs.GetInt("MaxScore");
		}
		set
		{
			PlayerPrefs.SetInt("MaxScore", value);
		}
	}

	public static int BBTMaxRound
	{
		get
		{
			return PlayerPrefs.GetInt("BBTMaxRound");
		}
		set
		{
			PlayerPrefs.SetInt("BBTMaxRound", value);
		}
	}

	public static int BBTMaxScore
	{
		get
		{
			return PlayerPrefs.GetInt("BBTMaxScore");
		}
		set
		{
			PlayerPrefs.SetInt("BBTMaxScore", value);
		}
	}

	public static int BBTMaxCombo
	{
		get
		{
			return PlayerPrefs.GetInt("BBTMaxCombo");
		}
		set
		{
			PlayerPrefs.SetInt("BBTMaxCombo", value);
		}
	}

	public static int Coin
	{
		get
		{
			return PlayerPrefs.GetInt("Coin");
		}
		set
		{
			PlayerPrefs.SetInt("Coin", value);
		}
	}

	public static Color H2C(string h)
	{
		// Expects "#RRGGBB": index 0 is skipped and each pair is read as hex, so "#FF8000" gives
		// (1, 0.502, 0). Alpha is left at 1, and a shorter string makes Substring throw.
		return new Color(int.Parse(h.Substring(1, 2), NumberStyles.HexNumber) / 255f, int.Parse(h.Substring(3, 2), NumberStyles.HexNumber) / 255f, int.Parse(h.Substring(5, 2), NumberStyles.HexNumber) / 255f);
	}

	public static string C2H(Color c)
	{
		// Convert.ToByte rounds each scaled component to the nearest byte and throws if a
		// component is above 1, because the result would pass 255.
		return string.Format("#{0:X2}{1:X2}{2:X2}", Convert.ToByte(c.r * 255f), Convert.ToByte(c.g * 255f), Convert.ToByte(c.b * 255f));
	}

	public static Color GradientColor(float evaluate)
	{
		return GradientColor(evaluate, 0f, 1f);
	}

	/// <summary>
	/// Maps evaluate onto a hue wheel, with min and max as the low and high channel levels. Only
	/// the fractional part is used, and negatives wrap, so 1.25 and -0.75 both become 0.25. Scaled
	/// by 6, that is 1.5, which lands in the second segment; with min 0 and max 1 this gives (0.5,
	/// 1, 0).
	/// </summary>
	public static Color GradientColor(float evaluate, float min, float max)
	{
		min = Mathf.Clamp01(min);
		// Clamping max to at least min keeps (max - min) from going negative, so the segments
		// never run backwards.
		max = Mathf.Clamp(max, min, 1f);
		evaluate -= (int)evaluate;
		if (evaluate < 0f)
		{
			evaluate = 1f + evaluate;
		}
		evaluate = Mathf.Clamp01(evaluate);
		evaluate *= 6f;
		if (evaluate < 1f)
		{
			return new Color(max, min + evaluate * (max - min), min);
		}
		if (evaluate < 2f)
		{
			return new Color(min + (2f - evaluate) * (max - min), max, min);
		}
		if (evaluate < 3f)
		{
			return new Color(min, max, min + (evaluate - 2f) * (max - min));
		}
		if (evaluate < 4f)
		{
			return new Color(min, min + (4f - evaluate) * (max - min), max);
		}
		if (evaluate < 5f)
		{
			return new Color(min + (evaluate - 4f) * (max - min), min, max);
		}
		if (evaluate < 6f)
		{
			return new Color(max, min, min + (6f - evaluate) * (max - min));
		}
		// Reached only if the wrapped and clamped value is exactly 1, so that the scaled value
		// hits 6.
		return Color.white;
	}

	public static bool ThemeAllUnlocked
	{
		get
		{
			// 2^18 - 1 sets bits 0 through 17. The check is an exact match, so any extra bit set
			// makes it false.
			return ThemeList == (int)Mathf.Pow(2f, 18f) - 1;
		}
	}

	public static void ThemeUnlockAll()
	{
		ThemeList = (int)Mathf.Pow(2f, 18f) - 1;
	}

	public static int ThemeList
	{
		get
		{
			// Bitmask of unlocked themes. The default of 1 means that, on first run, only bit 0 is
			// unlocked.
			return PlayerPrefs.GetInt("ThemeList", 1);
		}
		set
		{
			PlayerPrefs.SetInt("ThemeList", value);
		}
	}

	public static int SelectTheme
	{
		get
		{
			return PlayerPrefs.GetInt("SelectTheme", 1);
		}
		set
		{
			PlayerPrefs.SetInt("SelectTheme", value);
		}
	}

	public static Color GetThemeColor(int id)
	{
		// Ids 1 to 17 have fixed colors; any other id falls back to white.
		switch (id)
		{
		case 1:
			return new Color32(byte.MaxValue, 204, 0, byte.MaxValue);
		case 2:
			return new Color32(0, 204, 0, byte.MaxValue);
		case 3:
			return new Color32(byte.MaxValue, 0, 51, byte.MaxValue);
		case 4:
			return new Color32(204, 0, 153, byte.MaxValue);
		case 5:
			return new Color32(51, 153, 204, byte.MaxValue);
		case 6:
			return new Color32(51, 153, 153, byte.MaxValue);
		case 7:
			return new Color32(byte.MaxValue, 153, 51, byte.MaxValue);
		case 8:
			return new Color32(153, 204, 153, byte.MaxValue);
		case 9:
			return new Color32(byte.MaxValue, 102, 153, byte.MaxValue);
		case 10:
			return new Color32(102, 51, 102, byte.MaxValue);
		case 11:
			return new Color32(102, 204, byte.MaxValue, byte.MaxValue);
		case 12:
			return new Color32(51, 102, 153, byte.MaxValue);
		case 13:
			return new Color32(204, 102, 0, byte.MaxValue);
		case 14:
			return new Color32(102, 153, 102, byte.MaxValue);
		case 15:
			return new Color32(153, 102, 204, byte.MaxValue);
		case 16:
			return new Color32(51, 0, 102, byte.MaxValue);
		case 17:
			return new Color32(153, 153, byte.MaxValue, byte.MaxValue);
		default:
			return Color.white;
		}
	}

	public static DateTime DailyRewardDate
	{
		get
		{
			// Written with DateTime.ToString and parsed with Convert.ToDateTime, both in the
			// current culture. When the key is missing, the fallback string is parsed instead.
			return Convert.ToDateTime(PlayerPrefs.GetString("DailyRewardDate", "001/1/1 00:00:00"));
		}
		set
		{
			PlayerPrefs.SetString("DailyRewardDate", value.ToString());
		}
	}

	public static DateTime ADRewardDate
	{
		get
		{
			return Convert.ToDateTime(PlayerPrefs.GetString("ADRewardDate", "001/1/1 00:00:00"));
		}
		set
		{
			PlayerPrefs.SetString("ADRewardDate", value.ToString());
		}
	}

	public static int ADRewardCount
	{
		get
		{
			return PlayerPrefs.GetInt("ADRewardCount");
		}
		set
		{
			PlayerPrefs.SetInt("ADRewardCount", value);
		}
	}

	public static DateTime ShareRewardDate
	{
		get
		{
			return Convert.ToDateTime(PlayerPrefs.GetString("ShareRewardDate", "001/1/1 00:00:00"));
		}
		set
		{
			PlayerPrefs.SetString("ShareRewardDate", value.ToString());
		}
	}

	public static int ShareRewardCount
	{
		get
		{
			return PlayerPrefs.GetInt("ShareRewardCount");
		}
		set
		{
			PlayerPrefs.SetInt("ShareRewardCount", value);
		}
	}

	/// <summary>
	/// Grants at most two share rewards per calendar day. The first call on a new day moves the
	/// date forward and resets the count, then takes it from 0 to 1 and returns true; the second
	/// call returns true at count 2; every later call that day returns false.
	/// </summary>
	public static bool CheakShareRewardState()
	{
		if (ShareRewardDate.Date < DateTime.Now.Date)
		{
			ShareRewardDate = DateTime.Now;
			ShareRewardCount = 0;
		}
		if (ShareRewardCount < 2)
		{
			ShareRewardCount++;
			return true;
		}
		return false;
	}

	public static void SaveGameProgress()
	{
		StreamWriter streamWriter = File.CreateText(GameProgressPath);
		streamWriter.WriteLine(GameView2.Instance.passRow);
		// The float is turned into text in the current culture, and LoadGameProgress reads it back
		// with float.Parse, also in the current culture.
		streamWriter.WriteLine(GameView2.Instance.shotPosition.x + "|" + GameView2.Instance.shotPosition.y);
		streamWriter.WriteLine(GameView2.Instance.balls.Count);
		streamWriter.WriteLine(GameView2.Instance.revived);
		streamWriter.WriteLine(GameView2.Instance.adRewardCount);
		streamWriter.Close();
		streamWriter = File.CreateText(GameProgressPath_Box);
		foreach (Box2 box in GameView2.Instance.boxes)
		{
			// One box per line as "Y|X|maxHP|hp". LoadGameProgress depends on this field order.
			streamWriter.WriteLine(box.Y + "|" + box.X + "|" + box.maxHP + "|" + box.hp);
		}
		streamWriter.Close();
		streamWriter = File.CreateText(GameProgressPath_Prop);
		foreach (Prop prop in GameView2.Instance.props)
		{
			// One prop per line as "Y|X|type", with the enum stored as its integer value.
			streamWriter.WriteLine(prop.Y + "|" + prop.X + "|" + (int)prop.propType);
		}
		streamWriter.Close();
	}

	public static void LoadGameProgress()
	{
		Debug.Log(GameProgressPath);
		int passRow = 0;
		StreamReader streamReader;
		if (File.Exists(GameProgressPath))
		{
			streamReader = File.OpenText(GameProgressPath);
			// If this line does not parse, TryParse leaves passRow at 0. That value is applied
			// only at the end of the method, after the boxes and props are rebuilt.
			int.TryParse(streamReader.ReadLine(), out passRow);
			string[] shotParts = streamReader.ReadLine().Split('|');
			// The shot position must be read before the balls, because each ball is added at this
			// position.
			GameView2.Instance.shotPosition = new Vector2(float.Parse(shotParts[0]), float.Parse(shotParts[1]));
			int ballCount = int.Parse(streamReader.ReadLine());
			while (ballCount > 0)
			{
				GameView2.Instance.AddBall(GameView2.Instance.shotPosition);
				ballCount--;
			}
			// These two lines write straight into the GameView2 fields; a line that fails to parse
			// leaves the field at its default.
			bool.TryParse(streamReader.ReadLine(), out GameView2.Instance.revived);
			int.TryParse(streamReader.ReadLine(), out GameView2.Instance.adRewardCount);
			streamReader.Close();
		}
		if (File.Exists(GameProgressPath_Box))
		{
			streamReader = File.OpenText(GameProgressPath_Box);
			// Trim drops the final newline. If lines end in CRLF, a trailing '\r' stays on the
			// last field, which int.Parse accepts as trailing white space. Empty entries are
			// skipped below.
			string[] boxLines = streamReader.ReadToEnd().Trim().Split('\n');
			foreach (string line in boxLines)
			{
				if (!string.IsNullOrEmpty(line))
				{
					string[] fields = line.Split('|');
					// AddBox receives only the column and maxHP, so the saved row is placed in
					// passRow just before each call. The real passRow is restored at the end of
					// the method.
					GameView2.Instance.passRow = int.Parse(fields[0]);
					Box2 box = GameView2.Instance.AddBox(int.Parse(fields[1]), int.Parse(fields[2]));
					// The saved hp is set after creation, and RefreshUI then redraws the box with
					// that value instead of a full-health one.
					box.hp = int.Parse(fields[3]);
					box.RefreshUI();
				}
			}
			streamReader.Close();
		}
		if (File.Exists(GameProgressPath_Prop))
		{
			streamReader = File.OpenText(GameProgressPath_Prop);
			string[] propLines = streamReader.ReadToEnd().Trim().Split('\n');
			foreach (string line in propLines)
			{
				if (!string.IsNullOrEmpty(line))
				{
					string[] fields = line.Split('|');
					// The same passRow handoff as for boxes: the saved row goes in first, then
					// AddProp gets the column and the type.
					GameView2.Instance.passRow = int.Parse(fields[0]);
					GameView2.Instance.AddProp(int.Parse(fields[1]), (Prop.PropType)int.Parse(fields[2]));
				}
			}
			streamReader.Close();
		}
		// Restores the row read from the main file, replacing the per-item rows set above.
		GameView2.Instance.passRow = passRow;
	}

	public static void ClearGameProgress()
	{
		Debug.Log(GameProgressPath);
		// Each file is checked on its own, so a partial save is still fully removed.
		if (File.Exists(GameProgressPath))
		{
			File.Delete(GameProgressPath);
		}
		if (File.Exists(GameProgressPath_Box))
		{
			File.Delete(GameProgressPath_Box);
		}
		if (File.Exists(GameProgressPath_Prop))
		{
			File.Delete(GameProgressPath_Prop);
		}
	}
}
