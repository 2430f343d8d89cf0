/*
 * Defines the in-app products and what buying each one grants. Coin and gem packs come from two
 * helpers, and the other three products call into the scene's MenuCharacterSelect. Grants change
 * GameData's counters and mirror them into PlayerData. Complete runs the grant, saves, then calls
 * OnBought.
 */
using System;
using UnityEngine;
using AVInAppPurchases;

namespace AVInAppPurchases
{
	public delegate void InAppBoughtFunction();

	public class InAppProduct
	{
		public string Id;
		public string Price = "";
		public string Display;
		public InAppBoughtFunction OnBought;
		internal Action Grant;

		/// <summary>
		/// Order matters: the grant and the save happen before OnBought, so a callback sees the
		/// saved totals.
		/// </summary>
		public void Complete()
		{
			Grant();
			PlayerData.SaveAll();
			if (OnBought != null)
			{
				OnBought();
			}
		}
	}
}

public static class AVAppConstants
{
	public static InAppProduct[] InAppPurchases =
	{
		CoinPack(10000), CoinPack(30000), CoinPack(75000), CoinPack(200000), CoinPack(500000),
		GemPack(25), GemPack(75), GemPack(200), GemPack(500),
		new InAppProduct { Id = "resource_pack", Display = "Daredevil Resource Pack", Grant = BuyResourcePack },
		new InAppProduct { Id = "santa_pack", Display = "Santa Pack", Grant = BuySanta },
		new InAppProduct { Id = "skeleton_pack", Display = "Skeleton Pack", Grant = BuySkeleton },
	};

	static InAppProduct CoinPack(int coins)
	{
		// For example, 10000 gives the id coins_10000 and, in a culture that uses a comma
		// separator, the display 10,000 Coins.
		return new InAppProduct { Id = "coins_" + coins, Display = coins.ToString("N0") + " Coins", Grant = () => AddCoinsAndGems(coins, 0) };
	}

	static InAppProduct GemPack(int gems)
	{
		return new InAppProduct { Id = "gems_" + gems, Display = gems + " Gems", Grant = () => AddCoinsAndGems(0, gems) };
	}

	static void AddCoinsAndGems(int coins, int gems)
	{
		GameData.CoinsToSpend += coins;
		PlayerData.Coins = GameData.CoinsToSpend;
		GameData.GemsToSpend += gems;
		PlayerData.Gems = GameData.GemsToSpend;
	}

	static MenuCharacterSelect CharacterSelect()
	{
		return UnityEngine.Object.FindObjectOfType(typeof(MenuCharacterSelect)) as MenuCharacterSelect;
	}

	static void BuyResourcePack()
	{
		CharacterSelect().BuyResourcePack();
		Achievements.AddProgressToAchievements(AchievementType.UnlockJohnny, 1f);
	}

	static void BuySanta()
	{
		// Santa adds MenuSantaPopup's reward amounts to coins, gems, helmets, rockets and boosts,
		// then calls MenuCharacterSelect.BuySanta.
		AddCoinsAndGems(MenuSantaPopup.CoinReward, MenuSantaPopup.GemReward);
		GameData.HelmetQuantity += MenuSantaPopup.HelmetReward;
		PlayerData.Helmet = GameData.HelmetQuantity;
		GameData.DeathRocketQuantity += MenuSantaPopup.RocketReward;
		PlayerData.DeathRocket = GameData.DeathRocketQuantity;
		GameData.SuperBoostQuantity += MenuSantaPopup.HelicopterReward;
		PlayerData.SuperBoost = GameData.SuperBoostQuantity;
		CharacterSelect().BuySanta();
	}

	static void BuySkeleton()
	{
		CharacterSelect().BuySkeleton();
	}
}
