/*
 * Title panel: a tap anywhere on TapButton asks the manager to display the main menu.
 */
using UnityEngine;

public class MenuMain : IMenu
{
	public static bool ShownMenuBefore;

	public tk2dUIItem TapButton;

	void Start()
	{
		TapButton.OnClick += TapButtonOnClick;
	}

	void TapButtonOnClick()
	{
		NMenuManager.Manager.DisplayMainMenu();
	}
}
