/*
 * Text leaderboards built from the lists in AVScoreboards.Instance. The weekly and all-time boards
 * are rebuilt on every Show, and again whenever friend data changes while the panel is up. When
 * scores have not loaded, a notice appears alongside whatever rows the lists hold.
 */
using DalvaTra;
using UnityEngine;

public class MenuFriendsAndLeaderboards : IMenu
{
	public tk2dUIItem BackButton;
	public tk2dTextMesh WeeklyBoard, AllTimeBoard, NotLoadedText;

	void Start()
	{
		BackButton.OnClick += OnBackButtonPressed;
		AVScoreboards.Instance.FriendDataChanged += OnFriendDataChanged;
	}

	public override void Show()
	{
		base.Show();
		ShowBoards();
	}

	void OnFriendDataChanged()
	{
		if (IsPanelShowing())
			ShowBoards();
	}

	void ShowBoards()
	{
		AVScoreboards boards = AVScoreboards.Instance;
		NotLoadedText.text = boards.GetScoresLoaded ? "" : "Scores not loaded";
		WeeklyBoard.text = "";
		for (int i = 0; i < boards.userWeeklyScores.Count; i++)
		{
			AVScoreboards.UserWeeklyScore row = boards.userWeeklyScores[i];
			// The medal is given a leading space here; all-time rows pass an empty string, so they
			// have no medal field.
			WeeklyBoard.text += Row(i, row.Name, row.score, " " + row.medalType, row.FriendStatus);
		}
		AllTimeBoard.text = "";
		for (int i = 0; i < boards.userOverallScores.Count; i++)
		{
			AVScoreboards.UserOverallScore row = boards.userOverallScores[i];
			AllTimeBoard.text += Row(i, row.Name, row.Score, "", row.FriendStatus);
		}
	}

	static string Row(int i, string name, int score, string medal, string friendStatus)
	{
		// A newline goes before every row except the first. For example, Row(1, "Rider", 12000,
		// "", "me") gives a newline, then "2. Rider 12,000 (you)" in an English culture.
		return (i > 0 ? "\n" : "") + (i + 1) + ". " + name + " " + score.ToString("N0") + medal + (friendStatus == "me" ? " (you)" : "");
	}
}
