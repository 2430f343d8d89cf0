/*
 * Pause panel. Showing it sets the state to Pause and raises the paused flag. Resume or back asks
 * the manager to resume. Home clears the flag, ends the game and returns to the main menu.
 */
using UnityEngine;

public class MenuPause : IMenu
{
	public tk2dUIItem ResumeButton, HomeButton;

	void Start()
	{
		ResumeButton.OnClick += OnBackButtonPressed;
		HomeButton.OnClick += HomeButtonOnClick;
	}

	public override void Show()
	{
		base.Show();
		GameData.GameState = GameState.Pause;
		GameData.IsPaused = true;
	}

	public override void OnBackButtonPressed()
	{
		NMenuManager.Manager.ResumeGame();
	}

	void HomeButtonOnClick()
	{
		Hide();
		GameData.IsPaused = false;
		NMenuManager.Manager.EndGame();
		NMenuManager.Manager.ClearToMainMenu();
	}
}
