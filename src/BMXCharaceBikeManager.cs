/*
 * Builds three lookup tables of prefab entries, for riders, bikes and gliders, each indexed first
 * by an integer id and then by a costume index, and exposes them through the static Instance.
 * Awake fills the tables with BMXCharacterAssetData entries that hold only a Resources path;
 * nothing is loaded here. Callers fetch an entry with GetCharacter, GetBike or GetGlider, call its
 * Load, and only then read ObjectData. The Clear methods and DestroyAll drop the loaded references
 * but keep the entries and paths, so the same entries can be loaded again later.
 */
using UnityEngine;
using System.Collections.Generic;
   
/// <summary>
/// Paths to the Characters and Bikes
/// Access Characters and Bike prefabs
/// </summary>
public class BMXCharaceBikeManager : MonoBehaviour
{	
	/// <summary>
	/// The outer index is a character id from BMXCharacterBikeIds and the inner index is a costume.
	/// Slots BMX_BOY and BMX_GIRL hold two costumes; every other character slot holds one.
	/// </summary>
	private List<BMXCharacterAssetData[]> m_CharacterAssetData;

	/// <summary>
	/// Bike and glider tables use the same layout but hold exactly one entry per id, so the costume
	/// argument for them must be 0.
	/// </summary>
	private List<BMXCharacterAssetData[]> m_BikeAssetData;
	private List<BMXCharacterAssetData[]> m_GliderAssetData;

	/// <summary>
	/// Assigned by Initialize on Awake. If more than one manager wakes, the last one to do so is
	/// the one held here.
	/// </summary>
	public static BMXCharaceBikeManager Instance;

	void Awake()
	{
		// Filling the tables in Awake makes them ready before the Start of other components in the
		// same scene that read Instance.
		Initialize();
	}
	
	/// <summary>
	/// Release the loaded prefab references held by this manager.
	/// </summary>
	public void ClearCharacters()
	{
		// Unload only nulls each entry's cached reference; the arrays and paths stay. GetCharacter
		// keeps returning the same entries, which report IsLoaded false until Load is called
		// again.
		for(int i = 0; i < m_CharacterAssetData.Count; i++)
		{
			for(int j = 0; j < m_CharacterAssetData[i].Length; j++)
			{
				m_CharacterAssetData[i][j].Unload();
			}
		}
	}
	
	/// <summary>
	/// Walks the bike table the same way, so bike entries stay available to GetBike for a later
	/// Load.
	/// </summary>
	public void ClearBikes()
	{
		for(int i = 0; i < m_BikeAssetData.Count ; i++)
		{
			for(int j = 0; j < m_BikeAssetData[i].Length; j++)
			{
				m_BikeAssetData[i][j].Unload();
			}
		}
	}
	
	public void ClearGliders()
	{
		for(int i = 0; i < m_GliderAssetData.Count ; i++)
		{
			for(int j = 0; j < m_GliderAssetData[i].Length; j++)
			{
				m_GliderAssetData[i][j].Unload();
			}
		}
	}
		
	/// <summary>
	/// Leaves all three tables in place with every entry unloaded; it neither destroys scene
	/// objects nor clears the tables.
	/// </summary>
	public void DestroyAll()
	{
		ClearCharacters();
		ClearBikes();
		ClearGliders();
	}
	
	public BMXCharacterAssetData GetCharacter(int pos, int costume)
	{
		// Only the upper bound of pos is checked. A pos at or past the count returns null, for
		// example pos 19 with 19 character slots. A negative pos, or a costume outside 0 to
		// GetCharacterCostumeCount(pos) minus 1, throws instead. For example, pos 0 with costume 1
		// returns the BMX_BOY_DINO entry.
		if (m_CharacterAssetData.Count>pos) return m_CharacterAssetData[pos][costume];
		return null;
	}

	public int GetCharacterCostumeCount(int pos)
	{
		// Returns 2 for BMX_BOY and BMX_GIRL, 1 for other characters, and 0 for a pos past the
		// table. Callers use it to bound the costume argument of GetCharacter.
		if (m_CharacterAssetData.Count>pos) return m_CharacterAssetData[pos].Length;
		return 0;
	}	
	
