/*
 * Shows, during a run, the picture and high score of the next friend's score the player has not
 * yet reached. SetupFriends builds one hidden FriendData for each entry in the scoreboard's score
 * list, and applies its picture either now or when that picture's download event fires. StartRun
 * rewinds the pointer and hides everything. Update, while playing, then walks the list from its
 * last entry toward the first, hiding each friend once ScoreThisRun reaches their score. Reset
 * runs whenever the scoreboard raises FriendDataChanged, and it destroys and rebuilds the list.
 */
using System.Collections.Generic;
using DalvaTra;

using UnityEngine;

public class InGameFacebookFriends : MonoBehaviour
{
    /// <summary>
    /// Set only when SetupFriends found at least one score, so StartRun retries the build while it
    /// is still false.
    /// </summary>
    bool setupFriends = false;
    public GameObject FacebookProfileImage;

    public tk2dTextMesh ScoreText;
    public Transform FriendsPanel;

    private class FriendData
    {
        public GameObject FacebookProfileImage = null;
        public MeshRenderer FacebookProfileImageMesh = null;
        public int HighScore = 0;

        public GameObject Badge = null;

        /// <summary>
        /// Called by the download event hooked in SetupFriends; it applies the texture only when
        /// both the texture and the renderer are non-null.
        /// </summary>
        public void ImageLoaded(Texture2D i)
        {
            if (i != null && FacebookProfileImageMesh != null)
            {
                FacebookProfileImageMesh.material = new Material(Shader.Find("tk2d/BlendVertexColor"));
                FacebookProfileImageMesh.material.SetTexture("_MainTex", i);
            }
        }

        public void Remove()
        {
            if (FacebookProfileImage != null)
            {
                Destroy(FacebookProfileImage);
            }
        }
    }

    /// <summary>
    /// currentFriend counts friends already passed this run, and the one shown is at index Count -
    /// (currentFriend + 1).
    /// </summary>
    List<FriendData> FriendsData;
    int currentFriend = 0;

    public GameObject LegendBadge;
    public GameObject ProBadge;
    public GameObject SemiProBadge;
    public GameObject RookieBadge;

    void ClearFriends()
    {
        // Walking backward means RemoveAt never shifts an entry that has not yet been visited.
        for (int i = FriendsData.Count - 1; i >= 0; i--)
        {
            FriendsData[i].Remove();
            FriendsData[i] = null;
            FriendsData.RemoveAt(i);
        }
    }

    void Start()
    {
        FriendsData = new List<FriendData>();
        SetupFriends();

        AVScoreboards.Instance.FriendDataChanged += Reset;
    }

    void DelayedSetup()
    {
        StartCoroutine(SetupFriendsDelay());
    }

    /// <summary>
    /// Waits ten seconds, then destroys and rebuilds the friend entries.
    /// </summary>
    System.Collections.IEnumerator SetupFriendsDelay()
    {
        yield return new WaitForSeconds(10);

        ClearFriends();
        SetupFriends();
    }

    public void Reset()
    {
        currentFriend = 0;
        setupFriends = false;
        ClearFriends();
        SetupFriends();
    }

    public void StartRun()
    {
        currentFriend = 0;

        if (!setupFriends)
        {
            ClearFriends();
            SetupFriends();
        }

        // Everything starts hidden, and Update shows only the friend currently being chased.
        FriendsPanel.gameObject.SetActive(false);
        for (int i = 0; i < FriendsData.Count; i++)
        {
            FriendsData[i].FacebookProfileImage.SetActive(false);
        }
    }

    void Update()
    {
        if (GameData.GameState == GameState.Playing)
        {
            if (FriendsData.Count > currentFriend)
            {
                // With 3 friends, currentFriend 0 checks index 2, then 1, then 0, and after that
                // the else branch hides the panel.
                if (GameData.ScoreThisRun >= FriendsData[FriendsData.Count - (currentFriend + 1)].HighScore)
                {
                    FriendsData[FriendsData.Count - (currentFriend + 1)].FacebookProfileImage.SetActive(false);

                    // A friend with a score of 0 is skipped without adding mission progress.
                    if (FriendsData[FriendsData.Count - (currentFriend + 1)].HighScore > 0)
                    {
                        Mission.AddProgressToMissions(MissionType.BeatFriendsScore, 1);
                    }

                    currentFriend++;
                }
                else
                {
                    FriendsData[FriendsData.Count - (currentFriend + 1)].FacebookProfileImage.SetActive(true);
                    ScoreText.text = FriendsData[FriendsData.Count - (currentFriend + 1)].HighScore.ToString("N0");

                    // Shrinks long numbers. For example, "12,345,678" has length 10, so dif is 1
                    // and the scale becomes 0.072.
                    if (ScoreText.text.Length <= 9)
                    {
                        ScoreText.scale = new Vector3(0.08f, 0.08f, 0.08f);
                    }
                    else
                    {
                        float dif = (float)ScoreText.text.Length - 9;

                        ScoreText.scale = new Vector3(0.08f - (0.008f * dif), 0.08f - (0.008f * dif), 0.08f - (0.008f * dif));
                    }

                    FriendsPanel.gameObject.SetActive(true);
                }
            }
            else
            {
                FriendsPanel.gameObject.SetActive(false);
            }
        }
    }

    void SetupFriends()
    {
        // The player's best score is published before every rebuild of the list.
        AVFacebook.Instance.PublishNewScore(GameData.BestScore);

        int numFriends = 0;
        if (AVScoreboards.Instance.userOverallScores != null)
        {
            numFriends = AVScoreboards.Instance.userOverallScores.Count;
        }

        if (numFriends > 0)
        {
            setupFriends = true;
        }

        for (int i = 0; i < numFriends; i++)
        {
            AVScoreboards.UserOverallScore uos = AVScoreboards.Instance.userOverallScores[i];

            FriendData fd = new FriendData();
            fd.FacebookProfileImage = (GameObject)Instantiate(FacebookProfileImage);
            fd.FacebookProfileImageMesh = fd.FacebookProfileImage.GetComponent<MeshRenderer>();
            fd.FacebookProfileImage.SetActive(false);
            fd.FacebookProfileImage.transform.parent = FriendsPanel;
            fd.FacebookProfileImage.transform.localPosition = new Vector3(0, 0.028f, -0.1f);
            fd.HighScore = uos.Score;

            if (uos.ProfilePicture != null)
            {
                fd.FacebookProfileImageMesh.material = new Material(Shader.Find("tk2d/BlendVertexColor"));
                fd.FacebookProfileImageMesh.material.SetTexture("_MainTex", uos.ProfilePicture);
            }
            else
            {
                // The picture is not ready yet, so the hidden copy receives its texture later
                // through ImageLoaded.
                uos.OnProfilePictureDownloaded += fd.ImageLoaded;
            }

            FriendsData.Add(fd);
        }
    }
}
