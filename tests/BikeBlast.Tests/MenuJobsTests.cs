// Start, main menu, free gem video, shop, character select and its bike catalogue, mystery cards, unlock screen, free coins & gems, and the rules they rest on.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test and calls Dispose after it, so the clock captured in
/// m_Now is put back even when a test replaced GameData.Now.
/// </summary>
public class MenuJobsTests : IDisposable
{
	readonly Func<DateTime> m_Now = GameData.Now;

	public void Dispose()
	{
		GameData.Now = m_Now;
	}

	// The scene up to MenuMain2 with its buttons in; setup runs before the first frame (prefs, date).
	static void Home(Action setup = null, int coins = 0, int gems = 0)
	{
		BikeBlastScene.Build("http://127.0.0.1:1", "player1", null);
		Achievements.LoadAll();
		PlayerData.ShownMonthlyPopup = 1;
		PlayerData.Coins = coins;
		PlayerData.Gems = gems;
		if (setup != null)
			setup();
		// After one short frame the start tap is made; the 7 seconds that follow outlast the
		// loading bar, which the start test finds still running at 3 s and done by 7 s.
		BikeBlastScene.Step(0.1f);
		BikeBlastScene.Tap("TapButton");
		BikeBlastScene.Step(7f);
	}

	static void Open(string button, float seconds = 0.5f)
	{
		BikeBlastScene.Tap(button);
		BikeBlastScene.Step(seconds);
	}

	static T Menu<T>() where T : IMenu
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	/// <summary>
	/// Tests compare the type name of the top menu as a string, such as "MenuMain2".
	/// </summary>
	static string Top
	{
		get { return BikeBlastScene.TopMenu.GetType().Name; }
	}

	/// <summary>
	/// A non-null Find is taken to mean the object is shown; LikeReward_GivenOnce expects tapping a
	/// hidden one to throw.
	/// </summary>
	static bool Visible(string name)
	{
		return BikeBlastScene.Find(name) != null;
	}

	static readonly Tokens[] CardTokens = { BubblesToken.Instance, EricaToken.Instance, CoreyToken.Instance, BubblesBikeToken.Instance, EricaBikeToken.Instance, CoreyBikeToken.Instance };

	// What a mystery card can grant, as saved.
	static int[] Wealth()
	{
		return new[] { PlayerData.Coins, PlayerData.Gems, PlayerData.SuperBoost, PlayerData.DeathRocket, PlayerData.Helmet, CardTokens.Sum(t => t.CurrentTokens) };
	}

	[Fact]
	public void Start_LoadingBarThenButtonsSlideIn()
	{
		BikeBlastScene.Build("http://127.0.0.1:1", "player1", null);
		PlayerData.ShownMonthlyPopup = 1;
		BikeBlastScene.Step(0.1f);
		Assert.Equal("MenuMain", Top);
		// 3 s after the tap the preloader is expected to still show, with the bar clip width
		// between 0.7 and 0.8 and the settings button at y 5; 4 s later the preloader is gone and
		// the button rests at y 0.
		Open("TapButton", 3f);
		MenuMain2 main = (MenuMain2)BikeBlastScene.TopMenu;
		Assert.True(main.Preloader.activeSelf);
		Assert.InRange(main.LoadingBar.ClipRect.width, 0.7f, 0.8f);
		Assert.Equal(5f, main.SettingsObject.transform.localPosition.y, 3);
		BikeBlastScene.Step(4f);
		Assert.False(main.Preloader.activeSelf);
		Assert.Equal(0f, main.SettingsObject.transform.localPosition.y, 3);
		Assert.True(Visible("Shop") && Visible("TapToPlay") && Visible("Characters"));
	}

