/*
 * Runs the revive offer shown when the player dies: a free revive (tutorial button) until
 * PlayerData.Revived is set, and after that a gem-paid revive whose cost doubles with each
 * resurrection bought this run. Show picks the visible buttons, computes the cost, sets m_Showing
 * and starts AnimatedShow, which scales the panel in and then starts one of two countdown
 * coroutines. Each revive path and the back path clear m_Showing, so whichever acts first makes
 * the others skip their work. When CountdownMenu expires, the player is sent to the death menu;
 * JustCountdownClock only animates the clock.
 */
using UnityEngine;
using System.Collections;
using DalvaTra;

public class MenuResurrection : IMenu
{
	/// <summary>
	/// Length of the countdown in seconds.
	/// </summary>
	private const float TIME_ALLOWED = 3f;
	private bool canPlayAudio = false;
	
	/// <summary>
	/// Elapsed countdown seconds, advanced each frame by the countdown coroutines and by
	/// TapToSkipOnClick.
	/// </summary>
	private float timeInCountdown;
	private bool m_Animating;
	/// <summary>
	/// Static, so every instance shares it; it is recomputed on every Show.
	/// </summary>
	public static int resurrectionCost = 1;

	public tk2dTextMesh GemsCostTextFront;
	public tk2dTextMesh GemsCostTextBack;
	public Material CountdownTimerSpriteMat;
	public GameObject CountdownHand;
	public GameObject ScaleParent;
	public GameObject BackgroundLarge;
	public GameObject BackgroundSmall;
	public GameObject Countdown;
	public tk2dTextMesh CurrentGems;
	public tk2dUIItem ButtonSaveMe;
	public tk2dUIItem ButtonTutorial;
	public tk2dUIItem ButtonVideo;
	public tk2dUIItem TapToSkip;
	private bool m_Showing;
	private bool m_Paused;
	private GamePlayer m_GamePlayer;
	private float originalCountdownScaleX;

	public GameObject GemButton;
	public GameObject TutorialButton;
	public GameObject VideoButton;
	public GameObject CurrentGemsObject;

	void Start ()
	{
		ButtonSaveMe.OnClick += ButtonSaveMeOnClick;
		TapToSkip.OnClick += TapToSkipOnClick;
		ButtonVideo.OnClick += ButtonVideoOnClick;
		ButtonTutorial.OnClick += ButtonTutorialOnClick;
		
		m_GamePlayer = FindObjectOfType( typeof(GamePlayer) ) as GamePlayer;
		AVUnityAdsManager.Instance.OnVideoWatched += VideoWatched;
	}

	void ButtonSaveMeOnClick()
	{
		// Opens the gem purchase menu when short, but still starts the wait, which polls until
		// enough gems arrive or the menu closes.
		if( resurrectionCost > GameData.GemsToSpend )
		{
			NMenuManager.Manager.DisplayNotEnoughGemsMenu();
		}

		StartCoroutine( WaitOnGemsPurchased() );
	}


	void ButtonVideoOnClick()
	{
		if( AVUnityAdsManager.Instance.VideoAvailable( "rewardedVideoZoneGem" ) )
		{
			GameData.BoughtResurrectionsThisRun++;
			StartCoroutine( FreeRevive() );
			AVUnityAdsManager.Instance.ShowVideo( "ressurection" );
		}
	}

	void ButtonTutorialOnClick()
	{
		StartCoroutine( FreeRevive() );
	}

	void TapToSkipOnClick()
	{
		// Each tap skips 0.3 s, so ten taps use up the 3-second timer.
		timeInCountdown += 0.3f;
	}

	IEnumerator WaitOnGemsPurchased()
	{
		// Refreshed from PlayerData so gems bought in the store count toward the loop test.
		GameData.GemsToSpend = PlayerData.Gems;
		while( resurrectionCost > GameData.GemsToSpend )
		{
			if( !m_Showing ) yield break; // just in case they press back
			yield return new WaitForEndOfFrame();
		}
		// now we have waited until they have bought the gems that they need, but they still could press back
		yield return new WaitForSeconds( 0.1f );
		// Charges only once any message box has closed.
		while( AVMsgBox.IsShowingDialog() )
		{
			yield return new WaitForEndOfFrame();
		}
		
		// Checked again because the player may have backed out during the waits above.
		if( m_Showing )
		{
			PlayerData.Gems -= resurrectionCost;
			GameData.GemsToSpend = PlayerData.Gems;
			m_Showing = false;
			GameData.BoughtResurrectionsThisRun++;
			NMenuManager.Manager.m_MenuNotEnoughGems.GotEnoughGems = true;
			m_GamePlayer.OnMenuResurrect();
			NMenuManager.Manager.PopMenu();
			canPlayAudio = false;
			GameAudioController.StopGameOverTimer();
		}
	}

	IEnumerator FreeRevive()
	{
		while( AVMsgBox.IsShowingDialog() )
		{
			yield return new WaitForEndOfFrame();
		}
		
		if( m_Showing )
		{
			// Marks the free revive as used, so the next Show offers only the gem button.
			PlayerData.Revived = true;
			m_Showing = false;
			m_GamePlayer.OnMenuResurrect();
			NMenuManager.Manager.PopMenu();
			canPlayAudio = false;
			GameAudioController.StopGameOverTimer();
		}
	}

	public override void Hide ()
	{
		base.Hide();
		canPlayAudio = false;
		GameAudioController.StopGameOverTimer();
	}

