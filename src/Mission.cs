/*
 * Missions with numeric goals. Progress is stored in PlayerPrefs under "Mission" plus the type
 * name and capped at the goal. AddProgressToMissions adds progress to every unfinished mission of
 * one type and credits a CompleteMission achievement when a mission reaches its goal. It then
 * saves.
 */
using UnityEngine;

public class Mission
{
	public static Mission[] CurrentMissions =
	{
		new Mission { Type = MissionType.BeatFriendsScore, Goal = 3 },
		new Mission { Type = MissionType.PurchaseAnItem, Goal = 5 },
		new Mission { Type = MissionType.Revive, Goal = 2 },
	};

	public MissionType Type;
	public float Goal;

	public float Progress
	{
		get { return PlayerPrefs.GetFloat("Mission" + Type); }
		// The cap keeps stored progress at most Goal: with Goal 5, progress 4 plus 3 stores 5.
		set { PlayerPrefs.SetFloat("Mission" + Type, System.Math.Min(value, Goal)); }
	}

	public static void AddProgressToMissions(MissionType type, float progress)
	{
		foreach (Mission mission in CurrentMissions)
		{
			// Missions already at their goal are skipped, so each mission credits the achievement
			// at most once.
			if (mission.Type == type && mission.Progress < mission.Goal)
			{
				mission.Progress += progress;
				if (mission.Progress >= mission.Goal)
				{
					Achievements.AddProgressToAchievements(AchievementType.CompleteMission, 1f);
				}
			}
		}
		PlayerData.SaveAll();
	}
}