	public BMXCharacterAssetData GetBike(int pos, int costume)
	{
		// Follows the same bounds rule as GetCharacter; with one entry per bike, costume must be
		// 0.
		if (m_BikeAssetData.Count>pos) return m_BikeAssetData[pos][costume];
		return null;
	}

	public BMXCharacterAssetData GetGlider(int pos, int costume)
	{
		// Same rule for gliders: pos past the table gives null, and only costume 0 exists.
		if (m_GliderAssetData.Count>pos) return m_GliderAssetData[pos][costume];
		return null;
	}
	
	void Initialize() 
	{ 
		// Instance is assigned before the guard, so the static reference is refreshed even when
		// this object's tables were already built.
		Instance = this;

		if (m_CharacterAssetData!=null) return; //Cache's already been initialised

		// Insert requires an index no larger than the current count, so each table must be filled
		// in ascending id order from 0. Inserting BMX_GIRL (3) before TRENDY_BOY (2) would throw,
		// and so would ids that skip a number. Filled this way, each Insert at index Count acts
		// like Add, giving 19 character, 17 bike and 17 glider slots.
		m_CharacterAssetData = new List<BMXCharacterAssetData[]>();
		m_BikeAssetData = new List<BMXCharacterAssetData[]>();
		m_GliderAssetData = new List<BMXCharacterAssetData[]>();

		// Costume 0 is the plain rider and costume 1 the alternate prefab; BMX_GIRL below uses the
		// same two-entry layout.
		m_CharacterAssetData.Insert(BMXCharacterBikeIds.BMX_BOY, new BMXCharacterAssetData[2] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_BOY},
																										  new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_BOY_DINO}});
		m_CharacterAssetData.Insert(BMXCharacterBikeIds.ERIC, new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.ERIC } });
		m_CharacterAssetData.Insert(BMXCharacterBikeIds.TRENDY_BOY, new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.TRENDY_BOY } });
		m_CharacterAssetData.Insert(BMXCharacterBikeIds.BMX_GIRL, new BMXCharacterAssetData[2] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_GIRL_CHAR},
																											new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_GIRL_CHAR_UNICORN} });
		m_CharacterAssetData.Insert(BMXCharacterBikeIds.NINJA, new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.NINJA } });
		m_CharacterAssetData.Insert(BMXCharacterBikeIds.DAREDEVIL, new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.DAREDEVIL } });
		m_CharacterAssetData.Insert(BMXCharacterBikeIds.CHEETAH, new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.CHEETAH } });
		m_CharacterAssetData.Insert(BMXCharacterBikeIds.ROBOT, new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.ROBOT } });
		m_CharacterAssetData.Insert(BMXCharacterBikeIds.SAM, new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.KATNISS } });
		m_CharacterAssetData.Insert(BMXCharacterBikeIds.MONKEY, new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.MONKEY } });
		m_CharacterAssetData.Insert(BMXCharacterBikeIds.ERICA, new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.ERICA } });
		m_CharacterAssetData.Insert(BMXCharacterBikeIds.COREY, new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.COREY } });
		m_CharacterAssetData.Insert(BMXCharacterBikeIds.WRESTLER, new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.WRESTLER } });
		m_CharacterAssetData.Insert(BMXCharacterBikeIds.BABYMETAL, new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BABYMETAL } });
		m_CharacterAssetData.Insert(BMXCharacterBikeIds.FOOTBALLER, new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.FOOTBALLER } });
		m_CharacterAssetData.Insert(BMXCharacterBikeIds.SANTA, new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.SANTA } });
		m_CharacterAssetData.Insert(BMXCharacterBikeIds.SKELETON, new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.SKELETON } });
		m_CharacterAssetData.Insert(BMXCharacterBikeIds.SKELETON_MENU, new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.SKELETON_MENU } });
		m_CharacterAssetData.Insert(BMXCharacterBikeIds.MOTO, new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.MOTO } });

		// Bike slots follow BMXCharacterBikeIds order, not the declaration order of the path
		// constants. For example, the Eric bike sits at slot 1, ahead of the girl's bike at slot
		// 2.
		m_BikeAssetData.Insert(BMXCharacterBikeIds.BMX_BOY_BIKE, 	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_BOY_BIKE } });
		m_BikeAssetData.Insert(BMXCharacterBikeIds.BMX_ERIC_BIKE, 		new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_ERIC_BIKE } });
		m_BikeAssetData.Insert(BMXCharacterBikeIds.BMX_GIRL_BIKE, 	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_GIRL_BIKE } });
		m_BikeAssetData.Insert(BMXCharacterBikeIds.BMX_NINJA_BIKE, 		new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_NINJA } });
		
		m_BikeAssetData.Insert(BMXCharacterBikeIds.BMX_CHEETAH_BIKE,	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_CHEETAH_BIKE } });
		m_BikeAssetData.Insert(BMXCharacterBikeIds.BMX_DAREDEVIL_BIKE,	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_DAREDEVIL_BIKE } });
		m_BikeAssetData.Insert(BMXCharacterBikeIds.BMX_HIPSTER_BIKE,		new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_HIPSTER_BIKE } });
		
		m_BikeAssetData.Insert(BMXCharacterBikeIds.BMX_ROBOT_BIKE,	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_ROBOT_BIKE } });
		
		m_BikeAssetData.Insert(BMXCharacterBikeIds.BMX_SAM_BIKE,	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_KATNISS_BIKE } });
		m_BikeAssetData.Insert(BMXCharacterBikeIds.MONKEY_BIKE,		new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_MONKEY_BIKE } });
		
		m_BikeAssetData.Insert(BMXCharacterBikeIds.ERICA_BIKE,		new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_ERICA_BIKE } });
		m_BikeAssetData.Insert(BMXCharacterBikeIds.COREY_BIKE,	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_COREY_BIKE } });
		
		m_BikeAssetData.Insert(BMXCharacterBikeIds.WRESTLER_BIKE,	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_WRESTLER_BIKE } });
		m_BikeAssetData.Insert(BMXCharacterBikeIds.BABYMETAL_BIKE,	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_BABYMETAL_BIKE } });
		
		m_BikeAssetData.Insert(BMXCharacterBikeIds.FOOTBALLER_BIKE,	 	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_FOOTBALLER_BIKE } });
		m_BikeAssetData.Insert(BMXCharacterBikeIds.SANTA_BIKE,  	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_SANTA_BIKE } });
		m_BikeAssetData.Insert(BMXCharacterBikeIds.SKELETON_BIKE,  	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_SKELETON_BIKE } });

		// Each glider id has the same number as the bike id with the same name stem, so bike slot
		// n and glider slot n share a rider name.
		m_GliderAssetData.Insert(BMXCharacterBikeIds.BMX_BOY_GLIDER, 	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_BOY_GLIDER } });
		m_GliderAssetData.Insert(BMXCharacterBikeIds.BMX_ERIC_GLIDER, 		new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_ERIC_GLIDER } });
		m_GliderAssetData.Insert(BMXCharacterBikeIds.BMX_GIRL_GLIDER, 	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_GIRL_GLIDER } });
		m_GliderAssetData.Insert(BMXCharacterBikeIds.BMX_NINJA_GLIDER, 		new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_NINJA_GLIDER } });
		
		m_GliderAssetData.Insert(BMXCharacterBikeIds.BMX_CHEETAH_GLIDER,	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_CHEETAH_GLIDER } });
		m_GliderAssetData.Insert(BMXCharacterBikeIds.BMX_DAREDEVIL_GLIDER,	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_DAREDEVIL_GLIDER } });
		m_GliderAssetData.Insert(BMXCharacterBikeIds.BMX_HIPSTER_GLIDER,		new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_HIPSTER_GLIDER } });
		
		m_GliderAssetData.Insert(BMXCharacterBikeIds.BMX_ROBOT_GLIDER,	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_ROBOT_GLIDER } });
		
		m_GliderAssetData.Insert(BMXCharacterBikeIds.SAM_GLIDER,	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_KATNISS_GLIDER } });
		m_GliderAssetData.Insert(BMXCharacterBikeIds.MONKEY_GLIDER,		new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_MONKEY_GLIDER } });
		
		m_GliderAssetData.Insert(BMXCharacterBikeIds.ERICA_GLIDER,		new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_ERICA_GLIDER } });
		m_GliderAssetData.Insert(BMXCharacterBikeIds.COREY_GLIDER,	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_COREY_GLIDER } });
		
		m_GliderAssetData.Insert(BMXCharacterBikeIds.WRESTLER_GLIDER,	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_WRESTLER_GLIDER } });
		m_GliderAssetData.Insert(BMXCharacterBikeIds.BABYMETAL_GLIDER,	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_BABYMETAL_GLIDER } });
		
		m_GliderAssetData.Insert(BMXCharacterBikeIds.FOOTBALLER_GLIDER,	 	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_FOOTBALLER_GLIDER } });
		m_GliderAssetData.Insert(BMXCharacterBikeIds.SANTA_GLIDER,  	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_SANTA_GLIDER } });
		m_GliderAssetData.Insert(BMXCharacterBikeIds.SKELETON_GLIDER,  	new BMXCharacterAssetData[1] { new BMXCharacterAssetData() { Path = BMXBikeCharacterPrefabPaths.BMX_SKELETON_GLIDER } });
	}
}


