/*
 * Monthly popup whose back button runs the inherited back-button handler.
 */
using UnityEngine;

public class MenuMonthlyPopup : IMenu
{
	public tk2dUIItem BackButton;

	void Start()
	{
		BackButton.OnClick += OnBackButtonPressed;
	}
}