	public override void Show ()
	{
		base.Show();
		canPlayAudio = true;

		if(PlayerData.Revived == true)
		{
			GemButton.SetActive(true);
			TutorialButton.SetActive(false);
			CurrentGemsObject.SetActive(true);
			VideoButton.SetActive(false);

			BackgroundLarge.SetActive(false);
			BackgroundSmall.SetActive(true);
			Countdown.SetActive(true);
		}
		else
		{
			BackgroundLarge.SetActive(false);
			BackgroundSmall.SetActive(true);
			GemButton.SetActive(false);
			VideoButton.SetActive(false);
			TutorialButton.SetActive(true);
			CurrentGemsObject.SetActive(true);
			Countdown.SetActive(true);
		}

		if( canPlayAudio )
		{
			GameAudioController.PlayGameOverTimer();
		}
		// Cost is 2 to the power of resurrections bought: after 2 purchases, 1×2×2 = 4; after 3,
		// 8.
		resurrectionCost = 1;
		for( int i=0; i<GameData.BoughtResurrectionsThisRun; i++ )
		{
			resurrectionCost *= 2;
		}
		GemsCostTextFront.text = resurrectionCost.ToString("N0");
		GemsCostTextBack.text = resurrectionCost.ToString("N0");
		m_Paused = false;
		m_Showing = true;
		CurrentGems.text = GameData.GemsToSpend + "";
		StartCoroutine( AnimatedShow() );
	}

	IEnumerator AnimatedShow()
	{
		m_Animating = true;
		ScaleParent.transform.localScale = new Vector3( 0.25f, 0.25f, 0.25f );

		// Grows from quarter size to full over 0.3 s with a BackOut overshoot; the wait below
		// matches that duration.
		TweenScale scaleTween = TweenScale.Begin( ScaleParent, 0.3f, Vector3.one );
		scaleTween.method = UITweener.Method.BackOut;
		yield return new WaitForSeconds( 0.3f );

		if(PlayerData.Revived == true)
		{
			StartCoroutine( CountdownMenu() );
		}
		else
		{
			StartCoroutine( JustCountdownClock() );
		}
		m_Animating = false;
	}
	
	IEnumerator JustCountdownClock()
	{
		timeInCountdown = 0f;
		while( timeInCountdown < TIME_ALLOWED )
		{
			if( m_Paused == false && NMenuManager.Manager.m_MenuNotEnoughGems.IsPanelShowing() == false )
			{
				timeInCountdown += Time.deltaTime;
				// Fill falls from 1.01 toward 0.01; at 1.5 s it is 1.01 − 0.5 = 0.51, turning the
				// hand to 0.51×360 − 90 = 93.6°.
				float fill = 1.01f - timeInCountdown/TIME_ALLOWED;
				CountdownTimerSpriteMat.SetFloat( "_Cutoff", fill );
				CountdownHand.transform.localRotation = Quaternion.Euler( new Vector3( 0, 0, fill * 360f - 90f ) );
				ScaleParent.SetActive( true );
			}
			
			yield return new WaitForEndOfFrame();
		}
	}
	
	IEnumerator CountdownMenu()
	{
		timeInCountdown = 0f;
		bool stoppedSound = false;

		while( timeInCountdown < TIME_ALLOWED )
		{
			if( m_Paused == false && NMenuManager.Manager.m_MenuNotEnoughGems.IsPanelShowing() == false && AVMsgBox.IsShowingDialog()== false )
			{
				// Restarts the timer sound stopped earlier by a dialog, only if this panel is
				// showing and audio is still allowed.
				if( stoppedSound && IsPanelShowing() && canPlayAudio )
				{
					GameAudioController.PlayGameOverTimer();
					stoppedSound = false;
				}
				timeInCountdown += Time.deltaTime;
				float fill = 1.01f - timeInCountdown/TIME_ALLOWED;
				CountdownTimerSpriteMat.SetFloat( "_Cutoff", fill );
				CountdownHand.transform.localRotation = Quaternion.Euler( new Vector3( 0, 0, fill * 360f - 90f ) );
				ScaleParent.SetActive( true );
			}
			else if( NMenuManager.Manager.m_MenuNotEnoughGems.IsPanelShowing() == true || AVMsgBox.IsShowingDialog() == true )
			{
				GameAudioController.StopGameOverTimer();
				stoppedSound = true;
				ScaleParent.SetActive( false );
			}
			
			yield return new WaitForEndOfFrame();
		}

		// Running out of time while still showing is handled like pressing back.
		if( m_Showing )
		{
			BackButtonOnClick();
		}
	}

	/// <summary>
	/// No animation is played; finishAction runs at once, between the m_Animating toggles.
	/// </summary>
	IEnumerator AnimatedHide( System.Action finishAction )
	{
		canPlayAudio = false;
		GameAudioController.StopGameOverTimer();
		m_Animating = true;

		finishAction();
		m_Animating = false;
		yield break;
	}

	void BackButtonOnClick()
	{
		// Ignored during the show animation; StopAllCoroutines cancels the countdown and any
		// pending revive coroutine before leaving.
		if( m_Animating == false )
		{
			StopAllCoroutines();
			m_Showing = false;
			GameAudioController.PlayMenuBack();
			StartCoroutine( AnimatedHide( delegate() {

				NMenuManager.Manager.PopMenu();
				m_GamePlayer.SendToDeathMenu();

			} ) );
		}
	}

	public override void OnBackButtonPressed()
	{
		BackButtonOnClick();
	}

	void VideoWatched( string zone )
	{
		// Matches the zone name passed to ShowVideo in ButtonVideoOnClick.
		if( zone != null && zone.StartsWith( "ressurection" ) )
		{
			GameData.WatchingVid = true;
		}
	}

	/// <summary>
	/// Delays resuming by one frame.
	/// </summary>
	IEnumerator ResumeGame()
	{
		yield return new WaitForEndOfFrame();
		NMenuManager.Manager.ResumeGame();
	}
}
