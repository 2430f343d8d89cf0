/*
 * Shows this run's score and plays the high-score sting. Continue or back hands over to the death
 * menu through OnDeathMenuShow(false).
 */
using UnityEngine;

public class MenuHighScore : IMenu
{
	public tk2dUIItem ContinueButton;
	public tk2dTextMesh ScoreText;

	void Start()
	{
		ContinueButton.OnClick += OnBackButtonPressed;
	}

	public override void Show()
	{
		base.Show();
		ScoreText.text = GameData.ScoreThisRun.ToString("N0");
		GameAudioController.PlayHighScoreSting();
	}

	public override void OnBackButtonPressed()
	{
		NMenuManager.Manager.OnDeathMenuShow(false);
	}
}
