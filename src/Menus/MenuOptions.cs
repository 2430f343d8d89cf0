/*
 * Options panel; back button goes to the inherited back handler.
 */
using UnityEngine;

public class MenuOptions : IMenu
{
	public tk2dUIItem BackButton;

	void Start()
	{
		BackButton.OnClick += OnBackButtonPressed;
	}
}