	/// <summary>
	/// Each row sets the date to the 15th of its month: the Santa popup only in December (12), the
	/// Skeleton popup only in October (10), and 6 for the rest.
	/// </summary>
	[Theory]
	[InlineData("Settings", "MenuOptions", 6)]
	[InlineData("Daily", "MenuMissions", 6)]
	[InlineData("Friends", "MenuFriendsAndLeaderboards", 6)]
	[InlineData("Characters", "MenuCharacterSelect", 6)]
	[InlineData("Shop", "MenuShop", 6)]
	[InlineData("MysteryCards", "MenuMysteryCardPopup", 6)]
	[InlineData("SantaButton", "MenuSantaPopup", 12)]
	[InlineData("SkeletonButton", "MenuSkeletonPopup", 10)]
	[InlineData("RobotButton", "MenuFacebookPopupMainMenu", 6)]
	[InlineData("WhatsNewButton", "MenuMonthlyPopup", 6)]
	[InlineData("ResourcePackButton", "MenuDaredevilPopup", 6)]
	public void MainMenu_EachButtonOpensItsScreen(string button, string screen, int month)
	{
		GameData.Now = () => new DateTime(2026, month, 15);
		Home();
		Open(button);
		Assert.Equal(screen, Top);
		// Both must hold: the screen is on top of the menu stack and its panel reports itself
		// showing.
		Assert.True(BikeBlastScene.TopMenu.IsPanelShowing());
	}

	[Fact]
	public void FreeGemVideo_GivesOneGemAndRewardBox()
	{
		Home(gems: 2);
		// Reward and dialog are checked with no Step after the tap: 2 gems become 3, GemsToSpend
		// follows, and one video is counted for today.
		BikeBlastScene.Tap("FreeStuff");
		Assert.Equal(3, PlayerData.Gems);
		Assert.Equal(3, GameData.GemsToSpend);
		Assert.Equal(1, PlayerPrefs.GetInt("GemVideosWatched"));
		Assert.True(AVMsgBox.IsShowingDialog());
		Assert.Equal("You earned 1 Gem(s)!", AVMsgBox.Message);
	}

	[Fact]
	public void Shop_BuysUpgradesGetsFreeCoinsAndGoesBack()
	{
		Home(coins: 5000);
		Open("Shop");
		MenuShop shop = Menu<MenuShop>();
		Assert.Equal("5,000", shop.CoinAmount.text);
		Open("Powerups", 0.1f);
		// The three consumables together take 5000 down to 2000, and the three purchases are
		// expected to add 3 to mission 1.
		BikeBlastScene.Tap("ConsumableItems[0].BuyButton");
		BikeBlastScene.Tap("ConsumableItems[1].BuyButton");
		BikeBlastScene.Tap("ConsumableItems[2].BuyButton");
		Assert.Equal(new[] { 1, 1, 1 }, new[] { PlayerData.Helmet, PlayerData.DeathRocket, PlayerData.SuperBoost });
		Assert.Equal("1", shop.ConsumableItems[0].itemAmount.text);
		Assert.Equal(2000, PlayerData.Coins);
		Assert.Equal(3f, Mission.CurrentMissions[1].Progress);
		Assert.Contains("CgkIh7O04PIPEAIQEQ", AVGooglePlayInterface.Unlocked);
		// Magnet level 1 costs 1000 (2000 to 1000), and the next level is then priced 5000.
		BikeBlastScene.Tap("PowerupItems[0].BuyButton");
		Assert.Equal(1, PlayerData.Magnet);
		Assert.Equal("Level 1", shop.PowerupItems[0].LevelText.text);
		Assert.Equal("5,000", shop.PowerupItems[0].PriceTextFront.text);
		Assert.Equal(1000, PlayerData.Coins);
		// Free coins add 1000 (1000 to 2000) and raise a dialog, which is answered before Back so
		// it does not block the next tap.
		Open("FreeCoinGems", 0.1f);
		Assert.Equal(2000, PlayerData.Coins);
		Assert.Equal("2,000", shop.CoinAmount.text);
		AVMsgBox.Answer(AVMsgBoxResponse.OK);
		Open("Back");
		Assert.Equal("MenuMain2", Top);
	}

