/*
 * Pushes pause, resume and speed changes to every AnimationSpeed in the shared static list by
 * polling game state once per frame. The paused flag makes pause and resume fire once per
 * transition. While the game is running, a change in GameData.UpdateTimeMultiplier is pushed once.
 * On steady frames before the tutorial is done, the tutorial or normal speed is reapplied every
 * frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationSpeedController : MonoBehaviour
{
    public static List<AnimationSpeed> AnimationPauseList = new List<AnimationSpeed>();

    bool paused = false;

    /// <summary>
    /// Last multiplier pushed to the list. Starting at 1 means a multiplier of 1 sends nothing; a
    /// change from 1 to 0.5 calls SlowMoAnimations once, and later frames fall through to the
    /// tutorial check.
    /// </summary>
    float currentSpeed = 1;

    // Update is called once per frame
    void Update()
    {
        if (GameData.GameState == GameState.Pause)
        {
            if (!paused)
            {
                paused = true;
                for (int i = 0; i < AnimationPauseList.Count; i++)
                {
                    AnimationPauseList[i].PauseAnimations();
                }
            }
        }
        else
        {
            // The frame that resumes skips the speed check, so a multiplier change made during
            // pause reaches the list on the next frame.
            if (paused)
            {
                paused = false;
                for (int i = 0; i < AnimationPauseList.Count; i++)
                {
                    AnimationPauseList[i].ResumeAnimations();
                }
            }
            else
            {
                if(currentSpeed != GameData.UpdateTimeMultiplier)
                {
                    currentSpeed = GameData.UpdateTimeMultiplier;
                    for (int i = 0; i < AnimationPauseList.Count; i++)
                    {
                        AnimationPauseList[i].SlowMoAnimations();
                    }
                }
                else
                {
                    if (!PlayerData.CompletedTutorial)
                    {
                        if (GameData.TutorialSpeed != 1.0f)
                        {
                            for (int i = 0; i < AnimationPauseList.Count; i++)
                            {
                                AnimationPauseList[i].UpdateTutorialSpeed();
                            }
                        }
                        else
                        {
                            for (int i = 0; i < AnimationPauseList.Count; i++)
                            {
                                AnimationPauseList[i].UpdateNormalSpeed();
                            }
                        }
                    }
                }
            }
        }
    }
}
