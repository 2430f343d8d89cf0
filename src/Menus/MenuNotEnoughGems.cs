/*
 * Popup for when gems run short. Get Gems opens the shop on the gem section. Each Show also opens
 * a free-gems info panel until the AwardedSaveMe pref is nonzero. Update closes the popup through
 * the menu manager.
 */
using UnityEngine;

public class MenuNotEnoughGems : IMenu
{
	public bool GotEnoughGems;

	public tk2dUIItem CloseButton, GetGemsButton;

	void Start()
	{
		CloseButton.OnClick += OnBackButtonPressed;
		GetGemsButton.OnClick += GetGemsButtonOnClick;
	}

	void Update()
	{
		// && binds tighter than ||, so GotEnoughGems closes the popup on its own, even when the
		// panel is hidden; otherwise it closes only while showing outside play.
		if (GotEnoughGems || IsPanelShowing() && GameData.GameState != GameState.Playing)
		{
			GotEnoughGems = false;
			OnBackButtonPressed();
		}
	}

	public override void Show()
	{
		base.Show();
		if (PlayerPrefs.GetInt("AwardedSaveMe", 0) == 0)
			NMenuManager.Manager.DisplayFreeGemsInfoPanel();
	}

	void GetGemsButtonOnClick()
	{
		NMenuManager.Manager.DisplayShopMenu(NMenuManager.gem, "Not Enough Gems");
	}

	public override void OnBackButtonPressed()
	{
		NMenuManager.Manager.HideNotEnoughGemsMenu();
	}
}
