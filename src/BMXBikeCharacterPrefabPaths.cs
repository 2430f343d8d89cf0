/*
 * Holds Unity Resources paths, without file extensions, for the bike, hang glider and rider
 * prefabs in three blocks of string constants. BMXCharaceBikeManager copies each path into a
 * BMXCharacterAssetData entry. That entry's Load passes the path to Resources.Load, so a path that
 * no longer matches an asset only shows up as a logged error at load time.
 */
using UnityEngine;

public class BMXBikeCharacterPrefabPaths : MonoBehaviour {
	/// <summary>
	/// Bike prefab paths. Their order here does not matter, because the manager's Initialize places
	/// each one by the matching bike id in BMXCharacterBikeIds. Renaming or moving a prefab
	/// therefore means editing only its string here.
	/// </summary>
	public const string BMX_BOY_BIKE 		= "Bikes/Bmx_Boy";
	public const string BMX_GIRL_BIKE 		= "Bikes/Bmx_Girl";
	public const string BMX_CHEETAH_BIKE		= "Bikes/Bmx_Cheetah";
	public const string BMX_DAREDEVIL_BIKE		= "Bikes/Bmx_Daredevil";
	public const string BMX_ERIC_BIKE 			= "Bikes/Bmx_Eric";
	public const string BMX_NINJA 			= "Bikes/Bmx_Ninja";
	public const string BMX_HIPSTER_BIKE		= "Bikes/Bmx_Hipster";
	public const string BMX_ROBOT_BIKE			= "Bikes/Bmx_Robot";
	public const string BMX_KATNISS_BIKE		= "Bikes/Bmx_Sam";
	public const string BMX_MONKEY_BIKE		= "Bikes/Bmx_Monkey";
	public const string BMX_ERICA_BIKE			= "Bikes/Bmx_Sasha";
	public const string BMX_COREY_BIKE			= "Bikes/Bmx_Corey";
	public const string BMX_WRESTLER_BIKE		= "Bikes/Bmx_Wrestler";
	public const string BMX_BABYMETAL_BIKE		= "Bikes/Bmx_Babymetal";
	public const string BMX_FOOTBALLER_BIKE	= "Bikes/Bmx_Footballer";
	public const string BMX_SANTA_BIKE			= "Bikes/Bmx_Santa";
	public const string BMX_SKELETON_BIKE		= "Bikes/Bmx_Skeleton";
	
	/// <summary>
	/// Glider prefab paths, one per bike. Each lands in the slot given by its glider id in
	/// BMXCharacterBikeIds, not by its position in this block.
	/// </summary>
	public const string BMX_BOY_GLIDER 		= "Gliders/Handglider_Boy";
	public const string BMX_GIRL_GLIDER 		= "Gliders/Handglider_Girl";
	public const string BMX_CHEETAH_GLIDER		= "Gliders/Handglider_Cheetah";
	public const string BMX_DAREDEVIL_GLIDER	= "Gliders/Handglider_Daredevil";
	public const string BMX_ERIC_GLIDER		= "Gliders/Handglider_Eric";
	public const string BMX_NINJA_GLIDER		= "Gliders/Handglider_Ninja";
	public const string BMX_HIPSTER_GLIDER	= "Gliders/Handglider_Hipster";
	public const string BMX_ROBOT_GLIDER		= "Gliders/Handglider_Robot";
	public const string BMX_KATNISS_GLIDER		= "Gliders/Handglider_Sam";
	public const string BMX_MONKEY_GLIDER		= "Gliders/Handglider_Monkey";
	public const string BMX_ERICA_GLIDER		= "Gliders/Handglider_Sasha";
	public const string BMX_COREY_GLIDER		= "Gliders/Handglider_Corey";
	public const string BMX_WRESTLER_GLIDER	= "Gliders/Handglider_Wrestler";
	public const string BMX_BABYMETAL_GLIDER	= "Gliders/Handglider_Babymetal";
	public const string BMX_FOOTBALLER_GLIDER	= "Gliders/Handglider_Footballer";
	public const string BMX_SANTA_GLIDER		= "Gliders/Handglider_Santa";
	public const string BMX_SKELETON_GLIDER	= "Gliders/Handglider_Skeleton";
	
	
	
	/// <summary>
	/// Rider prefab paths. A rider slot can hold several costumes: BMX_BOY and BMX_GIRL_CHAR fill
	/// costume 0 of their slots, while BMX_BOY_DINO and BMX_GIRL_CHAR_UNICORN fill costume 1 of the
	/// same slots.
	/// </summary>
	public const string BMX_BOY 			= "Characters/Bmx Boy"; 
	public const string BMX_BOY_DINO 		= "Characters/MaxCostume1";
	public const string ERIC = "Characters/Bmx Boy Eric";
	public const string TRENDY_BOY			= "Characters/Trendy_Boy";
	public const string BMX_GIRL_CHAR 		= "Characters/Girl";
	public const string BMX_GIRL_CHAR_UNICORN	= "Characters/AmyUnicorn";
	public const string NINJA 			= "Characters/Ninja";
	public const string DAREDEVIL 		= "Characters/Daredevil";
	public const string CHEETAH			= "Characters/Cheetah";
	public const string ROBOT			= "Characters/Robot";
	public const string KATNISS			= "Characters/Sam";
	public const string MONKEY			= "Characters/Monkey";
	public const string ERICA			= "Characters/Sasha";
	public const string COREY			= "Characters/Corey";
	public const string WRESTLER			= "Characters/Wrestler";
	public const string BABYMETAL			= "Characters/BabyMetal";
	public const string FOOTBALLER			= "Characters/Footballer";
	public const string SANTA 				= "Characters/Santa";
	public const string SKELETON			= "Characters/Skeleton";
	/// <summary>
	/// Gets its own character id, SKELETON_MENU, apart from SKELETON, so it takes a separate slot
	/// rather than being a costume of the skeleton slot.
	/// </summary>
	public const string SKELETON_MENU		= "Characters/SkeletonMenu";
	public const string MOTO				= "Characters/Moto X3M";
}
