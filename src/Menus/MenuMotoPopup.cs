// The Moto character popup: a plain panel whose back button pops it.
using UnityEngine;

public class MenuMotoPopup : IMenu
{
	public tk2dUIItem BackButton;

	void Start()
	{
		BackButton.OnClick += OnBackButtonPressed;
	}
}
