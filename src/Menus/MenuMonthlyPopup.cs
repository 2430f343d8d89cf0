// The what's-new popup: a plain panel whose back button pops it.
using UnityEngine;

public class MenuMonthlyPopup : IMenu
{
	public tk2dUIItem BackButton;

	void Start()
	{
		BackButton.OnClick += OnBackButtonPressed;
	}
}
