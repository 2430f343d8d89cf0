// The missions screen: a plain panel whose back button pops it.
using UnityEngine;

public class MenuMissions : IMenu
{
	public tk2dUIItem BackButton;

	void Start()
	{
		BackButton.OnClick += OnBackButtonPressed;
	}
}
