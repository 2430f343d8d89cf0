/*
 * Popup that offers a mystery card for 500 coins or through a rewarded video. Show shrinks Holder
 * to zero and tweens it up to full size over 0.3 s. Closing and the shop path tween it back to
 * zero before popping the menu, and isAnimating blocks both while a tween runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuMysteryCardPopup : IMenu
{
	private Vector3 startScale = new Vector3(1f, 1f, 1f);

	public tk2dUIItem BuyNow;

	public tk2dUIItem VideoButton;

	public tk2dUIItem Close;

	public GameObject Holder;

	private bool isAnimating;

	private bool canClick;

	private bool isShowing;

	private void Start()
	{
		this.BuyNow.OnClick += new Action(this.BuyButtonOnClick);
		this.Close.OnClick += new Action(this.BackButtonOnClick);
		this.VideoButton.OnClick += new Action(this.MysteryVideoButtonOnClick);
	}

	public override void Show()
	{
		base.Show();
		this.ResetForAnimation();
		base.StartCoroutine(this.AnimatedShow());
		this.isShowing = true;
	}

	private IEnumerator AnimatedShow()
	{
		this.isAnimating = true;
		this.ResetForAnimation();
		TweenScale scaleTween = TweenScale.Begin(this.Holder, 0.3f, this.startScale);
		scaleTween.method = UITweener.Method.EaseInOut;
		yield return new WaitForSeconds(0.3f);
		this.isAnimating = false;
		yield break;
	}

	private void ResetForAnimation()
	{
		this.Holder.transform.localScale = Vector3.zero;
	}

	public IEnumerator AnimatedHide(Action finishAction)
	{
		this.isAnimating = true;
		TweenScale scaleTween = TweenScale.Begin(this.Holder, 0.3f, Vector3.zero);
		scaleTween.method = UITweener.Method.EaseInOut;
		yield return new WaitForSeconds(0.3f);
		this.isAnimating = false;
		finishAction();
		yield break;
	}

	/// <summary>
	/// With 500 coins or more (exactly 500 is enough), opens the card menu and deducts the cost,
	/// copying the total to PlayerData. Otherwise it closes the popup and opens the coin shop.
	/// </summary>
	private void BuyButtonOnClick()
	{
		if (GameData.CoinsToSpend >= 500)
		{
			NMenuManager.Manager.DisplayMenuMysteryCard();
			GameData.CoinsToSpend -= 500;
			PlayerData.Coins = GameData.CoinsToSpend;
		}
		else
		{
			this.GoToShop();
		}
	}

	/// <summary>
	/// Only requests the video; nothing in this method opens the card menu.
	/// </summary>
	private void MysteryVideoButtonOnClick()
	{
		AVUnityAdsManager.Instance.ShowVideo("bikeBlastMysteryCard");
	}

	private void GoToShop()
	{
		if (!this.isAnimating && this.IsPanelShowing())
		{
			base.StartCoroutine(this.AnimatedHide(() =>
			{
				this.isShowing = false;
				NMenuManager.Manager.PopMenu();
				NMenuManager.Manager.DisplayShopMenu(NMenuManager.coin, "MysteryCard");
			}));
		}
	}

	private void BackButtonOnClick()
	{
		if (!this.isAnimating && this.IsPanelShowing())
		{
			base.StartCoroutine(this.AnimatedHide(() =>
			{
				this.isShowing = false;
				NMenuManager.Manager.PopMenu();
			}));
		}
	}

	public override void OnBackButtonPressed()
	{
		this.BackButtonOnClick();
	}

}
