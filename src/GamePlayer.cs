/*
 * Drives a run. Each frame while playing, it advances distance and score and turns arrow keys into
 * lane changes, jumps and slides on the PlayerAnimation given to StartRun. An obstacle trigger
 * either spends a helmet or kills the rider and opens the resurrection menu. OnMenuResurrect
 * revives the rider, and SendToDeathMenu records scores and picks the next menu.
 */
using UnityEngine;
using System.Collections;
using DalvaTra;

public class GamePlayer : MonoBehaviour
{
	private float m_Speed = 10f;
	private float m_ScoreMultiplier = 1f;
	private float m_JumpTime = 1.5f;

	private PlayerAnimation m_PlayerAnimation;
	private bool m_Dead;
	private float m_Distance;
	private float m_AirTime;
	private int m_Lane;

	public void StartRun(PlayerAnimation playerAnimation)
	{
		m_PlayerAnimation = playerAnimation;
		m_Dead = false;
		m_Distance = 0f;
		m_AirTime = 0f;
		m_Lane = 0;
	}

	public void StopRun()
	{
		m_PlayerAnimation = null;
	}

	void Update()
	{
		// Nothing runs before StartRun, after death or StopRun, or outside the Playing state.
		if (m_PlayerAnimation == null || m_Dead || GameData.GameState != GameState.Playing)
			return;

		m_Distance += m_Speed * Time.deltaTime;
		// At speed 10 with 1/30 s frames, 3 seconds add 30 distance, giving a score of 30.
		GameData.ScoreThisRun = (int)(m_Distance * m_ScoreMultiplier);

		if (Input.GetKeyDown(KeyCode.LeftArrow))
			ChangeLane(-1);
		if (Input.GetKeyDown(KeyCode.RightArrow))
			ChangeLane(1);
		// A jump starts only on the ground and lasts 1.5 s.
		if (Input.GetKeyDown(KeyCode.UpArrow) && m_AirTime <= 0f)
		{
			m_AirTime = m_JumpTime;
			m_PlayerAnimation.Jump(false);
		}
		if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			m_AirTime = 0f;
			m_PlayerAnimation.Slide();
		}

		if (m_AirTime > 0f)
		{
			m_AirTime -= Time.deltaTime;
			if (m_AirTime <= 0f)
				m_PlayerAnimation.JumpLand();
		}
		// Past the middle of the jump, with under 0.75 s left, an animation still in its jumping
		// state is made to drop.
		if (m_AirTime < m_JumpTime * 0.5f && m_PlayerAnimation.m_playerAnimationState == PlayerAnimation.AnimationState.JUMPING)
			m_PlayerAnimation.JumpDrop(0f, false, m_AirTime);
		m_PlayerAnimation.CheckRightAnimationPlaying(m_AirTime <= 0f, PlayerState.Running);
	}

	void ChangeLane(int direction)
	{
		// Lanes stay within −1 to 1, and a move past the edge is ignored.
		if (Mathf.Abs(m_Lane + direction) > 1)
			return;
		m_Lane += direction;
		m_PlayerAnimation.ChangeLane(direction < 0, m_AirTime <= 0f);
	}

	void OnTriggerEnter(Collider other)
	{
		AGObstacleDefinition obstacle = other.gameObject.GetComponent<AGObstacleDefinition>();
		if (obstacle == null || m_PlayerAnimation == null || m_Dead || GameData.GameState != GameState.Playing)
			return;

		// A helmet absorbs the hit and the run goes on.
		if (GameData.HelmetQuantity > 0)
		{
			GameData.HelmetQuantity--;
			PlayerData.Helmet = GameData.HelmetQuantity;
			m_PlayerAnimation.HelmetHit();
			return;
		}

		m_Dead = true;
		m_PlayerAnimation.PlayDeathAnim(obstacle.animationType);
		Achievements.AddProgressToAchievements(AchievementType.Crash, 1f);
		NMenuManager.Manager.OnDeathOccurred();
		NMenuManager.Manager.OpenResurrectionMenu();
	}

	public void OnMenuResurrect()
	{
		m_Dead = false;
		m_AirTime = 0f;
		NMenuManager.Manager.OnResurrectionUsed();
		NMenuManager.Manager.OnHideStartingConsumables();
		m_PlayerAnimation.CheckSlide();
		NMenuManager.Manager.OpenResurrectionWhiteBack();
		StartCoroutine(CloseResurrectionWhiteBack());
	}

	IEnumerator CloseResurrectionWhiteBack()
	{
		// The white back closes 0.3 s after resurrecting.
		yield return new WaitForSeconds(0.3f);
		NMenuManager.Manager.CloseResurrectionWhiteBack();
	}

	// MenuResurrection has popped itself, so MenuPlay is on top; the next menu replaces it.
	public void SendToDeathMenu()
	{
		int score = GameData.ScoreThisRun;
		if (score > GameData.BestScore)
		{
			GameData.BestScore = score;
			GameData.HitHighscore = true;
		}
		if (score > GameData.BestScoreWeekly)
			GameData.BestScoreWeekly = score;
		AVScoreboards.Instance.PostAllTimeScore(score);
		AVScoreboards.Instance.PostWeeklyScore(score);
		AVFacebook.Instance.PublishNewScore(GameData.BestScore);
		PlayerData.SaveAll();
		m_PlayerAnimation = null;
		GameData.GameState = GameState.MainMenu;

		// Without a login the popup comes first, then the high-score menu, otherwise the death
		// menu.
		if (!AVFacebook.Instance.IsLoggedIn())
			NMenuManager.Manager.DisplayFacebookPopup();
		else if (GameData.HitHighscore)
			NMenuManager.Manager.DisplayMenuHighScore(false);
		else
			NMenuManager.Manager.OnDeathMenuShow(false);
	}
}
