/*
 * Slides the Holder panel in from an offset position when shown, and slides it back out before
 * leaving the menu. The get-results button requests the scoreboard result, then after the
 * slide-out pops this menu and opens the trophy screen. Back goes through the same slide-out and
 * only pops. m_Animating is set for the length of each tween, and both buttons ignore clicks while
 * it is true.
 */
using UnityEngine;
using System.Collections;

public class MenuWeeklyLeaderboardReward : IMenu {
	void Start()
	{
		GetResultsButton.OnClick += GetResultsOnClick;
		CloseButton.OnClick += BackButtonOnClick;
		
		// Show and both tweens position the panel relative to this value, so it has to be captured
		// before Show runs.
		_origHolderPos = Holder.transform.localPosition;
	}

	public tk2dUIItem GetResultsButton;
	public tk2dUIItem CloseButton;
	
	void GetResultsOnClick()
	{
		if ( !m_Animating )
		{
			DalvaTra.AVScoreboards.Instance.GetResult();
			StartCoroutine( AnimatedHide( delegate()
			{
				NMenuManager.Manager.PopMenu();
				NMenuManager.Manager.DisplayMenuTrophyScreen();
			}));
		}
	}
	
	bool m_Animating;
	public GameObject Holder;
	
	/// <summary>
	/// Show places the panel at the original position plus 3 units on x, e.g. (0,0,0) becomes
	/// (3,0,0), and then tweens it back.
	/// </summary>
	Vector3 OffscreenStartPos = new Vector3(3f, 0f, 0f);
	Vector3 _origHolderPos;
	
	public override void Show()
	{
		base.Show();
		Holder.transform.localPosition = _origHolderPos + OffscreenStartPos;
		StartCoroutine( AnimatedShow() );
	}
	
	public override void OnBackButtonPressed()
	{
		BackButtonOnClick();
	}
	
	void BackButtonOnClick()
	{
		if ( !m_Animating )
		{
			GameAudioController.PlayMenuBack();
			StartCoroutine( AnimatedHide( delegate() { NMenuManager.Manager.PopMenu(); } ));
		}
	}
	
	IEnumerator AnimatedShow()
	{
		m_Animating = true;
			
		AVUtility.TweenPositionEaseInOut( Holder, TWEEN_POSITION_TIME, _origHolderPos);
		
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);
		
		m_Animating = false;
		yield break;
	}
	
	IEnumerator AnimatedHide(System.Action finishAction)
	{
		m_Animating = true;
		
		AVUtility.TweenPositionEaseInOut( Holder, TWEEN_POSITION_TIME, _origHolderPos +OffscreenStartPos);
		
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);

		// The callback runs after the hide tween's wait and before m_Animating is cleared, so no
		// click can start a second hide while the menu is popping.
		finishAction();
		
		m_Animating = false;
		yield break;
	}


}
