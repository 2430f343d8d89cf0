// Weekly reward → trophy screen, scoreboards, in-run friends, and the scoreboard's answers, against the score server stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DalvaTra;
using ScoreServer;
using UnityEngine;
using Xunit;
using S = BikeBlastScene;

/// <summary>
/// Runs the built game scene against a local ScoreServer.Server, with a separate port for each
/// test, and waits on conditions with RunJobsTests.Until while advancing time with S.Step. The
/// tests check three things: what the server stores, the state of AVScoreboards and PlayerPrefs,
/// and the lines collected in StandIn.Happened. Weekly scores are keyed by week number, and every
/// test expects week 10 unless it sets Server.Week itself. A test that starts a server stops it in
/// finally, so a failed assertion does not leave the port bound.
/// </summary>
public class ScoreboardTests
{
	/// <summary>
	/// Users are added before Start so the first request already sees them. The caller owns the
	/// returned server and must Stop it.
	/// </summary>
	static Server Serve(int port, params User[] users)
	{
		Server server = new Server(port, null, 10);
		server.Users.AddRange(users);
		server.Start();
		return server;
	}

	/// <summary>
	/// The check holds the lock because other code may append to StandIn.Happened during it. It
	/// matches on substrings, so a prefix such as "Post All Time Score" also catches the Success
	/// and NODE ERROR lines.
	/// </summary>
	static bool Logged(string text)
	{
		lock (StandIn.Happened)
			return StandIn.Happened.Any(h => h.Contains(text));
	}

	// Reloads the boards until done: a board asked for before the posts may answer after one asked for after them (AVScoreboards keeps the last answer).
	static void ReloadUntil(AVScoreboards board, Func<bool> done)
	{
		// The post-increment makes the first poll reload at once and then every 30th poll after
		// that (0, 30, 60…). done is checked on every poll, so a stale answer is simply replaced
		// by the next reload.
		int frames = 0;
		RunJobsTests.Until(() => { if (frames++ % 30 == 0) board.LoadScores(); return done(); });
	}

	[Fact]
	public void NewWeek_MainMenuOpensTheRewardPopupThenTheTrophyScreenWithLastWeeksMedal()
	{
		Server server = Serve(5181);
		// A unique prefs file keeps the saved week from leaking between runs.
		string prefs = Path.Combine(Path.GetTempPath(), "bb-weekly-" + Guid.NewGuid() + ".json");
		try
		{
			S.Build(server.Url, "p1", null, prefs);
			GameData.BestScoreWeekly = 20000;
			// The first build registers the player and posts the weekly best under week 10. The
			// wait also needs the saved current week to read 10.
			RunJobsTests.Until(() => server.Users.Count == 1 && server.Users[0].Weeks.ContainsKey(10) && PlayerPrefs.GetInt("acScoreboardCurrentWeek") == 10);
			// Saving before the server moves to week 11 lets the second Build read week 10 from
			// the file, and that mismatch is the new week.
			PlayerPrefs.Save();
			server.Week = 11;
			S.Build(server.Url, "p1", null, prefs);
			AVScoreboards.ShowWeekComplete = false;
			PlayerData.ShownMonthlyPopup = 1;
			RunJobsTests.Until(() => AVScoreboards.ShowWeekComplete);
			// Starting a new week clears the weekly best.
			Assert.Equal(0, GameData.BestScoreWeekly);
			S.Tap("TapButton");
			S.Step(7f);
			Assert.Equal("MenuWeeklyLeaderboardReward", RunJobsTests.Top);
			// Draining the log here means the count below covers only the two results taps.
			StandIn.TakeHappened();
			S.Tap("GetResultsButton");
			S.Step(0.1f);
			// The second tap must not replay the sting, which the Single check confirms.
			S.Tap("GetResultsButton");
			S.Step(0.4f);
			Assert.Equal("MenuTrophyScreen", RunJobsTests.Top);
			Assert.Single(StandIn.TakeHappened(), l => l.Contains("HighScoreSting")); // shown once
			Assert.Equal(1, PlayerPrefs.GetInt("avScoreboardGotResults"));
			Assert.Equal("PRO!", S.Find("TrophyRank").GetComponent<tk2dTextMesh>().text);
			Assert.Equal(new[] { "Trophies[2]" }, StandIn.AllObjects().Where(g => g.activeInHierarchy && g.name.StartsWith("Trophies")).Select(g => g.name));
			Animation rider = S.Find("CharacterHolder").GetComponentsInChildren<Animation>().Last();
			Assert.True(rider.IsPlaying("TrophyLift"));
			S.Tap("TapToContinue");
			S.Step(0.1f);
			Assert.Equal("MenuMain2", RunJobsTests.Top);
		}
		finally
		{
			server.Stop();
			File.Delete(prefs);
		}
	}

