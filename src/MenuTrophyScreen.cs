/*
 * Shows the results screen: the selected character, in the costume used on the run, holds the
 * trophy for a medal, and the music fades back in. SetTrophyType has to be called before Show,
 * because it chooses the trophy index and the rank text that Show uses. Show destroys any previous
 * character, creates a fresh one under CharacterHolder and plays either the lift or the idle
 * animation. FadeInMusic waits two seconds of unpaused time and then raises the volume from 0 to
 * 1.
 */
using UnityEngine;
using System.Collections;
using static BMXCharacterBikeIds;

public class MenuTrophyScreen : IMenu
{

    /// <summary>
    /// Used both as the unpaused delay before the music resumes and as the length of the volume
    /// ramp.
    /// </summary>
    private const float FADE_MUSIC_DURATION = 2.0f;

    public tk2dUIItem TapToContinue;

    public tk2dTextMesh TrophyRank;
    public DalvaTra.AVScoreboards.medalTypes MedalType;
    Vector3 InitialPlayerPos;
    GameObject m_PlayerObject;
 
    public GameObject[] Trophies;
    public BMXCharaceBikeManager CharacterBikeManager;
    public GameObject CharacterHolder;

    /// <summary>
    /// Index into Trophies, or -1 when there is no medal; SetTrophyType sets it.
    /// </summary>
    int activeTrophy; 
    // Use this for initialization
    void Start()
    {
        TapToContinue.OnClick += TapToContinueOnClick;
    }

    void TapToContinueOnClick()
    {
        NMenuManager.Manager.PopMenu();
    }

    public override void OnBackButtonPressed()
    {
        TapToContinueOnClick();
    }

    public override void Show()
    {
        base.Show();
        DalvaTra.AVScoreboards.ShowWeekComplete = false;
        // A character from an earlier Show is removed, so only one instance lives under
        // CharacterHolder.
        if (m_PlayerObject != null)
        {
            Destroy(m_PlayerObject);
        }
        CharacterBikeManager.ClearCharacters();

        // Loads the character data when it is not loaded yet, then instantiates it; both branches
        // end with a new instance.
        if (CharacterBikeManager.GetCharacter(PlayerData.CharacterSelected, GameData.CharacterCostumeUsedOnRun).IsLoaded())
        {
            m_PlayerObject = (GameObject)Instantiate(CharacterBikeManager.GetCharacter(PlayerData.CharacterSelected, GameData.CharacterCostumeUsedOnRun).ObjectData);
        }
        else
        {
            CharacterBikeManager.GetCharacter(PlayerData.CharacterSelected, GameData.CharacterCostumeUsedOnRun).Load();
            m_PlayerObject = (GameObject)Instantiate(CharacterBikeManager.GetCharacter(PlayerData.CharacterSelected, GameData.CharacterCostumeUsedOnRun).ObjectData);
        }

        // Every trophy is hidden first, so at most one, the activeTrophy entry, is shown
        // afterwards.
        for (int i = 0; i < Trophies.Length; i++)
        {
            Trophies[i].SetActive(false);
        }

        // player object
        m_PlayerObject.transform.parent = CharacterHolder.transform;
        m_PlayerObject.transform.localPosition = Vector3.zero;
        m_PlayerObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        if (activeTrophy != -1)
        {
            // Moved to the player's world position so the trophy and the character start the
            // "TrophyLift" clips together.
            Trophies[activeTrophy].transform.position = m_PlayerObject.transform.position;
            m_PlayerObject.GetComponent<Animation>().Play("TrophyLift");
            Trophies[activeTrophy].SetActive(true);
            Trophies[activeTrophy].GetComponent<Animation>().Play("TrophyLift");
            // Both branches move the whole character hierarchy, inactive children included, to
            // layer 9.
            MoveToLayer(m_PlayerObject.transform, 9);
        }
        else
        {
            m_PlayerObject.GetComponent<Animation>().Play("IdleAction1");
            MoveToLayer(m_PlayerObject.transform, 9);
        }


        m_PlayerObject.transform.localScale = new Vector3(1, 1, 1);
        InitialPlayerPos = m_PlayerObject.transform.localPosition;

        GameAudioController.PlayHighScoreSting();

        StartCoroutine(FadeInMusic());
    }

