using UnityEngine;

public class MenuFriendsAndLeaderboards : IMenu
{
	public tk2dUIItem BackButton;

	void Start()
	{
		BackButton.OnClick += OnBackButtonPressed;
	}
}