/// <summary>
/// Pairs a Resources path with a prefab reference that is filled only when Load is called; the
/// entry exists whether or not the prefab is loaded.
/// </summary>
public class BMXCharacterAssetData
{
	public string Path;

	/// <summary>
	/// Stays null until Load succeeds, and goes back to null after Unload or a failed Load.
	/// </summary>
	GameObject _ObjectData;
	public GameObject ObjectData
	{
		// Logs an error when read while unloaded but still returns null, so check IsLoaded first
		// wherever being unloaded is a normal case.
		get
		{
			if (_ObjectData == null) 
			{
				Debug.LogError(" Returning a GameObject that hasn't yet been loaded! ["+Path+"]");
			}
			return _ObjectData;
		}
	}
	
	/// <summary>
	/// Checks the cache without logging. Unity's overloaded null comparison also treats a destroyed
	/// object as not loaded.
	/// </summary>
	public bool IsLoaded()
	{
		if (_ObjectData!=null) return true;
		return false;
	}

	public void Load()
	{
		// Each call queries Resources again and overwrites the cache, even when the prefab is
		// already loaded. The type filter plus the as cast leave null when the path is missing or
		// holds no GameObject.
		_ObjectData = Resources.Load(Path, typeof(GameObject)) as GameObject;
		if (_ObjectData == null)
		{
			Debug.LogError(" Issue loading GameObject from path: " + Path);
		}
	}
	
