/*
 * Wraps EncryptedPlayerPrefs with PrefsKeys-typed getters and setters, keying each value by the
 * enum member's name. It also tracks which units and skills the player has seen, as bit masks of
 * 32 indices per stored int, cached in two static dictionaries. A per-day list of notice banners
 * hidden for today is kept as well. Initialize must be called first: it installs the encryption
 * keys and creates the caches that IsNewUnit, IsNewSkill and their setters use. Reset wipes all
 * PlayerPrefs but carries a few values over.
 */
using System.Collections.Generic;
using UnityEngine;

public class Prefs
{
	static Dictionary<int, int> unitShowed;
	static Dictionary<int, int> skillShowed;

	static bool init = false;
	public static void Initialize()
	{
		if (!init)
		{
			EncryptedPlayerPrefs.keys = new string[]{"PLACEHOLDER_KEY_1", "PLACEHOLDER_KEY_2", "PLACEHOLDER_KEY_3", "PLACEHOLDER_KEY_4", "PLACEHOLDER_KEY_5"};
			unitShowed = new Dictionary<int, int>();
			skillShowed = new Dictionary<int, int>();
			init = true;
		}
	}

	public static int GetInt(PrefsKeys key, int defaultValue = 0)
	{
		return EncryptedPlayerPrefs.GetInt(key.ToString(), defaultValue);
	}

	public static string GetString(PrefsKeys key, string defaultValue = "")
	{
		return EncryptedPlayerPrefs.GetString(key.ToString(), defaultValue);
	}

	public static float GetFloat(PrefsKeys key, float defaultValue = 0.0f)
	{
		return EncryptedPlayerPrefs.GetFloat(key.ToString(), defaultValue);
	}

	public static bool GetBoolean(PrefsKeys key, bool defaultValue = false)
	{
		// An empty stored string counts as absent, and the default is written back so later reads
		// find it. Any other value must parse as a bool, or bool.Parse throws.
		var value = EncryptedPlayerPrefs.GetString(key.ToString());
		if (0 < value.Length)
			return bool.Parse(value);

		EncryptedPlayerPrefs.SetString(key.ToString(), defaultValue.ToString());
		return defaultValue;
	}

	public static void SetInt(PrefsKeys key, int value)
	{
		EncryptedPlayerPrefs.SetInt(key.ToString(), value);
	}

	public static void SetString(PrefsKeys key, string value)
	{
		EncryptedPlayerPrefs.SetString(key.ToString(), value);
	}

	public static void SetFloat(PrefsKeys key, float value)
	{
		EncryptedPlayerPrefs.SetFloat(key.ToString(), value);
	}

	public static void SetBoolean(PrefsKeys key, bool value)
	{
		EncryptedPlayerPrefs.SetString(key.ToString(), value.ToString());
	}

	public static void Delete(PrefsKeys key)
	{
		EncryptedPlayerPrefs.DeleteKey(key.ToString());
	}

	public static int GetClientDataVersion(PrefsKeys key)
	{
		return EncryptedPlayerPrefs.GetInt(key.ToString(), 0);
	}

	public static void SetClientDataVersion(PrefsKeys key, int version)
	{
		EncryptedPlayerPrefs.SetInt(key.ToString(), version);
	}

	public static bool IsNewUnit(int unitIndex)
	{
		var SHIFT = 32;

		// unitIndex / SHIFT is integer division. Remainder 0 maps to bit 32, so index 32 lands in
		// key 1 at the sign bit and index 33 in key 1 at bit 1 (mask 1). Each index gets its own
		// key and bit.
		int keyIndex = Mathf.FloorToInt(unitIndex / SHIFT);
		int bit = Mathf.FloorToInt(unitIndex % SHIFT);
		if (0 == bit)
		{
			bit = SHIFT;
		}
		
		int target = 0;
		if (unitShowed.ContainsKey(keyIndex))
		{
			target = unitShowed[keyIndex];
		}
		else
		{
			// Default -1 has every bit set, so a unit counts as new until its bit is cleared. The
			// stored key is the enum name plus the block number, for example NewUnit1 for units 32
			// to 63.
			target = EncryptedPlayerPrefs.GetInt(string.Format("{0}{1}", PrefsKeys.NewUnit.ToString(), keyIndex), -1);
			unitShowed.Add(keyIndex, target);
		}

		return 0 != (target & (1 << (bit-1)));
	}