	[Fact]
	public void CharacterSelect_BuysEquipsCostumesBikesFacebookAndBack()
	{
		Home(coins: 10000);
		Open("Characters");
		MenuCharacterSelect select = Menu<MenuCharacterSelect>();
		Assert.Equal("Max", select.SelectedName.text);
		Assert.True(select.EquippedObject.activeSelf);
		// Amy costs 10000, all of the coins, so buying her leaves 0 and makes her the selected
		// character.
		BikeBlastScene.Tap("CharacterDataArray[3].CharacterButton");
		Assert.Equal("Amy", select.SelectedName.text);
		Assert.True(select.BuyObject.activeSelf && select.PriceCoin.activeSelf);
		Assert.Equal("10,000", select.PriceOrEquipped.text);
		BikeBlastScene.Tap("EquipButton");
		Assert.Equal(0, PlayerData.Coins);
		Assert.True(CharacterData.GetDataForID(3).IsUnlocked(0));
		Assert.Equal(3, PlayerData.CharacterSelected);
		Assert.True(select.EquippedObject.activeSelf);
		// Amy's second costume is gem priced (-30 in her price list), so it shows 30 with the gem
		// icon and a padlock.
		BikeBlastScene.Tap("Outfits[1]");
		Assert.True(select.PriceGem.activeSelf && select.OutfitsPadlocks[1].activeSelf);
		Assert.Equal("30", select.PriceOrEquipped.text);
		BikeBlastScene.Tap("Bikes");
		Assert.Equal("Select your bike", select.MenuTitle.text);
		BikeBlastScene.Tap("BikeDataArray[7].BikeButton");
		float scroll = select.ScrollAreaBike.Value;
		BikeBlastScene.Tap("ScrollRight");
		Assert.True(select.ScrollAreaBike.Value > scroll);
		// The Facebook button is expected to unlock character 7 and bike 7, add 5000 coins and 5
		// helmets, and select bike 7.
		BikeBlastScene.Tap("FacebookButton");
		Assert.True(CharacterData.GetDataForID(7).IsUnlocked(0) && BikeData.GetDataForID(7).IsUnlocked);
		Assert.Equal(new[] { 5000, 5, 7 }, new[] { PlayerData.Coins, PlayerData.Helmet, PlayerData.BikeSelected });
		Open("BackButton");
		Assert.Equal("MenuMain2", Top);
	}

	[Fact]
	public void BikeCatalogue_HandEditedUnlockIgnoredBoughtBikeUnlockedAndSelected()
	{
		// The hand-set pref is expected to have no effect: bike 2, Envy, is still priced 10,000
		// and unticked until it is bought, which spends all 10000 coins.
		Home(() => PlayerPrefs.SetString("BikeGirlUnlocked", "1"), coins: 10000);
		Open("Characters");
		BikeBlastScene.Tap("Bikes");
		BikeBlastScene.Tap("BikeDataArray[2].BikeButton");
		MenuCharacterSelect select = Menu<MenuCharacterSelect>();
		Assert.Equal(new[] { "Envy", "10,000" }, new[] { select.SelectedName.text, select.PriceOrEquipped.text });
		Assert.False(select.BikeDataArray[2].GreyTick.gameObject.activeSelf);
		BikeBlastScene.Tap("EquipButton");
		Assert.Equal(new[] { 0, 2 }, new[] { PlayerData.Coins, PlayerData.BikeSelected });
		Assert.True(select.EquippedObject.activeSelf && select.BikeDataArray[2].GreyTick.gameObject.activeSelf);
		BikeBlastScene.Tap("BikeDataArray[0].BikeButton"); // the starter bike is owned: equipped again for nothing
		Assert.True(select.EquipObject.activeSelf && !select.BuyObject.activeSelf);
		BikeBlastScene.Tap("EquipButton");
		Assert.Equal(new[] { 0, 0 }, new[] { PlayerData.Coins, PlayerData.BikeSelected });
	}

	[Fact]
	public void DaredevilPopup_BuyAsksBillingAndACompletedPackUnlocksJohnnyAndClosesIt()
	{
		Home();
		Open("ResourcePackButton");
		// This take empties the record, so the next take only holds what the Buy tap caused.
		StandIn.TakeHappened();
		Open("BuyButton");
		Assert.Contains(StandIn.TakeHappened(), h => h.Contains("purchase of resource_pack"));
		Assert.False(CharacterData.GetDataForID(5).IsUnlocked());
		// Cleared here so the achievement asserted below can only come from the completed
		// purchase.
		AVGooglePlayInterface.Unlocked.Clear();
		// Pack 9 completing is what unlocks Johnny (id 5) and the Daredevil bike and closes the
		// popup; the Buy tap only asks billing.
		AVInAppUnity.Instance.CompletePurchaseForTest(AVAppConstants.InAppPurchases[9]);
		BikeBlastScene.Step(0.5f);
		Assert.Equal("MenuMain2", Top);
		Assert.False(Visible("ResourcePackButton"));
		Assert.True(CharacterData.GetDataForID(5).IsUnlocked() && BikeData.DaredevilBike.IsUnlocked);
		Assert.Contains("CgkIh7O04PIPEAIQEw", AVGooglePlayInterface.Unlocked); // The Man Without Fear
	}

