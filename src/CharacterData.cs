/// <summary>
/// Keeps the fixed character roster and answers which costumes are unlocked or equipped by reading
/// PlayerData. Each entry's id is also its array index, and its price list has one entry per
/// costume. IsUnlocked reads a key built from id and costume, Unlock writes 1 under it, and
/// UnlockAndSelect also selects that pair and saves all player data.
/// </summary>
public class CharacterData
{
	/// <summary>
	/// The tests expect a negative price to show as gems: Amy's second costume, -30, shows as 30
	/// gems.
	/// </summary>
	static CharacterData[] m_Characters =
	{
		new CharacterData(0, "Max", 0, -30),
		new CharacterData(1, "Leon", 75000),
		new CharacterData(2, "Josh", 30000),
		new CharacterData(3, "Amy", 10000, -30),
		new CharacterData(4, "Ninja", 50000),
		new CharacterData(5, "Johnny", 1),
		new CharacterData(6, "Charlie", 150000),
		new CharacterData(7, "Roboy", 15000),
		new CharacterData(8, "Sam", 100000),
		new CharacterData(9, "Bubbles", 10000),
		new CharacterData(10, "Erica", 10000),
		new CharacterData(11, "Corey", 10000),
		new CharacterData(12, "Wrestler", 125000),
		new CharacterData(13, "Baby Metal", -150),
		new CharacterData(14, "Footballer", 135000),
		new CharacterData(15, "Santa", 135000),
		new CharacterData(16, "Skeleton", 135000),
		new CharacterData(17, "Skeleton", 135000),
		new CharacterData(18, "Moto X3M", 1),
	};

	/// <summary>
	/// Static initializers run in textual order, so these lookups must stay below the array or they
	/// would index it while it is still null.
	/// </summary>
	public static CharacterData Monkey = m_Characters[BMXCharacterBikeIds.MONKEY];
	public static CharacterData Sasha = m_Characters[BMXCharacterBikeIds.ERICA];
	public static CharacterData Corey = m_Characters[BMXCharacterBikeIds.COREY];
	public static CharacterData Santa = m_Characters[BMXCharacterBikeIds.SANTA];
	public static CharacterData Skeleton = m_Characters[BMXCharacterBikeIds.SKELETON];

	int m_Id;
	public string Name;
	public int[] Price;
	public int PosOnBar;

	CharacterData(int id, string name, params int[] price)
	{
		m_Id = id;
		Name = name;
		Price = price;
		PosOnBar = id;
	}

	public static CharacterData GetDataForID(int id)
	{
		return id >= 0 && id < m_Characters.Length ? m_Characters[id] : null;
	}

	string UnlockKey(int costume)
	{
		// Id 3, costume 1 gives "Character3Costume1Unlocked"; the key holds the id, not the name,
		// so the two Skeleton entries stay apart.
		return "Character" + m_Id + "Costume" + costume + "Unlocked";
	}

	public bool IsUnlocked()
	{
		return IsUnlocked(0);
	}

	public bool IsUnlocked(int costume)
	{
		// Leon has one price, so IsUnlocked(1) stays false even after Unlock(1) has written its
		// key.
		if (costume < 0 || costume >= Price.Length)
		{
			return false;
		}
		// BMX_BOY's first costume counts as unlocked with nothing stored; every other costume
		// needs a stored 1.
		return (m_Id == BMXCharacterBikeIds.BMX_BOY && costume == 0) || PlayerData.GetIntSecure(UnlockKey(costume)) == 1;
	}

	public bool IsEquipped(int costume)
	{
		return PlayerData.CharacterSelected == m_Id && PlayerData.CharacterCostumeSelected == costume;
	}

	public void Unlock(int costume)
	{
		PlayerData.SetIntSecure(UnlockKey(costume), 1);
	}

	public void UnlockAndSelect(int costume)
	{
		Unlock(costume);
		PlayerData.CharacterSelected = m_Id;
		PlayerData.CharacterCostumeSelected = costume;
		PlayerData.SaveAll();
	}
}
