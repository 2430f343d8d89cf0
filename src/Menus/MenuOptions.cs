// The settings screen: a plain panel whose back button pops it.
using UnityEngine;

public class MenuOptions : IMenu
{
	public tk2dUIItem BackButton;

	void Start()
	{
		BackButton.OnClick += OnBackButtonPressed;
	}
}
