/*
 * Static store for the player's saved values, all kept in PlayerPrefs. Currency, consumables and
 * upgrade levels go through GetIntSecure and SetIntSecure, which save each value with a signature
 * and read back a default when the signature does not match. Selections, settings and counters are
 * plain PlayerPrefs entries. Setters only write to PlayerPrefs; SaveAll saves achievements and
 * then calls PlayerPrefs.Save. The gem-video allowance resets on each new day of GameData.Now.
 */
using System;
using UnityEngine;

public static class PlayerData
{
	/// <summary>
	/// Videos per day; the third one watched makes CanShowGemVideo return false until the day
	/// changes.
	/// </summary>
	const int GemVideosPerDay = 3;

	public static int DeathRockePrice = 1000, HelmetPrice = 500, SuperBoostPrice = 1500, MysteryCardPrice = 500;

	public static int[] MagnetPrices = { 1000, 5000, 15000, 40000, 100000 };
	public static int[] GliderPrices = { 1000, 5000, 15000, 40000, 100000 };
	public static int[] DoubleJumpPrices = { 1000, 5000, 15000, 40000, 100000 };
	public static int[] ScoreDoublerPrices = { 1000, 5000, 15000, 40000, 100000 };
	public static float[] MagnetLengths = { 10f, 12f, 14f, 16f, 18f, 20f };
	public static float[] GliderLengths = { 10f, 12f, 14f, 16f, 18f, 20f };
	public static float[] DoubleJumpLengths = { 10f, 12f, 14f, 16f, 18f, 20f };
	public static float[] ScoreDoublerLengths = { 10f, 12f, 14f, 16f, 18f, 20f };

	/// <summary>
	/// A missing, edited or copied entry reads back as 0, so changing a stored Coins value by hand
	/// resets it to zero.
	/// </summary>
	public static int Coins { get { return GetIntSecure("Coins"); } set { SetIntSecure("Coins", value); } }
	public static int Gems { get { return GetIntSecure("Gems"); } set { SetIntSecure("Gems", value); } }
	public static int DeathRocket { get { return GetIntSecure("DeathRocket"); } set { SetIntSecure("DeathRocket", value); } }
	public static int SuperBoost { get { return GetIntSecure("SuperBoost"); } set { SetIntSecure("SuperBoost", value); } }
	public static int Helmet { get { return GetIntSecure("Helmet"); } set { SetIntSecure("Helmet", value); } }
	public static int Magnet { get { return GetIntSecure("Magnet"); } set { SetIntSecure("Magnet", value); } }
	public static int Glider { get { return GetIntSecure("Glider"); } set { SetIntSecure("Glider", value); } }
	public static int DoubleJump { get { return GetIntSecure("DoubleJump"); } set { SetIntSecure("DoubleJump", value); } }
	public static int ScoreDoubler { get { return GetIntSecure("ScoreDoubler"); } set { SetIntSecure("ScoreDoubler", value); } }

