/*
 * Keeps one persistent Unity object that links the player's social-service IDs and access tokens
 * to a scoreboard account on a web backend, then posts and fetches all-time and weekly scores for
 * that account. Callers feed IDs, tokens and friend lists through the CreateUserWith… and
 * Set…Friends methods, which start coroutines to create, load or update the account. A successful
 * account step chains into LoadScores and into posting GameData's best scores. Every request goes
 * through AVPHPRequest, and each response is read as JSON whose "fR" node carries an "m" message
 * that must equal "success". Results land in shared fields such as userId, loadedUser, the two
 * score lists and the Max…Score values, and some also go to PlayerPrefs, while Update retries
 * account creation a limited number of times when no user ID has arrived.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJSON;

namespace DalvaTra
{
	public class AVScoreboards : MonoBehaviour
	{
		#region PlayerPrefs values
		/// <summary>
		/// Keys under which values are stored in PlayerPrefs; changing one of these strings means
		/// values saved by earlier runs under the old key are no longer found.
		/// </summary>
		const string GOT_RESULTS = "avScoreboardGotResults";
		const string USER_ID = "scoreboardUserId";
		const string FACEBOOK_ID = "scoreboardFacebookId";
		const string GOOGLE_PLAY_ID = "scoreboardGooglePlayId";
		const string AMAZON_ID = "scoreboardAmazonId";
		const string GAMECENTER_ID = "scoreboardGameCenterId";
		
		const string COUNTRY_CODE = "countryCodeScoreboard";

		const string GOOGLE_PLAY_FRIENDS = "GooglePlayFriendsScoreboard";
		const string FACEBOOK_FRIENDS = "FacebookFriendsScoreboard";
		const string GAMECENTER_FRIENDS = "GameCenterFriendsScoreboard";
		const string AMAZON_FRIENDS = "AmazonFriendsScoreboard";
		const string USER_NAME = "avScoreboardUserName";
		const string IMAGE_URL = "avScoreboardImageURL";

		/// <summary>
		/// Holds the last week number taken from the weekly scores response; the code reads it with
		/// -1 as the default, meaning no week recorded yet.
		/// </summary>
		const string CURRENT_WEEK = "acScoreboardCurrentWeek";
		const string HIGH_SCORE_ALL_TIME = "HighScoreAllTimeScoreboard";
		const string HIGH_SCORE_WEEKLY = "HighScoreWeeklyScoreboard";

		/// <summary>
		/// Upper bound on how many times Update re-runs CreateUserWithEverything while no user ID
		/// has been received.
		/// </summary>
		const int maxChecks = 3;

		#endregion
		/// <summary>
		/// Base address given to every AVPHPRequest, with an endpoint path such as "user/create" or
		/// "score/weekly" passed per call; as a public field it can be set on the component in the
		/// Inspector.
		/// </summary>
		public string appBackendURL = "https://scores.example/api";

		/// <summary>
		/// The shared instance, set by the Instance getter or Instantiate when first needed, and
		/// overwritten by Start with whichever component runs Start.
		/// </summary>
		static AVScoreboards _Instance = null;
		#region set up the instance

		/// <summary>
		/// Lazily creates a new GameObject carrying this component on first access, so callers
		/// never get null; the component's Start runs later, not inside this getter, so the score
		/// lists and the ID checks are not ready when it returns.
		/// </summary>
		public static AVScoreboards Instance
		{
			get
			{
				if (_Instance == null)
				{
					_Instance = new GameObject().AddComponent<AVScoreboards>();
					_Instance.gameObject.name = "AVScoreboardsManager";
				}
				return _Instance;
			}
		}
		
		/// <summary>
		/// Same lazy creation as the Instance getter, for callers that only need the manager to
		/// exist.
		/// </summary>
		public static void Instantiate()
		{
			if (_Instance == null)
			{
				_Instance = new GameObject().AddComponent<AVScoreboards>();
				_Instance.gameObject.name = "AVScoreboardsManager";
			}
		}
		#endregion

		#region AVScoreboard Variables

		//Social account information
		string userId = string.Empty;
		/// <summary>
		/// Service IDs as last accepted; an empty string means that service has not supplied one
		/// yet, and the Update retry treats it that way.
		/// </summary>
		string facebookId = string.Empty;
		string googlePlayId = string.Empty;
		string amazonId = string.Empty;
		string gameCenterId = string.Empty;
		/// <summary>
		/// Set through SetCountryCode and sent with weekly score posts under "c".
		/// </summary>
		string countryCode = string.Empty;
		
		//Friends Lists
		string googlePlayFriends = string.Empty;
		/// <summary>
		/// Friend lists are kept as comma-separated strings; LoadScores sends all four with both
		/// scoreboard requests, so a change only shows after the next load.
		/// </summary>
		string facebookFriends = string.Empty;
		string gameCenterFriends = string.Empty;
		string amazonFriends = string.Empty;
		
		//Personal details
		string userName = string.Empty;
		/// <summary>
		/// The player's own profile image address; images shown for scoreboard rows come from each
		/// row's "im" value, not from this field.
		/// </summary>
		string imageURL = string.Empty;
		
		//Access Tokens (could be alternatively calculated/requested at run time)
		string facebookAccessToken = string.Empty;
		/// <summary>
		/// Tokens are kept in memory only: savePlayerPrefs writes IDs but no tokens, so each run
		/// needs them passed in again before requests can carry them.
		/// </summary>
		string googlePlayAccessToken = string.Empty;
		string gameCenterAccessToken = string.Empty;
		string amazonAccessToken = string.Empty;
		
		#region Scoreboard

		/// <summary>
		/// Rebuilt on each load and sorted by score, highest first, after parsing; Start assigns
		/// new empty lists, and the load methods call Clear on them, so those calls need Start to
		/// have run.
		/// </summary>
		public List<UserOverallScore> userOverallScores;
		public List<UserWeeklyScore> userWeeklyScores;

		/// <summary>
		/// Highest score in each weekly tier, copied from the "mx" node on every successful weekly
		/// load; there is no platinum counterpart.
		/// </summary>
		public int MaxGoldScore = 0;
		public int MaxSilverScore = 0;
		public int MaxBronzeScore = 0;
		public int MaxNoScore = 0;
		
		#endregion

		#region player prefs stuff

		/// <summary>
		/// Static so menus can read them without the instance. GotResults becomes false when a week
		/// rollover is detected and true again through GetResult; ShowWeekComplete is only set to
		/// true in the shown code.
		/// </summary>
		public static bool GotResults = false;
		public static  bool ShowWeekComplete = false;
		
		#endregion
		
		#region
		/// <summary>
		/// loadedUser gates LoadScores and becomes true once a create, load or update response
		/// reports success; loadedScores turns true on a successful scores response and lets the
		/// Set…Friends methods skip reloading when a list is unchanged.
		/// </summary>
		bool loadedScores = false;
		bool loadedUser = false;
		/// <summary>
		/// Week number the client last recorded; it is re-read from PlayerPrefs at the start of
		/// every weekly load.
		/// </summary>
		int currentWeek = 0;
		
		/// <summary>
		/// Best scores the server has accepted during this run; a post is only sent for a strictly
		/// higher score. Both start at 0 in memory, and a week rollover resets the weekly one to 0.
		/// </summary>
		int highScoreAllTime = 0;
		int highScoreWeekly = 0;
		
		#endregion
		
		#region Check for Ids Variables

		/// <summary>
		/// Seconds gathered by Update since its last retry check, and the number of retries made so
		/// far.
		/// </summary>
		float timeSinceCheck = 0;
		int checks = 0;
		
		#endregion

		#region Actions
		
		/// <summary>
		/// Invoked at the end of each weekly load whose request and message succeeded; subscribers
		/// use it to learn that the weekly board was rebuilt.
		/// </summary>
		public Action FriendDataChanged;
		
		#endregion
		
		#endregion



		#region Unity Specific Functions
		#region Start

		/// <summary>
		/// Keeps the object across scene loads, claims the shared instance, starts the delayed
		/// service ID checks and allocates fresh score lists; GotResults is then read from
		/// PlayerPrefs.
		/// </summary>
		public void Start()
		{
			DontDestroyOnLoad(this.gameObject);

			_Instance = this;
			CheckForIds();

			userOverallScores = new List<UserOverallScore>();
			userWeeklyScores = new List<UserWeeklyScore>();

			GotResults = PlayerPrefs.GetInt(GOT_RESULTS, 1) == 1 ;//Defaults to true so that the menu skips past the results page.
		}

		/// <summary>
		/// Marks the week's results as seen in memory and in PlayerPrefs, undoing the flag that a
		/// week rollover sets in LoadWeeklyScoresCoroutine.
		/// </summary>
		public void GetResult()
		{
			PlayerPrefs.SetInt(GOT_RESULTS, 1);
			GotResults = true;
		}

		#endregion
		
		/// <summary>
		/// returns true or false if the scoreboard has successfully loaded scores or not.
		/// </summary>
		public bool GetScoresLoaded { get { return loadedScores; } }


		/// <summary>
		/// Empty until a create response supplies its "u" value or a load response supplies the
		/// user node's "mig" value.
		/// </summary>
		public string GetUserId()
		{
			return userId;
		}
		#region update

		/// <summary>
		/// Uses the update function to check if the social information is all setup within the manager, 
		/// if the scoreboard has not yet clearly setup properly. (includes max attempts checker)
		/// </summary>
		void Update()
		{
			// The retry logic runs once per 15 seconds of gathered frame time; the counter is
			// reset before the checks so the next frame does not repeat the attempt.
			if (timeSinceCheck >= 15)
			{
				// A retry needs no user ID yet, fewer than maxChecks counted attempts, and at
				// least one service with both an ID and a token; the call passes the manager's own
				// fields, so with no user ID it ends in a create request.
				timeSinceCheck = 0;
				//If all is not setup in the manager
				if ((userId == string.Empty || userId == null) && checks < maxChecks)
				{
					//If any service has that service ID and the AccessToken for that service.
					if ((googlePlayId != string.Empty && googlePlayAccessToken != string.Empty) || (gameCenterId != string.Empty && gameCenterAccessToken != string.Empty) || (amazonId != string.Empty && amazonAccessToken != string.Empty) || (facebookId != string.Empty && facebookAccessToken != string.Empty))
					{
						//Increment the number of checks so far.
						checks++;
						//Re-create the user with all the IDs
						CreateUserWithEverything(amazonId, amazonAccessToken, facebookId, facebookAccessToken, googlePlayId, googlePlayAccessToken, gameCenterId, gameCenterAccessToken,
						                         userName, imageURL);
					}
				}
			}
			// Added after the check, so the first check passes on the first frame that sees at
			// least 15 seconds: with 0.5-second frames the total is 0.5 times the frames already
			// run, and it reaches 15 on the 31st frame.
			timeSinceCheck += Time.deltaTime;
			
		}
		#endregion

		#endregion
		#region ID and Profile Getters/Setters

		/// <summary>
		/// Plain accessors for the cached IDs and profile fields; each returns the field as it
		/// stands, an empty string until a value is stored.
		/// </summary>
		public string GetFacebookId()
		{
			return facebookId;
		}
		
		public string GetGooglePlayId()
		{
			return googlePlayId;
		}
		
		public string GetGameCenterId()
		{
			return gameCenterId;
		}
		
		public string GetAmazonId()
		{
			return amazonId;
		}
		
		public string GetName()
		{
			return userName;
		}
		
		public string GetImageURL()
		{
			return imageURL;
		}
		#endregion

		#region ID/Friends Checking

		/// <summary>
		/// Checks for single id (started with) also coroutine with a delay between GooglePlay and GameCenter check.
		/// </summary>
		void CheckForIds()
		{
			// Hands the service checks to a coroutine so they run after a short wait instead of
			// inside Start.
			StartCoroutine(DelayedAccessCheck());
		}

		/// <summary>
		/// Checks for asynchronous ids using Google Play and GameCenter
		/// </summary>
		IEnumerator DelayedAccessCheck()
		{
			// WaitForSeconds counts scaled time, so while Time.timeScale is 0 the checks below do
			// not start.
			yield return new WaitForSeconds(0.1f);
			AVGooglePlayInterface.CheckForIds();
			AVGameCenterUnity.CheckForIds();
		}
		
		#region Country Code
		
		/// <summary>
		/// The countrycode of the player, used for international leaderboards
		/// </summary>
		/// <param name="CountryCode">Country code.</param>
		public void SetCountryCode(string CountryCode)
		{
			// Stored in memory and in PlayerPrefs; the server only receives it with the next
			// weekly score post.
			countryCode = CountryCode;
			PlayerPrefs.SetString(COUNTRY_CODE, CountryCode);
		}
		
		#endregion
		
		#region Set Friends Lists
		
		/// <summary>
		/// Sets the player's Google Play friends list and updates the friends lists leaderboards only if friends list has changed.
		/// </summary>
		/// <param name="friends">Google Play Friends, comma seperated as one big string.</param>
		public void SetGooglePlayFriends(string friends)
		{
			// A reload runs when the string differs from the cached one or when no scoreboard has
			// loaded yet; LoadScores does nothing until the user has loaded, so an early call only
			// caches and saves the list.
			bool reload = false;
			if(googlePlayFriends != friends)
			{
				reload = true;
				googlePlayFriends = friends;
				PlayerPrefs.SetString(GOOGLE_PLAY_FRIENDS, friends);
			}
			if(reload || !loadedScores)
			{
				LoadScores();
			}
		}
		
		/// <summary>
		/// Sets the player's Facebook friends list by using all of the facebook users given and updates the friends list leaderboards only if friends list has changed.
		/// </summary>
		/// <param name="friendsList">Facebook users whose IDs make up the friends list.</param>
		public void SetFacebookFriends(List<AVFacebookUser> friendsList)
		{
			// Builds the comparable string from each user's ID with a comma after every entry, so
			// IDs 11 and 22 give "11,22," and an empty list gives an empty string; the change
			// check below compares that built string.
			string friends = string.Empty;
			
			for(int i=0;i<friendsList.Count;i++)
			{
				friends += friendsList[i].ID + ",";
			}
			bool reload = false;
			if(facebookFriends != friends)
			{
				reload = true;
				facebookFriends = friends;
				PlayerPrefs.SetString(FACEBOOK_FRIENDS, facebookFriends);
			}
			if(reload || !loadedScores)
			{
				LoadScores();
			}
		}
		
		/// <summary>
		/// Sets the player's GameCenter friends list  and updates the friends list leaderboards only if friends list has changed.
		/// </summary>
		/// <param name="friends">Friends as a string, comma seperated.</param>
		public void SetGameCenterFriends(string friends)
		{
			// Same change-or-not-yet-loaded rule as SetGooglePlayFriends, for the Game Center
			// list.
			bool reload = false;
			if(gameCenterFriends != friends)
			{
				reload = true;
				gameCenterFriends = friends;
				PlayerPrefs.SetString(GAMECENTER_FRIENDS, gameCenterFriends);
			}
			if(reload || !loadedScores)
			{
				LoadScores();
			}
		}
		
		/// <summary>
		/// Sets the player's Amazon friends list and updates the friends list leaderboards only if friends list has changed.
		/// </summary>
		/// <param name="friends">Amazon player's friends, comma seperated.</param>
		public void SetAmazonFriends(string friends)
		{
			// Same change-or-not-yet-loaded rule as SetGooglePlayFriends, for the Amazon list.
			bool reload = false;
			if(amazonFriends != friends)
			{
				reload = true;
				amazonFriends = friends;
				PlayerPrefs.SetString(AMAZON_FRIENDS, amazonFriends);
			}
			if(reload || !loadedScores)
			{
				LoadScores();
			}
		}
		
		
		#endregion
		#endregion
		
		#region scoreboard data interactions void functions
		
		/// <summary>
		/// Posts the score using all the current available user/Id/Access tokens.
		/// </summary>
		/// <param name="score">The score to be posted.</param>
		public void PostAllTimeScore(int score)
		{
			// Posts only when the score beats the best accepted this run and a user ID exists:
			// with highScoreAllTime at 500, a score of 500 is dropped and 501 is sent. The
			// coroutine receives the IDs and tokens as they are at this moment.
			if (score > highScoreAllTime && userId != null && userId != string.Empty)
			{
				StartCoroutine(PostAllTimeScoresCoroutine(score, amazonId, amazonAccessToken, facebookId, facebookAccessToken, gameCenterId, gameCenterAccessToken, googlePlayId, googlePlayAccessToken));
			}
		}
		
		/// <summary>
		/// Posts the weekly score using all the current available user/Id/Access tokens.
		/// </summary>
		/// <param name="score">The score to be posted.</param>
		public void PostWeeklyScore(int score)
		{
			// Same gate as PostAllTimeScore but against the weekly best; the current country code
			// is added to the request.
			if (score > highScoreWeekly && userId != null && userId != string.Empty)
			{
				StartCoroutine(PostWeeklyScoresCoroutine(score, countryCode, amazonId, amazonAccessToken, facebookId, facebookAccessToken, gameCenterId, gameCenterAccessToken, googlePlayId, googlePlayAccessToken));
			}
		}
		
		
		#endregion
		
		#region User data interactions void functions
		
		#region Create User overload functions
		/// <summary>
		/// Creates the user, if the user already exists then the information is loaded up
		/// </summary>
		/// <param name="FacebookId">Facebook identifier.</param>
		/// <param name="FacebookAccessToken">Facebook access token.</param>
		/// <param name="Name">Name, used if it is a new user profile.</param>
		/// <param name="ImageURL">Image URL, used if it is a new user profile.</param>
		public void CreateUserWithEverything(string AmazonId, string AmazonAccessToken, string FacebookId, string FacebookAccessToken, string GooglePlayId, string GooglePlayAccessToken, string GameCenterId, string GameCenterAccessToken,
		                                     string Name, string ImageURL) 
		{
			// Each cached field takes its argument only when it differs and is not empty, so an
			// empty argument never wipes a stored ID, token, name or image.
			if (amazonAccessToken != AmazonAccessToken && AmazonAccessToken != string.Empty)
			{
				amazonAccessToken = AmazonAccessToken;
			}
			if (amazonId != AmazonId && AmazonId != string.Empty)
			{
				amazonId = AmazonId;
			}
			if (facebookAccessToken != FacebookAccessToken && FacebookAccessToken != string.Empty)
			{
				facebookAccessToken = FacebookAccessToken;
			}
			if (facebookId != FacebookId && FacebookId != string.Empty)
			{
				facebookId = FacebookId;
			}
			if (googlePlayAccessToken != GooglePlayAccessToken && GooglePlayAccessToken != string.Empty)
			{
				googlePlayAccessToken = GooglePlayAccessToken;
			}
			if (googlePlayId != GooglePlayId && GooglePlayId != string.Empty)
			{
				googlePlayId = GooglePlayId;
			}
			if (gameCenterAccessToken != GameCenterAccessToken && GameCenterAccessToken != string.Empty)
			{
				gameCenterAccessToken = GameCenterAccessToken;
			}
			if (gameCenterId != GameCenterId && GameCenterId != string.Empty)
			{
				gameCenterId = GameCenterId;
			}
			if (imageURL != ImageURL && ImageURL != string.Empty)
			{
				imageURL = ImageURL;
			}
			if (userName != Name && Name != string.Empty)
			{
				userName = Name;
			}
			
			
			//If new account
			if (userId == string.Empty)
			{
				// With no user ID the raw arguments go to a create request, otherwise to an update
				// request that also carries userId; in both cases an empty argument is sent empty
				// even when a cached value exists. This method takes Google Play before Game
				// Center, while CreateUser and the coroutines take Game Center first, so the calls
				// reorder them.
				CreateUser(AmazonId, AmazonAccessToken, FacebookId, FacebookAccessToken, GameCenterId, GameCenterAccessToken, GooglePlayId, GooglePlayAccessToken,
				           Name, ImageURL);
			}
			else
			{
				//Otherwise just update
				StartCoroutine(UpdateUserCoroutine(AmazonId, AmazonAccessToken, FacebookId, FacebookAccessToken, GameCenterId, GameCenterAccessToken, GooglePlayId, GooglePlayAccessToken,
				                                   Name, ImageURL));
			}
			
		}
		
		/// <summary>
		/// Any Amazon ID that differs from the cached one is stored and then creates the account
		/// when no user ID exists or updates it otherwise; name and image only travel in that
		/// request. An unchanged ID loads the user while loadedUser is false.
		/// </summary>
		public void CreateUserWithAmazon(string AmazonId, string AmazonAccessToken, string Name, string ImageURL)
		{
			if(amazonAccessToken != AmazonAccessToken && AmazonAccessToken != string.Empty)
			{
				amazonAccessToken = AmazonAccessToken;
			}
			if(AmazonId != amazonId)
			{
				amazonId = AmazonId;
				if(userId == string.Empty)
				{
					CreateUser(AmazonId, AmazonAccessToken, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, Name, ImageURL);
				}
				else
				{
					StartCoroutine(UpdateUserCoroutine(AmazonId, AmazonAccessToken, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, Name, ImageURL));
				}
			}
			else
			{
				if(!loadedUser)
				{
					LoadUserData (AmazonId, AmazonAccessToken, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				}
			}
		}
		
		/// <summary>
		/// Caches token, name and image when non-empty and changed. A new non-empty Facebook ID is
		/// stored and then creates or updates the account with empty strings for the other
		/// services; a repeat of the known ID instead loads the user until loadedUser is true.
		/// </summary>
		public void CreateUserWithFacebook(string FacebookId, string FacebookAccessToken, string Name, string ImageURL)
		{
			if(facebookAccessToken != FacebookAccessToken && FacebookAccessToken != string.Empty)
			{
				facebookAccessToken = FacebookAccessToken;
			}
			if(userName != Name && Name != string.Empty)
			{
				userName = Name;
			}
			if(imageURL != ImageURL && ImageURL != string.Empty)
			{
				imageURL = ImageURL;
			}
			if(FacebookId != facebookId && FacebookId != string.Empty)
			{
				facebookId = FacebookId;
				if(userId == string.Empty)
				{
					CreateUser(string.Empty, string.Empty, FacebookId, FacebookAccessToken, string.Empty, string.Empty, string.Empty, string.Empty, Name, ImageURL);
				}
				else
				{
					StartCoroutine(UpdateUserCoroutine(string.Empty, string.Empty, FacebookId, FacebookAccessToken, string.Empty, string.Empty, string.Empty, string.Empty, Name, ImageURL));
				}
			}
			else
			{
				if(FacebookId != string.Empty && !loadedUser)
				{
					LoadUserData (string.Empty, string.Empty, FacebookId, FacebookAccessToken, string.Empty, string.Empty, string.Empty, string.Empty);
				}
			}
		}
		
		/// <summary>
		/// Follows CreateUserWithFacebook for Game Center, putting the ID and token in the Game
		/// Center slots of CreateUser's argument order.
		/// </summary>
		public void CreateUserWithGameCenter(string GameCenterId, string GameCenterAccessToken, string Name, string ImageURL)
		{
			if(gameCenterAccessToken != GameCenterAccessToken && GameCenterAccessToken != string.Empty)
			{
				gameCenterAccessToken = GameCenterAccessToken;
			}
			if(userName != Name && Name != string.Empty)
			{
				userName = Name;
			}
			if(imageURL != ImageURL && ImageURL != string.Empty)
			{
				imageURL = ImageURL;
			}
			if(GameCenterId != gameCenterId && GameCenterId != string.Empty)
			{
				gameCenterId = GameCenterId;
				if(userId == string.Empty)
				{
					CreateUser(string.Empty, string.Empty, string.Empty, string.Empty, GameCenterId, GameCenterAccessToken, string.Empty, string.Empty, Name, ImageURL);
				}
				else
				{
					StartCoroutine(UpdateUserCoroutine(string.Empty, string.Empty, string.Empty, string.Empty, GameCenterId, GameCenterAccessToken, string.Empty, string.Empty, Name, ImageURL));
				}
			}
			else
			{
				if(GameCenterId != string.Empty && !loadedUser)
				{
					LoadUserData (string.Empty, string.Empty, string.Empty, string.Empty, GameCenterId, GameCenterAccessToken, string.Empty, string.Empty);
				}
			}
		}
		
		/// <summary>
		/// Follows CreateUserWithFacebook for Google Play, putting the ID and token in the last two
		/// service slots of CreateUser's argument order.
		/// </summary>
		public void CreateUserWithGooglePlay(string GooglePlayId, string GooglePlayAccessToken, string Name, string ImageURL)
		{
			if(googlePlayAccessToken != GooglePlayAccessToken && GooglePlayAccessToken != string.Empty)
			{
				googlePlayAccessToken = GooglePlayAccessToken;
			}
			if(userName != Name && Name != string.Empty)
			{
				userName = Name;
			}
			if(imageURL != ImageURL && ImageURL != string.Empty)
			{
				imageURL = ImageURL;
			}
			if(GooglePlayId != googlePlayId && GooglePlayId != string.Empty)
			{
				googlePlayId = GooglePlayId;
				if(userId == string.Empty)
				{
					CreateUser(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, GooglePlayId, GooglePlayAccessToken, Name, ImageURL);
				}
				else
				{
					StartCoroutine(UpdateUserCoroutine(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, GooglePlayId, GooglePlayAccessToken, Name, ImageURL));
				}
			}
			else
			{
				if(GooglePlayId != string.Empty && !loadedUser)
				{
					LoadUserData (string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, GooglePlayId, GooglePlayAccessToken);
				}
			}
		}
		
		
		#endregion
		
		/// <summary>
		/// Attempt to CreateUser on the server, creating a new leaderboard account, if the account already exists, load the user
		/// using LoadUser()
		/// </summary>
		/// <param name="AmazonID">Amazon I.</param>
		/// <param name="AmazonAcessToken">Amazon acess token.</param>
		/// <param name="FacebookAccountId">Facebook account identifier.</param>
		/// <param name="FacebookAccessToken">Facebook access token.</param>
		/// <param name="GameCenterAccountId">Game center account identifier.</param>
		/// <param name="GameCenterAccessToken">Game center access token.</param>
		/// <param name="GooglePlayAccountId">Google play account identifier.</param>
		/// <param name="GooglePlayAccessToken">Google play access token.</param>
		/// <param name="Name">Name.</param>
		/// <param name="ImageURL">Image UR.</param>
		public void CreateUser(string AmazonID, string AmazonAcessToken, string FacebookAccountId, string FacebookAccessToken, string GameCenterAccountId, string GameCenterAccessToken, string GooglePlayAccountId, string GooglePlayAccessToken, string Name, string ImageURL)
		{
			// Only starts the coroutine; the result arrives later through the shared fields, so
			// userId is not yet set when this returns.
			StartCoroutine(CreateUserCoroutine(AmazonID, AmazonAcessToken, FacebookAccountId, FacebookAccessToken, GameCenterAccountId, GameCenterAccessToken, GooglePlayAccountId, GooglePlayAccessToken, Name, ImageURL));
		}
		
		/// <summary>
		/// Attempts to load the user.
		/// </summary>
		/// <param name="AmazonID">Amazon I.</param>
		/// <param name="AmazonAcessToken">Amazon acess token.</param>
		/// <param name="FacebookAccountId">Facebook account identifier.</param>
		/// <param name="FacebookAccessToken">Facebook access token.</param>
		/// <param name="GameCenterAccountId">Game center account identifier.</param>
		/// <param name="GameCenterAccessToken">Game center access token.</param>
		/// <param name="GooglePlayAccountId">Google play account identifier.</param>
		/// <param name="GooglePlayAccessToken">Google play access token.</param>
		public void LoadUserData(string AmazonID, string AmazonAcessToken, string FacebookAccountId, string FacebookAccessToken, string GameCenterAccountId, string GameCenterAccessToken, string GooglePlayAccountId, string GooglePlayAccessToken)
		{
			// Starts the load coroutine; calling it again before the first response arrives sends
			// a second request, because loadedUser only changes once a response succeeds.
			StartCoroutine(LoadUserCoroutine(AmazonID, AmazonAcessToken, FacebookAccountId, FacebookAccessToken, GameCenterAccountId, GameCenterAccessToken, GooglePlayAccountId, GooglePlayAccessToken));
		}
		
		
		#endregion
		#region Load Scores
		
		/// <summary>
		/// Loads the scores, not the user.
		/// </summary>
		public void LoadScores()
		{
			// Nothing happens until the user has loaded. Both lists are emptied first, then two
			// independent requests run side by side, so either board may fill before the other.
			if(loadedUser)
			{
				userOverallScores.Clear();
				userWeeklyScores.Clear();
				StartCoroutine(LoadAllTimeScoresCoroutine(amazonId, amazonAccessToken, facebookId, facebookAccessToken, gameCenterId, gameCenterAccessToken, googlePlayId, googlePlayAccessToken, amazonFriends, facebookFriends, gameCenterFriends, googlePlayFriends));
				StartCoroutine(LoadWeeklyScoresCoroutine(amazonId, amazonAccessToken, facebookId, facebookAccessToken, gameCenterId, gameCenterAccessToken, googlePlayId, googlePlayAccessToken, amazonFriends, facebookFriends, gameCenterFriends, googlePlayFriends));
			}
		}
		
		/// <summary>
		/// Loads only the weekly scores. This function assumes the user is loaded
		/// </summary>
		public void LoadWeeklyScore()
		{
			// Has no loadedUser check; the shown code calls it after a successful weekly post,
			// which itself needs a user ID.
			userWeeklyScores.Clear();
			//We only want to load the weekly score
			StartCoroutine(LoadWeeklyScoresCoroutine(amazonId, amazonAccessToken, facebookId, facebookAccessToken, gameCenterId, gameCenterAccessToken, googlePlayId, googlePlayAccessToken, amazonFriends, facebookFriends, gameCenterFriends, googlePlayFriends));
		}
		
		/// <summary>
		/// Loads only the all time scores. This function assumes the user is loaded
		/// </summary>
		
		public void LoadAllTimeScore()
		{
			// Has no loadedUser check; the shown code calls it after a successful all-time post.
			userOverallScores.Clear();
			//We only want to load the all time score
			StartCoroutine(LoadAllTimeScoresCoroutine(amazonId, amazonAccessToken, facebookId, facebookAccessToken, gameCenterId, gameCenterAccessToken, googlePlayId, googlePlayAccessToken, amazonFriends, facebookFriends, gameCenterFriends, googlePlayFriends));
		}
		#endregion

		#region Coroutines

		#region Serialization Functions

		/// <summary>
		/// Quickly saves all the user's ids to Player Prefs.
		/// </summary>
		void savePlayerPrefs()
		{
			// Writes the user ID, the four service IDs and the image address; tokens, name,
			// country code and friend lists are not part of this save.
			PlayerPrefs.SetString(USER_ID, userId);
			PlayerPrefs.SetString(FACEBOOK_ID, facebookId);
			PlayerPrefs.SetString(GOOGLE_PLAY_ID, googlePlayId);
			PlayerPrefs.SetString(AMAZON_ID, amazonId);
			PlayerPrefs.SetString(GAMECENTER_ID, gameCenterId);
			PlayerPrefs.SetString(USER_ID, userId);
			PlayerPrefs.SetString(IMAGE_URL, imageURL);
		}

		/// <summary>
		/// Used when creating a user for the first time on the leaderboard. This will create a unique userID that is tied to 
		/// all of the available game service ids. The new user is then loaded using LoadUserCoroutine
		/// </summary>
		IEnumerator CreateUserCoroutine(string AmazonID, string AmazonAcessToken, string FacebookAccountId, string FacebookAccessToken, string GameCenterAccountId, string GameCenterAccessToken, string GooglePlayAccountId, string GooglePlayAccessToken, string Name, string ImageURL) 
		{
			// Every argument is sent, empty or not, under the short keys shown; the request runs
			// as a nested coroutine and is finished before the response is read.
			AVPHPRequest request = new AVPHPRequest (appBackendURL, "user/create");
			request.AddKeyValue ("a", AmazonID);
			request.AddKeyValue ("aT", AmazonAcessToken);
			request.AddKeyValue ("f", FacebookAccountId);
			request.AddKeyValue ("fT", FacebookAccessToken);
			request.AddKeyValue ("g", GameCenterAccountId);
			request.AddKeyValue ("gT", GameCenterAccessToken);
			request.AddKeyValue ("p", GooglePlayAccountId);
			request.AddKeyValue ("pT", GooglePlayAccessToken);
			request.AddKeyValue ("n", Name);
			request.AddKeyValue ("i", ImageURL);

			yield return StartCoroutine(request.PerformRequest(true));

			string nodeValue = string.Empty;
			
			// A null DownloadData skips parsing, leaving nodeValue empty so the log at the end
			// runs.
			if (request.DownloadData != null)
			{
				try 
				{
					JSONNode rootNode = JSON.Parse(request.DownloadData.text);
					JSONNode responseNode = rootNode ["fR"];
					nodeValue = responseNode ["m"].Value;
					
					// For "account_exists", non-empty arguments are cached and a load request with
					// the same IDs fetches the existing account's user ID.
					if (nodeValue == "account_exists")
					{
						//If the node value is anything of these, then these shouldnt be empty or null. so save to memory.
						if(AmazonID != string.Empty && AmazonID != null)
						{
							amazonId = AmazonID;
						}
						if(AmazonAcessToken != string.Empty && AmazonAcessToken != null)
						{
							amazonAccessToken = AmazonAcessToken;
						}
						if(FacebookAccountId != string.Empty && FacebookAccountId != null)
						{
							facebookId = FacebookAccountId;
						}
						if(FacebookAccessToken != string.Empty && FacebookAccessToken != null)
						{
							facebookAccessToken = FacebookAccessToken;
						}
						if(GooglePlayAccountId != string.Empty && GooglePlayAccountId != null)
						{
							googlePlayId = GooglePlayAccountId;
						}
						if(GooglePlayAccessToken != string.Empty && GooglePlayAccessToken != null)
						{
							googlePlayAccessToken = GooglePlayAccessToken;
						}
						if(GameCenterAccountId != string.Empty && GameCenterAccountId != null)
						{
							gameCenterId = GameCenterAccountId;
						}
						if(GameCenterAccessToken != string.Empty && GameCenterAccessToken != null)
						{
							gameCenterAccessToken = GameCenterAccessToken;
						}
						//Instead of creating the user on the server, we should just load the user.
						LoadUserData(AmazonID, AmazonAcessToken, FacebookAccountId, FacebookAccessToken, GameCenterAccountId, GameCenterAccessToken, GooglePlayAccountId, GooglePlayAccessToken);
					}
					else if (nodeValue == "success")
					{
						// On success the response's "u" value becomes the user ID and the push
						// notification manager is started with it; non-empty arguments are then
						// cached.
						userId = responseNode["u"].Value;
						AVPushNotificationManager.Instance.ExternalInitialize(userId, AVRatingsManager.Manager.GetVersion());
						//If the node value is anything of these, then these shouldnt be empty or null. so save to memory.
						if(AmazonID != string.Empty && AmazonID != null)
						{
							amazonId = AmazonID;
						}
						if(AmazonAcessToken != string.Empty && AmazonAcessToken != null)
						{
							amazonAccessToken = AmazonAcessToken;
						}
						if(FacebookAccountId != string.Empty && FacebookAccountId != null)
						{
							facebookId = FacebookAccountId;
						}
						if(FacebookAccessToken != string.Empty && FacebookAccessToken != null)
						{
							facebookAccessToken = FacebookAccessToken;
						}
						if(GooglePlayAccountId != string.Empty && GooglePlayAccountId != null)
						{
							googlePlayId = GooglePlayAccountId;
						}
						if(GooglePlayAccessToken != string.Empty && GooglePlayAccessToken != null)
						{
							googlePlayAccessToken = GooglePlayAccessToken;
						}
						if(GameCenterAccountId != string.Empty && GameCenterAccountId != null)
						{
							gameCenterId = GameCenterAccountId;
						}
						if(GameCenterAccessToken != string.Empty && GameCenterAccessToken != null)
						{
							gameCenterAccessToken = GameCenterAccessToken;
						}
						
						// loadedUser must be true before LoadScores or that call does nothing.
						// Name and image are copied from the arguments as given, including empty
						// ones, and the posts then compare against the in-memory best scores.
						loadedUser = true;
						userName = Name;
						imageURL = ImageURL;
						
						savePlayerPrefs();
						//Post Scores and Load Scores
						LoadScores();
						PostAllTimeScore(GameData.BestScore);
						PostWeeklyScore(GameData.BestScoreWeekly);
					}
					
				}
				catch (System.Exception e)
				{
					// A parse or cast failure is logged here and the coroutine goes on to the
					// final check; fields changed before the failure keep their new values.
					Debug.Log("AVScoreboard Create UserJSON Error " + e.ToString());				
				}
			}
			// Logs for any message other than "success", which includes the "account_exists" path
			// even though that path goes on to load the user.
			if (request.DidErrorOccur || nodeValue != "success")
			{
				Debug.Log("AVScoreboard Create User Error " + request.Error + " " + nodeValue);
			}
		}


		IEnumerator LoadUserCoroutine(string AmazonID, string AmazonAcessToken, string FacebookAccountId, string FacebookAccessToken, string GameCenterAccountId, string GameCenterAccessToken, string GooglePlayAccountId, string GooglePlayAccessToken) 
		{
			// Sends the same service keys as the create request, without name and image.
			AVPHPRequest request = new AVPHPRequest (appBackendURL, "user/load");
			request.AddKeyValue ("a", AmazonID);
			request.AddKeyValue ("aT", AmazonAcessToken);
			request.AddKeyValue ("f", FacebookAccountId);
			request.AddKeyValue ("fT", FacebookAccessToken);
			request.AddKeyValue ("g", GameCenterAccountId);
			request.AddKeyValue ("gT", GameCenterAccessToken);
			request.AddKeyValue ("p", GooglePlayAccountId);
			request.AddKeyValue ("pT", GooglePlayAccessToken);

			yield return StartCoroutine(request.PerformRequest(true));

			string nodeValue = string.Empty;
			
			if (request.DownloadData != null)
			{
				try 
				{
					JSONNode rootNode = JSON.Parse(request.DownloadData.text);
					JSONNode responseNode = rootNode ["fR"];
					nodeValue = responseNode ["m"].Value;

					if (nodeValue != "success")
					{
						Debug.Log ("AVScoreboard Load User NODE ERROR " + nodeValue);
					}
					else
					{
						// User ID, name and image are taken from the user node only while the
						// local value is empty, so values already held locally are kept over the
						// server's.
						JSONNode userNode = responseNode["u"];
					
						if (userId == string.Empty || userId == null)
						{
							// Here the account ID comes from the user node's "mig" field, not from
							// "u" as in the create response.
							userId = userNode["mig"].Value;
							AVPushNotificationManager.Instance.ExternalInitialize(userId, AVRatingsManager.Manager.GetVersion());
						}
						//only need to save this once (the first time)
						if (userName == string.Empty || userName == null)
						{
							userName = userNode["n"].Value;
						}
						if (imageURL == string.Empty || imageURL == null)
						{
							imageURL = userNode["i"].Value;
						}
						// Marks the user loaded, then starts the score loads and the two score
						// posts and saves the IDs; the started requests run side by side.
						loadedUser = true;
						LoadScores();
						PostAllTimeScore(GameData.BestScore);
						PostWeeklyScore(GameData.BestScoreWeekly);
						savePlayerPrefs();
					}
				}
				catch (System.Exception e)
				{
					Debug.Log("AVScoreboard Load User JSON Error " + e.ToString());				
				}
			}
			if (request.DidErrorOccur || nodeValue != "success")
			{
				Debug.Log("AVScoreboard Load User Error " + request.Error + " " + nodeValue);
				yield break;
			}
			
		}

		/// <summary>
		/// Updates the user where required, used when none of the user information is empty.
		/// </summary>
		IEnumerator UpdateUserCoroutine(string AmazonID, string AmazonAcessToken, string FacebookAccountId, string FacebookAccessToken, 
		                                string GameCenterAccountId, string GameCenterAccessToken, string GooglePlayAccountId, string GooglePlayAccessToken, 
		                                string Name, string ImageURL) 
		{
			// Sends the stored userId under "m" together with every service field; name and image
			// are added only when non-empty.
			AVPHPRequest request = new AVPHPRequest (appBackendURL, "user/update");
			request.AddKeyValue ("m", userId);
			request.AddKeyValue ("a", AmazonID);
			request.AddKeyValue ("aT", AmazonAcessToken);
			request.AddKeyValue ("f", FacebookAccountId);
			request.AddKeyValue ("fT", FacebookAccessToken);
			request.AddKeyValue ("g", GameCenterAccountId);
			request.AddKeyValue ("gT", GameCenterAccessToken);
			request.AddKeyValue ("p", GooglePlayAccountId);
			request.AddKeyValue ("pT", GooglePlayAccessToken);
			
			if(Name != string.Empty && Name != null)
			{
				request.AddKeyValue ("n", Name);
			}
			if(ImageURL != string.Empty && ImageURL != null)
			{
				request.AddKeyValue ("i", ImageURL);
			}
			// Non-empty arguments are cached before the request is sent, so local IDs and tokens
			// change even if the server rejects the update.
			if(AmazonID != string.Empty && AmazonID != null)
			{
				amazonId = AmazonID;
			}
			if(AmazonAcessToken != string.Empty && AmazonAcessToken != null)
			{
				amazonAccessToken = AmazonAcessToken;
			}
			if(FacebookAccountId != string.Empty && FacebookAccountId != null)
			{
				facebookId = FacebookAccountId;
			}
			if(FacebookAccessToken != string.Empty && FacebookAccessToken != null)
			{
				facebookAccessToken = FacebookAccessToken;
			}
			if(GooglePlayAccountId != string.Empty && GooglePlayAccountId != null)
			{
				googlePlayId = GooglePlayAccountId;
			}
			if(GooglePlayAccessToken != string.Empty && GooglePlayAccessToken != null)
			{
				googlePlayAccessToken = GooglePlayAccessToken;
			}
			if(GameCenterAccountId != string.Empty && GameCenterAccountId != null)
			{
				gameCenterId = GameCenterAccountId;
			}
			if(GameCenterAccessToken != string.Empty && GameCenterAccessToken != null)
			{
				gameCenterAccessToken = GameCenterAccessToken;
			}


			yield return StartCoroutine(request.PerformRequest(true));

			string nodeValue = string.Empty;

			if (request.DownloadData != null)
			{
				try 
				{
					JSONNode rootNode = JSON.Parse(request.DownloadData.text);
					JSONNode responseNode = rootNode ["fR"];
					nodeValue = responseNode ["m"].Value;

					if (nodeValue != "success")
					{
						Debug.Log ("AVScoreboard Update User NODE ERROR " + nodeValue);
					}
					else
					{
						// Name and image are cached only once the server has accepted the update.
						if(Name != string.Empty && Name != null)
						{
							userName = Name;
						}
						if(ImageURL != string.Empty && ImageURL != null)
						{
							imageURL = ImageURL;
						}
						loadedUser = true;
						LoadScores();
						savePlayerPrefs();
						PostAllTimeScore(GameData.BestScore);
						PostWeeklyScore(GameData.BestScoreWeekly);
					}
				}
				catch (System.Exception e)
				{
					Debug.Log("AVScoreboard Update User JSON Error " + e.ToString());				
				}
			}
			if (request.DidErrorOccur || nodeValue != "success")
			{
				Debug.Log("AVScoreboard UpdateUser Error " + request.Error + " " + nodeValue);
				yield break;
			}
		}
		
		/// <summary>
		/// Posts the score using all the current available user/Id/Access tokens.
		/// </summary>
		/// <returns>The all time scores coroutine.</returns>
		private IEnumerator PostAllTimeScoresCoroutine(int score, string AmazonID, string AmazonAcessToken, string FacebookAccountId, string FacebookAccessToken, string GameCenterAccountId, string GameCenterAccessToken, string GooglePlayAccountId, string GooglePlayAccessToken) 
		{

			// The score goes as decimal text under "s" with all IDs and tokens; this request
			// carries no user ID and no country code.
			AVPHPRequest request = new AVPHPRequest (appBackendURL, "score/post");
			request.AddKeyValue ("s", score.ToString());
			request.AddKeyValue ("a", AmazonID);
			request.AddKeyValue ("aT", AmazonAcessToken);
			request.AddKeyValue ("f", FacebookAccountId);
			request.AddKeyValue ("fT", FacebookAccessToken);
			request.AddKeyValue ("g", GameCenterAccountId);
			request.AddKeyValue ("gT", GameCenterAccessToken);
			request.AddKeyValue ("p", GooglePlayAccountId);
			request.AddKeyValue ("pT", GooglePlayAccessToken);

			yield return StartCoroutine(request.PerformRequest(true));

			string nodeValue = string.Empty;

			if (request.DownloadData != null)
			{
				try 
				{
					JSONNode rootNode = JSON.Parse(request.DownloadData.text);
					JSONNode responseNode = rootNode ["fR"];
					nodeValue = responseNode ["m"].Value;
					
					if (nodeValue != "success")
					{
						Debug.Log ("AVScoreboard Post All Time Score NODE ERROR " + nodeValue + " " + request + " " + request.DownloadData.text);
					}
					else
					{
										
						// The accepted score becomes the new gate for PostAllTimeScore and is
						// saved to PlayerPrefs, then the all-time board is reloaded.
						highScoreAllTime = score;
						PlayerPrefs.SetInt(HIGH_SCORE_ALL_TIME, highScoreAllTime);
						LoadAllTimeScore();
					}
				}
				catch (System.Exception e)
				{
					Debug.Log("AVScoreboard Post All Time Score JSON Error " + e.ToString());				
				}
			}
			if (request.DidErrorOccur || nodeValue != "success")
			{
				Debug.Log("AVScoreboard Post All Time Score Error " + request.Error + " " + nodeValue);
				yield break;
			}
			// Reached only when the request had no error and the message was "success", which
			// needs non-null DownloadData, so the text can be read here.
			Debug.Log("AV Scoreboard Post All Time Score Success " + request.DownloadData.text);
		}
		
		
		/// <summary>
		/// Posts the weekly score using all the current available user/Id/Access tokens.
		/// </summary>
		IEnumerator PostWeeklyScoresCoroutine(int score, string countryCode, string AmazonID, string AmazonAcessToken, string FacebookAccountId, string FacebookAccessToken, string GameCenterAccountId, string GameCenterAccessToken, string GooglePlayAccountId, string GooglePlayAccessToken) 
		{
			// Uses the countryCode parameter, holding the field's value at the moment
			// PostWeeklyScore started the coroutine.
			AVPHPRequest request = new AVPHPRequest (appBackendURL, "score/postWeekly");
			request.AddKeyValue ("s", score.ToString());
			request.AddKeyValue ("c", countryCode);
			request.AddKeyValue ("a", AmazonID);
			request.AddKeyValue ("aT", AmazonAcessToken);
			request.AddKeyValue ("f", FacebookAccountId);
			request.AddKeyValue ("fT", FacebookAccessToken);
			request.AddKeyValue ("g", GameCenterAccountId);
			request.AddKeyValue ("gT", GameCenterAccessToken);
			request.AddKeyValue ("p", GooglePlayAccountId);
			request.AddKeyValue ("pT", GooglePlayAccessToken);

			yield return StartCoroutine(request.PerformRequest(true));

			string nodeValue = string.Empty;

			if (request.DownloadData != null)
			{
				try 
				{
					JSONNode rootNode = JSON.Parse(request.DownloadData.text);
					JSONNode responseNode = rootNode ["fR"];
					nodeValue = responseNode ["m"].Value;
					
					if (nodeValue != "success")
					{
						Debug.Log ("AVScoreboard Post Weekly Score NODE ERROR " + nodeValue);
					}
					else
					{						
						// Same pattern as the all-time post, but only the weekly board is
						// reloaded.
						highScoreWeekly = score;
						PlayerPrefs.SetInt(HIGH_SCORE_WEEKLY, highScoreWeekly);
						LoadWeeklyScore();
					}
				}
				catch (System.Exception e)
				{
					Debug.Log("AVScoreboard Post Weekly Score JSON Error " + e.ToString());				
				}
			}
			if (request.DidErrorOccur || nodeValue != "success")
			{
				Debug.Log("AVScoreboard Post Weekly Score Error " + request.Error + " " + nodeValue);
				yield break;
			}
		}
		
		
		/// <summary>
		/// Loads the all time scores using all the current available user/Id/Access tokens.
		/// </summary>
		private IEnumerator LoadAllTimeScoresCoroutine(string AmazonID, string AmazonAcessToken, string FacebookAccountId, string FacebookAccessToken, string GameCenterAccountId, string GameCenterAccessToken, string GooglePlayAccountId, string GooglePlayAccessToken, string amazonFriends, string facebookFriends, string GameCenterFriends, string GooglePlayFriends) 
		{
			// Sends IDs, tokens and all four friend strings; the rows returned, and their "fr"
			// status, come from the server.
			AVPHPRequest request = new AVPHPRequest (appBackendURL, "score/allTime");
			request.AddKeyValue ("a", AmazonID);
			request.AddKeyValue ("aT", AmazonAcessToken);
			request.AddKeyValue ("f", FacebookAccountId);
			request.AddKeyValue ("fT", FacebookAccessToken);
			request.AddKeyValue ("g", GameCenterAccountId);
			request.AddKeyValue ("gT", GameCenterAccessToken);
			request.AddKeyValue ("p", GooglePlayAccountId);
			request.AddKeyValue ("pT", GooglePlayAccessToken);
			request.AddKeyValue ("aF", amazonFriends);
			request.AddKeyValue ("fF", facebookFriends);
			request.AddKeyValue ("gF", GameCenterFriends);
			request.AddKeyValue ("pF", GooglePlayFriends);
			yield return StartCoroutine(request.PerformRequest(true));

			string nodeValue = string.Empty;

			if (request.DownloadData != null)
			{
				try 
				{
					JSONNode rootNode = JSON.Parse(request.DownloadData.text);
					JSONNode responseNode = rootNode ["fR"];
					nodeValue = responseNode ["m"].Value;
					
					if (nodeValue != "success")
					{
						Debug.Log ("AVScoreboard Load All Time Score NODE ERROR " + nodeValue);
					}
					else
					{
						// loadedScores is set before the entries are parsed, so a failure partway
						// keeps it true with a partly filled list.
						loadedScores = true;
						JSONArray scoreboard = (JSONArray)responseNode["b"];
						
						// Clearing after the response keeps the list to this response's rows even
						// when several all-time loads overlap.
						userOverallScores.Clear();
						
						for (int i = 0; i < scoreboard.Count; i++)
						{
							UserOverallScore userScore = new UserOverallScore();
							// int.Parse throws on a missing or non-numeric "val"; the catch then
							// ends the loop, leaving the rows added so far unsorted.
							int score = int.Parse(scoreboard[i]["val"].Value);
							string uName = scoreboard[i]["n"].Value;
							string imageURL = scoreboard[i]["im"].Value;
							string friendStatus = scoreboard[i]["fr"].Value;
							string uID = (string)scoreboard[i]["uid"];
							userScore.Score = score;
							userScore.Name = uName;
							userScore.ID = uID;
							userScore.ImageURL = imageURL;
							userScore.FriendStatus = friendStatus;
							// Each row starts its own image download; the texture arrives later on
							// the row's ProfilePicture and callback.
							StartCoroutine(userScore.DownloadImage());
							userOverallScores.Add(userScore);
							
						}
						// Highest score first: rows with 120, 300 and 50 end up as 300, 120, 50.
						SortUserAllTimeScore();
					}
				}
				catch (System.Exception e)
				{
					Debug.Log("AVScoreboard Load All Time Score JSON Error " + e.ToString());				
				}
			}
			if (request.DidErrorOccur || nodeValue != "success")
			{
				Debug.Log("AVScoreboard Load All Time Score Error " + request.Error + " " + nodeValue);
				yield break;
			}
		}
		
		/// <summary>
		/// Loads the weekly scores using all the current available user/Id/Access tokens.
		/// </summary>
		/// <returns>The weekly scores coroutine.</returns>
		private IEnumerator LoadWeeklyScoresCoroutine(string AmazonID, string AmazonAcessToken, string FacebookAccountId, string FacebookAccessToken, string GameCenterAccountId, string GameCenterAccessToken, string GooglePlayAccountId, string GooglePlayAccessToken, string amazonFriends, string facebookFriends, string GameCenterFriends, string GooglePlayFriends) 
		{
			// -1 is returned when no week has been saved yet, which the rollover check below
			// treats as first use.
			currentWeek = PlayerPrefs.GetInt(CURRENT_WEEK, -1);
			
			int checkWeek = -1;
			
			AVPHPRequest request = new AVPHPRequest (appBackendURL, "score/weekly");
			request.AddKeyValue ("a", AmazonID);
			request.AddKeyValue ("aT", AmazonAcessToken);
			request.AddKeyValue ("f", FacebookAccountId);
			request.AddKeyValue ("fT", FacebookAccessToken);
			request.AddKeyValue ("g", GameCenterAccountId);
			request.AddKeyValue ("gT", GameCenterAccessToken);
			request.AddKeyValue ("p", GooglePlayAccountId);
			request.AddKeyValue ("pT", GooglePlayAccessToken);
			request.AddKeyValue ("aF", amazonFriends);
			request.AddKeyValue ("fF", facebookFriends);
			request.AddKeyValue ("gF", GameCenterFriends);
			request.AddKeyValue ("pF", GooglePlayFriends);
			yield return StartCoroutine(request.PerformRequest(true));

			string nodeValue = string.Empty;

			if (request.DownloadData != null)
			{
				try 
				{
					JSONNode rootNode = JSON.Parse(request.DownloadData.text);

					JSONNode responseNode = rootNode ["fR"];
					nodeValue = responseNode ["m"].Value;
					
					if (nodeValue != "success")
					{
						Debug.Log ("NODE AVScoreboard Load Weekly Score NODE ERROR " + nodeValue);
					}
					else
					{	
						loadedScores = true;
						userWeeklyScores.Clear();

						// resetWeek is cleared only when the last badge code is "U", which turns a
						// week change into a plain record instead of a reset.
						bool resetWeek = true;

						// The player's current tier decides which tier gets six slots instead of
						// three in GetWeeklyScoreboardData; a code outside the listed cases leaves
						// it at None.
						string currentMedalString = responseNode["cb"].Value;
						medalTypes currentMedal = medalTypes.None;
						
						switch (currentMedalString)
						{
						case ("P"):
							currentMedal = medalTypes.Platinum;
							break;
						case ("G"):
							currentMedal = medalTypes.Gold;
							break;
						case ("S"):
							currentMedal = medalTypes.Silver;
							break;
						case ("B"):
							currentMedal = medalTypes.Bronze;
							break;
						case ("N"):
							currentMedal = medalTypes.None;
							break;
						case ("U"):
							currentMedal = medalTypes.None;
							break;
						
						}

						string lastBadgeString = responseNode["lb"].Value;
						medalTypes lastBadge = medalTypes.None;
						
						switch (lastBadgeString)
						{
						case ("P"):
							lastBadge = medalTypes.Platinum;
							break;
						case ("G"):
							lastBadge = medalTypes.Gold;
							break;
						case ("S"):
							lastBadge = medalTypes.Silver;
							break;
						case ("B"):
							lastBadge = medalTypes.Bronze;
							break;
						case ("N"):
							lastBadge = medalTypes.None;
							break;
						case ("U"):
							lastBadge = medalTypes.None;
							resetWeek = false;
							break;
						}
						// The last badge reaches the trophy screen before the tiers are parsed, so
						// a later parse failure does not undo it.
						NMenuManager.Manager.GetMenuTrophyScreen().SetTrophyType(lastBadge);
						
						JSONNode scoreboard = responseNode["b"];
						
						// Each tier's rows sit under "b" with the same letter codes; the tiers are
						// added from Platinum down to None into the one weekly list.
						JSONArray platinums = (JSONArray)scoreboard["P"];
						JSONArray golds = (JSONArray)scoreboard["G"];
						JSONArray silvers = (JSONArray)scoreboard["S"];
						JSONArray bronze = (JSONArray)scoreboard["B"];
						JSONArray noMedals = (JSONArray)scoreboard["N"];
						
						//Does not need JSONArray reference to game object, just sorts the list and fetches the images for the scores that we have
						GetWeeklyScoreboardData(platinums, medalTypes.Platinum, currentMedal);
						GetWeeklyScoreboardData(golds, medalTypes.Gold, currentMedal);
						GetWeeklyScoreboardData(silvers, medalTypes.Silver, currentMedal);
						GetWeeklyScoreboardData(bronze, medalTypes.Bronze, currentMedal);
						GetWeeklyScoreboardData(noMedals, medalTypes.None, currentMedal);
						
						// Sorting the whole list orders rows by score across tiers, highest first;
						// List.Sort is not stable, so equal scores may change places.
						SortUserWeeklyScore();
						
						// Rollover example: stored 12, server 13 and resetWeek true zero both
						// weekly bests, store 13, set ShowWeekComplete and clear GotResults.
						// Stored -1, or a "U" last badge, only records the server's week; stored
						// 12 and server 12 change nothing.
						checkWeek = int.Parse(responseNode["w"].Value);
						
						if (checkWeek != currentWeek && currentWeek != -1 && resetWeek)
						{

							highScoreWeekly = 0;
							GameData.BestScoreWeekly = 0;
							currentWeek = checkWeek;
							PlayerPrefs.SetInt(CURRENT_WEEK, currentWeek);
							ShowWeekComplete = true;
							GotResults = false;
							PlayerPrefs.SetInt(GOT_RESULTS, 0);
						}
						else if (currentWeek == -1 || !resetWeek)
						{
							currentWeek = checkWeek;
							PlayerPrefs.SetInt(CURRENT_WEEK, currentWeek);
						}
						//Max scores for the current weekly scoreboards
						JSONNode maxScores = responseNode["mx"];
						// int.Parse throws if a tier lacks a numeric max; this comes after the
						// boards are built, so the lists stay filled while the catch logs it.
						MaxGoldScore = int.Parse(maxScores["G"].Value);
						MaxSilverScore = int.Parse(maxScores["S"].Value);
						MaxBronzeScore = int.Parse(maxScores["B"].Value);
						MaxNoScore = int.Parse(maxScores["N"].Value);
						
					}
				}
				catch (System.Exception e)
				{
					Debug.Log("AVScoreboard Load Weekly Score JSON Error " + e.ToString());				
				}
				
				
			}
			if (request.DidErrorOccur || nodeValue != "success")
			{
				Debug.Log("AVScoreboard Load Weekly Score Error " + request.Error + " " + nodeValue);
				yield break;
			}
			// Reached only when the message was "success"; a parse error after nodeValue was set
			// still reaches this call.
			FriendDataChanged();
		}
		
		
		/// <summary>
		/// Gets the weekly scoreboard data.
		/// </summary>
		/// <param name="scoreboard">JSONArray of all the scores that is in a medal type.</param>
		/// <param name="medalType">The medaltype of scoreboard that the JSONArray represents</param>
		void GetWeeklyScoreboardData(JSONArray scoreboard, medalTypes medalType, medalTypes userCurrentMedal)
		{
			// Slot count: six when this tier is the player's current tier, otherwise three, and
			// never more than the tier holds.
			int tempCount = scoreboard.Count;
			
			if (medalType != userCurrentMedal)
			{
				tempCount = Math.Min(3, scoreboard.Count);
			}
			else
			{
				tempCount = Math.Min(6, scoreboard.Count);
			}
			
			List<UserWeeklyScore> tempPriorityList = new List<UserWeeklyScore>();
			List<UserWeeklyScore> tempWeeklyScores = new List<UserWeeklyScore>();
			
			
			// Each row goes to one of three places by its "fr" status: "friend" to a priority
			// list, "me" straight into the board with its image download, anything else to a
			// fallback list. The player's own row is therefore never limited by the slot count.
			for (int i = 0; i < scoreboard.Count; i++)
			{
				UserWeeklyScore userScore = new UserWeeklyScore();
				
				string userID = (string)scoreboard[i]["uid"];
				string name = (string)scoreboard[i]["n"];
				string imageURL = (string)scoreboard[i]["im"];
				int score = int.Parse(scoreboard[i]["val"].Value);
				string friendStatus = scoreboard[i]["fr"].Value;
				// An unknown badge code leaves lastWeeksBadge at None.
				string badge = scoreboard[i]["bd"].Value;
				
				medalTypes lastWeeksBadge = medalTypes.None;
				
				switch (badge)
				{
				case ("P"):
					lastWeeksBadge = medalTypes.Platinum;
					break;
				case ("G"):
					lastWeeksBadge = medalTypes.Gold;
					break;
				case ("S"):
					lastWeeksBadge = medalTypes.Silver;
					break;
				case ("B"):
					lastWeeksBadge = medalTypes.Bronze;
					break;
				case ("N"):
					lastWeeksBadge = medalTypes.None;
					break;
				}
				
				userScore.UserId = userID;
				userScore.score = score;
				userScore.lastWeeksBadge = lastWeeksBadge;
				userScore.medalType = medalType;
				userScore.ImageURL = imageURL;
				userScore.Name = name;
				userScore.FriendStatus = friendStatus;
				
				if (userScore.FriendStatus == "friend")
				{
					tempPriorityList.Add(userScore);
				}
				else if (userScore.FriendStatus == "me")
				{
					userWeeklyScores.Add(userScore);
					StartCoroutine(userScore.DownloadImage());
				}
				else
				{
					tempWeeklyScores.Add(userScore);
				}
			}
			
			//Ensure that we do not go over our index.
			//assume user is already in the list before executing temp list
			for (int i = 0; i < tempPriorityList.Count && i < tempCount; i++)
			{
				// Friends fill the slots first, in the order the server sent them.
				userWeeklyScores.Add(tempPriorityList[i]);
				StartCoroutine(tempPriorityList[i].DownloadImage());
			}
			// Leftover slots go to the other rows: with 6 slots and 2 friends, 4 others are added;
			// with 3 slots and 5 friends, the count drops to -2 and none are added.
			tempCount -= tempPriorityList.Count;
			
			for (int i = 0; i < tempWeeklyScores.Count && i < tempCount; i++)
			{
				userWeeklyScores.Add(tempWeeklyScores[i]);
				StartCoroutine(tempWeeklyScores[i].DownloadImage());
			}
		}
		/// <summary>
		/// Descending by score, since Y is compared to X.
		/// </summary>
		void SortUserWeeklyScore()
		{
			//Temp comparer that sorts by score
			userWeeklyScores.Sort(
				delegate (UserWeeklyScore X, UserWeeklyScore Y)
				{
					return Y.score.CompareTo(X.score);
				});		
		}

		void SortUserAllTimeScore()
		{
			//Temp comparer that sorts by score
			userOverallScores.Sort(
				delegate (UserOverallScore X, UserOverallScore Y)
				{
					return Y.Score.CompareTo(X.Score);
				});		
		}
		
		#endregion
		#endregion
		
		#region Scoreboard classes used in the all time and weekly scores
		
		/// <summary>
		/// One row of the all-time board; ProfilePicture stays null until DownloadImage finishes
		/// successfully.
		/// </summary>
		public class UserOverallScore
		{
			public string ID;
			public string Name;
			public int Score;
			public string ImageURL = string.Empty;
			public string FriendStatus;
			public Texture2D ProfilePicture;
			public Action<Texture2D> OnProfilePictureDownloaded;
			
			
			/// <summary>
			/// Downloads ImageURL with Unity's WWW and, on success, loads the bytes into a new
			/// RGBA32 texture without mipmaps, which LoadImageIntoTexture resizes to the image; on
			/// error the picture stays null and no callback runs. The download is disposed and a
			/// full garbage collection is forced after every image.
			/// </summary>
			public IEnumerator DownloadImage()
			{
				WWW imageDownload = new WWW(ImageURL);
				yield return imageDownload;
				
				if (imageDownload.error != null)
				{
				}
				else
				{
					Texture2D texture = new Texture2D (0, 0, TextureFormat.RGBA32, false);
					imageDownload.LoadImageIntoTexture (texture);
					ProfilePicture = texture;
					// A subscriber added after the download finished is not called, but
					// ProfilePicture already holds the texture then.
					if (OnProfilePictureDownloaded != null)
					{
						OnProfilePictureDownloaded (ProfilePicture);
					}
				}
				imageDownload.Dispose();
				imageDownload = null;
				GC.Collect();
			}
			
			
		}
		
		/// <summary>
		/// One row of the weekly board; the constructor sets the strings to empty, and medalType
		/// stays at its default, Platinum as the enum's first member, until GetWeeklyScoreboardData
		/// assigns it.
		/// </summary>
		public class UserWeeklyScore
		{
			public string UserId;
			public string Name;
			public string FriendStatus;
			public string ImageURL;
			public int score;
			public medalTypes lastWeeksBadge;
			public medalTypes medalType;
			public Texture2D ProfilePicture;
			public Action<Texture2D> OnProfilePictureDownloaded;
			
			public UserWeeklyScore()
			{
				UserId = string.Empty;
				Name = string.Empty;
				FriendStatus = string.Empty;
				ImageURL = string.Empty;
				lastWeeksBadge = medalTypes.None;
			}
			
			/// <summary>
			/// Same download, callback and cleanup steps as UserOverallScore.DownloadImage.
			/// </summary>
			public IEnumerator DownloadImage()
			{
				WWW imageDownload = new WWW(ImageURL);
				yield return imageDownload;
				
				if (imageDownload.error != null)
				{
				}
				else
				{
					Texture2D texture = new Texture2D (0, 0, TextureFormat.RGBA32, false);
					imageDownload.LoadImageIntoTexture (texture);
					ProfilePicture = texture;
					if (OnProfilePictureDownloaded != null)
					{
						OnProfilePictureDownloaded (ProfilePicture);
					}
				}
				imageDownload.Dispose();
				imageDownload = null;
				GC.Collect();
			}
		}
		
		/// <summary>
		/// Server letter codes map to these as P, G, S, B and N, with U also mapping to None;
		/// Platinum is the zero value, so an unassigned field of this type holds it.
		/// </summary>
		public enum medalTypes
		{
			Platinum,
			Gold,
			Silver,
			Bronze,
			None
		}
		
		#endregion
	}
}