	[Fact]
	public void MysteryCardPopup_BuysCardWatchesVideoAndCloses()
	{
		Home(coins: 1000);
		Open("MysteryCards", 0.7f);
		Open("Close");
		Assert.Equal("MenuMain2", Top);
		Open("MysteryCards", 0.7f);
		// The card costs 500 of the 1000 coins. The waits of 0.7, 1.3 and 1.1 s are the times the
		// screens get before the next tap.
		Open("BuyNow", 1.3f);
		Assert.Equal("MenuMysteryCard", Top);
		Assert.Equal(500, PlayerData.Coins);
		Open("CardButton0", 1.1f);
		Open("TapToContinue");
		Assert.Equal("MenuMysteryCardPopup", Top);
		int coins = PlayerData.Coins;
		// Choosing the video returns to the card screen without spending coins.
		BikeBlastScene.Tap("VideoButton");
		Assert.Equal("MenuMysteryCard", Top);
		Assert.Equal(coins, PlayerData.Coins);
	}

	[Fact]
	public void MysteryCard_PickGrantsSavedRewardThenBackToShop()
	{
		Home(coins: 500);
		Open("Shop");
		// Card slot 3 in the shop costs the whole 500, and the shop panel is hidden while the card
		// screen is up.
		Open("ConsumableItems[3].BuyButton", 1.3f);
		Assert.Equal("MenuMysteryCard", Top);
		Assert.False(Menu<MenuShop>().IsPanelShowing());
		Assert.Equal(0, PlayerData.Coins);
		BikeBlastScene.Tap("CardButton2");
		MenuMysteryCard card = Menu<MenuMysteryCard>();
		Assert.True(card.YouWon.activeSelf);
		Assert.NotEqual("", card.PrizeText.text);
		Assert.True(Wealth().Sum() > 0);
		// TapToContinue is expected only after 1.1 s; continuing returns to the shop, where the
		// card was bought, not to the main menu.
		Assert.False(Visible("TapToContinue"));
		BikeBlastScene.Step(1.1f);
		Open("TapToContinue");
		Assert.Equal("MenuShop", Top);
		Assert.True(Menu<MenuShop>().IsPanelShowing());
	}

	[Theory]
	[InlineData(Tokens.TokenType.BUBBLES, "CONGRATULATIONS!\nBUBBLES UNLOCKED")]
	[InlineData(Tokens.TokenType.SANTA, "CONGRATULATIONS!\nSANTA AND RUDOLPH\nUNLOCKED")]
	public void CharacterUnlockScreen_NamesAndShowsItThenContinues(Tokens.TokenType type, string title)
	{
		Home();
		MenuCardCharacterUnlock unlock = Menu<MenuCardCharacterUnlock>();
		// The Santa flag is set before the screen opens and is expected to be cleared once the
		// player continues.
		GameData.UnlockedSanta = type == Tokens.TokenType.SANTA;
		NMenuManager.Manager.DisplayMenuCardCharacterUnlock(type);
		Assert.Equal("MenuCardCharacterUnlock", Top);
		Assert.Equal(title, unlock.CharacterTitle.text);
		Assert.Equal(1, unlock.CharacterHolder.transform.childCount);
		Open("TapToContinue");
		Assert.Equal("MenuMain2", Top);
		Assert.False(GameData.UnlockedSanta);
	}

	[Fact]
	public void FreeCoinsGems_LikeVideoAndShopThenBack()
	{
		Home(coins: 100);
		NMenuManager.Manager.DisplayFreeCoinsGemsMenu();
		MenuFreeCoinGem free = Menu<MenuFreeCoinGem>();
		// 100 coins plus 750 for the like gives 850, and the opened page is recorded as a url
		// line.
		BikeBlastScene.Tap("LikeFacebook");
		Assert.Equal(850, PlayerData.Coins);
		Assert.Equal("850", free.CurrentCoins.text);
		Assert.False(free.FacebookHolder.activeSelf);
		Assert.Equal("You earned 750 coins!", AVMsgBox.Message);
		Assert.Contains("url: https://www.facebook.com/BikeBlast", StandIn.Happened);
		AVMsgBox.Answer(AVMsgBoxResponse.OK);
		BikeBlastScene.Tap("WatchVideo");
		Assert.Equal(1, PlayerData.Gems);
		AVMsgBox.Answer(AVMsgBoxResponse.OK);
		// The Coins button opens the shop with its in-app list scrolled to 0.76; two Backs are
		// needed, one for the shop and one for the free coins menu.
		Open("Coins");
		Assert.Equal("MenuShop", Top);
		Assert.Equal(0.76f, Menu<MenuShop>().InAppScrollArea.Value, 3);
		Open("Back");
		Open("Back");
		Assert.Equal("MenuMain2", Top);
	}

