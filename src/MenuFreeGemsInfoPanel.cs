/*
 * One-time panel that gives the player 5 gems. It pops in from quarter scale over 0.75 seconds,
 * and the button is ignored during that tween. Claiming stores a PlayerPrefs flag, adds the gems,
 * saves the player data and pops the menu.
 */
using UnityEngine;
using System;
using System.Collections;

public class MenuFreeGemsInfoPanel : IMenu
{
	private bool m_Animating = false;
	
	public GameObject ScaleParent;
	
	public ButtonEventHandler ButtonGetFreeGems;
	
	void Start ()
	{
		ButtonGetFreeGems.onTouchUpInside += ButtonGetFreeGemsOnClick;
	}
	
	private void ButtonGetFreeGemsOnClick(object sender, EventArgs e)
	{
		// The "AwardedSaveMe" flag defaults to 0. Once it is set to 1, later taps do nothing, even
		// across sessions.
		if (!m_Animating && (PlayerPrefs.GetInt ("AwardedSaveMe", 0) == 0))
		{
			PlayerPrefs.SetInt("AwardedSaveMe", 1);
			
			PlayerData.Gems += 5;
			// Keeps the spendable balance in step with the saved total before everything is
			// persisted.
			GameData.GemsToSpend = PlayerData.Gems;
			PlayerData.SaveAll();
			
			GameAudioController.PlayMenuBack ();
			
			StartCoroutine (AnimatedHide (() => {
				NMenuManager.Manager.PopMenu();
			}));
		}
	}
	
	public override void Show()
	{	
		base.Show ();
		
		StartCoroutine (AnimatedShow ());
	}
	
	IEnumerator AnimatedShow()
	{
		m_Animating = true;
		
		// Starts at a quarter of full size and eases up to Vector3.one over the same 0.75 seconds
		// the coroutine waits.
		ScaleParent.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
		
		TweenScale scaleTween = TweenScale.Begin (ScaleParent, 0.75f, Vector3.one);
		scaleTween.method = UITweener.Method.EaseInOut;
		yield return new WaitForSeconds (0.75f);
		
		m_Animating = false;
	}
	
	IEnumerator AnimatedHide(Action finishAction)
	{
		m_Animating = true;
		
		finishAction(); 
		
		m_Animating = false;
		
		yield break;
	}
	
	private void BackButtonOnClick(object sender, EventArgs e)
	{	
		ButtonGetFreeGemsOnClick(null, null);
	}
}
