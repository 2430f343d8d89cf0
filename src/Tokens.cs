/// <summary>
/// Collectible token counters. Each kind has one shared Tokens instance, held by the static holder
/// classes below. Counts are saved with PlayerData's signed ints under "Tokens" plus the kind name.
/// Setting CurrentTokens to MaxTokens or more unlocks the tied character and bike, credits the tied
/// achievement and sets the Santa or Skeleton flag; every set then saves. A character or bike id of
/// -1, or AchievementType.None, skips that part.
/// </summary>
public class Tokens
{
	public enum TokenType { BUBBLES, ERICA, COREY, BUBBLES_BIKE, ERICA_BIKE, COREY_BIKE, SANTA, SKELETON }

	public TokenType Token;
	public int MaxTokens;
	int m_CharacterId;
	int m_BikeId;
	AchievementType m_Achievement;

	public Tokens(TokenType token, int maxTokens, int characterId, int bikeId, AchievementType achievement)
	{
		Token = token;
		MaxTokens = maxTokens;
		m_CharacterId = characterId;
		m_BikeId = bikeId;
		m_Achievement = achievement;
	}

	public int CurrentTokens
	{
		// A missing or mismatched entry reads as 0.
		get { return PlayerData.GetIntSecure("Tokens" + Token); }
		set
		{
			PlayerData.SetIntSecure("Tokens" + Token, value);
			// Unlock runs on every assignment of MaxTokens or more, not only the first one to
			// reach it.
			if (value >= MaxTokens)
			{
				Unlock();
			}
			PlayerData.SaveAll();
		}
	}

	public bool CanReceive
	{
		get { return CurrentTokens < MaxTokens; }
	}

	void Unlock()
	{
		if (m_CharacterId >= 0)
		{
			CharacterData.GetDataForID(m_CharacterId).Unlock(0);
		}
		if (m_BikeId >= 0)
		{
			BikeData.GetDataForID(m_BikeId).Unlock();
		}
		if (m_Achievement != AchievementType.None)
		{
			Achievements.AddProgressToAchievements(m_Achievement, 1f);
		}
		// |= leaves a flag that is already set; only a Santa or Skeleton token can turn its own
		// flag on.
		GameData.UnlockedSanta |= Token == TokenType.SANTA;
		GameData.UnlockedSkeleton |= Token == TokenType.SKELETON;
	}
}

/// <summary>
/// Character tokens need 5 and unlock only a character, with an achievement.
/// </summary>
public static class BubblesToken { public static Tokens Instance = new Tokens(Tokens.TokenType.BUBBLES, 5, BMXCharacterBikeIds.MONKEY, -1, AchievementType.UnlockBubbles); }
public static class EricaToken { public static Tokens Instance = new Tokens(Tokens.TokenType.ERICA, 5, BMXCharacterBikeIds.ERICA, -1, AchievementType.UnlockErica); }
public static class CoreyToken { public static Tokens Instance = new Tokens(Tokens.TokenType.COREY, 5, BMXCharacterBikeIds.COREY, -1, AchievementType.UnlockCorey); }
/// <summary>
/// Bike tokens need 5 and unlock only a bike, with an achievement.
/// </summary>
public static class BubblesBikeToken { public static Tokens Instance = new Tokens(Tokens.TokenType.BUBBLES_BIKE, 5, -1, BMXCharacterBikeIds.MONKEY_BIKE, AchievementType.UnlockChimpizza); }
public static class EricaBikeToken { public static Tokens Instance = new Tokens(Tokens.TokenType.ERICA_BIKE, 5, -1, BMXCharacterBikeIds.ERICA_BIKE, AchievementType.UnlockDiva); }
public static class CoreyBikeToken { public static Tokens Instance = new Tokens(Tokens.TokenType.COREY_BIKE, 5, -1, BMXCharacterBikeIds.COREY_BIKE, AchievementType.UnlockGreySkull); }
/// <summary>
/// Santa and Skeleton need 10 and unlock both a character and a bike, with no achievement.
/// </summary>
public static class SantaToken { public static Tokens Instance = new Tokens(Tokens.TokenType.SANTA, 10, BMXCharacterBikeIds.SANTA, BMXCharacterBikeIds.SANTA_BIKE, AchievementType.None); }
public static class SkeletonToken { public static Tokens Instance = new Tokens(Tokens.TokenType.SKELETON, 10, BMXCharacterBikeIds.SKELETON, BMXCharacterBikeIds.SKELETON_BIKE, AchievementType.None); }
