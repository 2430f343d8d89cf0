/*
 * Singleton, set in Awake, that builds and tears down the player model and runs the start and end
 * of each game. CreateCharacter destroys any earlier model, instantiates rider, bike and glider
 * for the saved selections plus an empty rocket object, and wraps them in a PlayerAnimation.
 * StartNewGame resets per-run GameData and counts the play. It then builds the model, starts the
 * scene's GamePlayer and InGameFacebookFriends, resets the HUD and sets the state to Playing.
 * EndGame stops the run and destroys the model and the manager's assets.
 */
using UnityEngine;

public class csGranRun : MonoBehaviour
{
	public static csGranRun Instance;

	public Transform CameraTransform;
	public Vector3[] CameraPositions = { new Vector3(0f, 2f, -5f) };

	private GameObject m_Rider, m_Bike, m_Glider, m_Rocket;
	private PlayerAnimation m_PlayerAnimation;

	void Awake()
	{
		Instance = this;
	}

	public void CreateCharacter(bool forRun, bool forMenu)
	{
		DestroyCharacter();
		m_Rider = MakePart(BMXCharaceBikeManager.Instance.GetCharacter(PlayerData.CharacterSelected, PlayerData.CharacterCostumeSelected));
		m_Bike = MakePart(BMXCharaceBikeManager.Instance.GetBike(PlayerData.BikeSelected, GameData.CurrentBikeCostume));
		m_Glider = MakePart(BMXCharaceBikeManager.Instance.GetGlider(PlayerData.GliderSelected, GameData.CurrentGliderCostume));
		// The rocket has no asset, so MakePart(null) gives an empty object named RiderPart.
		m_Rocket = MakePart(null);
		m_Glider.SetActive(false);
		m_Rocket.SetActive(false);
		m_PlayerAnimation = new PlayerAnimation(m_Rider, m_Bike, m_Glider, m_Rocket, m_Rider.AddComponent<ParticleSystem>());
	}

	GameObject MakePart(BMXCharacterAssetData data)
	{
		GameObject part;
		if (data == null)
		{
			part = new GameObject("RiderPart");
		}
		else
		{
			if (!data.IsLoaded())
				data.Load();
			part = (GameObject)Instantiate(data.ObjectData);
		}
		// Animation is added only when the prefab lacks one, while AnimationSpeed is always added,
		// so every part ends up with both.
		if (part.GetComponent<Animation>() == null)
			part.AddComponent<Animation>();
		part.AddComponent<AnimationSpeed>();
		return part;
	}

	void DestroyCharacter()
	{
		// All four parts are made and destroyed together, so m_Rider alone tells whether anything
		// exists to destroy.
		if (m_Rider == null)
			return;
		Destroy(m_Rider);
		Destroy(m_Bike);
		Destroy(m_Glider);
		Destroy(m_Rocket);
		m_Rider = null;
	}

	public void ApplyInstantCameraTransform(CutsceneCameraTransform cameraTransform, bool instant)
	{
		if (CameraTransform != null)
			CameraTransform.position = CameraPositions[(int)cameraTransform];
	}

	public void StartNewGame()
	{
		GameData.ScoreThisRun = 0;
		GameData.BoughtResurrectionsThisRun = 0;
		GameData.CharacterCostumeUsedOnRun = PlayerData.CharacterCostumeSelected;
		GameData.BikeCostumeUsedOnRun = GameData.CurrentBikeCostume;
		GameData.HitHighscore = false;
		Achievements.ResetOneRunAchievements();
		PlayerData.NumTimesPlayed++;
		CreateCharacter(true, false);
		(FindObjectOfType(typeof(GamePlayer)) as GamePlayer).StartRun(m_PlayerAnimation);
		(FindObjectOfType(typeof(InGameFacebookFriends)) as InGameFacebookFriends).StartRun();
		NMenuManager.Manager.ResetPlay();
		GameData.GameState = GameState.Playing;
	}

	public void RunAgain()
	{
		// CreateCharacter inside StartNewGame destroys the previous model before building a new
		// one.
		StartNewGame();
	}

	public void EndGame()
	{
		(FindObjectOfType(typeof(GamePlayer)) as GamePlayer).StopRun();
		DestroyCharacter();
		BMXCharaceBikeManager.Instance.DestroyAll();
	}
}