	[Fact]
	public void FreeGemsInfoPanel_GivesFiveGems()
	{
		Home(gems: 1);
		Menu<MenuFreeGemsInfoPanel>().Show();
		BikeBlastScene.Step(1f);
		BikeBlastScene.Tap("ButtonGetFreeGems");
		// 1 gem plus the 5 from the panel gives 6.
		Assert.Equal(6, PlayerData.Gems);
		Assert.Equal(6, GameData.GemsToSpend);
	}

	// Rules the jobs rest on.

	[Theory]
	[InlineData("Shop")]
	[InlineData("Characters")]
	[InlineData("MysteryCards")]
	public void NotEnoughCoins_GoesToTheCoinPacks(string from)
	{
		// 400 coins are too few for a helmet, for Amy's 10000 and for a 500 card. Each path is
		// expected to land on the in-app list at 0.76 with nothing spent or unlocked.
		Home(coins: 400);
		Open(from, 0.7f);
		string buy = from == "Shop" ? "ConsumableItems[0].BuyButton" : from == "Characters" ? "CharacterDataArray[3].CharacterButton" : "BuyNow";
		BikeBlastScene.Tap(buy);
		if (from == "Characters")
			BikeBlastScene.Tap("EquipButton");
		BikeBlastScene.Step(0.5f);
		MenuShop shop = Menu<MenuShop>();
		Assert.Equal("MenuShop", Top);
		Assert.True(shop.InAppScroll.activeSelf && !shop.PowerupScroll.activeSelf);
		Assert.Equal(0.76f, shop.InAppScrollArea.Value, 3);
		Assert.Equal(new[] { 400, 0 }, new[] { PlayerData.Coins, PlayerData.Helmet });
		Assert.False(CharacterData.GetDataForID(3).IsUnlocked(0));
	}

	[Theory]
	[InlineData(29, false)]
	[InlineData(30, true)]
	public void GemPricedCostume_BoughtOnlyWithEnoughGems(int gems, bool bought)
	{
		// Max's second costume costs 30 gems. 29 leads to the shop with the list at 0.24, while
		// exactly 30 buys it and leaves 0 gems; coins are not touched either way.
		Home(coins: 1000, gems: gems);
		Open("Characters");
		BikeBlastScene.Tap("Outfits[1]");
		Assert.True(Menu<MenuCharacterSelect>().PriceGem.activeSelf);
		Open("EquipButton");
		Assert.Equal(bought, CharacterData.GetDataForID(0).IsUnlocked(1));
		Assert.Equal(bought ? 0 : gems, PlayerData.Gems);
		Assert.Equal(1000, PlayerData.Coins);
		Assert.Equal(bought ? 1 : 0, PlayerData.CharacterCostumeSelected);
		Assert.Equal(bought ? "MenuCharacterSelect" : "MenuShop", Top);
		if (!bought)
			Assert.Equal(0.24f, Menu<MenuShop>().InAppScrollArea.Value, 3);
	}

