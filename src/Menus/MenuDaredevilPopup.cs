// The Daredevil resource pack popup: a plain panel whose back button pops it.
using UnityEngine;

public class MenuDaredevilPopup : IMenu
{
	public tk2dUIItem BackButton;

	void Start()
	{
		BackButton.OnClick += OnBackButtonPressed;
	}
}