	public void Unload()
	{
		// Drops only this reference and keeps the path, so Load can be called again on the same
		// entry.
		_ObjectData = null;
	}
}

/// <summary>
/// Supplies the integer slots used by BMXCharaceBikeManager. The same numbers are reused across the
/// character, bike and glider ranges, so a value is only meaningful together with the table it
/// indexes.
/// </summary>
public class BMXCharacterBikeIds : MonoBehaviour
{		
	/// <summary>
	/// Values follow declaration order from 0, so (int)Characters.X equals the constant X below;
	/// for example, (int)Characters.MOTO is 18.
	/// </summary>
	public enum Characters
	{
		BMX_BOY,
		ERIC,
		TRENDY_BOY,
		BMX_GIRL,
		NINJA,
		DAREDEVIL,
		CHEETAH,
		ROBOT,
		SAM,
		MONKEY,
		ERICA,
		COREY,
		WRESTLER,
		BABYMETAL,
		FOOTBALLER,
		SANTA,
		SKELETON,
		SKELETON_MENU,
		MOTO
	}

	/// <summary>
	/// Matches the bike constants by position, from 0 to 16; there is no matching enum for gliders.
	/// </summary>
	public enum Bikes
	{
		BMX_BOY_BIKE,
		BMX_ERIC_BIKE,
		BMX_GIRL_BIKE,
		BMX_NINJA_BIKE,
		BMX_CHEETAH_BIKE,
		BMX_DAREDEVIL_BIKE,
		BMX_HIPSTER_BIKE,
		BMX_ROBOT_BIKE,
		BMX_SAM_BIKE,
		BMX_MONKEY_BIKE,
		BMX_ERICA_BIKE,
		BMX_COREY_BIKE,
		BMX_WRESTLER_BIKE,
		BMX_BABYMETAL_BIKE,
		BMX_FOOTBALLER_BIKE,
		BMX_SANTA_BIKE,
		BMX_SKELETON_BIKE
	}