	[Theory]
	[InlineData(0, "Magnet")]
	[InlineData(1, "Glider")]
	[InlineData(2, "DoubleJump")]
	[InlineData(3, "ScoreDoubler")]
	public void Powerup_UpgradesLevelByLevelToMaxThenSellsNoMore(int item, string key)
	{
		Home(coins: 200000);
		Open("Shop");
		MenuShop.ShopPowerup powerup = Menu<MenuShop>().PowerupItems[item];
		// The five levels cost 1000 + 5000 + 15000 + 40000 + 100000 = 161000, so 200000 leaves
		// 39000; the sixth tap at Max spends nothing and the level stays 5.
		foreach (string price in new[] { "1,000", "5,000", "15,000", "40,000", "100,000" })
		{
			Assert.Equal(price, powerup.PriceTextFront.text);
			BikeBlastScene.Tap("PowerupItems[" + item + "].BuyButton");
		}
		Assert.Equal(new[] { "Max", "Max", "Level 5" }, new[] { powerup.PriceTextFront.text, powerup.PriceTextBack.text, powerup.LevelText.text });
		Assert.All(powerup.FullLevels, l => Assert.True(l.gameObject.activeSelf));
		Assert.Contains("CgkIh7O04PIPEAIQGQ", AVGooglePlayInterface.Unlocked);
		BikeBlastScene.Tap("PowerupItems[" + item + "].BuyButton");
		Assert.Equal(5, PlayerData.GetIntSecure(key));
		Assert.Equal(39000, PlayerData.Coins);
	}

	[Fact]
	public void InAppPack_GrantsOnlyWhenThePurchaseCompletes()
	{
		Home();
		Open("Shop");
		Open("InApps", 0.1f);
		// Neither tapping Buy nor Restore grants anything; only completing pack 0 adds its 10000
		// coins.
		BikeBlastScene.Tap("InAppItems[0].BuyButton");
		BikeBlastScene.Tap("RestorePurchaseButton");
		BikeBlastScene.Step(0.1f);
		Assert.Equal(new[] { 0, 0 }, new[] { PlayerData.Coins, PlayerData.Gems });
		AVInAppUnity.Instance.CompletePurchaseForTest(AVAppConstants.InAppPurchases[0]);
		BikeBlastScene.Step(0.1f);
		Assert.Equal(new[] { 10000, 0 }, new[] { PlayerData.Coins, PlayerData.Gems });
		Assert.Equal("10,000", Menu<MenuShop>().CoinAmount.text);
	}

	[Theory]
	[InlineData(AVMsgBoxResponse.YES)]
	[InlineData(AVMsgBoxResponse.NO)]
	public void MainMenuBack_AsksAreYouSure(AVMsgBoxResponse answer)
	{
		Home();
		// YES returns to MenuMain, where a second Escape quits; after NO the second Escape on
		// MenuMain2 does not quit.
		StandIn.PressKey(KeyCode.Escape);
		BikeBlastScene.Step(0.1f);
		Assert.Equal("Are You Sure?", AVMsgBox.Title);
		Assert.StartsWith("Max still needs your help!", AVMsgBox.Message);
		AVMsgBox.Answer(answer);
		BikeBlastScene.Step(0.5f);
		Assert.Equal(answer == AVMsgBoxResponse.YES ? "MenuMain" : "MenuMain2", Top);
		StandIn.PressKey(KeyCode.Escape);
		BikeBlastScene.Step(0.1f);
		Assert.Equal(answer == AVMsgBoxResponse.YES, StandIn.QuitRequested);
	}

	[Theory]
	[InlineData(12, true, true, false)]
	[InlineData(10, true, false, true)]
	[InlineData(6, true, false, false)]
	[InlineData(12, false, false, false)]
	[InlineData(10, false, false, false)]
	public void SeasonalPresents_ShownInSeasonWhileLocked(int month, bool locked, bool santa, bool skeleton)
	{
		GameData.Now = () => new DateTime(2026, month, 20);
		// Unlocking happens in setup, before the first frame, so the buttons are decided with both
		// characters already owned.
		Home(() => { if (!locked) { CharacterData.Santa.Unlock(0); CharacterData.Skeleton.Unlock(0); } });
		Assert.Equal(santa, Visible("SantaButton"));
		Assert.Equal(skeleton, Visible("SkeletonButton"));
	}

	[Theory]
	[InlineData(2, 0, true)]
	[InlineData(3, 0, false)]
	[InlineData(3, 1, true)]
	public void GemVideoAllowanceUsedUp_HidesFreeStuff(int watched, int daysAgo, bool shown)
	{
		GameData.Now = () => new DateTime(2026, 3, 10, 12, 0, 0);
		Home(() =>
		{
			// The day is stored as whole days since DateTime's zero. Two videos today leave
			// FreeStuff showing, three today hide it, and three yesterday show it again.
			PlayerPrefs.SetInt("GemVideoDay", (int)(GameData.Now().Date.AddDays(-daysAgo).Ticks / TimeSpan.TicksPerDay));
			PlayerPrefs.SetInt("GemVideosWatched", watched);
		});
		Assert.Equal(shown, Visible("FreeStuff"));
	}

