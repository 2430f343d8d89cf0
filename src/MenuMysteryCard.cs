/*
 * Runs a pick-one-of-three mystery card screen. Show puts the three cards back at their stored
 * positions and freezes their "Show" clips, then AnimatedShow and ShowCards deal the cards one
 * after another, and only then are clicks allowed. A card click draws a random reward from a
 * CardRewardsManager. The chosen card's MysteryCard entry shows the matching sprite and text and
 * adds the reward to GameData and PlayerData. The drawn reward is kept in previousReward, and a
 * drawn token in the static previousToken, so that when a rewarded video returns with the
 * "mysteryRewardDoubler" id, GetCardRewardForDoubler can grant the same reward again. Leaving goes
 * through BackButtonOnClick, which either pops the menu or opens the character unlock menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuMysteryCard : IMenu
{
	/// <summary>
	/// Created once in Start and reused for every draw; card rewards and token rewards both come
	/// from it.
	/// </summary>
	CardRewardsManager cardRewardsManager;

	public GameObject Starburst;

	public tk2dUIItem TapToContinue;

	/// <summary>
	/// Start, Show and the click handlers index entries 0, 1 and 2 directly, so at least three
	/// entries must be assigned.
	/// </summary>
	public MysteryCard[] Cards;

	public tk2dUIItem CardButton0;

	public tk2dUIItem CardButton1;

	public tk2dUIItem CardButton2;

	public tk2dUIItem DoubleReward;

	public GameObject Holder;

	public GameObject ChooseACard;

	public GameObject YouWon;

	/// <summary>
	/// Reward of the last card picked; GetCardRewardForDoubler grants it again, so a card click
	/// must set it before the doubler video returns.
	/// </summary>
	CardRewards previousReward;

	public tk2dTextMesh PrizeText;

	public tk2dTextMesh PrizeTextBack;

	/// <summary>
	/// Set when a token draw leaves that token unable to receive more. BackButtonOnClick reads it
	/// to choose between a plain pop and the unlock menu, then clears it. Being static, it is
	/// shared by all instances, and Show resets it to false.
	/// </summary>
	[HideInInspector]
	public static bool UnlockedCharacter = false;

	/// <summary>
	/// Token type handed to the unlock menu; it only matters while UnlockedCharacter is true.
	/// </summary>
	public static Tokens.TokenType UnlockedCharacterType;

	/// <summary>
	/// Local position that the picked card's parent is tweened to.
	/// </summary>
	Vector3 CenterCardPosition = new Vector3(56.22629f, -1.649f, -0.2906048f);

	/// <summary>
	/// Captured in Start from each card's parent, so ResetForAnimation can undo the centring tween
	/// before the next showing.
	/// </summary>
	Vector3 initialCard0Position;

	Vector3 initialCard1Position;

	Vector3 initialCard2Position;

	/// <summary>
	/// True while AnimatedShow or AnimatedHide is waiting; BackButtonOnClick ignores presses during
	/// that time.
	/// </summary>
	private bool isAnimating;

	/// <summary>
	/// Gates the card buttons. It stays false until ShowCards has dealt all three cards and becomes
	/// false again after the first pick, so only one card per showing grants a reward.
	/// </summary>
	private bool canClick;

	private bool isShowing;

	/// <summary>
	/// Inspector-serializable set of one card's objects: the card root, one sprite per reward kind,
	/// and the amount label on the card face.
	/// </summary>
	[System.Serializable]
	public class MysteryCard
	{
		public GameObject Card;

		public GameObject CoinsSprite1;

		public GameObject CoinsSprite2;

		public GameObject CoinsSprite3;

		public GameObject CoinsSprite4;

		public GameObject HelmetSprite;

		public GameObject BonusBlastSprite;

		public GameObject HelicopterSprite;

		public GameObject GemsSprite;

		public GameObject BubblesSprite;

		public GameObject EricaSprite;

		public GameObject CoreySprite;

		public GameObject BubblesBikeSprite;

		public GameObject EricaBikeSprite;

		public GameObject CoreyBikeSprite;

		public tk2dTextMesh amount;

		/// <summary>
		/// Hides every reward sprite first, so only the sprite for this reward is left visible,
		/// whatever the card showed before. Each branch grants the reward as well as showing it: it
		/// adds to the GameData counter and copies the total into PlayerData. Character tokens go
		/// through GetTokenType. A reward type with no case leaves the sprites hidden and the texts
		/// unchanged. reward and rewardBack are the menu's shared prize labels, not this card's.
		/// </summary>
		public void SetSpriteAndTextForReward(CardRewardsManager manager, CardRewards cardReward, tk2dTextMesh reward, tk2dTextMesh rewardBack)
		{
			this.CoinsSprite1.SetActive(false);
			this.CoinsSprite2.SetActive(false);
			this.CoinsSprite3.SetActive(false);
			this.CoinsSprite4.SetActive(false);
			this.HelmetSprite.SetActive(false);
			this.BonusBlastSprite.SetActive(false);
			this.HelicopterSprite.SetActive(false);
			this.GemsSprite.SetActive(false);
			this.BubblesSprite.SetActive(false);
			this.EricaSprite.SetActive(false);
			this.CoreySprite.SetActive(false);
			this.BubblesBikeSprite.SetActive(false);
			this.EricaBikeSprite.SetActive(false);
			this.CoreyBikeSprite.SetActive(false);
			switch (cardReward.Reward)
			{
				case CardRewards.RewardType.coins250k:
					{
						this.CoinsSprite4.SetActive(true);
						this.amount.text = "x250k ";
						reward.text = "250,000 COINS!";
						GameData.CoinsToSpend += 250000;
						PlayerData.Coins = GameData.CoinsToSpend;
						break;
					}
				case CardRewards.RewardType.coins10k:
					{
						this.CoinsSprite3.SetActive(true);
						this.amount.text = "x10k ";
						reward.text = "10,000 COINS!";
						GameData.CoinsToSpend += 10000;
						PlayerData.Coins = GameData.CoinsToSpend;
						break;
					}
				case CardRewards.RewardType.coins5k:
					{
						this.CoinsSprite2.SetActive(true);
						this.amount.text = "x5k ";
						reward.text = "5,000 COINS!";
						GameData.CoinsToSpend += 5000;
						PlayerData.Coins = GameData.CoinsToSpend;
						break;
					}
				case CardRewards.RewardType.coins2k:
					{
						this.CoinsSprite1.SetActive(true);
						this.amount.text = "x2k ";
						reward.text = "2,000 COINS!";
						GameData.CoinsToSpend += 2000;
						PlayerData.Coins = GameData.CoinsToSpend;
						break;
					}
				case CardRewards.RewardType.coins1k:
					{
						this.CoinsSprite1.SetActive(true);
						this.amount.text = "x1k ";
						reward.text = "1,000 COINS!";
						GameData.CoinsToSpend += 1000;
						PlayerData.Coins = GameData.CoinsToSpend;
						break;
					}
				case CardRewards.RewardType.coins500:
					{
						this.CoinsSprite1.SetActive(true);
						this.amount.text = "x500 ";
						reward.text = "500 COINS!";
						GameData.CoinsToSpend += 500;
						PlayerData.Coins = GameData.CoinsToSpend;
						break;
					}
				case CardRewards.RewardType.coins400:
					{
						this.CoinsSprite1.SetActive(true);
						this.amount.text = "x400 ";
						reward.text = "400 COINS!";
						GameData.CoinsToSpend += 400;
						PlayerData.Coins = GameData.CoinsToSpend;
						break;
					}
				case CardRewards.RewardType.coins300:
					{
						this.CoinsSprite1.SetActive(true);
						this.amount.text = "x300 ";
						reward.text = "300 COINS!";
						GameData.CoinsToSpend += 300;
						PlayerData.Coins = GameData.CoinsToSpend;
						break;
					}
				case CardRewards.RewardType.coins200:
					{
						this.CoinsSprite1.SetActive(true);
						this.amount.text = "x200 ";
						reward.text = "200 COINS!";
						GameData.CoinsToSpend += 200;
						PlayerData.Coins = GameData.CoinsToSpend;
						break;
					}
				case CardRewards.RewardType.gems5:
					{
						this.GemsSprite.SetActive(true);
						this.amount.text = "x5 ";
						reward.text = "5 GEMS!";
						GameData.GemsToSpend += 5;
						PlayerData.Gems = GameData.GemsToSpend;
						break;
					}
				case CardRewards.RewardType.gems2:
					{
						this.GemsSprite.SetActive(true);
						this.amount.text = "x2 ";
						reward.text = "2 GEMS!";
						GameData.GemsToSpend += 2;
						PlayerData.Gems = GameData.GemsToSpend;
						break;
					}
				case CardRewards.RewardType.gems1:
					{
						this.GemsSprite.SetActive(true);
						this.amount.text = "x1 ";
						reward.text = "1 GEM!";
						GameData.GemsToSpend++;
						PlayerData.Gems = GameData.GemsToSpend;
						break;
					}
				case CardRewards.RewardType.headStart5:
					{
						this.HelicopterSprite.SetActive(true);
						this.amount.text = "x5 ";
						reward.text = "5 SUPER BOOSTS!";
						GameData.SuperBoostQuantity += 5;
						PlayerData.SuperBoost = GameData.SuperBoostQuantity;
						break;
					}
				case CardRewards.RewardType.headStart3:
					{
						this.HelicopterSprite.SetActive(true);
						this.amount.text = "x3 ";
						reward.text = "3 SUPER BOOSTS!";
						GameData.SuperBoostQuantity += 3;
						PlayerData.SuperBoost = GameData.SuperBoostQuantity;
						break;
					}
				case CardRewards.RewardType.headStart1:
					{
						this.HelicopterSprite.SetActive(true);
						this.amount.text = "x1 ";
						reward.text = "1 SUPER BOOST!";
						GameData.SuperBoostQuantity++;
						PlayerData.SuperBoost = GameData.SuperBoostQuantity;
						break;
					}
				case CardRewards.RewardType.bonusBlast1:
					{
						this.BonusBlastSprite.SetActive(true);
						this.amount.text = "x1 ";
						reward.text = "1 BONUS BLAST!";
						GameData.DeathRocketQuantity++;
						PlayerData.DeathRocket = GameData.DeathRocketQuantity;
						break;
					}
				case CardRewards.RewardType.bonusBlast3:
					{
						this.BonusBlastSprite.SetActive(true);
						this.amount.text = "x3 ";
						reward.text = "3 BONUS BLASTS!";
						GameData.DeathRocketQuantity += 3;
						PlayerData.DeathRocket = GameData.DeathRocketQuantity;
						break;
					}
				case CardRewards.RewardType.bonusBlast5:
					{
						this.BonusBlastSprite.SetActive(true);
						this.amount.text = "x5 ";
						reward.text = "5 BONUS BLASTS!";
						GameData.DeathRocketQuantity += 5;
						PlayerData.DeathRocket = GameData.DeathRocketQuantity;
						break;
					}
				case CardRewards.RewardType.helmets10:
					{
						this.HelmetSprite.SetActive(true);
						this.amount.text = "x10 ";
						reward.text = "10 HELMETS!";
						GameData.HelmetQuantity += 10;
						PlayerData.Helmet = GameData.HelmetQuantity;
						break;
					}
				case CardRewards.RewardType.helmets5:
					{
						this.HelmetSprite.SetActive(true);
						this.amount.text = "x5 ";
						reward.text = "5 HELMETS!";
						GameData.HelmetQuantity += 5;
						PlayerData.Helmet = GameData.HelmetQuantity;
						break;
					}
				case CardRewards.RewardType.helmets3:
					{
						this.HelmetSprite.SetActive(true);
						this.amount.text = "x3 ";
						reward.text = "3 HELMETS!";
						GameData.HelmetQuantity += 3;
						PlayerData.Helmet = GameData.HelmetQuantity;
						break;
					}
				case CardRewards.RewardType.helmets2:
					{
						this.HelmetSprite.SetActive(true);
						this.amount.text = "x2 ";
						reward.text = "2 HELMETS!";
						GameData.HelmetQuantity += 2;
						PlayerData.Helmet = GameData.HelmetQuantity;
						break;
					}
				case CardRewards.RewardType.helmets1:
					{
						this.HelmetSprite.SetActive(true);
						this.amount.text = "x1 ";
						reward.text = "1 HELMET!";
						GameData.HelmetQuantity++;
						PlayerData.Helmet = GameData.HelmetQuantity;
						break;
					}
				case CardRewards.RewardType.characterToken:
					{
						this.GetTokenType(manager, reward);
						break;
					}
			}
			// The back label mirrors whatever text the matching branch wrote to the front label.
			rewardBack.text = reward.text;
			// Scales the amount label by text length, counting the trailing space. For example,
			// "x5 " has 3 characters and gets 0.07, "x10 " has 4 and gets 0.06, and "x250k " has 6
			// and gets 0.04.
			if (this.amount.text.Length < 4)
			{
				this.amount.scale = new Vector3(0.07f, 0.07f, 0.07f);
			}
			else if (this.amount.text.Length < 5)
			{
				this.amount.scale = new Vector3(0.06f, 0.06f, 0.06f);
			}
			else
			{
				this.amount.scale = new Vector3(0.04f, 0.04f, 0.04f);
			}
			// Every branch, tokens included, falls through to this save.
			PlayerData.SaveAll();
		}

		/// <summary>
		/// Draws a random token from the manager and stores it in the static previousToken for the
		/// doubler. It adds one to the token's count before testing CanReceive, so the draw that
		/// fills the token sets the unlock flag and type. Amount text, prize text and sprite are
		/// set for six token types; any other type leaves them as they were.
		/// </summary>
		public void GetTokenType(CardRewardsManager manager, tk2dTextMesh reward)
		{
			TokenRewards tokenReward = manager.GetRandomTokenReward();
			MenuMysteryCard.previousToken = tokenReward;
			tokenReward.token.CurrentTokens++;
			switch (tokenReward.token.Token)
			{
				case Tokens.TokenType.ERICA:
					{
						this.amount.text = "x1 ";
						reward.text = "1 ERICA TOKEN!";
						this.EricaSprite.SetActive(true);
						break;
					}
				case Tokens.TokenType.COREY:
					{
						this.amount.text = "x1 ";
						reward.text = "1 COREY TOKEN!";
						this.CoreySprite.SetActive(true);
						break;
					}
				case Tokens.TokenType.BUBBLES:
					{
						this.amount.text = "x1 ";
						reward.text = "1 BUBBLES TOKEN!";
						this.BubblesSprite.SetActive(true);
						break;
					}
				case Tokens.TokenType.ERICA_BIKE:
					{
						this.amount.text = "x1 ";
						reward.text = "1 DIVA TOKEN!";
						this.EricaBikeSprite.SetActive(true);
						break;
					}
				case Tokens.TokenType.COREY_BIKE:
					{
						this.amount.text = "x1 ";
						reward.text = "1 GREYSKULL TOKEN!";
						this.CoreyBikeSprite.SetActive(true);
						break;
					}
				case Tokens.TokenType.BUBBLES_BIKE:
					{
						this.amount.text = "x1 ";
						reward.text = "1 CHIMPIZZA TOKEN!";
						this.BubblesBikeSprite.SetActive(true);
						break;
					}
			}
			if (!tokenReward.token.CanReceive)
			{
				MenuMysteryCard.UnlockedCharacter = true;
				MenuMysteryCard.UnlockedCharacterType = tokenReward.token.Token;
			}
		}
	}

	/// <summary>
	/// Static so that GetTokenType, which runs on a MysteryCard with no reference to the menu, can
	/// set it; GetCardRewardForDoubler reads it for token rewards.
	/// </summary>
	public static TokenRewards previousToken = null;

	/// <summary>
	/// The buttons map one-to-one onto Cards 0, 1 and 2 through the handlers CardButton1OnClick,
	/// CardButton2OnClick and CardButton3OnClick. Card positions are read here, before any tween
	/// can move them. VideoShown is subscribed to every watched-video event from the ads manager.
	/// </summary>
	private void Start()
	{
		this.CardButton0.OnClick += new Action(this.CardButton1OnClick);
		this.CardButton1.OnClick += new Action(this.CardButton2OnClick);
		this.CardButton2.OnClick += new Action(this.CardButton3OnClick);
		this.TapToContinue.OnClick += new Action(this.TapToContinueOnClick);
		this.DoubleReward.OnClick += new Action(this.DoubleRewardOnClick);
		this.initialCard0Position = this.Cards[0].Card.transform.parent.localPosition;
		this.initialCard1Position = this.Cards[1].Card.transform.parent.localPosition;
		this.initialCard2Position = this.Cards[2].Card.transform.parent.localPosition;
		this.cardRewardsManager = new CardRewardsManager();
		AVUnityAdsManager.Instance.OnVideoWatched += new Action<string>(this.VideoShown);
	}

	/// <summary>
	/// Order matters here. The cards are put back in place, and each "Show" clip is rewound,
	/// started and frozen at speed 0 so it holds its first frame. The cards are then deactivated so
	/// that ShowCards can reveal them one at a time. canClick stays false until the dealing ends.
	/// </summary>
	public override void Show()
	{
		base.Show();
		this.TapToContinue.gameObject.SetActive(false);
		MenuMysteryCard.UnlockedCharacter = false;
		this.ResetForAnimation();
		this.ChooseACard.SetActive(true);
		this.YouWon.SetActive(false);
		this.DoubleReward.gameObject.SetActive(false);
		this.Starburst.GetComponent<Animation>().Play("Start");
		this.Starburst.GetComponent<Animation>().PlayQueued("Spin");
		this.canClick = false;
		this.Cards[0].Card.GetComponent<Animation>().Rewind("Show");
		this.Cards[1].Card.GetComponent<Animation>().Rewind("Show");
		this.Cards[2].Card.GetComponent<Animation>().Rewind("Show");
		this.Cards[0].Card.GetComponent<Animation>().Play("Show");
		this.Cards[1].Card.GetComponent<Animation>().Play("Show");
		this.Cards[2].Card.GetComponent<Animation>().Play("Show");
		this.Cards[0].Card.GetComponent<Animation>()["Show"].speed = 0f;
		this.Cards[1].Card.GetComponent<Animation>()["Show"].speed = 0f;
		this.Cards[2].Card.GetComponent<Animation>()["Show"].speed = 0f;
		this.Cards[0].Card.SetActive(false);
		this.Cards[1].Card.SetActive(false);
		this.Cards[2].Card.SetActive(false);
		// AnimatedShow runs first and starts ShowCards from its finish action, so dealing begins
		// about 0.3 s after Show.
		base.StartCoroutine(this.AnimatedShow(() =>
		{
			base.StartCoroutine(this.ShowCards());
		}));
	}

	/// <summary>
	/// Deals cards 0, 1 and 2 at 0.3 s intervals, each with a whoosh, by reactivating it and
	/// running its "Show" clip at speed 1. Clicks open 0.3 s after the last card, about 0.9 s after
	/// this starts.
	/// </summary>
	private IEnumerator ShowCards()
	{
		this.Cards[0].Card.SetActive(true);
		this.Cards[0].Card.GetComponent<Animation>().Play("Show");
		this.Cards[0].Card.GetComponent<Animation>()["Show"].speed = 1f;
		GameAudioController.PlayCardWhoosh();
		yield return new WaitForSeconds(0.3f);
		GameAudioController.PlayCardWhoosh();
		this.Cards[1].Card.SetActive(true);
		this.Cards[1].Card.GetComponent<Animation>().Play("Show");
		this.Cards[1].Card.GetComponent<Animation>()["Show"].speed = 1f;
		yield return new WaitForSeconds(0.3f);
		GameAudioController.PlayCardWhoosh();
		this.Cards[2].Card.SetActive(true);
		this.Cards[2].Card.GetComponent<Animation>().Play("Show");
		this.Cards[2].Card.GetComponent<Animation>()["Show"].speed = 1f;
		yield return new WaitForSeconds(0.3f);
		this.canClick = true;
	}

	/// <summary>
	/// Resets positions again, then stops all card animations after 0.05 s. After another 0.25 s it
	/// calls finishAction. isAnimating stays true for the whole 0.3 s.
	/// </summary>
	private IEnumerator AnimatedShow(Action finishAction)
	{
		this.isAnimating = true;
		this.ResetForAnimation();
		yield return new WaitForSeconds(0.05f);
		this.Cards[0].Card.GetComponent<Animation>().Stop();
		this.Cards[1].Card.GetComponent<Animation>().Stop();
		this.Cards[2].Card.GetComponent<Animation>().Stop();
		yield return new WaitForSeconds(0.25f);
		this.isAnimating = false;
		finishAction();
		yield break;
	}

	/// <summary>
	/// Also undoes any change to the holder's scale.
	/// </summary>
	private void ResetForAnimation()
	{
		this.Holder.transform.localScale = Vector3.one;
		this.Cards[0].Card.transform.parent.localPosition = this.initialCard0Position;
		this.Cards[1].Card.transform.parent.localPosition = this.initialCard1Position;
		this.Cards[2].Card.transform.parent.localPosition = this.initialCard2Position;
	}

	/// <summary>
	/// Only waits 0.3 s with isAnimating set before running finishAction; nothing is tweened here.
	/// </summary>
	public IEnumerator AnimatedHide(Action finishAction)
	{
		this.isAnimating = true;
		yield return new WaitForSeconds(0.3f);
		this.isAnimating = false;
		finishAction();
		yield break;
	}

	private void TapToContinueOnClick()
	{
		this.BackButtonOnClick();
	}

	/// <summary>
	/// The continue prompt appears 1 s after a pick. OnBackButtonPressed only acts once the prompt
	/// is active.
	/// </summary>
	private IEnumerator DelayedExit()
	{
		yield return new WaitForSeconds(1f);
		this.TapToContinue.gameObject.SetActive(true);
		yield break;
	}

	/// <summary>
	/// Shared follow-up for all three card handlers: swaps the headings, offers the double-reward
	/// button and schedules the continue prompt.
	/// </summary>
	private void CardClicked()
	{
		this.ChooseACard.SetActive(false);
		this.YouWon.SetActive(true);
		this.DoubleReward.gameObject.SetActive(true);
		GameAudioController.PlayCardFlipPop();
		base.StartCoroutine(this.DelayedExit());
	}

	/// <summary>
	/// Starts the doubler video and hides the cards; the second grant happens later, in VideoShown.
	/// </summary>
	private void DoubleRewardOnClick()
	{
		AVUnityAdsManager.Instance.ShowVideo("mysteryRewardDoubler");
		this.Cards[0].Card.SetActive(false);
		this.Cards[1].Card.SetActive(false);
		this.Cards[2].Card.SetActive(false);
	}

	/// <summary>
	/// Receives every watched video from the ads manager and acts only for the doubler id when no
	/// dialog is open. GetCardRewardForDoubler is evaluated while the message is built, so the
	/// reward is granted before the box appears. Pressing OK leaves the screen.
	/// </summary>
	private void VideoShown(string watched)
	{
		if (watched == "mysteryRewardDoubler" && !AVMsgBox.IsShowingDialog())
		{
			this.Cards[0].Card.SetActive(false);
			this.Cards[1].Card.SetActive(false);
			this.Cards[2].Card.SetActive(false);
			this.DoubleReward.gameObject.SetActive(false);
			AVMsgBox.Show("Reward ", "Congratulations you earned " + this.GetCardRewardForDoubler(), AVMsgBoxType.OK, (response) =>
			{
				this.BackButtonOnClick();
			});
		}
	}

	/// <summary>
	/// Handles Cards[0]: draw, apply to the card (which grants and saves), headings and prompt,
	/// play animations, tween to the centre, then lock clicks.
	/// </summary>
	private void CardButton1OnClick()
	{
		if (this.canClick)
		{
			this.previousReward = this.cardRewardsManager.GetRandomCardReward();
			this.Cards[0].SetSpriteAndTextForReward(this.cardRewardsManager, this.previousReward, this.PrizeText, this.PrizeTextBack);
			this.CardClicked();
			this.Cards[0].Card.animation.Play("Rotate");
			this.Cards[1].Card.animation.Play("Hide");
			this.Cards[2].Card.animation.Play("Hide");
			AVUtility.TweenPositionEaseInOut(this.Cards[0].Card.transform.parent.gameObject, TWEEN_POSITION_TIME, this.CenterCardPosition);
			this.canClick = false;
		}
	}

	/// <summary>
	/// Same flow as for Cards[0], applied to Cards[1]; this handler tweens no position.
	/// </summary>
	private void CardButton2OnClick()
	{
		if (this.canClick)
		{
			this.previousReward = this.cardRewardsManager.GetRandomCardReward();
			this.Cards[1].SetSpriteAndTextForReward(this.cardRewardsManager, this.previousReward, this.PrizeText, this.PrizeTextBack);
			this.CardClicked();
			this.Cards[1].Card.animation.Play("Rotate");
			this.Cards[0].Card.animation.Play("Hide");
			this.Cards[2].Card.animation.Play("Hide");
			this.canClick = false;
		}
	}

	/// <summary>
	/// Same flow as for Cards[0], applied to Cards[2], including the tween to CenterCardPosition.
	/// </summary>
	private void CardButton3OnClick()
	{
		if (this.canClick)
		{
			this.previousReward = this.cardRewardsManager.GetRandomCardReward();
			this.Cards[2].SetSpriteAndTextForReward(this.cardRewardsManager, this.previousReward, this.PrizeText, this.PrizeTextBack);
			this.CardClicked();
			this.Cards[2].Card.animation.Play("Rotate");
			this.Cards[0].Card.animation.Play("Hide");
			this.Cards[1].Card.animation.Play("Hide");
			AVUtility.TweenPositionEaseInOut(this.Cards[2].Card.transform.parent.gameObject, TWEEN_POSITION_TIME, this.CenterCardPosition);
			this.canClick = false;
		}
	}

	/// <summary>
	/// Grants previousReward a second time. Each branch adds the same amount again to GameData,
	/// copies it to PlayerData and returns the text for the message box. An unmatched type returns
	/// an empty string. No sprites or card labels change here.
	/// </summary>
	private string GetCardRewardForDoubler()
	{
		string rewardText = string.Empty;
		switch (this.previousReward.Reward)
		{
			case CardRewards.RewardType.coins250k:
				{
					rewardText = "250,000 COINS!";
					GameData.CoinsToSpend += 250000;
					PlayerData.Coins = GameData.CoinsToSpend;
					break;
				}
			case CardRewards.RewardType.coins10k:
				{
					rewardText = "10,000 COINS!";
					GameData.CoinsToSpend += 10000;
					PlayerData.Coins = GameData.CoinsToSpend;
					break;
				}
			case CardRewards.RewardType.coins5k:
				{
					rewardText = "5,000 COINS!";
					GameData.CoinsToSpend += 5000;
					PlayerData.Coins = GameData.CoinsToSpend;
					break;
				}
			case CardRewards.RewardType.coins2k:
				{
					rewardText = "2,000 COINS!";
					GameData.CoinsToSpend += 2000;
					PlayerData.Coins = GameData.CoinsToSpend;
					break;
				}
			case CardRewards.RewardType.coins1k:
				{
					rewardText = "1,000 COINS!";
					GameData.CoinsToSpend += 1000;
					PlayerData.Coins = GameData.CoinsToSpend;
					break;
				}
			case CardRewards.RewardType.coins500:
				{
					rewardText = "500 COINS!";
					GameData.CoinsToSpend += 500;
					PlayerData.Coins = GameData.CoinsToSpend;
					break;
				}
			case CardRewards.RewardType.coins400:
				{
					rewardText = "400 COINS!";
					GameData.CoinsToSpend += 400;
					PlayerData.Coins = GameData.CoinsToSpend;
					break;
				}
			case CardRewards.RewardType.coins300:
				{
					rewardText = "300 COINS!";
					GameData.CoinsToSpend += 300;
					PlayerData.Coins = GameData.CoinsToSpend;
					break;
				}
			case CardRewards.RewardType.coins200:
				{
					rewardText = "200 COINS!";
					GameData.CoinsToSpend += 200;
					PlayerData.Coins = GameData.CoinsToSpend;
					break;
				}
			case CardRewards.RewardType.gems5:
				{
					rewardText = "5 GEMS!";
					GameData.GemsToSpend += 5;
					PlayerData.Gems = GameData.GemsToSpend;
					break;
				}
			case CardRewards.RewardType.gems2:
				{
					rewardText = "2 GEMS!";
					GameData.GemsToSpend += 2;
					PlayerData.Gems = GameData.GemsToSpend;
					break;
				}
			case CardRewards.RewardType.gems1:
				{
					rewardText = "1 GEM!";
					GameData.GemsToSpend++;
					PlayerData.Gems = GameData.GemsToSpend;
					break;
				}
			case CardRewards.RewardType.headStart5:
				{
					rewardText = "5 SUPER BOOSTS!";
					GameData.SuperBoostQuantity += 5;
					PlayerData.SuperBoost = GameData.SuperBoostQuantity;
					break;
				}
			case CardRewards.RewardType.headStart3:
				{
					rewardText = "3 SUPER BOOSTS!";
					GameData.SuperBoostQuantity += 3;
					PlayerData.SuperBoost = GameData.SuperBoostQuantity;
					break;
				}
			case CardRewards.RewardType.headStart1:
				{
					rewardText = "1 SUPER BOOST!";
					GameData.SuperBoostQuantity++;
					PlayerData.SuperBoost = GameData.SuperBoostQuantity;
					break;
				}
			case CardRewards.RewardType.bonusBlast1:
				{
					rewardText = "1 BONUS BLAST!";
					GameData.DeathRocketQuantity++;
					PlayerData.DeathRocket = GameData.DeathRocketQuantity;
					break;
				}
			case CardRewards.RewardType.bonusBlast3:
				{
					rewardText = "3 BONUS BLASTS!";
					GameData.DeathRocketQuantity += 3;
					PlayerData.DeathRocket = GameData.DeathRocketQuantity;
					break;
				}
			case CardRewards.RewardType.bonusBlast5:
				{
					rewardText = "5 BONUS BLASTS!";
					GameData.DeathRocketQuantity += 5;
					PlayerData.DeathRocket = GameData.DeathRocketQuantity;
					break;
				}
			case CardRewards.RewardType.helmets10:
				{
					rewardText = "10 HOVERBOARDS!";
					GameData.HelmetQuantity += 10;
					PlayerData.Helmet = GameData.HelmetQuantity;
					break;
				}
			case CardRewards.RewardType.helmets5:
				{
					rewardText = "5 HOVERBOARDS!";
					GameData.HelmetQuantity += 5;
					PlayerData.Helmet = GameData.HelmetQuantity;
					break;
				}
			case CardRewards.RewardType.helmets3:
				{
					rewardText = "3 HOVERBOARDS!";
					GameData.HelmetQuantity += 3;
					PlayerData.Helmet = GameData.HelmetQuantity;
					break;
				}
			case CardRewards.RewardType.helmets2:
				{
					rewardText = "2 HOVERBOARDS!";
					GameData.HelmetQuantity += 2;
					PlayerData.Helmet = GameData.HelmetQuantity;
					break;
				}
			case CardRewards.RewardType.helmets1:
				{
					rewardText = "1 HOVERBOARD!";
					GameData.HelmetQuantity++;
					PlayerData.Helmet = GameData.HelmetQuantity;
					break;
				}
			// Reuses previousToken instead of drawing a new token. The count only rises while
			// CanReceive is true. If CanReceive is false afterwards, whether just filled or
			// already full, the unlock flag and type are set.
			case CardRewards.RewardType.characterToken:
				{
					switch (MenuMysteryCard.previousToken.token.Token)
					{
						case Tokens.TokenType.ERICA:
							{
								rewardText = "1 ERICA TOKEN!";
								break;
							}
						case Tokens.TokenType.COREY:
							{
								rewardText = "1 COREY TOKEN!";
								break;
							}
						case Tokens.TokenType.BUBBLES:
							{
								rewardText = "1 BUBBLES TOKEN!";
								break;
							}
						case Tokens.TokenType.ERICA_BIKE:
							{
								rewardText = "1 DIVA TOKEN!";
								break;
							}
						case Tokens.TokenType.COREY_BIKE:
							{
								rewardText = "1 GREYSKULL TOKEN!";
								break;
							}
						case Tokens.TokenType.BUBBLES_BIKE:
							{
								rewardText = "1 CHIMPIZZA TOKEN!";
								break;
							}
					}
					if (MenuMysteryCard.previousToken.token.CanReceive)
					{
						MenuMysteryCard.previousToken.token.CurrentTokens++;
					}
					if (!MenuMysteryCard.previousToken.token.CanReceive)
					{
						MenuMysteryCard.UnlockedCharacter = true;
						MenuMysteryCard.UnlockedCharacterType = MenuMysteryCard.previousToken.token.Token;
					}
					break;
				}
		}
		return rewardText;
	}

	/// <summary>
	/// Does nothing while animating or when the panel isn't showing. After the hide delay it either
	/// pops the menu and calls CheckShop, or pops with false and opens the unlock menu for
	/// UnlockedCharacterType. It then clears the flag so the next exit is a plain one.
	/// </summary>
	private void BackButtonOnClick()
	{
		if (!this.isAnimating && this.IsPanelShowing())
		{
			base.StartCoroutine(this.AnimatedHide(() =>
			{
				this.isShowing = false;
				if (!MenuMysteryCard.UnlockedCharacter)
				{
					NMenuManager.Manager.PopMenu();
					NMenuManager.Manager.CheckShop();
				}
				else
				{
					NMenuManager.Manager.PopMenu(false);
					NMenuManager.Manager.DisplayMenuCardCharacterUnlock(MenuMysteryCard.UnlockedCharacterType);
					MenuMysteryCard.UnlockedCharacter = false;
				}
			}));
		}
	}

	/// <summary>
	/// The hardware back button only leaves once the continue prompt is visible, which is 1 s after
	/// a pick.
	/// </summary>
	public override void OnBackButtonPressed()
	{
		if (this.TapToContinue.gameObject.activeInHierarchy)
		{
			this.BackButtonOnClick();
		}
	}

}
