// Resurrection, season popups, Facebook popups, menu manager, button sounds, the run, and the run's rules.
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using S = BikeBlastScene;

public class RunJobsTests
{
	/// <summary>
	/// Default score address handed to S.Build by MainMenu and by the button sound test.
	/// </summary>
	internal const string NoScores = "http://127.0.0.1:1";

	// Builds the scene and opens the main menu as a returning player (loading bar and monthly popup already seen).
	internal static void MainMenu(Action setup = null, string scores = NoScores, string[] friends = null)
	{
		S.Build(scores, "p1", friends);
		DalvaTra.AVScoreboards.ShowWeekComplete = false;
		PlayerData.ShownMonthlyPopup = 1;
		// setup runs after Build but before the first step, so the values it sets are already in
		// place when the scene first updates.
		if (setup != null)
			setup();
		S.Step(0.1f);
		MenuMain.ShownMenuBefore = true;
		// Tapping TapButton and waiting 0.4 s leads to MenuMain2, the menu the later tests start
		// from.
		S.Tap("TapButton");
		S.Step(0.4f);
	}

	// Runs frames until done (the score server answers in real time).
	internal static void Until(Func<bool> done)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done())
		{
			// The limit is in wall-clock time, not frames, because replies arrive in real time.
			Assert.True(clock.ElapsedMilliseconds < 8000, "timed out");
			StandIn.Frame(1f / 30f);
			// The short sleep gives those replies time to arrive between frames.
			Thread.Sleep(5);
		}
	}

	/// <summary>
	/// Type name of the menu on top of the stack, compared against menu class names in the asserts.
	/// </summary>
	internal static string Top { get { return S.TopMenu.GetType().Name; } }
	static string Text(string name) { return S.Find(name).GetComponent<tk2dTextMesh>().text; }
	static void Play() { S.Tap("TapToPlay"); S.Step(0.5f); }
	/// <summary>
	/// The half-second step after the large hit is long enough for MenuResurrection to open.
	/// </summary>
	static void Crash() { S.Hit("HIT_LARGE"); S.Step(0.5f); }
	static void Key(KeyCode key, float seconds = 0.1f) { StandIn.PressKey(key); S.Step(seconds); }

	[Fact]
	public void Resurrection_SaveMeSpendsAGemAndResumesTheRun()
	{
		// With Revived already true, the free first revive is used up, so the paid SaveMe button
		// appears instead of ButtonTutorial.
		MainMenu(() => { PlayerData.Revived = true; PlayerData.Gems = 3; });
		Play();
		Crash();
		Assert.Equal("MenuResurrection", Top);
		Assert.Equal("1", Text("GemsCostTextFront"));
		Assert.Equal("3", Text("CurrentGems"));
		Assert.Null(S.Find("ButtonTutorial"));
		S.Tap("ButtonSaveMe");
		S.Step(0.3f);
		Assert.Equal("MenuPlay", Top);
		Assert.Equal(2, PlayerData.Gems);
		// The score is sampled after the save, so a larger score half a second later shows the run
		// really resumed.
		int score = GameData.ScoreThisRun;
		S.Step(0.5f);
		Assert.True(GameData.ScoreThisRun > score);
	}

	[Fact]
	public void ResurrectionCost_DoublesWithEachOneBoughtThisRunOnly()
	{
		MainMenu(() => { PlayerData.Revived = true; PlayerData.Gems = 10; });
		Play();
		// Each save bought in a run doubles the next price: 1 + 2 + 4 = 7 gems, taking 10 down to
		// 3.
		foreach (string cost in new[] { "1", "2", "4" })
		{
			Crash();
			Assert.Equal(cost, Text("GemsCostTextFront"));
			S.Tap("ButtonSaveMe");
			S.Step(0.3f);
		}
		Assert.Equal(3, PlayerData.Gems);
		// This crash is declined and the run left through Escape, the popups and PlayAgain, so the
		// new run's price is back to 1.
		Crash();
		Key(KeyCode.Escape, 0.4f);
		S.Tap("CloseButton");
		S.Step(0.4f);
		S.Tap("ContinueButton");
		S.Step(0.1f);
		S.Tap("PlayAgainButton");
		S.Step(0.1f);
		Crash();
		Assert.Equal("1", Text("GemsCostTextFront"));
	}

	[Fact]
	public void TooFewGems_ShowsNotEnoughGemsAndPausesTheCountdownUntilGemsAreBought()
	{
		// With AwardedSaveMe set and no gems, SaveMe opens MenuNotEnoughGems over the resurrection
		// menu instead of the free-gems panel.
		MainMenu(() => { PlayerData.Revived = true; PlayerPrefs.SetInt("AwardedSaveMe", 1); });
		Play();
		Crash();
		S.Tap("ButtonSaveMe");
		MenuNotEnoughGems notEnough = NMenuManager.Manager.m_MenuNotEnoughGems;
		Assert.True(notEnough.IsPanelShowing());
		// Five seconds pass while the panel is shown and MenuResurrection is still on top, so its
		// countdown is held.
		S.Step(5f);
		Assert.Equal("MenuResurrection", Top);
		AVInAppUnity.Instance.CompletePurchaseForTest(AVAppConstants.InAppPurchases[5]);
		S.Step(0.3f);
		Assert.False(notEnough.IsPanelShowing());
		Assert.Equal("MenuPlay", Top);
		Assert.Equal(24, PlayerData.Gems);
	}

	[Fact]
	public void FreeGemsInfoPanel_OpensOnceFromNotEnoughGemsAndItsGemsCompleteTheSave()
	{
		// Without AwardedSaveMe, the first SaveMe with no gems opens MenuFreeGemsInfoPanel; its
		// granted gems pay for the save, leaving 4.
		MainMenu(() => PlayerData.Revived = true);
		Play();
		Crash();
		S.Tap("ButtonSaveMe");
		Assert.Equal("MenuFreeGemsInfoPanel", Top);
		S.Step(0.8f);
		S.Tap("ButtonGetFreeGems");
		S.Step(0.3f);
		Assert.Equal("MenuPlay", Top);
		Assert.False(NMenuManager.Manager.m_MenuNotEnoughGems.IsPanelShowing());
		Assert.Equal(4, PlayerData.Gems);
		// Both counters are zeroed so the next SaveMe has nothing to spend; the free panel is not
		// offered again and MenuNotEnoughGems opens instead.
		PlayerData.Gems = GameData.GemsToSpend = 0;
		Crash();
		S.Tap("ButtonSaveMe");
		Assert.Equal("MenuResurrection", Top);
		Assert.True(NMenuManager.Manager.m_MenuNotEnoughGems.IsPanelShowing());
		Key(KeyCode.Escape, 0.4f); // ends the run: the panel goes with it
		Assert.Equal("MenuFacebookPopup", Top);
		Assert.False(NMenuManager.Manager.m_MenuNotEnoughGems.IsPanelShowing());
	}

	[Fact]
	public void FirstEverCrash_OffersAFreeReviveOnceAndItsCountdownDoesNotEndTheRun()
	{
		// Revived is left false, so the first crash offers ButtonTutorial instead of SaveMe, and 4
		// s later its countdown still has not ended the run.
		MainMenu(() => PlayerData.Gems = 5);
		Play();
		Crash();
		Assert.Null(S.Find("ButtonSaveMe"));
		S.Step(4f);
		Assert.Equal("MenuResurrection", Top);
		S.Tap("ButtonTutorial");
		S.Step(0.1f);
		Assert.Equal("MenuPlay", Top);
		Assert.True(PlayerData.Revived);
		// The free revive spends no gems and sets Revived, so the next crash shows the normal
		// price of 1.
		Assert.Equal(5, PlayerData.Gems);
		Crash();
		Assert.Null(S.Find("ButtonTutorial"));
		Assert.Equal("1", Text("GemsCostTextFront"));
	}

	[Fact]
	public void ResurrectionCountdown_TapToSkipShortensItAndItsEndEndsTheRun()
	{
		MainMenu(() => PlayerData.Revived = true);
		Play();
		Crash();
		// Five taps shorten the countdown so that the run ends between 1 and 1.5 s; without taps
		// the full run test waits 3.5 s.
		for (int i = 0; i < 5; i++)
			S.Tap("TapToSkip");
		S.Step(1f);
		Assert.Equal("MenuResurrection", Top);
		S.Step(0.5f);
		Assert.Equal("MenuFacebookPopup", Top);
		Assert.Equal(GameState.MainMenu, GameData.GameState);
	}

	[Fact]
	public void Helmet_AbsorbsOneHit()
	{
		MainMenu(() => PlayerData.Helmet = 1);
		Play();
		Crash();
		Assert.Equal("MenuPlay", Top);
		Assert.Equal(0, PlayerData.Helmet);
		Assert.Equal(GameState.Playing, GameData.GameState);
		Crash();
		Assert.Equal("MenuResurrection", Top);
	}

	[Theory]
	[InlineData(false, 0, "MenuFacebookPopup")]
	[InlineData(true, 0, "MenuHighScore")]
	[InlineData(true, 100000, "MenuDeath")]
	public void EndOfRun_ShowsFacebookPopupOrHighScoreOrDeathMenu(bool signedIn, int best, string menu)
	{
		MainMenu(() => { PlayerData.Revived = true; GameData.BestScore = best; });
		if (signedIn)
			DalvaTra.AVFacebook.Instance.Login();
		PlayerData.Helmet = 0;  // the sign-in reward's helmets would absorb the crash
		Play();
		Crash();
		// Escape on the resurrection menu ends the run at once; the next menu depends on sign-in
		// and on whether the best score was beaten.
		Key(KeyCode.Escape);
		Assert.Equal(menu, Top);
		Assert.Equal(Math.Max(best, GameData.ScoreThisRun), GameData.BestScore);
	}

	[Theory]
	[InlineData(12, "SantaButton", 10, 15, MenuSantaPopup.CoinReward)]
	[InlineData(10, "SkeletonButton", 11, 16, 0)]
	public void SeasonPopup_ShowsTokensAndDaysAndOnlyACompletedPurchaseUnlocksAndGrants(int month, string button, int product, int id, int coins)
	{
		// GameData.Now is static, so its previous value is kept and restored in finally.
		Func<DateTime> now = GameData.Now;
		GameData.Now = () => new DateTime(2024, month, 20);
		try
		{
			MainMenu();
			S.Tap(button);
			S.Step(0.7f);
			Assert.EndsWith("Popup", Top);
			Assert.Equal("ONLY 12 DAYS REMAINING!", Text("TimeRemainFront"));
			Assert.Matches("^0/[1-9]", Text("BoxAmountFront"));
			// Tapping Buy alone unlocks and grants nothing; only the completed purchase unlocks
			// the character and bike with that id and adds the coins (CoinReward for Santa, none
			// for the skeleton).
			S.Tap("BuyButton");
			S.Step(0.1f);
			Assert.False(CharacterData.GetDataForID(id).IsUnlocked());
			Assert.Equal(0, PlayerData.Coins);
			AVInAppUnity.Instance.CompletePurchaseForTest(AVAppConstants.InAppPurchases[product]);
			S.Step(0.4f);
			Assert.True(CharacterData.GetDataForID(id).IsUnlocked() && BikeData.GetDataForID(id).IsUnlocked);
			Assert.Equal(coins, PlayerData.Coins);
			Assert.Equal("MenuMain2", Top);
		}
		finally
		{
			GameData.Now = now;
		}
	}

	[Theory]
	[InlineData(false, "MenuFacebookPopupMainMenu", "MenuMain2")]
	[InlineData(true, "MenuFacebookPopup", "MenuHighScore")]
	public void FacebookPopup_ConnectSignsInAndCloses(bool inRun, string popup, string next)
	{
		MainMenu(() => PlayerData.Revived = true);
		// In a run the popup comes from ending the run with Escape; outside a run it is opened
		// with RobotButton.
		if (inRun)
		{
			Play();
			Crash();
			Key(KeyCode.Escape);
		}
		else
			S.Tap("RobotButton");
		S.Step(0.4f);
		Assert.Equal(popup, Top);
		S.Tap("ConnectButton");
		S.Step(0.4f);
		Assert.True(DalvaTra.AVFacebook.Instance.IsLoggedIn());
		Assert.Equal(next, Top);
		// Once signed in, the main menu no longer shows RobotButton.
		if (!inRun)
			Assert.Null(S.Find("RobotButton"));
	}

	[Fact]
	public void MenuManager_PushesPopsGoesBackByKeyAndPausesOnLostFocus()
	{
		MainMenu();
		S.Tap("Settings");
		S.Step(0.4f);
		Assert.Equal("MenuOptions", Top);
		// The stack holds three menus once options are open, and Escape pops back to MenuMain2.
		Assert.Equal(3, NMenuManager.Manager.MenuStack.Count);
		Key(KeyCode.Escape);
		Assert.Equal("MenuMain2", Top);
		Play();
		// Losing focus during play pauses the run and opens MenuPause.
		StandIn.SendFocus(false);
		S.Step(0.1f);
		Assert.Equal("MenuPause", Top);
		int score = GameData.ScoreThisRun;
		StandIn.SendFocus(true);
		// P resumes through a countdown: 1.5 s later it shows "2" and the score has not moved, and
		// two seconds after that play continues and the score grows.
		Key(KeyCode.P, 1.5f);
		Assert.Equal("MenuPlay", Top);
		Assert.Equal("2", Text("CountdownText"));
		Assert.Equal(score, GameData.ScoreThisRun);
		S.Step(2f);
		Assert.Equal(GameState.Playing, GameData.GameState);
		Assert.True(GameData.ScoreThisRun > score);
	}

	[Theory]
	[InlineData(ButtonSoundController.BUTTON_TYPE.STANDARD_BUTTON, "StandardUIClick")]
	[InlineData(ButtonSoundController.BUTTON_TYPE.BACK_BUTTON, "BackUIClick")]
	[InlineData(ButtonSoundController.BUTTON_TYPE.NONE, null)]
	public void ButtonSound_PlaysTheClickOfItsType(ButtonSoundController.BUTTON_TYPE type, string clip)
	{
		S.Build(NoScores, "p1", null);
		// The button type is set before the first step, so the tap plays the sound chosen for it.
		StandIn.AllObjects().First(g => g.name == "TapButton").GetComponent<ButtonSoundController>().ButtonType = type;
		S.Step(0.1f);
		StandIn.TakeHappened();
		S.Tap("TapButton");
		// Only sound lines that name a UIClick clip are kept, and the clip name is taken as the
		// line's second word; NONE plays no click.
		string[] clicks = StandIn.TakeHappened().Where(h => h.StartsWith("sound: ") && h.Contains("UIClick")).Select(h => h.Split(' ')[1]).ToArray();
		Assert.Equal(clip == null ? new string[0] : new[] { clip }, clicks);
	}

	[Fact]
	public void Run_PlaySteerCrashEndOfRunPlayAgainAndHome()
	{
		MainMenu(() => PlayerData.Revived = true);
		Play();
		Assert.Equal("MenuPlay", Top);
		Assert.Equal(GameState.Playing, GameData.GameState);
		StandIn.TakeHappened();
		Key(KeyCode.LeftArrow);
		Key(KeyCode.LeftArrow);
		Key(KeyCode.RightArrow);
		Assert.Equal(2, StandIn.TakeHappened().Count(h => h.StartsWith("sound: Dodge")));
		// ScoreText shows the score in N0 format, with group separators.
		Assert.Equal(GameData.ScoreThisRun.ToString("N0"), Text("ScoreText"));
		Crash();
		Assert.Equal("MenuResurrection", Top);
		// Left alone, the countdown ends the run within 3.5 s; the first run beats the best score,
		// so closing the popup leads to MenuHighScore before MenuDeath.
		S.Step(3.5f);
		Assert.Equal("MenuFacebookPopup", Top);
		S.Tap("CloseButton");
		S.Step(0.4f);
		Assert.Equal("MenuHighScore", Top);
		S.Tap("ContinueButton");
		S.Step(0.1f);
		Assert.Equal("MenuDeath", Top);
		Assert.Equal(GameData.BestScore.ToString("N0"), Text("BestScoreText"));
		S.Tap("PlayAgainButton");
		S.Step(0.1f);
		Assert.Equal("MenuPlay", Top);
		Assert.True(GameData.ScoreThisRun < GameData.BestScore);
		// The second run's score stays below the best score, so closing the popup goes straight to
		// MenuDeath.
		Crash();
		Key(KeyCode.Escape, 0.4f);
		S.Tap("CloseButton");
		S.Step(0.4f);
		Assert.Equal("MenuDeath", Top);
		S.Tap("HomeButton");
		S.Step(0.1f);
		Assert.Equal("MenuMain2", Top);
		Assert.Equal(GameState.MainMenu, GameData.GameState);
	}
}