    void GetTrophyReward()
    {
        // Maps the medal to a trophy index and rank text: Platinum is 3, Gold 2, Silver 1, Bronze
        // 0 and None -1.
        switch (MedalType)
        {
            case DalvaTra.AVScoreboards.medalTypes.Platinum:
                activeTrophy = 3;
                TrophyRank.text = "LEGEND!";
                TrophyRank.transform.localScale = Vector3.one;
                break;
            case DalvaTra.AVScoreboards.medalTypes.Gold:
                activeTrophy = 2;
                TrophyRank.text = "PRO!";
                TrophyRank.transform.localScale = Vector3.one;
                break;
            case DalvaTra.AVScoreboards.medalTypes.Silver:
                TrophyRank.text = "SEMI-PRO!";
                TrophyRank.transform.localScale = Vector3.one;
                activeTrophy = 1;
                break;
            case DalvaTra.AVScoreboards.medalTypes.Bronze:
                TrophyRank.text = "ROOKIE!";
                TrophyRank.transform.localScale = Vector3.one;
                activeTrophy = 0;
                break;
            case DalvaTra.AVScoreboards.medalTypes.None:
                TrophyRank.text = "UNRANKED!";
                // Only the "UNRANKED!" text is drawn at 0.8 scale; the other ranks reset it to 1.
                TrophyRank.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                activeTrophy = -1;
                break;

        }
    }

    public void SetTrophyType(DalvaTra.AVScoreboards.medalTypes medal)
    {
        MedalType = medal;
        GetTrophyReward();
    }

    /// <summary>
    /// Time spent paused does not count, for either the delay or the ramp. If the menu is disabled
    /// during the delay, the music is not resumed; if it is disabled during the ramp, the volume
    /// jumps to 1.
    /// </summary>
    IEnumerator FadeInMusic()
    {
        float timeToWait = FADE_MUSIC_DURATION;
        float t = 0.0f;

        while (t < timeToWait)
        {
            if (GameData.GameState != GameState.Pause)
            {
                t += Time.deltaTime;
            }

            if (!isActiveAndEnabled)
            {
                yield break;
            }

            //wait for next frame
            yield return new WaitForEndOfFrame();
        }

        float vol = 0.0f;


        if (isActiveAndEnabled)
        {
            // With music muted, vol starts at 1, so the ramp loop is skipped and the music is not
            // resumed.
            if (!AudioManager.MusicMuted)
            {
                GameAudioController.ResumeMusic();
                GameAudioController.SetVolume(0f);
            }
            else
            {
                vol = 1f;
            }

            while (vol < 1.0f)
            {
                if (GameData.GameState != GameState.Pause)
                {
                    // Adds deltaTime / 2 each frame, so at 60 frames per second the volume reaches
                    // 1 after about 120 frames.
                    vol += Time.deltaTime / FADE_MUSIC_DURATION;
                }

                if (!isActiveAndEnabled)
                {
                    GameAudioController.SetVolume(1f);
                    yield break;
                }

                GameAudioController.SetVolume(vol);


                //wait for next frame
                yield return new WaitForEndOfFrame();
            }
        }
    }

    /// <summary>
    /// GetComponentsInChildren with true includes inactive objects and the root itself, so every
    /// object in the hierarchy gets the layer.
    /// </summary>
    void MoveToLayer(Transform root, int layer)
    {
        var descendants = root.GetComponentsInChildren<Transform>(true);

        foreach (var descendant in descendants)
        {
            descendant.gameObject.layer = layer;
        }
    }
}
