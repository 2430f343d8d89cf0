/*
 * A popup offering a single in-app purchase. Show scales Holder up from zero and fills the price,
 * token count and days-remaining labels. It also switches between the Christmas and
 * after-Christmas background and buy button based on GameData.ChristmasTime. Both buy buttons
 * request the same purchase. A completed purchase, a Facebook login, the close button or the back
 * button all reach BackButtonOnClick, which shrinks Holder and then pops the menu.
 */
using UnityEngine;
using System.Collections;
using DalvaTra;

public class MenuSantaPopup : IMenu
{
	/// <summary>
	/// Index into AVAppConstants.InAppPurchases that this popup prices, buys and listens to.
	/// </summary>
	const int santaInAppPos = 10;
	public const int CoinReward = 100000;
	public const int GemReward = 70;
	public const int HelmetReward = 5;
	public const int RocketReward = 5;
	public const int HelicopterReward = 5;


	public tk2dUIItem CloseButton;
	public tk2dUIItem BuyButton;
	public tk2dUIItem BuyButtonAfterChristmas;
	public GameObject Holder;
	public GameObject Background;
	public GameObject BackgroundAfterChristmas;
	private bool isAnimating;
	public tk2dTextMesh PriceFront;
	public tk2dTextMesh PriceBack;
	public tk2dTextMesh PriceFrontAfterChristmas;
	public tk2dTextMesh PriceBackAfterChristmas;
	public tk2dTextMesh BoxAmountFront;
	public tk2dTextMesh BoxAmountBack;
	public tk2dTextMesh TimeRemainFront;
	public tk2dTextMesh TimeRemainBack;

	bool isShowing;
	
	private Vector3 startScale = new Vector3( 1, 1, 1 );
	
	void Start()
	{
		CloseButton.OnClick += BackButtonOnClick;
		BuyButton.OnClick += BuyButtonOnClick;
		BuyButtonAfterChristmas.OnClick += BuyButtonOnClick;
		AVFacebook.Instance.OnLoggedIn += BackButtonOnClick;
		AVAppConstants.InAppPurchases[santaInAppPos].OnBought += PopupHide;
	}
		
	public override void Show()
	{
		base.Show();
		
		ResetForAnimation();
		
		StartCoroutine( AnimatedShow() );

		string price = AVAppConstants.InAppPurchases[santaInAppPos].Price;
		// The price labels are overwritten only when the store returned a non-empty price;
		// otherwise they keep their previous text.
		if( price != string.Empty )
		{
			PriceFront.text = price;
			PriceBack.text = PriceFront.text;
			PriceBackAfterChristmas.text = price;
			PriceFrontAfterChristmas.text = price;
		}
		isShowing = true;
		// For example, 3 current tokens out of 10 shows "3/10".
		BoxAmountFront.text = SantaToken.Instance.CurrentTokens+"/"+SantaToken.Instance.MaxTokens;
		BoxAmountBack.text = BoxAmountFront.text;
		
		TimeRemainFront.text = "ONLY "+GameData.DaysRemainOfChristmas+" DAYS REMAINING!";
		TimeRemainBack.text = TimeRemainFront.text;

		if(GameData.ChristmasTime == true)
		{
			Background.SetActive(true);
			BackgroundAfterChristmas.SetActive(false);
			BuyButton.gameObject.SetActive(true);
			BuyButtonAfterChristmas.gameObject.SetActive(false);
		}
		else
		{
			Background.SetActive(false);
			BackgroundAfterChristmas.SetActive(true);
			BuyButton.gameObject.SetActive(false);
			BuyButtonAfterChristmas.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The isShowing check keeps a purchase made while the popup is closed from popping another
	/// menu.
	/// </summary>
	void PopupHide()
	{
		if(isShowing)
		{
			BackButtonOnClick();
		}
	}
		
		
	private IEnumerator AnimatedShow()
	{
		isAnimating = true;
		ResetForAnimation();
		// The wait below matches the 0.3 second tween, so isAnimating clears as the scale reaches
		// one.
		TweenScale scaleTween = TweenScale.Begin( Holder, 0.3f, startScale );
		scaleTween.method = UITweener.Method.BackOut;
		yield return new WaitForSeconds( 0.3f );
		isAnimating = false;
	}
	
	private void ResetForAnimation()
	{
		Holder.transform.localScale = Vector3.zero;
	}
	
	public IEnumerator AnimatedHide( System.Action finishAction )
	{
		isAnimating = true;
		TweenScale scaleTween = TweenScale.Begin( Holder, 0.3f, Vector3.zero );
		scaleTween.method = UITweener.Method.BackOut;
		yield return new WaitForSeconds( 0.3f );
		isAnimating = false;
		// Runs only after the shrink finishes, so the menu is popped once the popup is hidden.
		finishAction();
	}
	
	void BuyButtonOnClick()
	{
		GoogleAnalytics.Instance.LogEvent( "Santa", "Buy", string.Empty, 1 );
		AVInAppUnity.Instance.RequestPurchase( AVAppConstants.InAppPurchases[santaInAppPos] );
	}
	
	void BackButtonOnClick()
	{
		// Clicks during a show or hide tween are ignored, so a second hide cannot start and pop
		// the menu twice.
		if( isAnimating == false && IsPanelShowing() )
		{
			StartCoroutine( AnimatedHide( delegate() {

				isShowing = false;
				NMenuManager.Manager.PopMenu();
			} ) );
		}
	}
	
	public override void OnBackButtonPressed()
	{
		BackButtonOnClick();
	}
}
