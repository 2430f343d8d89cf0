/*
 * Picks card rewards by weight, and picks tokens at random among those still receivable, returning
 * null when there are none. The last reward type, characterToken, can only come up while some
 * token is receivable.
 */
using System.Collections.Generic;

public class CardRewards
{
	public enum RewardType
	{
		coins250k, coins10k, coins5k, coins2k, coins1k, coins500, coins400, coins300, coins200, gems5, gems2, gems1,
		headStart5, headStart3, headStart1, bonusBlast1, bonusBlast3, bonusBlast5, helmets10, helmets5, helmets3, helmets2, helmets1, characterToken
	}

	public RewardType Reward;
}

public class TokenRewards
{
	public Tokens token;
}

public class CardRewardsManager
{
	// One weight per RewardType, in its order.
	static readonly int[] m_Weights = { 1, 3, 5, 8, 10, 12, 12, 12, 12, 2, 4, 6, 2, 4, 8, 8, 4, 2, 1, 3, 5, 7, 10, 10 };

	static readonly Tokens[] m_CardTokens = { BubblesToken.Instance, EricaToken.Instance, CoreyToken.Instance, BubblesBikeToken.Instance, EricaBikeToken.Instance, CoreyBikeToken.Instance };

	List<Tokens> ReceivableTokens()
	{
		List<Tokens> tokens = new List<Tokens>();
		foreach (Tokens token in m_CardTokens)
		{
			if (token.CanReceive)
			{
				tokens.Add(token);
			}
		}
		return tokens;
	}

	public CardRewards GetRandomCardReward()
	{
		int count = ReceivableTokens().Count > 0 ? m_Weights.Length : m_Weights.Length - 1;
		int total = 0;
		for (int i = 0; i < count; i++)
		{
			total += m_Weights[i];
		}
		int pick = UnityEngine.Random.Range(0, total);
		int reward = 0;
		// Walks the weights until pick falls inside one; the 24 weights sum to 151, or 141 without
		// the token's 10. For pick 5, it passes 1 and 3, leaving 1, which is below 5, so the
		// reward is coins5k.
		while (pick >= m_Weights[reward])
		{
			pick -= m_Weights[reward];
			reward++;
		}
		return new CardRewards { Reward = (CardRewards.RewardType)reward };
	}

	public TokenRewards GetRandomTokenReward()
	{
		List<Tokens> tokens = ReceivableTokens();
		return tokens.Count == 0 ? null : new TokenRewards { token = tokens[UnityEngine.Random.Range(0, tokens.Count)] };
	}
}
