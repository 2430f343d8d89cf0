// Stand-in for the device's signed-in player (Facebook / Google Play account): settings the example passes on.
using System.Collections.Generic;
using DalvaTra;

public static class StandInPlayer
{
	public static string Id = "player1";
	public static string Name = "Player One";
	public static string[] FriendIds = new string[0];

	// Signs the player out and forgets what the services hold, for a fresh scene.
	public static void Reset()
	{
		AVFacebook.Instance = new AVFacebook();
		AVUnityAdsManager.Instance = new AVUnityAdsManager();
		AVMsgBox.Close();
		AVGooglePlayInterface.Steps.Clear();
		AVGooglePlayInterface.Unlocked.Clear();
	}
}
