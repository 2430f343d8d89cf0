// Stand-in for the Facebook SDK wrapper: Login signs in the local player (StandInPlayer) and hands them to AVScoreboards.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DalvaTra
{
	/// <summary>
	/// Login succeeds at once, registering StandInPlayer and their friends with AVScoreboards
	/// before OnLoggedIn runs.
	/// </summary>
	public class AVFacebookUser
	{
		public string ID;
	}

	public class AVFacebook
	{
		public static AVFacebook Instance = new AVFacebook();
		public Action OnLoggedIn;
		bool m_LoggedIn;

		public bool IsLoggedIn() { return m_LoggedIn; }

		public void Login()
		{
			m_LoggedIn = true;
			StandIn.Record("AVFacebook: logged in as " + StandInPlayer.Id);
			List<AVFacebookUser> friends = new List<AVFacebookUser>();
			foreach (string id in StandInPlayer.FriendIds)
				friends.Add(new AVFacebookUser { ID = id });
			AVScoreboards.Instance.SetFacebookFriends(friends);
			AVScoreboards.Instance.CreateUserWithFacebook(StandInPlayer.Id, "fb-token", StandInPlayer.Name, string.Empty);
			if (OnLoggedIn != null)
				OnLoggedIn();
		}

		public void PublishNewScore(int score)
		{
			if (m_LoggedIn)
				StandIn.Record("AVFacebook: published score " + score);
		}
	}
}