	public static void SetShowedUnit(int unitIndex)
	{
		// Returning when the bit is already clear makes the XOR below a pure clear. The IsNewUnit
		// call has also filled the cache for this block.
		if (!IsNewUnit(unitIndex))
			return;

		var SHIFT = 32;
		
		int keyIndex = Mathf.FloorToInt(unitIndex / SHIFT);
		int bit = Mathf.FloorToInt(unitIndex % SHIFT);
		if (0 == bit)
		{
			bit = SHIFT;
		}
		
		int target = 0;
		if (unitShowed.ContainsKey(keyIndex))
		{
			target = unitShowed[keyIndex];
		}
		else
		{
			target = EncryptedPlayerPrefs.GetInt(string.Format("{0}{1}", PrefsKeys.NewUnit.ToString(), keyIndex), 0);
			unitShowed.Add(keyIndex, target);
		}

		target ^= (1 << (bit-1));
		unitShowed[keyIndex] = target;
		// The cache and the stored int are updated together, so the next IsNewUnit sees the change
		// without rereading.
		EncryptedPlayerPrefs.SetInt(string.Format("{0}{1}", PrefsKeys.NewUnit.ToString(), keyIndex), target);
	}

	public static bool IsNewSkill(int skillIndex)
	{
		var SHIFT = 32;
		
		int keyIndex = Mathf.FloorToInt(skillIndex / SHIFT);
		int bit = Mathf.FloorToInt(skillIndex % SHIFT);
		if (0 == bit)
		{
			bit = SHIFT;
		}
		
		int target = 0;
		if (skillShowed.ContainsKey(keyIndex))
		{
			target = skillShowed[keyIndex];
		}
		else
		{
			// Same layout as units, under a separate NewSkill key prefix and cache.
			target = EncryptedPlayerPrefs.GetInt(string.Format("{0}{1}", PrefsKeys.NewSkill.ToString(), keyIndex), -1);
			skillShowed.Add(keyIndex, target);
		}
		
		return 0 != (target & (1 << (bit-1)));
	}

	public static void SetShowedSkill(int skillIndex)
	{
		if (!IsNewSkill(skillIndex))
			return;
		
		var SHIFT = 32;
		
		int keyIndex = Mathf.FloorToInt(skillIndex / SHIFT);
		int bit = Mathf.FloorToInt(skillIndex % SHIFT);
		if (0 == bit)
		{
			bit = SHIFT;
		}
		
		int target = 0;
		if (skillShowed.ContainsKey(keyIndex))
		{
			target = skillShowed[keyIndex];
		}
		else
		{
			target = EncryptedPlayerPrefs.GetInt(string.Format("{0}{1}", PrefsKeys.NewSkill.ToString(), keyIndex), 0);
			skillShowed.Add(keyIndex, target);
		}
		
		target ^= (1 << (bit-1));
		skillShowed[keyIndex] = target;
		EncryptedPlayerPrefs.SetInt(string.Format("{0}{1}", PrefsKeys.NewSkill.ToString(), keyIndex), target);
	}

	public static void AddNoticeBanerStopShowToday(int noticeBannerId)
	{
		// Stored as today's date followed by banner ids, for example D,3,7, where D is the
		// yyyyMMdd string of local time.
		var nowDate = System.DateTime.Now.ToString("yyyyMMdd");
		var list = GetString(PrefsKeys.NoticeBannerStopShowToday, nowDate);
		
		// A missing entry defaults to the date and is kept; a list from an earlier day is dropped
		// and restarted with today's date.
		if (list.IndexOf(nowDate) == -1)
		{
			// 첫번째 들어 갈 때
			list = nowDate;
		}
        list = string.Format("{0},{1}", list, noticeBannerId);
        SetString(PrefsKeys.NoticeBannerStopShowToday, list);
	}

	public static void NoticeBanerStopShowTodayCheckDel()
	{
		string[] list = GetString(PrefsKeys.NoticeBannerStopShowToday, "").Split(',');
		var nowDate = System.DateTime.Now.ToString("yyyyMMdd");
		// An empty value splits into one empty element, which never matches the date, so the key
		// is deleted. Otherwise only a list from a previous day is removed.
		if (list[0] != nowDate)
		{
			Prefs.Delete(PrefsKeys.NoticeBannerStopShowToday);	

		}
	}

	public static void Reset()
	{
		unitShowed = new Dictionary<int, int>();
		skillShowed = new Dictionary<int, int>();

		// These values are read before DeleteAll wipes them and written back afterwards. The
		// caches are recreated so old bit masks are not reused.
		int showedVoice = Prefs.GetInt(PrefsKeys.VoiceDataDownload);
		string version = Prefs.GetString(PrefsKeys.ClientBundleVersion);
		string language = Prefs.GetString(PrefsKeys.Language);
		PlayerPrefs.DeleteAll();
		Prefs.SetBoolean(PrefsKeys.FirstRunApp, false);
		Prefs.SetBoolean(PrefsKeys.IntroMove, true);
		Prefs.SetInt(PrefsKeys.VoiceDataDownload, showedVoice);
		Prefs.SetString(PrefsKeys.ClientBundleVersion, version);
		Prefs.SetString(PrefsKeys.Language, language);
		
	}
}
