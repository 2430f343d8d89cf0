/*
 * Missions-complete panel; the back button closes it through the inherited handler.
 */
using UnityEngine;

public class MenuMissionsComplete : IMenu
{
	public tk2dUIItem BackButton;

	void Start()
	{
		BackButton.OnClick += OnBackButtonPressed;
	}
}
