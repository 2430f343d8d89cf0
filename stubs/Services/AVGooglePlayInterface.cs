// Stand-in for Google Play Games and Game Center: signs in the local player for the scoreboard; records achievement steps and unlocks.
using System.Collections.Generic;
using UnityEngine;
using DalvaTra;

/// <summary>
/// CheckForIds registers StandInPlayer with AVScoreboards at once, and Steps keeps each
/// achievement's latest count.
/// </summary>
public static class AVGooglePlayInterface
{
	public static Dictionary<string, int> Steps = new Dictionary<string, int>();
	public static List<string> Unlocked = new List<string>();

	public static void CheckForIds()
	{
		StandIn.Record("AVGooglePlayInterface: signed in as " + StandInPlayer.Id);
		AVScoreboards.Instance.SetGooglePlayFriends(string.Join(",", StandInPlayer.FriendIds));
		AVScoreboards.Instance.CreateUserWithGooglePlay(StandInPlayer.Id, "gp-token", StandInPlayer.Name, string.Empty);
	}

	public static void SetAchievementSteps(string id, int steps)
	{
		Steps[id] = steps;
		StandIn.Record("AVGooglePlayInterface: " + id + " steps " + steps);
	}

	public static void UnlockAchievement(string id)
	{
		if (!Unlocked.Contains(id))
			Unlocked.Add(id);
		StandIn.Record("AVGooglePlayInterface: unlocked " + id);
	}
}

public static class AVGameCenterUnity
{
	public static void CheckForIds()
	{
		StandIn.Record("AVGameCenterUnity: no Game Center here");
	}
}
