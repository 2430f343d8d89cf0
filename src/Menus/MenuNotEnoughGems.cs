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
		if (GotEnoughGems)
		{
			GotEnoughGems = false;
			OnBackButtonPressed();
		}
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