	[Fact]
	public void SignIn_CreatesThePlayerPostsBestsAndLoadsBothBoardsFriendsFirst()
	{
		User friend = new User { Id = "f", P = "f1", N = "Friend", Best = 5000 };
		friend.Weeks[10] = 16000;
		// Strangers score 20000 + 1000·i in week 10 (20000 to 23000) and are not in the friend
		// list.
		User[] strangers = Enumerable.Range(1, 4).Select(i => new User { Id = "s" + i, P = "s" + i, Best = 90000 }).ToArray();
		for (int i = 0; i < 4; i++)
			strangers[i].Weeks[10] = 20000 + 1000 * i;
		Server server = Serve(5182, strangers.Append(friend).ToArray());
		try
		{
			S.Build(server.Url, "p1", new[] { "f1" });
			AVScoreboards.Instance.SetCountryCode("NZ");
			GameData.BestScore = 8000;
			GameData.BestScoreWeekly = 2000;
			AVScoreboards board = AVScoreboards.Instance;
			User me = null;
			// server.Users is read under its lock while the server may be adding the new player.
			RunJobsTests.Until(() => { lock (server.Users) me = server.Users.FirstOrDefault(u => u.P == "p1"); return me != null && me.Best == 8000 && me.Weeks.GetValueOrDefault(10) == 2000 && me.C == "NZ" && Logged("Post All Time Score Success"); });
			// The all-time board holds only the player and the friend (8000, 5000) despite the
			// strangers' 90000. The weekly board holds the top two strangers (23000, 22000), then
			// the friend, then the player.
			ReloadUntil(board, () => board.userOverallScores.Select(u => u.Score).SequenceEqual(new[] { 8000, 5000 })
				&& board.userWeeklyScores.Select(u => u.score).SequenceEqual(new[] { 23000, 22000, 16000, 2000 }));
			// Four strangers, plus the friend, plus the newly created player, gives six.
			Assert.Equal(6, server.Users.Count);
			Assert.Equal(me.Id, board.GetUserId());
			Assert.Equal(me.Id, PlayerPrefs.GetString("scoreboardUserId"));
			Assert.Equal(new[] { "me", "friend" }, board.userOverallScores.Select(u => u.FriendStatus));
			Assert.Equal(new[] { "none", "none", "friend", "me" }, board.userWeeklyScores.Select(u => u.FriendStatus));
			Assert.Equal(AVScoreboards.medalTypes.Bronze, board.userWeeklyScores[3].medalType);
			Assert.Equal(AVScoreboards.medalTypes.Gold, board.userWeeklyScores[2].medalType);
			Assert.Equal(Server.Max[0], board.MaxGoldScore);
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void InRunFriends_TheScoreToBeatShowsAndPassingItHidesItAndCountsTheMission()
	{
		Server server = Serve(5183, new User { Id = "f", P = "f1", N = "Friend", Best = 20 });
		try
		{
			RunJobsTests.MainMenu(null, server.Url, new[] { "f1" });
			// Two entries means the player and the friend, so the friend's best is loaded before
			// the run starts.
			RunJobsTests.Until(() => AVScoreboards.Instance.userOverallScores.Count == 2);
			InGameFacebookFriends friends = (InGameFacebookFriends)UnityEngine.Object.FindObjectOfType(typeof(InGameFacebookFriends));
			S.Tap("TapToPlay");
			S.Step(0.2f);
			Assert.True(friends.FriendsPanel.gameObject.activeSelf);
			Assert.Equal("20", friends.ScoreText.text);
			Assert.Contains(StandIn.AllObjects(), g => g.activeInHierarchy && g.transform.parent == friends.FriendsPanel && g.GetComponent<MeshRenderer>() != null);
			Assert.Equal(0f, Mission.CurrentMissions[0].Progress);
			// The test expects two seconds of running to pass the friend's 20. That hides the
			// panel and takes the first mission from 0 to 1.
			S.Step(2f);
			Assert.False(friends.FriendsPanel.gameObject.activeSelf);
			Assert.False(friends.ScoreText.gameObject.activeInHierarchy);
			Assert.Equal(1f, Mission.CurrentMissions[0].Progress);
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void FriendsScreen_ListsBothBoardsWithMedalsAndOwnRowOrSaysTheyHaveNotLoaded()
	{
		// With no server reachable, the screen shows the not-loaded text and leaves both boards
		// empty.
		RunJobsTests.MainMenu();
		S.Tap("Friends");
		S.Step(0.5f);
		MenuFriendsAndLeaderboards screen = (MenuFriendsAndLeaderboards)S.TopMenu;
		Assert.Equal("Scores not loaded", screen.NotLoadedText.text);
		Assert.Equal("", screen.WeeklyBoard.text + screen.AllTimeBoard.text);
		User b = new User { Id = "b", P = "b", N = "Bee", Best = 5000 }, c = new User { Id = "c", P = "c", N = "Cee", Best = 800 };
		b.Weeks[10] = 16000;
		c.Weeks[10] = 800;
		Server server = Serve(5186, b, c);
		try
		{
			RunJobsTests.MainMenu(() => GameData.BestScore = GameData.BestScoreWeekly = 2000, server.Url, new[] { "b", "c" });
			AVScoreboards board = AVScoreboards.Instance;
			// The saved high scores reach 2000 only after both posts succeed, so the reload waits
			// for them.
			RunJobsTests.Until(() => PlayerPrefs.GetInt("HighScoreAllTimeScoreboard") == 2000 && PlayerPrefs.GetInt("HighScoreWeeklyScoreboard") == 2000);
			ReloadUntil(board, () => board.userOverallScores.Count == 3 && board.userWeeklyScores.Count == 3);
			S.Tap("Friends");
			S.Step(0.5f);
			screen = (MenuFriendsAndLeaderboards)S.TopMenu;
			Assert.Equal("", screen.NotLoadedText.text);
			// Rows are ordered by score, and the player's row uses the name p1 with "(you)". N0
			// adds culture group separators, so 800 has none.
			Assert.Equal($"1. Bee {16000:N0} Gold\n2. p1 {2000:N0} Bronze (you)\n3. Cee 800 None", screen.WeeklyBoard.text);
			Assert.Equal($"1. Bee {5000:N0}\n2. p1 {2000:N0} (you)\n3. Cee 800", screen.AllTimeBoard.text);
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void ExistingAccount_IsLoadedNotCreatedAgain()
	{
		Server server = Serve(5184, new User { Id = "u7", P = "p1", N = "Old Name" });
		try
		{
			// An existing user with P "p1" should be found by login rather than registered.
			S.Build(server.Url, "p1", null);
			RunJobsTests.Until(() => AVScoreboards.Instance.GetScoresLoaded);
			Assert.True(Logged("account_exists"));
			Assert.Equal("u7", AVScoreboards.Instance.GetUserId());
			Assert.Single(server.Users);
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void ServerErrors_AreLoggedNotThrown()
	{
		Server server = Serve(5185);
		try
		{
			// Port 1 refuses connections, so nothing loads until appBackendURL is pointed at the
			// server. The unknown id "nobody" then gets user_not_found.
			S.Build("http://127.0.0.1:1", "p1", null);
			AVScoreboards board = AVScoreboards.Instance;
			board.appBackendURL = server.Url;
			board.LoadUserData("", "", "", "", "", "", "nobody", "t");
			RunJobsTests.Until(() => Logged("Load User NODE ERROR user_not_found"));
			S.Step(0.5f);
			// After a failed user load, nothing is loaded, posted or registered.
			Assert.False(board.GetScoresLoaded || Logged("Post All Time Score") || Logged("registered"));
			S.Build(server.Url, "p1", null);
			board = AVScoreboards.Instance;
			RunJobsTests.Until(() => board.GetScoresLoaded);
			// Emptying Users makes the next post fail on the server side. Stopping the server
			// makes the later calls fail to connect, which logs the plain "Error" lines.
			server.Users.Clear();
			board.PostAllTimeScore(500);
			RunJobsTests.Until(() => Logged("Post All Time Score NODE ERROR user_not_found"));
			server.Stop();
			board.PostWeeklyScore(600);
			board.LoadScores();
			RunJobsTests.Until(() => Logged("Post Weekly Score Error") && Logged("Load All Time Score Error") && Logged("Load Weekly Score Error"));
			// Failed posts leave the saved scoreboard high scores at 0.
			Assert.Equal(0, PlayerPrefs.GetInt("HighScoreAllTimeScoreboard"));
			Assert.Equal(0, PlayerPrefs.GetInt("HighScoreWeeklyScoreboard"));
			// GetScoresLoaded stays true from the earlier successful load.
			Assert.True(board.GetScoresLoaded);
			S.Step(0.1f);
		}
		finally
		{
			server.Stop();
		}
	}
}
