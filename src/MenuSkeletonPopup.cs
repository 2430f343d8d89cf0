/*
 * Shows a popup that sells one in-app entry, the one at skeletonInAppPos, with a scale-in and
 * scale-out animation. Show fills in the price, the token count and the days remaining, and
 * chooses the normal or the after-Halloween background and buy button from GameData.HalloweenTime.
 * Closing goes through BackButtonOnClick, which animates and then pops the menu; a completed
 * purchase and an AVFacebook login close it the same way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AVInAppPurchases;
using System;
using DalvaTra;

public class MenuSkeletonPopup : IMenu
{
    /// <summary>
    /// Index into AVAppConstants.InAppPurchases, used for the price, the purchase request and the
    /// OnBought subscription.
    /// </summary>
    const int skeletonInAppPos = 11;

    public tk2dUIItem CloseButton;
    public tk2dUIItem BuyButton;
    public tk2dUIItem BuyButtonAfterHalloween;

    public GameObject Holder;
    public GameObject Background;
    public GameObject BackgroundAfterHalloween;
    bool isAnimating;
    public tk2dTextMesh PriceFront;
    public tk2dTextMesh PriceBack;

    public tk2dTextMesh PriceFrontAfterHalloween;
    public tk2dTextMesh PriceBackAfterHalloween;

    public tk2dTextMesh BoxAmountFront;
    public tk2dTextMesh BoxAmountBack;

    public  tk2dTextMesh TimeRemainFront;
    public tk2dTextMesh TimeRemainBack;

    /// <summary>
    /// True from Show until the hide animation finishes, so a purchase event while the popup is
    /// closed does not try to hide it.
    /// </summary>
    bool isShowing = false;

    Vector3 startScale = new Vector3(1, 1, 1);

    // Use this for initialization
    void Start()
    {
        CloseButton.OnClick += BackButtonOnClick;
        BuyButton.OnClick += BuyButtonOnClick;
        BuyButtonAfterHalloween.OnClick += BuyButtonOnClick;
        AVFacebook.Instance.OnLoggedIn += BackButtonOnClick;
        // Subscribed once in Start; each later purchase of this entry calls PopupHide, which
        // closes the popup only if it is showing.
        AVAppConstants.InAppPurchases[skeletonInAppPos].OnBought += new InAppBoughtFunction(PopupHide);
    }

    public override void Show()
    {
        base.Show(); 

        // Sets the scale to zero before the coroutine starts, so the popup is not drawn at full
        // size for a frame.
        ResetForAnimation();
        StartCoroutine(AnimatedShow());

        string price = AVAppConstants.InAppPurchases[skeletonInAppPos].Price;
        // An empty price keeps the existing labels; both button variants get the same price.
        if (price != string.Empty)
        {
            PriceFront.text = price;
            PriceBack.text = PriceFront.text;

            PriceFrontAfterHalloween.text = price;
            PriceBackAfterHalloween.text = PriceFront.text;
        }

        isShowing = true;

        // Reads as current over maximum tokens, e.g. "3/10".
        BoxAmountFront.text = SkeletonToken.Instance.CurrentTokens + "/" + SkeletonToken.Instance.MaxTokens;
        BoxAmountBack.text = BoxAmountFront.text;
        TimeRemainFront.text = "ONLY " + GameData.DaysRemainOfHalloween + " DAYS REMAINING!";
        TimeRemainBack.text = TimeRemainFront.text;

        // Exactly one background and one buy button stay active; both buttons call the same
        // purchase handler.
        if (GameData.HalloweenTime)
        {
            Background.SetActive(true);
            BackgroundAfterHalloween.SetActive(false);
            BuyButton.gameObject.SetActive(true);
            BuyButtonAfterHalloween.gameObject.SetActive(false);
        }
        else
        {
            Background.SetActive(false);
            BackgroundAfterHalloween.SetActive(true);
            BuyButton.gameObject.SetActive(false);
            BuyButtonAfterHalloween.gameObject.SetActive(true);
        }
    }

    void PopupHide()
    {
        // Without this guard, a purchase made while the popup is closed would still try to animate
        // it closed and pop a menu.
        if(isShowing)
        {
            BackButtonOnClick();
        }
    }

    IEnumerator AnimatedShow()
    {
        isAnimating = true;
        ResetForAnimation();
        // Tweens Holder from zero back to unit scale over 0.3 seconds; the wait below matches that
        // time so isAnimating clears when the tween ends.
        TweenScale scaleTween = TweenScale.Begin(Holder, 0.3f, startScale);
        scaleTween.method = UITweener.Method.EaseInOut;

        yield return new WaitForSeconds(0.3f);
        isAnimating = false;
    }

    //sets the start values for the animation
    void ResetForAnimation()
    {     
        Holder.transform.localScale = Vector3.zero;  
    }

    public IEnumerator AnimatedHide(Action finishAction)
    {
        isAnimating = true;
        TweenScale scaleTween = TweenScale.Begin(Holder, 0.3f, Vector3.zero);
        scaleTween.method = UITweener.Method.EaseInOut;

        yield return new WaitForSeconds(0.3f);
        isAnimating = false;

        finishAction();
    }

    void BuyButtonOnClick()
    {
        GoogleAnalytics.Instance.LogEvent("Skeleton", "Buy", string.Empty, 1);
        AVInAppUnity.Instance.RequestPurchase(AVAppConstants.InAppPurchases[skeletonInAppPos]);
    }

    void BackButtonOnClick()
    {
        // IsPanelShowing, from the IMenu base, and isAnimating together block a second close, and
        // also a close while the show animation is still running.
        if (!isAnimating && IsPanelShowing())
        {
            StartCoroutine(AnimatedHide(() =>
            {
                // Cleared only after the 0.3-second shrink, so a purchase event during the shrink
                // is ignored because isAnimating is set.
                isShowing = false;
                NMenuManager.Manager.PopMenu();

            }));
        }
    }

    public override void OnBackButtonPressed()
    {
        BackButtonOnClick();
    }
}
