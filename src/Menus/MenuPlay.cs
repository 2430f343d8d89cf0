/*
 * In-run HUD. Update rewrites the score every frame, while outside callers drive the coin,
 * multiplier and glider readouts, timed notifications, tutorials and the tilt prompt. Reset
 * returns each widget to its start-of-run state, with the pause button visible. WaitForPauseResume
 * is a coroutine: it hides pause, counts 3, 2, 1 at one second each, then unpauses and sets the
 * state to Playing. It only runs when passed to StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public class MenuPlay : IMenu
{
	public tk2dUIItem PauseButton;
	public tk2dTextMesh ScoreText, CoinText, MultiplierText, CountdownText, NotificationTitle, NotificationMessage, GliderTimeText;
	public GameObject Notification, LetterNotification, GliderMeter, HillTutorial, GliderTutorial, DeathRocketTilt;

	void Start()
	{
		PauseButton.OnClick += PauseButtonOnClick;
	}

	void Update()
	{
		ScoreText.text = GameData.ScoreThisRun.ToString("N0");
	}

	void PauseButtonOnClick()
	{
		// Pausing needs both the Playing state and a visible button, so taps or back presses
		// during the resume countdown do nothing.
		if (GameData.GameState == GameState.Playing && PauseButton.gameObject.activeSelf)
			NMenuManager.Manager.DisplayPauseMenu();
	}

	public override void OnBackButtonPressed()
	{
		PauseButtonOnClick();
	}

	public void Reset()
	{
		CountdownText.gameObject.SetActive(false);
		Notification.SetActive(false);
		LetterNotification.SetActive(false);
		HideGliderMeter();
		HideHillTutorial();
		HideGliderTutorial();
		HideDeathRocketTilt();
		ShowPause();
		UpdateCoinDisplay();
		UpdateMultiplier();
	}

	public IEnumerator WaitForPauseResume()
	{
		HidePauseButton();
		CountdownText.gameObject.SetActive(true);
		for (int i = 3; i > 0; i--)
		{
			CountdownText.text = i.ToString();
			yield return new WaitForSeconds(1f);
		}
		CountdownText.gameObject.SetActive(false);
		ShowPause();
		GameData.IsPaused = false;
		GameData.GameState = GameState.Playing;
	}

	public void ShowNotification(string title, string message)
	{
		NotificationTitle.text = title;
		NotificationMessage.text = message;
		// Each call starts its own coroutine. A second call within 3 s overwrites the text, and
		// the first timer still hides the widget at its own 3 s mark.
		StartCoroutine(ShowFor(Notification, 3f));
	}

	public void DisplayLetterNotification()
	{
		StartCoroutine(ShowFor(LetterNotification, 3f));
	}

	IEnumerator ShowFor(GameObject widget, float time)
	{
		widget.SetActive(true);
		yield return new WaitForSeconds(time);
		widget.SetActive(false);
	}

	public void HidePauseButton() { PauseButton.gameObject.SetActive(false); }
	public void ShowPause() { PauseButton.gameObject.SetActive(true); }

	public void UpdateCoinDisplay()
	{
		CoinText.text = GameData.CoinsToSpend.ToString("N0");
	}

	public void UpdateMultiplier()
	{
		// Level 0 shows x1, and level 2 shows x3.
		MultiplierText.text = "x" + (GameData.ScoreDoublerLevel + 1);
	}

	public void UpdateGliderDisplay(PlayerState currentState, float timeRemaining)
	{
		// Only timeRemaining is used, with one decimal place: 3 shows as 3.0.
		GliderTimeText.text = timeRemaining.ToString("0.0");
	}

	public void TapGlider(PlayerState currentState)
	{
		// currentState is not read; the tap only hides the hill tutorial.
		HideHillTutorial();
	}

	public void ShowGliderMeter() { GliderMeter.SetActive(true); }
	public void HideGliderMeter() { GliderMeter.SetActive(false); }
	public void ShowHillTutorial() { HillTutorial.SetActive(true); }
	public void HideHillTutorial() { HillTutorial.SetActive(false); }
	public void ShowGliderTutorial() { GliderTutorial.SetActive(true); }
	public void HideGliderTutorial() { GliderTutorial.SetActive(false); }
	public void ShowDeathRocketTilt() { DeathRocketTilt.SetActive(true); }
	public void HideDeathRocketTilt() { DeathRocketTilt.SetActive(false); }
}
