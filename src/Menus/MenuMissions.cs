/*
 * Missions panel; its back button uses the inherited back handler.
 */
using UnityEngine;

public class MenuMissions : IMenu
{
	public tk2dUIItem BackButton;

	void Start()
	{
		BackButton.OnClick += OnBackButtonPressed;
	}
}
