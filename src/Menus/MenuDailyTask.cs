/*
 * Menu panel whose back button runs the inherited back-button handler once Start has run.
 */
using UnityEngine;

public class MenuDailyTask : IMenu
{
	public tk2dUIItem BackButton;

	void Start()
	{
		BackButton.OnClick += OnBackButtonPressed;
	}
}
