/*
 * Tracks achievement progress for a Unity game, persists it through PlayerData, and reports
 * unlocks and step counts to AVGooglePlayInterface. A fixed static table of entries is built at
 * class load, and each entry registers itself in AchievementList through its constructor. Game
 * code feeds progress in by type, by exact value or by table index, and every write passes through
 * the Progress setter, which clamps, marks completion and reports. LoadAll should run before any
 * progress is added, because Load overwrites in-memory progress. SaveAll persists entries, while
 * the other static methods re-send state to the service.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Achievements : MonoBehaviour
{
    /// <summary>
    /// Also forms the PlayerData keys in Save and Load, so renaming an entry leaves its stored
    /// progress behind under the old key.
    /// </summary>
    private string m_Name;

    private string m_PlayId;
    private string m_GameCenterId;

    /// <summary>
    /// Target value; progress is clamped to it on completion, and for incremental entries it is
    /// divided by m_Steps to get the value per reported step.
    /// </summary>
    private int m_Goal = 1;

    /// <summary>
    /// Each instance adds itself to AchievementList, which is how the entries in AchievementsArray
    /// become visible to the type-based and bulk methods.
    /// </summary>
    public Achievements()
    {
        AchievementList.Add(this);
    }

    /// <summary>
    /// Marks a goal that must be reached within one run: progress below the goal is never reported,
    /// and ResetOneRunAchievements clears it.
    /// </summary>
    private bool m_OneRun = false;

    private float m_Progress = 0;

    private AchievementType m_Type = AchievementType.None;

    private bool m_Incremental = false;

    /// <summary>
    /// Only read for incremental entries, as the divisor of m_Goal in the step calculation.
    /// </summary>
    private int m_Steps;

    /// <summary>
    /// Declared before AchievementsArray so it is already initialized when the array's constructors
    /// add to it; with the order swapped, the constructor would hit a null list.
    /// </summary>
    public static List<Achievements> AchievementList = new List<Achievements>();

    public static Achievements[] AchievementsArray =
    {
        new Achievements {m_Name = "Point Horde",                   m_OneRun = true,  m_Goal = 100000,              m_PlayId = "CgkIh7O04PIPEAIQAA", m_GameCenterId = "CgkIh7O04PIPEAIQAA" },
        new Achievements {m_Name = "The Best There Is",             m_OneRun = true,  m_Goal = 500000,              m_PlayId = "CgkIh7O04PIPEAIQAQ", m_GameCenterId = "CgkIh7O04PIPEAIQAQ" },
        new Achievements {m_Name = "The Best There Was",            m_OneRun = true,  m_Goal = 1000000,             m_PlayId = "CgkIh7O04PIPEAIQAg", m_GameCenterId = "CgkIh7O04PIPEAIQAg" },
        new Achievements {m_Name = "The Best There Ever Will Be",   m_OneRun = true,  m_Goal = 2500000,             m_PlayId = "CgkIh7O04PIPEAIQAw", m_GameCenterId = "CgkIh7O04PIPEAIQAw" },
        new Achievements {m_Name = "Never Gives Up",                m_OneRun = true,  m_Goal = 2,     m_Type = AchievementType.Resurrect, m_PlayId = "CgkIh7O04PIPEAIQBA", m_GameCenterId = "CgkIh7O04PIPEAIQBA" },
        new Achievements {m_Name = "Its Not Easy",                  m_OneRun = true,  m_Goal = 1,     m_Type = AchievementType.RideAsCheetahOnCheetah, m_PlayId = "CgkIh7O04PIPEAIQBQ", m_GameCenterId = "CgkIh7O04PIPEAIQBQ" },
        new Achievements {m_Name = "Bike That Gravity Forgot",      m_OneRun = true,  m_Goal = 30,    m_Type = AchievementType.AirTime, m_PlayId = "CgkIh7O04PIPEAIQBg", m_GameCenterId = "CgkIh7O04PIPEAIQBg" },
        new Achievements {m_Name = "Make It Rain",                  m_Goal = 100000,  m_Steps = 100, m_Incremental = true, m_Type = AchievementType.SpendCoins, m_PlayId = "CgkIh7O04PIPEAIQBw", m_GameCenterId = "CgkIh7O04PIPEAIQBw" },
        new Achievements {m_Name = "And That's The Bottom Line",    m_OneRun = true,  m_Goal = 316,   m_Type = AchievementType.CollectExactCoins, m_PlayId = "CgkIh7O04PIPEAIQCA", m_GameCenterId = "CgkIh7O04PIPEAIQCA" },
        new Achievements {m_Name = "Best Since Day One",            m_OneRun = true,  m_Goal = 434,   m_Type = AchievementType.CollectExactCoins, m_PlayId = "CgkIh7O04PIPEAIQCQ", m_GameCenterId = "CgkIh7O04PIPEAIQCQ" },
        new Achievements {m_Name = "Booyaka Booyaka",               m_OneRun = true,  m_Goal = 619,   m_Type = AchievementType.CollectExactCoins, m_PlayId = "CgkIh7O04PIPEAIQCg", m_GameCenterId = "CgkIh7O04PIPEAIQCg" },
        new Achievements {m_Name = "It's Over 9000",                m_OneRun = true,  m_Goal = 9001,  m_Type = AchievementType.HaveCoins, m_PlayId = "CgkIh7O04PIPEAIQCw", m_GameCenterId = "CgkIh7O04PIPEAIQCw" },
        new Achievements {m_Name = "Crash Test Dummy",              m_Goal = 100,     m_Steps = 100, m_Incremental = true, m_Type = AchievementType.Crash, m_PlayId = "CgkIh7O04PIPEAIQDg", m_GameCenterId = "CgkIh7O04PIPEAIQDg" },
        new Achievements {m_Name = "I Have the Power",              m_OneRun = true,  m_Goal = 1,     m_Type = AchievementType.UseAllPowerups, m_PlayId = "CgkIh7O04PIPEAIQDw", m_GameCenterId = "CgkIh7O04PIPEAIQDw" },
        new Achievements {m_Name = "Feed Me More",                  m_OneRun = true,  m_Goal = 1,     m_Type = AchievementType.UseAllConsumables, m_PlayId = "CgkIh7O04PIPEAIQEA", m_GameCenterId = "CgkIh7O04PIPEAIQEA" },
        new Achievements {m_Name = "This Gonna Be Good",            m_OneRun = true,  m_Goal = 1,     m_Type = AchievementType.BuyConsumable, m_PlayId = "CgkIh7O04PIPEAIQEQ", m_GameCenterId = "CgkIh7O04PIPEAIQEQ" },
        new Achievements {m_Name = "Buy In",                        m_Goal = 2,       m_Steps = 2, m_Incremental = true, m_Type = AchievementType.BuyBike, m_PlayId = "CgkIh7O04PIPEAIQEg", m_GameCenterId = "CgkIh7O04PIPEAIQEg" },        
        new Achievements {m_Name = "Mission Possible",              m_Goal = 10,       m_Steps = 10, m_Incremental = true, m_Type = AchievementType.CompleteMission, m_PlayId = "CgkIh7O04PIPEAIQFA", m_GameCenterId = "CgkIh7O04PIPEAIQFA" },        
        new Achievements {m_Name = "Mission Improbable",            m_Goal = 25,       m_Steps = 25, m_Incremental = true, m_Type = AchievementType.CompleteMission, m_PlayId = "CgkIh7O04PIPEAIQFQ", m_GameCenterId = "CgkIh7O04PIPEAIQFQ" },        
        new Achievements {m_Name = "Mission Impossible",            m_Goal = 50,       m_Steps = 50, m_Incremental = true, m_Type = AchievementType.CompleteMission, m_PlayId = "CgkIh7O04PIPEAIQFg", m_GameCenterId = "CgkIh7O04PIPEAIQFg" },        
        new Achievements {m_Name = "And You Can't Teach That",      m_Goal = 100,       m_Steps = 100, m_Incremental = true, m_Type = AchievementType.CompleteMission, m_PlayId = "CgkIh7O04PIPEAIQFw", m_GameCenterId = "CgkIh7O04PIPEAIQFw" },        
        new Achievements {m_Name = "Show Off",                      m_OneRun = true,  m_Goal = 1,     m_Type = AchievementType.PostFacebookScore, m_PlayId = "CgkIh7O04PIPEAIQGA", m_GameCenterId = "CgkIh7O04PIPEAIQGA" },        
        new Achievements {m_Name = "Maxed Out",                     m_OneRun = true,  m_Goal = 1,     m_Type = AchievementType.UpgradePowerup, m_PlayId = "CgkIh7O04PIPEAIQGQ", m_GameCenterId = "CgkIh7O04PIPEAIQGQ" },        
        new Achievements {m_Name = "A New Power Is Rising",         m_OneRun = true,  m_Goal = 1,     m_Type = AchievementType.RankUp, m_PlayId = "CgkIh7O04PIPEAIQGg", m_GameCenterId = "CgkIh7O04PIPEAIQGg" },
        new Achievements {m_Name = "Maxing and Relaxing",           m_Goal = 35,      m_Steps = 35, m_Incremental = true, m_Type = AchievementType.RankUp, m_PlayId = "CgkIh7O04PIPEAIQGw", m_GameCenterId = "CgkIh7O04PIPEAIQGw" },        
        new Achievements {m_Name = "Inconceivable",                 m_Goal = 98,      m_Steps = 98, m_Incremental = true, m_Type = AchievementType.RankUp, m_PlayId = "CgkIh7O04PIPEAIQHA", m_GameCenterId = "CgkIh7O04PIPEAIQHA" },        
        new Achievements {m_Name = "Wolf Pack",                     m_Goal = 2,       m_Steps = 2, m_Incremental = true, m_Type = AchievementType.HaveFriends, m_PlayId = "CgkIh7O04PIPEAIQHQ", m_GameCenterId = "CgkIh7O04PIPEAIQHQ" },
        new Achievements {m_Name = "The Man Without Fear",          m_OneRun = true,  m_Goal = 1,      m_Type = AchievementType.UnlockJohnny, m_PlayId = "CgkIh7O04PIPEAIQEw", m_GameCenterId = "CgkIh7O04PIPEAIQEw" },
        new Achievements {m_Name = "Gimme Me Some Skin",            m_OneRun = true,  m_Goal = 1,      m_Type = AchievementType.PurchaseASkin, m_PlayId = "CgkIh7O04PIPEAIQHw", m_GameCenterId = "CgkIh7O04PIPEAIQHw" },
        new Achievements {m_Name = "Get Stoked",                    m_OneRun = true,  m_Goal = 1,      m_Type = AchievementType.UnlockCorey, m_PlayId = "CgkIh7O04PIPEAIQIA", m_GameCenterId = "CgkIh7O04PIPEAIQIA" },
        new Achievements {m_Name = "Bike Statement",                m_OneRun = true,  m_Goal = 1,      m_Type = AchievementType.UnlockDiva, m_PlayId = "CgkIh7O04PIPEAIQIQ", m_GameCenterId = "CgkIh7O04PIPEAIQIQ" },
        new Achievements {m_Name = "Legit...",                      m_OneRun = true,  m_Goal = 1,      m_Type = AchievementType.UnlockErica, m_PlayId = "CgkIh7O04PIPEAIQIg", m_GameCenterId = "CgkIh7O04PIPEAIQIg" },
        new Achievements {m_Name = "By The Power Of...",            m_OneRun = true,  m_Goal = 1,      m_Type = AchievementType.UnlockGreySkull, m_PlayId = "CgkIh7O04PIPEAIQIw", m_GameCenterId = "CgkIh7O04PIPEAIQIw" },
        new Achievements {m_Name = "Special Delivery",              m_OneRun = true,  m_Goal = 1,      m_Type = AchievementType.UnlockChimpizza, m_PlayId = "CgkIh7O04PIPEAIQJA", m_GameCenterId = "CgkIh7O04PIPEAIQJA" },
        new Achievements {m_Name = "Chimpin' Ain't Easy",           m_OneRun = true,  m_Goal = 1,      m_Type = AchievementType.UnlockBubbles, m_PlayId = "CgkIh7O04PIPEAIQJQ", m_GameCenterId = "CgkIh7O04PIPEAIQJQ" },
    };

    /// <summary>
    /// Persisted flag stored through PlayerData; nothing in this class reads or writes it.
    /// </summary>
    public static bool SentToPlay { get { return PlayerData.GetBoolSecure("SentToPlay", false); } set { PlayerData.SetBoolSecure("SentToPlay", value); } }

    /// <summary>
    /// Set by every accepted Progress write and cleared by Save, so Save only writes entries that
    /// changed.
    /// </summary>
    private bool m_IsDirty = false;

    /// <summary>
    /// Once true, the Progress setter ignores all further writes, so a finished achievement cannot
    /// regress or be re-reported through it.
    /// </summary>
    private bool isComplete = false;

    public float Progress
    {
        get { return m_Progress; }
        set
        {
            // Completed entries drop the write entirely, including resets to zero.
            if (!isComplete)
            {
                m_IsDirty = true;
                m_Progress = value;
                // One-run entries below their goal stop here unreported; cumulative entries report
                // on every write.
                if ((m_Progress >= m_Goal ) || (!m_OneRun))
                {
                    if (m_Progress >= m_Goal)
                    {
                        // Overshoot is clamped, e.g. a 316 goal receiving 400 is stored as 316.
                        m_Progress = m_Goal;
                        isComplete = true;

                        // Only completion saves immediately; partial progress stays in memory
                        // until SaveAll.
                        Save();
                    }
                    
                    if (m_Incremental)
                    {
                        UnityEngine.Debug.Log("STEP UP 2");

                        // Goal and steps are both ints, so the divisor uses integer division; with
                        // Maxing and Relaxing (35/35, divisor 1) a progress of 5 reports 6 steps.
                        if (m_Type == AchievementType.RankUp && m_Progress > 1)
                        {
                            AVGooglePlayInterface.SetAchievementSteps(m_PlayId, (int)((m_Progress + 1) / (m_Goal / m_Steps)));
                        }
                        else
                        {
                            // Make It Rain has a divisor of 100000/100 = 1000, so progress 25500
                            // reports 25 steps after truncation.
                            AVGooglePlayInterface.SetAchievementSteps(m_PlayId, (int)(m_Progress / (m_Goal / m_Steps)));
                        }
                    }
                    else
                    {
                        if (isComplete)
                        {
                            AVGooglePlayInterface.UnlockAchievement(m_PlayId);
                        }
                    }
                }
            }
        }
    }

    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Adds to every entry of the type, e.g. one CompleteMission call advances all four mission
    /// achievements at once; completed ones ignore it via the setter.
    /// </summary>
    public static void AddProgressToAchievements(AchievementType type, float progress)
    {
        foreach (Achievements achievement in AchievementList)
        {
            if (achievement.m_Type == type)
            {
                achievement.Progress += progress;
            }
        }
    }

    /// <summary>
    /// Adds only to entries whose goal equals the value, so collecting exactly 434 coins touches
    /// only the entry with goal 434 and, after a reset to zero, completes it in one write.
    /// </summary>
    public static void AddExactProgressToAchievements(AchievementType type, float progress)
    {
        foreach (Achievements achievement in AchievementList)
        {
            if (achievement.m_Type == type && achievement.m_Goal == progress)
            {
                achievement.Progress += progress;
            }
        }    
    }

    /// <summary>
    /// Indexes AchievementsArray directly by position; an index outside the table throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static void AddProgressToSpecificAchievements(int pos, float progress)
    {
        AchievementsArray[pos].Progress += progress;
    }

    /// <summary>
    /// Re-reports current state without changing it, using the same reporting rules as the Progress
    /// setter but without checking isComplete.
    /// </summary>
    public static void AddProgressForGooglePlayAndGameCenter()
    {
        foreach (Achievements award in AchievementList)
        {
            if (award.m_Type == AchievementType.RankUp)
            {
                UnityEngine.Debug.Log("AV ACHIEVMENT RANK " + award.m_Progress + " " + award.m_Name);
            }

            // Same gate as the setter: one-run entries below their goal are skipped.
            if (award.m_Progress >= award.m_Goal || !award.m_OneRun)
            {
                if (award.m_Incremental)
                {
                    UnityEngine.Debug.Log("STEP UP 3");

                    if(award.m_Type == AchievementType.RankUp && award.m_Progress > 1)
                    {
                        AVGooglePlayInterface.SetAchievementSteps(award.m_PlayId, (int)((award.m_Progress + 1) / (award.m_Goal / award.m_Steps)));
                    }
                    else
                    {
                        AVGooglePlayInterface.SetAchievementSteps(award.m_PlayId, (int)(award.m_Progress / (award.m_Goal / award.m_Steps)));
                    }
                }
                else
                {
                    // Cumulative non-incremental entries reach this point before their goal, so
                    // this check prevents an early unlock.
                    if (award.m_Progress >= award.m_Goal)
                    {
                        AVGooglePlayInterface.UnlockAchievement(award.m_PlayId);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sends only entries that are complete or at their goal, for example after LoadAll has
    /// restored state from storage.
    /// </summary>
    public static void MakeSureCompleteOnServer()
    {
        foreach (Achievements award in AchievementList)
        {
            if(award.m_Type == AchievementType.RankUp)
            {
                UnityEngine.Debug.Log("AV ACHIEVMENT RANK " + award.m_Progress + " " + award.m_Name);
            }
            // Either condition suffices, so an entry loaded as complete is re-sent even if its
            // stored progress reads lower.
            if (award.isComplete || award.m_Progress >= award.m_Goal)
            {
                if (award.m_Incremental)
                {
                    if (award.m_Type == AchievementType.RankUp && award.m_Progress > 1)
                    {
                        AVGooglePlayInterface.SetAchievementSteps(award.m_PlayId, (int)((award.m_Progress + 1) / (award.m_Goal / award.m_Steps)));
                    }
                    else
                    {
                        AVGooglePlayInterface.SetAchievementSteps(award.m_PlayId, (int)(award.m_Progress / (award.m_Goal / award.m_Steps)));
                    }

                      UnityEngine.Debug.Log("STEP UP 1");
                }
                else
                {
                    // Unlocks unconditionally here, because the enclosing check already requires
                    // completion.
                    AVGooglePlayInterface.UnlockAchievement(award.m_PlayId);
                }
            }
        }
    }

    /// <summary>
    /// Writes go through the setter, so completed entries stay untouched, and a value of 0 marks
    /// the entry dirty without reporting anything.
    /// </summary>
    public static void ResetOneRunAchievements()
    {
        foreach (Achievements achievement in AchievementList)
        {
            // Entries at or above their goal are excluded here, as they are kept rather than
            // reset.
            if (achievement.m_OneRun && achievement.m_Progress < achievement.m_Goal)
            {
                achievement.Progress = 0;
            }
        }
    }

    private void Save()
    {
        if (m_IsDirty)
        {
            m_IsDirty = false;
            // Progress is truncated to int for storage, so fractional progress such as 2.7 is
            // stored as 2.
            PlayerData.SetIntSecure("Achiev" + m_Name, (int)m_Progress);
            PlayerData.SetBoolSecure("CompletedAchieve" + m_Name, isComplete);
        }

    }

    /// <summary>
    /// Assigns the fields directly, bypassing the setter, so nothing is reported and m_IsDirty
    /// keeps whatever value it had.
    /// </summary>
    private void Load()
    {
        // Reads back the int that Save truncated, so progress always comes back whole.
        m_Progress = (PlayerData.GetIntSecure("Achiev" + m_Name));
        isComplete = PlayerData.GetBoolSecure("CompletedAchieve" + m_Name);
    }

    /// <summary>
    /// Entries with no accepted write since their last save are skipped by the dirty check in Save.
    /// </summary>
    public static void SaveAll()
    {
        foreach (Achievements achievment in AchievementList)
        {
            achievment.Save();
        }
    }

    /// <summary>
    /// Replaces in-memory progress for every entry, so progress added before this call is lost.
    /// </summary>
    public static void LoadAll()
    {
        foreach (Achievements achievment in AchievementList)
        {
            achievment.Load();
        }
    }
}
