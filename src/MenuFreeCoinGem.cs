/*
 * Free-rewards screen listing ways to earn currency: a rewarded video, a Facebook like and a
 * Twitter post, each claimable once, plus shortcuts into the coin and gem shop tabs. Show
 * refreshes the balances and reward labels, hides social entries already claimed, and shows an ad
 * banner that Hide removes again. Social rewards add 750 coins straight to GameData.CoinsToSpend,
 * mirror it into PlayerData.Coins and update the labels. Leaving the screen goes through
 * AnimatedHide with a callback that pops the menu or opens the shop.
 */
using UnityEngine;
using System.Collections;
using System;
using DalvaTra;

public class MenuFreeCoinGem : IMenu
{
	public tk2dUIItem Back;
	public tk2dUIItem GemsCoins;
	public tk2dUIItem WatchVideo;
	public tk2dUIItem LikeFacebook;
	public tk2dUIItem LikeTwitter;
	public tk2dUIItem Coins;
	public tk2dUIItem Gems;
	
	public tk2dTextMesh CurrentGems;
	public tk2dTextMesh CurrentCoins;
    	public tk2dTextMesh FacebookRewardFront;
	public tk2dTextMesh FacebookRewardBack;
	public tk2dTextMesh TwitterRewardFront;
	public tk2dTextMesh TwitterRewardBack;
	public tk2dTextMesh VideoAdRewardFront;
	public tk2dTextMesh VideoAdRewardBack;
	
	public GameObject FacebookHolder;
	public GameObject TwitterHolder;
	public GameObject VideoAdHolder;
	
	/// <summary>
	/// Guards the back and shop buttons. AnimatedHide sets it and clears it before running its
	/// callback, so in practice it never blocks a tap.
	/// </summary>
	private bool m_Animating = false;
	
	void Start ()
	{
		Back.OnClick += BackButtonOnClick;
		GemsCoins.OnClick += GemCoinsOnClick;
		WatchVideo.OnClick += WatchVideoOnClick;
		LikeFacebook.OnClick += LikeFacebookOnClick;
		LikeTwitter.OnClick += LikeTwitterOnClick;
		Coins.OnClick += CoinsOnClick;
        Gems.OnClick += GemsOnClick;
	}
	
	public override void Show()
	{
		base.Show ();
		// "N0" gives whole numbers with group separators, e.g. 12345 becomes "12,345" under an
		// English culture.
		CurrentGems.text = GameData.GemsToSpend.ToString("N0");
		CurrentCoins.text = GameData.CoinsToSpend.ToString("N0");
		// Each label has a front and a back text mesh, and both get the same string, e.g. "Get
		// 750".
		FacebookRewardFront.text = "Get " + 750;
		FacebookRewardBack.text = FacebookRewardFront.text;
		TwitterRewardFront.text = "Get " + 750;
		TwitterRewardBack.text = TwitterRewardFront.text;
		VideoAdRewardFront.text = "Get " + 1;
		VideoAdRewardBack.text = VideoAdRewardFront.text;
		// A flag of 1 means that reward was already claimed, so its entry is hidden. Any other
		// value shows it.
		if(PlayerData.FacebookLiked == 1)
		{
			FacebookHolder.SetActive(false);
		}
		else
		{
			FacebookHolder.SetActive(true);
		}
		if(PlayerData.TwitterLiked == 1)
		{
			TwitterHolder.SetActive(false);
		}
		else
		{
			TwitterHolder.SetActive(true);
		}

		// The banner stays up while this menu is open. The Hide override below takes it down.
		AVAdMobManager.Instance.ShowBanner();
	}
	
	void Update()
	{
	}
	
	/// <summary>
	/// No tween runs here. The callback fires as soon as the coroutine starts.
	/// </summary>
	IEnumerator AnimatedHide(Action finishAction)
	{
		m_Animating = true;
		
		m_Animating = false;
		finishAction(); 
		yield break;
	}
	
	public override void OnBackButtonPressed ()
	{
		BackButtonOnClick();
	}
	
	private void BackButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine (AnimatedHide (() => {
				NMenuManager.Manager.PopMenu ();
				GameAudioController.PlayMenuForward ();
			}));
		}
	}
	
	private void WatchVideoOnClick()
	{
		// Only asks for a video for the named zone. No currency is changed in this method.
		AVUnityAdsManager.Instance.ShowVideo("rewardedVideoZoneGem");
	}
	
	private void LikeFacebookOnClick()
	{
		Application.OpenURL("https://www.facebook.com/BikeBlast");
		// Setting the flag keeps the entry hidden on later Show calls, so the reward can be
		// claimed once.
		PlayerData.FacebookLiked = 1;
		CurrentGems.text = GameData.GemsToSpend.ToString("N0");
		CurrentCoins.text = GameData.CoinsToSpend.ToString("N0");
		// Adds the reward and copies the total into PlayerData, e.g. 1,000 coins become 1,750.
		GameData.CoinsToSpend += 750;
		PlayerData.Coins = GameData.CoinsToSpend;
		CurrentGems.text = GameData.GemsToSpend.ToString("N0");
		CurrentCoins.text = GameData.CoinsToSpend.ToString("N0");
		FacebookHolder.SetActive(false);

		// The coins are granted either way. The confirmation box is skipped if another dialog is
		// already open.
		if(!AVMsgBox.IsShowingDialog())
		{
			AVMsgBox.Show("Reward ", "You earned " + 750 + " coins!", AVMsgBoxType.OK, (AVMsgBoxResponse response) => {});
		}
	}
	
	private void LikeTwitterOnClick()
	{
		Application.OpenURL("https://twitter.com/intent/tweet?hashtags=BMX,TorriRo,BikeBlast&text=I%27m%20playing%20@Bike_Blast%20and%20its%20totally%20rad!%20Download%20it%20and%20join%20in%20the%20fun!%20http://bit.ly/1iD2Nwb");
		// Same once-only claim as the Facebook entry: flag set, 750 coins added and copied into
		// PlayerData.Coins.
		PlayerData.TwitterLiked = 1;
		GameData.CoinsToSpend += 750;
		PlayerData.Coins = GameData.CoinsToSpend;
		CurrentGems.text = GameData.GemsToSpend.ToString("N0");
		CurrentCoins.text = GameData.CoinsToSpend.ToString("N0");
		TwitterHolder.SetActive(false);

		if(!AVMsgBox.IsShowingDialog())
		{
			AVMsgBox.Show("Reward ", "You earned " + 750 + " coins!", AVMsgBoxType.OK, (AVMsgBoxResponse response) => {});
		}
	}
	
	void GemCoinsOnClick()
	{
	}
	
	void CoinsOnClick()
	{
		if(!m_Animating)
		{
			StartCoroutine (AnimatedHide (() => {
				// Opens the shop on its coin tab, passing this screen's name as the source.
				NMenuManager.Manager.DisplayShopMenu(NMenuManager.coin, "Free Coin Gem");
			}));
		}
	}
	
	void GemsOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine (AnimatedHide (() => {
				NMenuManager.Manager.DisplayShopMenu(NMenuManager.gem, "Free Coin Gem");
			}));
		}
	}
	
	public override void Hide()
	{
		// Removes the banner shown in Show before the base class hides the panel.
		AVAdMobManager.Instance.HideBanner();
		base.Hide ();
	}
}
