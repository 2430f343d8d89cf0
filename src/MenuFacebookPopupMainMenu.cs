/*
 * Same login popup as the post-game one, but opened from the main menu. Holder scales between zero
 * and full size over 0.3 seconds, and closes are ignored while that tween runs. Closing only pops
 * this menu. The analytics label tells the two login entry points apart.
 */
using UnityEngine;
using System;
using System.Collections;
using DalvaTra;

public class MenuFacebookPopupMainMenu : IMenu
{
	public tk2dUIItem CloseButton;
	public tk2dUIItem ConnectButton;
	public GameObject Holder;
	private bool isAnimating = false;
	private Vector3 startScale = new Vector3 (1.0f, 1.0f, 1.0f);
	
	void Start ()
	{
		CloseButton.OnClick += BackButtonOnClick;
		ConnectButton.OnClick += ConnectButtonOnClick;
		// Both popups subscribe to the same login event, and the IsPanelShowing check in
		// BackButtonOnClick makes only the one on screen react.
		AVFacebook.Instance.OnLoggedIn += () => BackButtonOnClick ();
	}
	
	public override void Show()
	{
		base.Show ();
		ResetForAnimation ();
		StartCoroutine(AnimatedShow ());
	}
	
	IEnumerator AnimatedShow()
	{
		isAnimating = true;
		// Holder is reset to zero here too, so the tween always starts from nothing, even when the
		// coroutine is started directly.
		ResetForAnimation ();
		
		TweenScale scaleTween = TweenScale.Begin (Holder, 0.3f, startScale);
		scaleTween.method = UITweener.Method.EaseInOut;
		yield return new WaitForSeconds (0.3f);
		
		isAnimating = false;
	}
	
	void ResetForAnimation()
	{
		Holder.transform.localScale = Vector3.zero;
	}
	
	public IEnumerator AnimatedHide(Action finishAction)
	{
		isAnimating = true;
		
		TweenScale scaleTween = TweenScale.Begin (Holder, 0.3f, Vector3.zero);
		scaleTween.method = UITweener.Method.EaseInOut;
		yield return new WaitForSeconds (0.3f);
		
		isAnimating = false;
		
		finishAction(); 
	}
	
	private void ConnectButtonOnClick()
	{
		GoogleAnalytics.Instance.LogEvent("Facebook", "Login", "Facebook Popup From Main Menu", 1);
		AVFacebook.Instance.Login ();
	}
	
	private void BackButtonOnClick()
	{
		// Ignored while a tween runs, because isAnimating is true for the whole 0.3 seconds.
		if (!isAnimating && IsPanelShowing())
		{
			StartCoroutine (AnimatedHide (() => {
				NMenuManager.Manager.PopMenu ();
			}));
		}
	}
	
	public override void OnBackButtonPressed ()
	{
		BackButtonOnClick();
	}
}
