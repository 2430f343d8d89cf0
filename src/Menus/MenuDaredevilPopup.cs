using UnityEngine;

public class MenuDaredevilPopup : IMenu
{
	public tk2dUIItem BackButton;

	void Start()
	{
		BackButton.OnClick += OnBackButtonPressed;
	}
}