	[Theory]
	[InlineData("LikeFacebook", "FacebookHolder")]
	[InlineData("LikeTwitter", "TwitterHolder")]
	public void LikeReward_GivenOnce(string like, string holder)
	{
		Home();
		NMenuManager.Manager.DisplayFreeCoinsGemsMenu();
		BikeBlastScene.Tap(like);
		AVMsgBox.Answer(AVMsgBoxResponse.OK);
		Open("Back");
		NMenuManager.Manager.DisplayFreeCoinsGemsMenu();
		Assert.False(Visible(holder));
		// On the second visit the holder is gone, so tapping the like is expected to throw and the
		// 750 is not paid again.
		Assert.Throws<ArgumentException>(() => BikeBlastScene.Tap(like));
		Assert.Equal(750, PlayerData.Coins);
	}

	[Fact]
	public void FreeGemsInfo_FiveGemsOnlyOnceAndNotWhileOpening()
	{
		Home();
		MenuFreeGemsInfoPanel panel = Menu<MenuFreeGemsInfoPanel>();
		panel.Show();
		// A tap right after Show gives nothing; the tap 1 s later gives 5. Showing the panel again
		// gives no more, and AwardedSaveMe stays 1.
		Open("ButtonGetFreeGems", 1f);
		Assert.Equal(0, PlayerData.Gems);
		BikeBlastScene.Tap("ButtonGetFreeGems");
		Assert.Equal(5, PlayerData.Gems);
		panel.Show();
		Open("ButtonGetFreeGems", 1f);
		BikeBlastScene.Tap("ButtonGetFreeGems");
		Assert.Equal(5, PlayerData.Gems);
		Assert.Equal(1, PlayerPrefs.GetInt("AwardedSaveMe"));
	}

	[Fact]
	public void MysteryCard_CompletedTokenSetUnlocksAndShowsUnlockScreen()
	{
		// Corey one short and the rest at 5 leave Corey as the only receiver, so within 300 card
		// buys his token completes, and CanReceive must turn false on the same round that he
		// unlocks.
		Home(() =>
		{
			foreach (Tokens t in CardTokens)
				t.CurrentTokens = t == CoreyToken.Instance ? 4 : 5;
		}, coins: 1000000);
		Open("MysteryCards");
		for (int i = 0; i < 300 && !CharacterData.Corey.IsUnlocked(0); i++)
		{
			Open("BuyNow", 1.3f);
			Open("CardButton0", 1.1f);
			Assert.Equal(!CharacterData.Corey.IsUnlocked(0), CoreyToken.Instance.CanReceive);
			Open("TapToContinue");
		}
		Assert.True(CharacterData.Corey.IsUnlocked(0));
		Assert.Equal("MenuCardCharacterUnlock", Top);
		// Continuing from the unlock screen returns to the card popup, not the main menu.
		Assert.Equal("CONGRATULATIONS!\nCOREY UNLOCKED", Menu<MenuCardCharacterUnlock>().CharacterTitle.text);
		Open("TapToContinue");
		Assert.Equal("MenuMysteryCardPopup", Top);
	}

	[Fact]
	public void MysteryCard_VideoDoublesTheReward()
	{
		Home();
		Open("MysteryCards");
		// The video card costs nothing, so Home runs with 0 coins. DoubleReward is expected to add
		// the same amount again, doubling every difference from the snapshot taken before the
		// pick.
		Open("VideoButton", 1.3f);
		int[] before = Wealth();
		Open("CardButton1", 1.1f);
		int[] won = Wealth().Zip(before, (a, b) => a - b).ToArray();
		Assert.True(won.Sum() > 0);
		BikeBlastScene.Tap("DoubleReward");
		Assert.StartsWith("Congratulations you earned ", AVMsgBox.Message);
		Assert.Equal(won.Select(x => 2 * x), Wealth().Zip(before, (a, b) => a - b));
		AVMsgBox.Answer(AVMsgBoxResponse.OK);
		BikeBlastScene.Step(0.5f);
		Assert.Equal("MenuMysteryCardPopup", Top);
	}
}
