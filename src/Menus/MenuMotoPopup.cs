/*
 * Moto popup; back button wired to the inherited back handler at Start.
 */
using UnityEngine;

public class MenuMotoPopup : IMenu
{
	public tk2dUIItem BackButton;

	void Start()
	{
		BackButton.OnClick += OnBackButtonPressed;
	}
}
