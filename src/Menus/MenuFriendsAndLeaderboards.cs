// The friends and leaderboards screen: a plain panel whose back button pops it.
using UnityEngine;

public class MenuFriendsAndLeaderboards : IMenu
{
	public tk2dUIItem BackButton;

	void Start()
	{
		BackButton.OnClick += OnBackButtonPressed;
	}
}
