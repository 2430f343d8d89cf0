// The rules the jobs rest on in the game's data classes: tokens, card rewards, seasons, costumes, gem videos, missions.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataRulesTests
{
	/// <summary>
	/// The six card tokens for the three card characters and their bikes; Santa's token is added
	/// only in the completion test.
	/// </summary>
	static readonly Tokens[] CardTokens = { BubblesToken.Instance, EricaToken.Instance, CoreyToken.Instance, BubblesBikeToken.Instance, EricaBikeToken.Instance, CoreyBikeToken.Instance };

	/// <summary>
	/// Every test that touches tokens, prefs or achievements calls this first, so values set by an
	/// earlier test, such as a full token or a seasonal flag, do not carry over.
	/// </summary>
	static void Fresh()
	{
		StandIn.Reset();
		GameData.LoadSavedData();
		Achievements.LoadAll();
		AVGooglePlayInterface.Steps.Clear();
		AVGooglePlayInterface.Unlocked.Clear();
		GameData.UnlockedSanta = GameData.UnlockedSkeleton = false;
	}

	/// <summary>
	/// Each row gives the token, the character id it should unlock and the bike id, with -1 for
	/// none; for a -1 the test checks character 10 or bike 11 instead and expects it to stay
	/// locked.
	/// </summary>
	[Theory]
	[InlineData(Tokens.TokenType.SANTA, 15, 15)]
	[InlineData(Tokens.TokenType.ERICA, 10, -1)]
	[InlineData(Tokens.TokenType.COREY_BIKE, -1, 11)]
	public void Tokens_CompletionUnlocksItsCharacterOrBike(Tokens.TokenType type, int character, int bike)
	{
		Fresh();
		Tokens token = CardTokens.Concat(new[] { SantaToken.Instance }).First(t => t.Token == type);
		// One short of MaxTokens the token can still receive, so the single increment below is
		// what completes it.
		token.CurrentTokens = token.MaxTokens - 1;
		Assert.True(token.CanReceive);
		Assert.False(CharacterData.GetDataForID(character >= 0 ? character : 10).IsUnlocked() || BikeData.GetDataForID(bike >= 0 ? bike : 11).IsUnlocked);
		// The unlock is expected to come from this increment alone, with nothing else called in
		// between.
		token.CurrentTokens++;
		Assert.False(token.CanReceive);
		Assert.Equal(character >= 0, CharacterData.GetDataForID(character >= 0 ? character : 10).IsUnlocked());
		Assert.Equal(bike >= 0, BikeData.GetDataForID(bike >= 0 ? bike : 11).IsUnlocked);
		Assert.Equal(type == Tokens.TokenType.SANTA, GameData.UnlockedSanta);
		Assert.Equal(type == Tokens.TokenType.SKELETON, GameData.UnlockedSkeleton);
		// Of the three rows, only the Erica completion is expected to report this achievement.
		Assert.Equal(type == Tokens.TokenType.ERICA, AVGooglePlayInterface.Unlocked.Contains("CgkIh7O04PIPEAIQIg")); // "Legit..."
		GameData.UnlockedSanta = GameData.UnlockedSkeleton = false;
	}

	[Fact]
	public void CardRewards_TokenRewardOnlyWhileSomeTokenCanReceive()
	{
		Fresh();
		CardRewardsManager cards = new CardRewardsManager();
		// Over 3000 draws, both a character token and the 250k coin reward are expected at least
		// once, and 500 coins more often than 250k.
		List<CardRewards.RewardType> draws = Enumerable.Range(0, 3000).Select(i => cards.GetRandomCardReward().Reward).ToList();
		Assert.Contains(CardRewards.RewardType.characterToken, draws);
		Assert.Contains(CardRewards.RewardType.coins250k, draws);
		Assert.True(draws.Count(r => r == CardRewards.RewardType.coins500) > draws.Count(r => r == CardRewards.RewardType.coins250k));

		// With every token but Corey's full, Corey is the only one left that can receive, so all
		// 50 picks must return it.
		foreach (Tokens t in CardTokens.Where(t => t.Token != Tokens.TokenType.COREY))
			t.CurrentTokens = t.MaxTokens;
		Assert.All(Enumerable.Range(0, 50), i => Assert.Same(CoreyToken.Instance, cards.GetRandomTokenReward().token));
		// Five is expected to fill Corey as well, after which no token reward is left and 3000
		// more draws never give a character token.
		CoreyToken.Instance.CurrentTokens = 5;
		Assert.Null(cards.GetRandomTokenReward());
		Assert.DoesNotContain(CardRewards.RewardType.characterToken, Enumerable.Range(0, 3000).Select(i => cards.GetRandomCardReward().Reward));
	}

	[Theory]
	[InlineData(2024, 10, 25, false, true, 7)]
	[InlineData(2024, 12, 1, true, false, 31)]
	[InlineData(2024, 11, 15, false, false, 0)]
	public void Seasons_FromTheDate(int year, int month, int day, bool christmas, bool halloween, int daysLeft)
	{
		Func<DateTime> now = GameData.Now;
		// The test replaces the clock with 23:59 on the row's date and restores it in finally.
		// Rows: 25 October is Halloween with 7 days left, 1 December is Christmas with 31, and 15
		// November is neither.
		GameData.Now = () => new DateTime(year, month, day, 23, 59, 0);
		try
		{
			// The season flags and day counts are read only after LoadSavedData runs again under
			// the replaced clock.
			GameData.LoadSavedData();
			Assert.Equal(new[] { christmas, halloween }, new[] { GameData.ChristmasTime, GameData.HalloweenTime });
			Assert.Equal(daysLeft, christmas ? GameData.DaysRemainOfChristmas : GameData.DaysRemainOfHalloween);
			Assert.Equal(0, christmas ? GameData.DaysRemainOfHalloween : GameData.DaysRemainOfChristmas);
		}
		finally
		{
			GameData.Now = now;
		}
	}

	[Fact]
	public void Costumes_LackingOnesLockedMaxFirstFree()
	{
		Fresh();
		// Max has two prices, so costume 0 starts unlocked, costume 1 locked, and 2 and -1 fall
		// outside the range.
		CharacterData max = CharacterData.GetDataForID(0), leon = CharacterData.GetDataForID(1);
		Assert.True(max.IsUnlocked(0));
		Assert.False(max.IsUnlocked(1) || max.IsUnlocked(2) || max.IsUnlocked(-1));
		max.Unlock(1);
		Assert.True(max.IsUnlocked(1));
		leon.Unlock(1);
		Assert.False(leon.IsUnlocked(1)); // Leon has no second costume
		Assert.False(leon.IsUnlocked() || CharacterData.GetDataForID(3).IsUnlocked(0));
		CharacterData.Skeleton.Unlock(0);
		Assert.False(CharacterData.GetDataForID(17).IsUnlocked()); // same name, own key
	}

	[Fact]
	public void GemVideos_DailyAllowanceResetsOnANewDay()
	{
		Fresh();
		Func<DateTime> now = GameData.Now;
		try
		{
			// 23:50 on 5 March allows three videos and refuses a fourth; at 00:10 the next day the
			// count starts again, and two more still leave room.
			GameData.Now = () => new DateTime(2024, 3, 5, 23, 50, 0);
			for (int i = 0; i < 3; i++)
			{
				Assert.True(PlayerData.CanShowGemVideo());
				PlayerData.GemVideoWatched();
			}
			Assert.False(PlayerData.CanShowGemVideo());
			GameData.Now = () => new DateTime(2024, 3, 6, 0, 10, 0);
			Assert.True(PlayerData.CanShowGemVideo());
			PlayerData.GemVideoWatched();
			PlayerData.GemVideoWatched();
			Assert.True(PlayerData.CanShowGemVideo());
		}
		finally
		{
			GameData.Now = now;
		}
	}

	[Fact]
	public void Missions_ProgressSavedCappedAndCountedOnCompletion()
	{
		Fresh();
		// Four steps of 1 are expected to be saved under "MissionPurchaseAnItem" as 4. A further
		// +3 stops at 5, and only after that is achievement 17 and its Play Games step counted,
		// once.
		Mission purchase = Mission.CurrentMissions.First(m => m.Type == MissionType.PurchaseAnItem);
		for (int i = 0; i < 4; i++)
			Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1);
		Assert.Equal(4f, PlayerPrefs.GetFloat("MissionPurchaseAnItem"));
		Assert.Equal(0f, Achievements.AchievementsArray[17].Progress);
		Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 3);
		Assert.Equal(5f, purchase.Progress);
		Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1);
		Assert.Equal(1f, Achievements.AchievementsArray[17].Progress); // Mission Possible counts once
		Assert.Equal(1, AVGooglePlayInterface.Steps["CgkIh7O04PIPEAIQFA"]);
		// Only the mission whose type was passed moves; Revive stays at 0.
		Assert.Equal(0f, Mission.CurrentMissions.First(m => m.Type == MissionType.Revive).Progress);
	}
}
