/*
 * Shows a card announcing an unlocked character or bike. SetCharacter must run before Show,
 * because Show reads the id and bike flag it sets. Show spawns the chosen model from the
 * character/bike manager under the holder, plays a sting and a starburst animation, and starts a
 * coroutine that fades the music back in. Tapping continue or pressing back pops the card, with
 * the extra steps decided by the Santa and Skeleton unlock flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuCardCharacterUnlock : IMenu {

	public tk2dUIItem TapToContinue;
	public tk2dTextMesh CharacterTitle;
	/// <summary>
	/// Records the model's placed local position before Show shifts the model one unit to the left.
	/// </summary>
	Vector3 InitialPlayerPos;
	GameObject m_PlayerObject;
	public BMXCharaceBikeManager CharacterBikeManager;
	public GameObject CharacterHolder;

	public GameObject Starburst;

	int characterToShow;

	/// <summary>
	/// Set by SetCharacter; picks GetBike over GetCharacter, the idle animation and the vertical
	/// offset used in Show.
	/// </summary>
	bool isBike = false;

	void Start () {
		TapToContinue.OnClick += TapToContinueOnClick;
	}

	void TapToContinueOnClick () {
		// With neither seasonal flag set, the shop check runs after popping; otherwise both flags
		// are reset to false and only the pop happens.
		if(GameData.UnlockedSanta == false && GameData.UnlockedSkeleton == false)
		{
			NMenuManager.Manager.PopMenu();
			NMenuManager.Manager.CheckShop();
		}
		else
		{
			GameData.UnlockedSanta = false;
			GameData.UnlockedSkeleton = false;
			NMenuManager.Manager.PopMenu();
		}
		
	}

	public override void OnBackButtonPressed ()
	{
		TapToContinueOnClick();
	}

	public override void Show()
	{
		base.Show();

		// Destroys the model from an earlier Show so repeated showings don't stack instances under
		// the holder.
		if(m_PlayerObject != null)
		{
			GameObject.Destroy(m_PlayerObject);
		}
		CharacterBikeManager.ClearCharacters();
		if(isBike == false)
		{
			// An asset that isn't loaded yet gets Load called first, so ObjectData is filled
			// before Instantiate uses it.
			if(CharacterBikeManager.GetCharacter(characterToShow, GameData.CharacterCostumeUsedOnRun).IsLoaded() == true)
			{
				m_PlayerObject = (GameObject)Instantiate(CharacterBikeManager.GetCharacter(characterToShow, GameData.CharacterCostumeUsedOnRun).ObjectData);
			}
			else
			{
				CharacterBikeManager.GetCharacter(characterToShow, GameData.CharacterCostumeUsedOnRun).Load();
				m_PlayerObject = (GameObject)Instantiate(CharacterBikeManager.GetCharacter(characterToShow, GameData.CharacterCostumeUsedOnRun).ObjectData);
			}
		
			m_PlayerObject.GetComponent<Animation>().Play("IdleStart");
			m_PlayerObject.transform.parent = CharacterHolder.transform;
			m_PlayerObject.transform.localPosition = new Vector3(0,0,0);
		}
		else
		{
			if(CharacterBikeManager.GetBike(characterToShow, GameData.BikeCostumeUsedOnRun).IsLoaded() == true)
			{
				m_PlayerObject = (GameObject)Instantiate(CharacterBikeManager.GetBike(characterToShow, GameData.BikeCostumeUsedOnRun).ObjectData);
			}
			else
			{
				CharacterBikeManager.GetBike(characterToShow, GameData.BikeCostumeUsedOnRun).Load();
				m_PlayerObject = (GameObject)Instantiate(CharacterBikeManager.GetBike(characterToShow, GameData.BikeCostumeUsedOnRun).ObjectData);
			}
		
			m_PlayerObject.GetComponent<Animation>().Play("SelectScreenIdle");
			m_PlayerObject.transform.parent = CharacterHolder.transform;
			// Bikes sit 0.25 units above the holder origin, while characters sit at the origin.
			m_PlayerObject.transform.localPosition = new Vector3(0,0.25f,0);
		}
		
		m_PlayerObject.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));

		InitialPlayerPos = m_PlayerObject.transform.localPosition;
		// For example, a bike placed at (0, 0.25, 0) ends at (-1, 0.25, 0).
		m_PlayerObject.transform.localPosition = m_PlayerObject.transform.localPosition + Vector3.left;


		//play music unlocked
		GameAudioController.PlayHighScoreSting();
		StartCoroutine(FadeInMusic());

		Starburst.GetComponent<Animation>().Play("Start");
		// Queued, so Spin starts only after Start has finished.
		Starburst.GetComponent<Animation>().PlayQueued("Spin");

	}

	public void SetCharacter (Tokens.TokenType UnlockedCharacterType)
	{
		// Each case sets the model id, title and bike flag. Santa and Skeleton titles name both a
		// character and a bike, but only the character model is shown. Unlisted token types fall
		// back to Corey.
		switch(UnlockedCharacterType)
		{
			case Tokens.TokenType.BUBBLES:
				characterToShow = BMXCharacterBikeIds.MONKEY;
				CharacterTitle.text = "CONGRATULATIONS!\n"+CharacterData.Monkey.Name.ToUpper()+ " UNLOCKED";
				isBike = false;
				break;

			case Tokens.TokenType.ERICA:
				characterToShow = BMXCharacterBikeIds.ERICA;
				CharacterTitle.text = "CONGRATULATIONS!\n"+CharacterData.Sasha.Name.ToUpper()+ " UNLOCKED";
				isBike = false;
				break;

			case Tokens.TokenType.COREY:
				characterToShow = BMXCharacterBikeIds.COREY;
				CharacterTitle.text = "CONGRATULATIONS!\n"+CharacterData.Corey.Name.ToUpper()+ " UNLOCKED";
				isBike = false;
				break;

			case Tokens.TokenType.BUBBLES_BIKE:
				characterToShow = BMXCharacterBikeIds.MONKEY_BIKE;
				CharacterTitle.text = "CONGRATULATIONS!\n"+BikeData.MonkeyBike.Name.ToUpper()+ " UNLOCKED";
				isBike = true;
				break;

			case Tokens.TokenType.ERICA_BIKE:
				characterToShow = BMXCharacterBikeIds.ERICA_BIKE;
				CharacterTitle.text = "CONGRATULATIONS!\n"+BikeData.SashaBike.Name.ToUpper()+ " UNLOCKED";
				isBike = true;
				break;

			case Tokens.TokenType.COREY_BIKE:
				characterToShow = BMXCharacterBikeIds.COREY_BIKE;
				CharacterTitle.text = "CONGRATULATIONS!\n"+BikeData.CoreyBike.Name.ToUpper()+ " UNLOCKED";
				isBike = true;
				break;
			case Tokens.TokenType.SANTA:
				characterToShow = BMXCharacterBikeIds.SANTA;
				CharacterTitle.text = "CONGRATULATIONS!\n"+ CharacterData.Santa.Name.ToUpper() + " AND "+BikeData.SantaBike.Name.ToUpper()+ "\nUNLOCKED";
				isBike = false;
				break;
			case Tokens.TokenType.SKELETON:
				characterToShow = BMXCharacterBikeIds.SKELETON_MENU;
				CharacterTitle.text = "\nCONGRATULATIONS!\n"+ CharacterData.Skeleton.Name.ToUpper() + "\nAND "+ BikeData.SkeletonBike.Name.ToUpper()+ "\nUNLOCKED";
				isBike = false;
				break;


			default:
				characterToShow = BMXCharacterBikeIds.COREY;
				CharacterTitle.text = "CONGRATULATIONS!\n"+CharacterData.Corey.Name.ToUpper()+ " UNLOCKED";
				isBike = false;
				break;
		}
	}

	IEnumerator FadeInMusic()
	{
		float timeToWait = 2f;
		float t = 0;
		
		// Waits two seconds of unpaused time, since time only accumulates outside the Pause state.
		// Stops early if the component is disabled.
		while(t < timeToWait)
		{
			if(GameData.GameState != GameState.Pause)
			{
				t += Time.deltaTime;
			}
			
			if(!isActiveAndEnabled)
				yield break;
			
			yield return new WaitForEndOfFrame();
		}
		
		float vol = 0f;
		
		if(isActiveAndEnabled) {
			
			// When music is muted, vol starts at 1, so the fade loop is skipped and the volume is
			// never changed.
			if(!AudioManager.MusicMuted) {
					GameAudioController.ResumeMusic();
					GameAudioController.SetVolume(0f);
			} else {
					vol = 1f;
			}
		
			while(vol < 1f) {
				if(GameData.GameState != GameState.Pause) {
							// Adds half the frame time, reaching full volume after about two
							// unpaused seconds; at 60 fps that is about 0.0083 per frame over 120
							// frames.
							vol += (Time.deltaTime/2f);
				}
				
				// Snaps the volume to full before exiting, so disabling the card mid-fade doesn't
				// leave the music partly faded.
				if(!isActiveAndEnabled) {
					GameAudioController.SetVolume(1f);
					yield break;
				}
				
				GameAudioController.SetVolume(vol);
				
				yield return new WaitForEndOfFrame();
			}
		}
	}

}