	/// <summary>
	/// Plain PlayerPrefs ints with no signature; a missing key reads as 0.
	/// </summary>
	public static int BikeSelected { get { return PlayerPrefs.GetInt("BikeSelected"); } set { PlayerPrefs.SetInt("BikeSelected", value); } }
	public static int CharacterSelected { get { return PlayerPrefs.GetInt("CharacterSelected"); } set { PlayerPrefs.SetInt("CharacterSelected", value); } }
	public static int CharacterCostumeSelected { get { return PlayerPrefs.GetInt("CharacterCostumeSelected"); } set { PlayerPrefs.SetInt("CharacterCostumeSelected", value); } }
	public static int GliderSelected { get { return PlayerPrefs.GetInt("GliderSelected"); } set { PlayerPrefs.SetInt("GliderSelected", value); } }
	public static int FacebookLiked { get { return PlayerPrefs.GetInt("FacebookLiked"); } set { PlayerPrefs.SetInt("FacebookLiked", value); } }
	public static int TwitterLiked { get { return PlayerPrefs.GetInt("TwitterLiked"); } set { PlayerPrefs.SetInt("TwitterLiked", value); } }
	public static int SignedInToFacebook { get { return PlayerPrefs.GetInt("SignedInToFacebook"); } set { PlayerPrefs.SetInt("SignedInToFacebook", value); } }
	public static int ShownMonthlyPopup { get { return PlayerPrefs.GetInt("ShownMonthlyPopup"); } set { PlayerPrefs.SetInt("ShownMonthlyPopup", value); } }
	public static int NumTimesPlayed { get { return PlayerPrefs.GetInt("NumTimesPlayed"); } set { PlayerPrefs.SetInt("NumTimesPlayed", value); } }
	/// <summary>
	/// A stored 1 is true; 0, a missing key or any other int reads as false.
	/// </summary>
	public static bool CompletedTutorial { get { return PlayerPrefs.GetInt("CompletedTutorial") == 1; } set { PlayerPrefs.SetInt("CompletedTutorial", value ? 1 : 0); } }
	public static bool Revived { get { return PlayerPrefs.GetInt("Revived") == 1; } set { PlayerPrefs.SetInt("Revived", value ? 1 : 0); } }
	/// <summary>
	/// These default to 1 when never saved.
	/// </summary>
	public static float Sensitivity { get { return PlayerPrefs.GetFloat("Sensitivity", 1f); } set { PlayerPrefs.SetFloat("Sensitivity", value); } }
	public static float Sound { get { return PlayerPrefs.GetFloat("Sound", 1f); } set { PlayerPrefs.SetFloat("Sound", value); } }
	public static float Music { get { return PlayerPrefs.GetFloat("Music", 1f); } set { PlayerPrefs.SetFloat("Music", value); } }

	// Stored as "value:signature"; the signature covers the key, so neither the value nor a copied entry reads back.
	static string Sign(string key, int value)
	{
		// 32-bit FNV-1a over the key, value and a fixed suffix; the multiply wraps modulo 2^32 in
		// C#'s default unchecked context. The result is the decimal value, a colon and 8 lowercase
		// hex digits.
		uint hash = 2166136261;
		foreach (char c in key + ":" + value + ":BikeBlast")
		{
			hash = (hash ^ c) * 16777619;
		}
		return value + ":" + hash.ToString("x8");
	}

	public static int GetIntSecure(string key, int defaultValue = 0)
	{
		string stored = PlayerPrefs.GetString(key, "");
		int split = stored.IndexOf(':');
		int value;
		// split > 0 rejects an empty string and a leading colon. The whole stored string must
		// equal a fresh Sign of the same key and parsed value. So "+250" with a valid hash, a
		// changed number, or an entry copied from another key all give defaultValue.
		if (split > 0 && int.TryParse(stored.Substring(0, split), out value) && stored == Sign(key, value))
		{
			return value;
		}
		return defaultValue;
	}

	public static void SetIntSecure(string key, int value)
	{
		PlayerPrefs.SetString(key, Sign(key, value));
	}

	public static bool GetBoolSecure(string key, bool defaultValue = false)
	{
		// The default is passed as 1 or 0, so an invalid entry still returns defaultValue.
		return GetIntSecure(key, defaultValue ? 1 : 0) == 1;
	}

	public static void SetBoolSecure(string key, bool value)
	{
		SetIntSecure(key, value ? 1 : 0);
	}

	public static void SaveAll()
	{
		Achievements.SaveAll();
		PlayerPrefs.Save();
	}

	static int Today()
	{
		// Counts whole days since DateTime's zero tick for GameData.Now's date, so the number
		// changes at midnight of whatever clock Now returns.
		return (int)(GameData.Now().Date.Ticks / TimeSpan.TicksPerDay);
	}

	public static void GemVideoWatched()
	{
		// The count carries over only when the stored day is today; on a new day the first video
		// stores 1.
		int watched = PlayerPrefs.GetInt("GemVideoDay") == Today() ? PlayerPrefs.GetInt("GemVideosWatched") : 0;
		PlayerPrefs.SetInt("GemVideoDay", Today());
		PlayerPrefs.SetInt("GemVideosWatched", watched + 1);
		SaveAll();
	}

	public static bool CanShowGemVideo()
	{
		// True on a new day even after yesterday's limit was reached; on the same day, 2 watched
		// gives true and 3 gives false.
		return PlayerPrefs.GetInt("GemVideoDay") != Today() || PlayerPrefs.GetInt("GemVideosWatched") < GemVideosPerDay;
	}
}
