/*
 * Holds a fixed catalogue of bike records (price, display text, bar position, unlock key,
 * character id) and answers queries about them. Every constructed instance adds itself to the
 * static BikeDataList, so the static constructor that builds the named bikes also fills the list
 * in construction order. The lookups walk that list and return the first match. Unlock state is
 * written and read under each record's UnlockKey, either through PlayerPrefs or through
 * PlayerData's GetIntSecure and SetIntSecure, depending on the save type. Selecting a bike stores
 * its character id in PlayerData.BikeSelected.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


public class BikeData 
{
    /// <summary>
    /// Chooses where the unlock flag lives: Unsecure goes to PlayerPrefs, and any other value goes
    /// through PlayerData.GetIntSecure and SetIntSecure.
    /// </summary>
    public enum SaveType
    {
        Unsecure,
        BasicScramble,
    }

    /// <summary>
    /// Private, so only object initializers inside this class set it. Every bike built in the
    /// static constructor uses BasicScramble, while a record made elsewhere keeps the default,
    /// Unsecure.
    /// </summary>
    private SaveType m_SaveType;

    /// <summary>
    /// Assigned in the static constructor like the other named bikes, but left out of
    /// GetOrderedCharacters.
    /// </summary>
    public static BikeData BabymetalBike;

    /// <summary>
    /// Created by the first instance constructor call and appended to by every later one. C# runs
    /// the static constructor before any static member is used, so the list is filled before a
    /// lookup can search it.
    /// </summary>
    public static List<BikeData> BikeDataList;

    public int PosOnBar;

    public bool IsFree = false;

    public bool IsSpecial = false;

    public bool IsPermaLocked = false;

    public bool IsMobileExclusive = false;

    public bool IsMonthlyCollectable = false;

    public bool UseWingRotationOverride = false;

    public bool UsingV2AnimationNames = false;

    public int Price;

    public string Name;

    public string PrefabName;

    public string Description;

    public string UnlockKey;

    public string ResourcePath;

    public string ResourcePathIdle;

    /// <summary>
    /// Key compared by IsEquipped and the lookups. A record that sets none, such as BoyBike, keeps
    /// 0.
    /// </summary>
    public int CharacterId;

    public DateTime CollectableCutoffDate;

    public Vector3 BasePositionOffset = Vector3.zero;

    /// <summary>
    /// A free bike reports unlocked without reading storage, so BoyBike always counts as unlocked.
    /// Otherwise only a stored value of exactly 1 counts, and a missing key reads as 0 from
    /// PlayerPrefs.GetInt.
    /// </summary>
    public bool IsUnlocked
    {
        get
        {
            if (IsFree)
            {
                return true;
            }
            if (m_SaveType == SaveType.Unsecure)
            {
                return PlayerPrefs.GetInt(UnlockKey) == 1;
            }
            return PlayerData.GetIntSecure(UnlockKey) == 1;
        }
    }

    /// <summary>
    /// BoyBike, whose id is 0, counts as equipped whenever BikeSelected is 0.
    /// </summary>
    public bool IsEquipped
    {
        get { return PlayerData.BikeSelected == CharacterId; }
    }

    public GameObject GameObjectData;

    public UISprite UnlockedSprite;

    /// <summary>
    /// Registers the new instance before the object initializer sets its fields. The list keeps the
    /// reference, so lookups see the values assigned afterwards.
    /// </summary>
    public BikeData()
    {
        {
            if (BikeDataList == null)
            {
                BikeDataList = new List<BikeData>();
            }

            // Ensure it is added to the static list.
            if (!BikeDataList.Contains(this))
            {
                BikeDataList.Add(this);
            }
        }
    }

    /// <summary>
    /// Builds each named bike once, and the order here is the order every lookup searches. Each
    /// assignment goes through the instance constructor, which is what fills BikeDataList.
    /// </summary>
    static BikeData()
    {
        // The only record marked IsFree. It sets no CharacterId, so its id is 0.
        BoyBike = new BikeData()
        {
            IsFree = true,
            Price = 10000,
            Name = "Old Red",
            PosOnBar = 4,
            PrefabName = "Max's Bike",
            Description = "Its a boys bike!",
            UnlockKey = "BikeBoyUnlocked",
            m_SaveType = SaveType.BasicScramble,
        };
        CheetahBike = new BikeData()
        {
            Price = 150000,
            PosOnBar = 11,
            Name = "Wild",
            PrefabName = "Charlies's Bike",
            Description = "Its a cheetahs bike!",
            UnlockKey = "BikeCheetahUnlocked",
            CharacterId = 4,
            m_SaveType = SaveType.BasicScramble,
        };

        CoreyBike = new BikeData()
        {
            Price = 10000,
            Name = "Greyskull",
            PosOnBar = 2,
            PrefabName = "Coreys's Bike",
            Description = "Its a Corey bike!",
            UnlockKey = "BikeCoreyUnlocked",
            CharacterId = 11,
            m_SaveType = SaveType.BasicScramble,
        };

        DaredevilBike = new BikeData()
        {
            PosOnBar = 12,
            Price = 1,
            Name = "Daredevil",
            PrefabName = "Johnny's Bike",
            Description = "Its a Johnny bike!",
            UnlockKey = "BikeJohnnyUnlocked",
            CharacterId = 5,
            m_SaveType = SaveType.BasicScramble,
        };

        EricBike = new BikeData()
        {
            Price = 75000,
            Name = "Low Low",
            PosOnBar = 8,
            PrefabName = "Leon's Bike",
            Description = "Its a Leon bike!",
            UnlockKey = "BikeEricUnlocked",
            CharacterId = 1,
            m_SaveType = SaveType.BasicScramble,
        };

        FootballerBike = new BikeData()
        {
            Price = 135000,
            PosOnBar = 11,
            Name = "Euro",
            PrefabName = "Footballers's Bike",
            Description = "Its a footballers bike!",
            UnlockKey = "BikeFootballerUnlocked",
            CharacterId = 14,
            m_SaveType = SaveType.BasicScramble,
        };

        GirlBike = new BikeData()
        {
            Price = 10000,
            Name = "Envy",
            PosOnBar = 5,
            PrefabName = "Amy's Bike",
            Description = "Its a girls bike!",
            UnlockKey = "BikeGirlUnlocked",
            CharacterId = 2,
            m_SaveType = SaveType.BasicScramble,
        };

        MonkeyBike = new BikeData()
        {
            Price = 10000,
            Name = "Chimpizza",
            PrefabName = "Monkeys's Bike",
            Description = "Its a Monkey bike!",
            UnlockKey = "BikeMonkeyUnlocked",
            CharacterId = 9,
            m_SaveType = SaveType.BasicScramble,
        };

        NinjaBike = new BikeData()
        {
            Price = 50000,
            PosOnBar = 7,
            Name = "Storm",
            PrefabName = "Ninja's Bike",
            Description = "Its a Ninja bike!",
            UnlockKey = "BikeNinjaUnlocked",
            CharacterId = 3,
            m_SaveType = SaveType.BasicScramble,
        };
        RobotBike = new BikeData()
        {
            Price = 15000,
            PosOnBar = 13,
            Name = "Bolt",
            PrefabName = "Roboys's Bike",
            Description = "Its a robots bike!",
            UnlockKey = "BikeRobotUnlocked",
            CharacterId = 7,
            m_SaveType = SaveType.BasicScramble,
        };

        SamBike = new BikeData()
        {
            Price = 100000,
            PosOnBar = 9,
            Name = "Raider",
            PrefabName = "sams's Bike",
            Description = "Its a sams bike!",
            UnlockKey = "BikeSamUnlock",
            CharacterId = 8,
            m_SaveType = SaveType.BasicScramble,
        };

        SantaBike = new BikeData()
        {
            Price = 135000,
            PosOnBar = 3,
            Name = "Rudolph",
            PrefabName = "Santa's Bike",
            Description = "Its a Santas bike!",
            UnlockKey = "BikeSantaUnlocked",
            CharacterId = 15,
            m_SaveType = SaveType.BasicScramble,
        };

        SashaBike = new BikeData()
        {
            Price = 10000,
            Name = "Diva",
            PosOnBar = 1,
            PrefabName = "Sashas's Bike",
            Description = "Its a Sasha bike!",
            UnlockKey = "BikeSashaUnlocked",
            CharacterId = 10,
            m_SaveType = SaveType.BasicScramble,
        };

        SkeletonBike = new BikeData()
        {
            Price = 135000,
            PosOnBar = 3,
            Name = "Pumpking",
            PrefabName = "Skeletons's Bike",
            Description = "Its a Skeletons bike!",
            UnlockKey = "BikeSkeletonUnlock",
            CharacterId = 16,
            m_SaveType = SaveType.BasicScramble,
        };
        TrendyBike = new BikeData()
        {
            Price = 30000,
            Name = "Trax",
            PosOnBar = 2,
            PrefabName = "Josh's Bike",
            Description = "Its a Josh bike!",
            UnlockKey = "BikeTrendyUnlocked",
            CharacterId = 6,
            m_SaveType = SaveType.BasicScramble,
        };
        WrestlerBike = new BikeData()
        {
            Price = 125000,
            Name = "Lucha",
            PosOnBar = 10,
            PrefabName = "Wrestler's Bike",
            Description = "Its a Wrestler bike!",
            UnlockKey = "BikeWrestlerUnlocked",
            CharacterId = 12,
            m_SaveType = SaveType.BasicScramble,
        }; 
        // Built last, so it is the final entry in BikeDataList and the last record a lookup
        // reaches.
        BabymetalBike = new BikeData()
        {
            Price = 175000,
            Name = "Headbanger",
            PosOnBar = 11,
            PrefabName = "Babymetals's Bike",
            Description = "Its a Babymetal bike!",
            UnlockKey = "BikeBabymetalUnlocked",
            CharacterId = 13,
            m_SaveType = SaveType.BasicScramble,
        };
    }

    public static BikeData BoyBike;

    public static BikeData CheetahBike;

    public static BikeData CoreyBike;

    public static BikeData DaredevilBike;

    public static BikeData EricBike;

    public static BikeData FootballerBike;

    public static BikeData GirlBike;

    public static BikeData MonkeyBike;

    public static BikeData NinjaBike;

    public static BikeData RobotBike;

    public static BikeData SamBike;

    public static BikeData SantaBike;

    public static BikeData SashaBike;

    public static BikeData SkeletonBike;

    public static BikeData TrendyBike;

    public static BikeData WrestlerBike;

    public void UnlockAndSelect()
    {
        // Unlock must run first because SetAsSelected does nothing unless IsUnlocked is already
        // true.
        Unlock();
        SetAsSelected();
    }

    /// <summary>
    /// Writes 1 under UnlockKey, the exact value IsUnlocked checks for. The same save type decides
    /// both this write and later reads, so the flag is read back from where it was stored.
    /// </summary>
    public void Unlock()
    {
        if (m_SaveType == SaveType.Unsecure)
        {
            PlayerPrefs.SetInt(UnlockKey, 1);
        }
        else
        {
            PlayerData.SetIntSecure(UnlockKey, 1);
        }
    }

    public void SetAsSelected()
    {
        // A locked bike is ignored without any signal to the caller. On success the id is stored
        // and PlayerData.SaveAll persists it.
        if (IsUnlocked)
        {
            PlayerData.BikeSelected = CharacterId;
            PlayerData.SaveAll();
        }
    }

    /// <summary>
    /// GameObjectData is assigned outside this class, and both show and hide do nothing while it is
    /// null.
    /// </summary>
    public void ShowGameObject()
    {
        if(GameObjectData != null)
        { 
            GameObjectData.SetActive(true);
        }
    }

    public void HideGameObject()
    {
        if(GameObjectData != null)
        { 
            GameObjectData.SetActive(false);
        }
    }

    /// <summary>
    /// Linear search on CharacterId that throws when no record matches, whereas GetDataForID
    /// returns null for the same miss. For example, 4 returns CheetahBike, and an id no record uses
    /// throws with that id in the message.
    /// </summary>
    public static BikeData GetDataForType(int type)
    {
        foreach (BikeData data in BikeDataList)
        {
            if (data.CharacterId == type)
            {
                return data;
            }
        }
        throw new Exception("AGCharacterData.GetDataForType Exception: " + type);
    }

    public static BikeData GetDataForID(int ID)
    {
        foreach (BikeData data in BikeDataList)
        {
            if (data.CharacterId == ID)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Compares the display Name exactly, case included: "Wild" finds CheetahBike, while "wild"
    /// returns null.
    /// </summary>
    public static BikeData GetDataForName(string name)
    {
        foreach (BikeData data in BikeDataList)
        {
            if (data.Name == name)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns -1 for an unknown id so callers can tell a miss from a real price; for example, 4
    /// gives 150000.
    /// </summary>
    public static int GetPriceForType(int type)
    {
        foreach (BikeData data in BikeDataList)
        {
            if (data.CharacterId == type)
            {
                return data.Price;
            }
        }
        return -1;
    }

    /// <summary>
    /// No record built here sets IsSpecial, so unless it is changed elsewhere the result is false,
    /// the same value returned for an unknown id.
    /// </summary>
    public static bool GetIsSpecialCostume(int type)
    {
        foreach (BikeData data in BikeDataList)
        {
            if (data.CharacterId == type)
            {
                return data.IsSpecial;
            }
        }
        return false;
    }

    /// <summary>
    /// Builds a new array on each call holding eight fixed bikes in this written order, not sorted
    /// by PosOnBar. The other named bikes are not included.
    /// </summary>
    public static BikeData[] GetOrderedCharacters()
    {
        List<BikeData> list = new List<BikeData>();
        list.Add(BoyBike);
        list.Add(GirlBike);
        list.Add(EricBike);
        list.Add(TrendyBike);
        list.Add(CheetahBike);
        list.Add(DaredevilBike);
        list.Add(NinjaBike);
        list.Add(RobotBike);
        return list.ToArray();
    }
}