	/// <summary>
	/// Each group must stay contiguous from 0, because the manager passes these as List.Insert
	/// indices in ascending order.
	/// </summary>
	public const int BMX_BOY 			= 0; 
	public const int ERIC			 	= 1;
	public const int TRENDY_BOY			= 2;
	public const int BMX_GIRL 			= 3;
	public const int NINJA 				= 4;
	public const int DAREDEVIL 			= 5;
	public const int CHEETAH			= 6;
	public const int ROBOT				= 7;
	public const int SAM				= 8;
	public const int MONKEY				= 9;
	public const int ERICA				= 10;
	public const int COREY				= 11;
	public const int WRESTLER			= 12;
	public const int BABYMETAL			= 13;
	public const int FOOTBALLER			= 14;
	public const int SANTA				= 15;
	public const int SKELETON			= 16;
	public const int SKELETON_MENU		= 17;
	public const int MOTO				= 18;
	
	public const int BMX_BOY_BIKE 		= 0;
	public const int BMX_ERIC_BIKE 		= 1;
	public const int BMX_GIRL_BIKE 		= 2;
	public const int BMX_NINJA_BIKE 	= 3;
	public const int BMX_CHEETAH_BIKE	= 4;
	public const int BMX_DAREDEVIL_BIKE	= 5;
	public const int BMX_HIPSTER_BIKE	= 6;
	public const int BMX_ROBOT_BIKE		= 7;
	public const int BMX_SAM_BIKE		= 8;
	public const int MONKEY_BIKE		= 9;
	public const int ERICA_BIKE			= 10;
	public const int COREY_BIKE			= 11;
	public const int WRESTLER_BIKE		= 12;
	public const int BABYMETAL_BIKE		= 13;
	public const int FOOTBALLER_BIKE	= 14;
	public const int SANTA_BIKE			= 15;
	public const int SKELETON_BIKE			= 16;
	
	/// <summary>
	/// The glider numbers repeat the bike numbers one for one, so adding a rider set means
	/// extending both groups and both Initialize blocks together.
	/// </summary>
	public const int BMX_BOY_GLIDER 		= 0;
	public const int BMX_ERIC_GLIDER 		= 1;
	public const int BMX_GIRL_GLIDER 		= 2;
	public const int BMX_NINJA_GLIDER 		= 3;
	public const int BMX_CHEETAH_GLIDER		= 4;
	public const int BMX_DAREDEVIL_GLIDER	= 5;
	public const int BMX_HIPSTER_GLIDER		= 6;
	public const int BMX_ROBOT_GLIDER		= 7;
	public const int SAM_GLIDER				= 8;
	public const int MONKEY_GLIDER			= 9;
	public const int ERICA_GLIDER			= 10;
	public const int COREY_GLIDER			= 11;
	public const int WRESTLER_GLIDER		= 12;
	public const int BABYMETAL_GLIDER		= 13;
	public const int FOOTBALLER_GLIDER		= 14;
	public const int SANTA_GLIDER			= 15;
	public const int SKELETON_GLIDER			= 16;
}
