/*
 * End-of-run menu. Show writes this run's score and the best score with thousands separators. Play
 * Again pops this menu, restarts the game and displays the play menu. Home or back hides the
 * panel, ends the game and clears to the main menu. The nested HouseAdParts group holds an ad
 * button and its close button, which appear and hide together.
 */
using UnityEngine;

public class MenuDeath : IMenu
{
	[System.Serializable]
	public class HouseAdParts
	{
		const string MotoPackage = "air.com.torriro.motox3m";

		public tk2dUIItem AdButton, AdCloseButton;

		public void Start()
		{
			AdButton.OnClick += AdButtonOnClick;
			AdCloseButton.OnClick += () => SetShown(false);
			// Both parts start hidden and stay hidden until Show is called.
			SetShown(false);
		}

		public void Show()
		{
			SetShown(true);
		}

		void SetShown(bool shown)
		{
			AdButton.gameObject.SetActive(shown);
			AdCloseButton.gameObject.SetActive(shown);
		}

		void AdButtonOnClick()
		{
			// The store page opens only when that package is not installed; the ad hides after the
			// click in either case.
			if (!AVAndroidInterface.IsAppInstalled(MotoPackage))
				Application.OpenURL("https://play.google.com/store/apps/details?id=" + MotoPackage);
			SetShown(false);
		}
	}

	public tk2dUIItem PlayAgainButton, HomeButton;
	public tk2dTextMesh ScoreText, BestScoreText;

	void Start()
	{
		PlayAgainButton.OnClick += PlayAgainOnClick;
		HomeButton.OnClick += OnBackButtonPressed;
	}

	public override void Show()
	{
		base.Show();
		ScoreText.text = GameData.ScoreThisRun.ToString("N0");
		BestScoreText.text = GameData.BestScore.ToString("N0");
	}

	void PlayAgainOnClick()
	{
		NMenuManager.Manager.PopMenu(false);
		NMenuManager.Manager.RestartGame();
		NMenuManager.Manager.DisplayPlayMenu();
	}

	public override void OnBackButtonPressed()
	{
		Hide();
		NMenuManager.Manager.EndGame();
		NMenuManager.Manager.ClearToMainMenu();
	}
}
