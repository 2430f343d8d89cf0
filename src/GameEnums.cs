/*
 * Shared enums for game, player, achievement and mission states, plus the obstacle component whose
 * animationType is passed to the rider's death animation when it hits.
 */
using UnityEngine;

public enum GameState { MainMenu, Playing, Pause }

public enum PlayerState { Running, OnHill, MegaRamp, Halfpipe, BoostHelicopter, BoostHelicopterStart, Flying, DeathRocket, Grinding }

public enum AchievementType
{
	None, Resurrect, RideAsCheetahOnCheetah, AirTime, SpendCoins, CollectExactCoins, HaveCoins, Crash, UseAllPowerups, UseAllConsumables,
	BuyConsumable, BuyBike, CompleteMission, PostFacebookScore, UpgradePowerup, RankUp, HaveFriends, UnlockJohnny, PurchaseASkin,
	UnlockCorey, UnlockDiva, UnlockErica, UnlockGreySkull, UnlockChimpizza, UnlockBubbles
}

public enum MissionType { BeatFriendsScore, PurchaseAnItem, Revive }

public enum CutsceneCameraTransform { AGR2_MAINMENU }

public class AGObstacleDefinition : MonoBehaviour
{
	/// <summary>
	/// BikeBlastScene.Hit parses its argument against these names, so the hit command is
	/// case-sensitive.
	/// </summary>
	public enum AnimationType { DEFAULT, HIT_LARGE, HIT_DUCK, HIT_JUMP, HIT_MOVING, HIT_BANANA, SWIM }

	public AnimationType animationType;
}
