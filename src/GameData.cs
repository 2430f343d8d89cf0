/*
 * Static game state: spendable coins and gems, item counts, upgrade levels and run flags.
 * LoadSavedData copies the counters from PlayerData and works out the seasonal flags, while the
 * best scores are read and written straight through PlayerPrefs.
 */
using System;
using UnityEngine;

public static class GameData
{
	/// <summary>
	/// The date source for LoadSavedData; replacing it changes which day the seasons are computed
	/// from.
	/// </summary>
	public static Func<DateTime> Now = () => DateTime.Now;

	public static int CoinsToSpend, GemsToSpend;
	public static int DeathRocketQuantity, SuperBoostQuantity, HelmetQuantity;
	public static int MagnetLevel, GliderLevel, DoubleJumpLevel, ScoreDoublerLevel;
	public static int CurrentBikeCostume, CurrentGliderCostume, CharacterCostumeUsedOnRun, BikeCostumeUsedOnRun;
	public static int BoughtResurrectionsThisRun, ScoreThisRun;
	public static bool HitHighscore, IsPaused, ShowMainInter, ShownMotoAd, WatchingVid, UnlockedSanta, UnlockedSkeleton;
	public static GameState GameState = GameState.MainMenu;
	public static float OptionSensitivity = 1f, OptionSoundVolume = 1f, OptionMusicVolume = 1f;
	public static float TutorialSpeed = 1f, UpdateTimeMultiplier = 1f;
	public static bool ChristmasTime, HalloweenTime;
	public static int DaysRemainOfChristmas, DaysRemainOfHalloween;

	/// <summary>
	/// An unset key reads as 0.
	/// </summary>
	public static int BestScore { get { return PlayerPrefs.GetInt("BestScore"); } set { PlayerPrefs.SetInt("BestScore", value); } }
	public static int BestScoreWeekly { get { return PlayerPrefs.GetInt("BestScoreWeekly"); } set { PlayerPrefs.SetInt("BestScoreWeekly", value); } }

	public static void LoadSavedData()
	{
		CoinsToSpend = PlayerData.Coins;
		GemsToSpend = PlayerData.Gems;
		DeathRocketQuantity = PlayerData.DeathRocket;
		SuperBoostQuantity = PlayerData.SuperBoost;
		HelmetQuantity = PlayerData.Helmet;
		MagnetLevel = PlayerData.Magnet;
		GliderLevel = PlayerData.Glider;
		DoubleJumpLevel = PlayerData.DoubleJump;
		ScoreDoublerLevel = PlayerData.ScoreDoubler;

		DateTime today = Now().Date;
		// Counts the days left in the month, including today: on 25 December, 31 − 25 + 1 gives 7.
		// Outside October and December both counts are 0.
		int daysLeft = DateTime.DaysInMonth(today.Year, today.Month) - today.Day + 1;
		ChristmasTime = today.Month == 12;
		HalloweenTime = today.Month == 10;
		DaysRemainOfChristmas = ChristmasTime ? daysLeft : 0;
		DaysRemainOfHalloween = HalloweenTime ? daysLeft : 0;
	}
}
