/*
 * Runs a character and bike selection menu. The nested per-item classes wire their buttons to the
 * outer menu through the static menuCharacterSelect reference, which Start assigns, so Start must
 * run before any item button is pressed. Selecting an item goes through MakeCharacter or MakeBike.
 * These record the id and costume in the prev* fields, refresh the action button through
 * SetEquipText, and instantiate one preview model on layer 9 under the panel; a bike also gets a
 * glider. EquipOnPress reads those prev* fields and does one of three things: commits the choice
 * to PlayerData and GameData, opens a popup, or charges coins or gems through CanAfford. Show
 * seeds the prev* fields from saved data whenever the panel goes from hidden to shown, and Update
 * cycles the preview's idle animations.
 */
using System;
using System.Collections;
using DalvaTra;
using UnityEngine;
using static BMXCharacterBikeIds;

public class MenuCharacterSelect : IMenu
{
	/// <summary>
	/// One entry per character button, serialized so its sprites and button are assigned in the
	/// inspector. It has no outfit widgets of its own and works on the outer menu's shared Outfits
	/// and OutfitsPadlocks arrays through the static menuCharacterSelect.
	/// </summary>
	[Serializable]
	public class CharacterSelectCharacterData
	{
		public tk2dSprite CharacterSprite;

		public tk2dSprite GreenTick;

		public tk2dSprite GreyTick;

		public BMXCharacterBikeIds.Characters CharacterId;

		public tk2dUIItem CharacterButton;

		/// <summary>
		/// Costume total read from the manager at Start. Outfit toggles whose index is at or above
		/// this value are hidden in SetCostumes and InitCostume.
		/// </summary>
		private int costumeCount;

		/// <summary>
		/// Called from the outer Start rather than by Unity, because this is a plain serializable
		/// object. BMXCharaceBikeManager.Instance must already exist.
		/// </summary>
		public void Start()
		{
			CharacterButton.OnClick += CharacterButtonOnPress;
			costumeCount = BMXCharaceBikeManager.Instance.GetCharacterCostumeCount((int)CharacterId);
		}

		/// <summary>
		/// Pressing a character always previews costume 0. SetCostumes then turns toggle 0 on so
		/// the outfit row matches that preview.
		/// </summary>
		public void CharacterButtonOnPress()
		{
			menuCharacterSelect.MakeCharacter((int)CharacterId, 0);
			SetCostumes();
		}

		/// <summary>
		/// The grey tick reflects ownership of the character as a whole, judged only by whether
		/// costume 0 is unlocked.
		/// </summary>
		public void CheckIfCharacterOwned()
		{
			if (CharacterData.GetDataForID((int)CharacterId).IsUnlocked(0))
			{
				GreyTick.gameObject.SetActive(true);
			}
			else
			{
				GreyTick.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Callers pass the same id to every entry. The entry whose CharacterId matches shows its
		/// green tick and every other entry hides its own, so the tick follows the given id.
		/// </summary>
		public void SetGreenTick(int id)
		{
			if (id == (int)CharacterId)
			{
				GreenTick.gameObject.SetActive(true);
			}
			else
			{
				GreenTick.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Turns every toggle off and shows only the first costumeCount of them. With costumeCount
		/// 2 and four toggles, indices 0 and 1 show and 2 and 3 hide. It then updates padlocks and
		/// turns toggle 0 on, matching the costume 0 preview made just before.
		/// </summary>
		public void SetCostumes()
		{
			for (int i = 0; i < menuCharacterSelect.Outfits.Length; i++)
			{
				menuCharacterSelect.Outfits[i].SetOn(false);
				if (i < costumeCount)
				{
					menuCharacterSelect.Outfits[i].gameObject.SetActive(true);
				}
				else
				{
					menuCharacterSelect.Outfits[i].gameObject.SetActive(false);
				}
			}
			SetPadlock((int)CharacterId);
			menuCharacterSelect.Outfits[0].SetOn(true);
		}

		/// <summary>
		/// Same layout as SetCostumes, but it acts only for the entry matching the saved character.
		/// It turns on the toggle at the saved costume index, so that index must be below
		/// Outfits.Length.
		/// </summary>
		public void InitCostume()
		{
			if (PlayerData.CharacterSelected == (int)CharacterId)
			{
				for (int i = 0; i < menuCharacterSelect.Outfits.Length; i++)
				{
					menuCharacterSelect.Outfits[i].SetOn(false);
					if (i < costumeCount)
					{
						menuCharacterSelect.Outfits[i].gameObject.SetActive(true);
					}
					else
					{
						menuCharacterSelect.Outfits[i].gameObject.SetActive(false);
					}
				}
				SetPadlock((int)CharacterId);
				menuCharacterSelect.Outfits[PlayerData.CharacterCostumeSelected].SetOn(true);
			}
		}

		/// <summary>
		/// Entries whose id differs return at once, so callers can loop over every entry. The loop
		/// starts at 1, leaving padlock 0 untouched. Each other padlock is shown when that costume
		/// index is locked, and OutfitsPadlocks must be at least as long as Outfits.
		/// </summary>
		public void SetPadlock(int charId)
		{
			if (charId != (int)CharacterId)
			{
				return;
			}
			for (int i = 1; i < menuCharacterSelect.Outfits.Length; i++)
			{
				if (CharacterData.GetDataForID((int)CharacterId).IsUnlocked(i))
				{
					menuCharacterSelect.OutfitsPadlocks[i].SetActive(false);
				}
				else
				{
					menuCharacterSelect.OutfitsPadlocks[i].SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Bike counterpart of the character entry. Bikes have a single unlock and equip flag instead
	/// of per-costume flags.
	/// </summary>
	[Serializable]
	public class CharacterSelectBikeData
	{
		public tk2dSprite BikeSprite;

		public tk2dSprite GreenTick;

		public tk2dSprite GreyTick;

		public BMXCharacterBikeIds.Bikes BikeId;

		public tk2dUIItem BikeButton;

		public void Start()
		{
			BikeButton.OnClick += BikeButtonOnPress;
		}

		/// <summary>
		/// Like the character button, this always previews costume 0.
		/// </summary>
		public void BikeButtonOnPress()
		{
			menuCharacterSelect.MakeBike((int)BikeId, 0);
			SetCostumes();
		}

		public void CheckIfBikeOwned()
		{
			if (BikeData.GetDataForID((int)BikeId).IsUnlocked)
			{
				GreyTick.gameObject.SetActive(true);
			}
			else
			{
				GreyTick.gameObject.SetActive(false);
			}
		}

		public void SetGreenTick(int id)
		{
			if (id == (int)BikeId)
			{
				GreenTick.gameObject.SetActive(true);
			}
			else
			{
				GreenTick.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Bikes have no selectable outfits here, so every toggle is switched off and hidden.
		/// </summary>
		public void SetCostumes()
		{
			for (int i = 0; i < menuCharacterSelect.Outfits.Length; i++)
			{
				menuCharacterSelect.Outfits[i].SetOn(false);
				menuCharacterSelect.Outfits[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Both static fields end up pointing at the same instance, assigned in Start. The nested
	/// entries reach the menu through menuCharacterSelect.
	/// </summary>
	public static MenuCharacterSelect Instance;

	public static MenuCharacterSelect menuCharacterSelect;

	public GameObject BubblesTokenSprite;

	public GameObject BubblesBikeTokenSprite;

	public GameObject EricaTokenSprite;

	public GameObject EricaBikeTokenSprite;

	public GameObject CoreyTokenSprite;

	public GameObject CoreyBikeTokenSprite;

	public GameObject MysteryCardIconSprite;

	public CharacterSelectCharacterData[] CharacterDataArray;

	public CharacterSelectBikeData[] BikeDataArray;

	public bool fromGame;

	public BMXCharaceBikeManager CharacterBikeManager;

	/// <summary>
	/// Checked by the coin, gem and back handlers before they start AnimatedHide.
	/// </summary>
	private bool m_Animating;

	public tk2dUIScrollableArea ScrollAreaBike;

	public tk2dUIScrollableArea ScrollAreaCharacter;

	public tk2dUIItem ScrollLeft;

	public tk2dUIItem ScrollRight;

	public tk2dUIItem BackButton;

	public tk2dUIItem EquipButton;

	public tk2dUIItem FacebookButton;

	public tk2dUIItem Gems;

	public tk2dUIItem Coins;

	public tk2dUIItem Bikes;

	public tk2dUIItem Characters;

	public tk2dUIToggleButton[] Outfits;

	public GameObject[] OutfitsPadlocks;

	public GameObject BikeScroll;

	public GameObject CharacterScroll;

	public GameObject CharacterBikeHolder;

	private GameObject CharacterMesh;

	private GameObject BikeMesh;

	private GameObject GliderMesh;

	public GameObject EquipObject;

	public GameObject EquippedObject;

	public GameObject BuyObject;

	public GameObject PriceCoin;

	public GameObject PriceGem;

	public tk2dTextMesh MenuTitle;

	public tk2dTextMesh SelectedName;

	public tk2dTextMesh PriceOrEquipped;

	public tk2dTextMesh PriceOrEquipped2;

	public tk2dTextMesh CoinsText;

	public tk2dTextMesh GemsText;

	public tk2dTextMesh EquipText;

	public tk2dTextMesh EquipText2;

	/// <summary>
	/// Which tab is showing. It picks the branch in EquipOnPress, Update, the outfit toggles and
	/// the scroll buttons.
	/// </summary>
	private bool bikesSelected;

	/// <summary>
	/// The single preview instance. Each Make call destroys the previous one before creating the
	/// next, so at most one model exists at a time.
	/// </summary>
	private GameObject bikeOrCharacter;

	private GameObject glider;

	/// <summary>
	/// Set after a start or action clip is played, so that Update's next pick on the character tab
	/// is plain Idle.
	/// </summary>
	private bool justStartedIdle;

	private Vector3 InitSpriteScale = new Vector3(0.37f, 0.37f, 0.37f);

	private Vector3 ScaleUpSprite = new Vector3(0.5f, 0.5f, 0.5f);

	/// <summary>
	/// The prev* fields hold what is being previewed, not necessarily what is equipped. The value
	/// -1 means unset until Show copies saved values in, and several handlers fall back to id 0 or
	/// costume 0 while a field is negative.
	/// </summary>
	private int prevCharSelected = -1;

	private int prevBikeSelected = -1;

	private int prevGliderSelected = -1;

	private int prevCharacterCostumeSelected = -1;

	private int prevBikeCostumeSelected = -1;

	private int prevGliderCostumeSelected = -1;

	/// <summary>
	/// Registers every button handler and the login callback, then starts each nested entry. Only
	/// Outfits[0] and Outfits[1] receive toggle handlers here, mapped to costumes 0 and 1.
	/// </summary>
	private void Start()
	{
		Instance = this;
		menuCharacterSelect = this;
		Gems.OnClick += GemButtonOnClick;
		Coins.OnClick += CoinButtonOnClick;
		BackButton.OnClick += BackButtonOnClick;
		Characters.OnClick += CharactersOnClick;
		Bikes.OnClick += BikesOnClick;
		ScrollLeft.OnClick += ScrollLeftOnClick;
		ScrollRight.OnClick += ScrollRightOnClick;
		Outfits[0].OnToggle += Outfits1_OnToggle;
		Outfits[1].OnToggle += Outfits2_OnToggle;
		for (int i = 0; i < CharacterDataArray.Length; i++)
		{
			CharacterDataArray[i].Start();
		}
		for (int j = 0; j < BikeDataArray.Length; j++)
		{
			BikeDataArray[j].Start();
		}
		EquipButton.OnClick += EquipButtonPress;
		FacebookButton.OnClick += FacebookButtonPress;
		AVFacebook.Instance.OnLoggedIn += FacebookLogin;
	}

	/// <summary>
	/// First resets the shared widgets: equip button visible, Facebook button and every token icon
	/// hidden, text at its default position. It then picks one display: equipped marker, Equip,
	/// Facebook button, INFO, token counter, price, or locked-costume message. Because of the
	/// reset, repeated calls leave no stale icons behind.
	/// </summary>
	private void SetEquipText(int id, int costumeId, bool FromCharacter)
	{
		EquipButton.gameObject.SetActive(true);
		FacebookButton.gameObject.SetActive(false);
		BubblesTokenSprite.SetActive(false);
		BubblesBikeTokenSprite.SetActive(false);
		EricaTokenSprite.SetActive(false);
		EricaBikeTokenSprite.SetActive(false);
		CoreyTokenSprite.SetActive(false);
		CoreyBikeTokenSprite.SetActive(false);
		MysteryCardIconSprite.SetActive(false);
		EquipText.transform.localPosition = new Vector3(-0.005f, -0.0013f, 0f);
		EquipText2.transform.localPosition = EquipText.transform.localPosition;
		if (FromCharacter)
		{
			SelectedName.text = CharacterData.GetDataForID(id).Name;
			// Equipped is tested before unlocked, because an equipped item is also unlocked and
			// would otherwise show an Equip label.
			if (CharacterData.GetDataForID(id).IsEquipped(costumeId))
			{
				EquipObject.SetActive(false);
				EquippedObject.SetActive(true);
				BuyObject.SetActive(false);
			}
			else if (CharacterData.GetDataForID(id).IsUnlocked(costumeId))
			{
				EquipText.text = "Equip";
				EquipText2.text = "Equip";
				EquipText.scale = Vector3.one * 0.1f;
				EquipText2.scale = Vector3.one * 0.1f;
				EquipObject.SetActive(true);
				EquippedObject.SetActive(false);
				BuyObject.SetActive(false);
			}
			else
			{
				// For id 7 the Facebook button replaces the equip button; FacebookLogin is what
				// unlocks id 7.
				if (id == 7)
				{
					EquipButton.gameObject.SetActive(false);
					FacebookButton.gameObject.SetActive(true);
				}
				else if (id == 5 || id == 18 || id == 15 || id == 16)
				{
					EquipButton.gameObject.SetActive(true);
					FacebookButton.gameObject.SetActive(false);
					EquipText.text = "INFO";
					EquipText.scale = Vector3.one * 0.1f;
					EquipText2.scale = Vector3.one * 0.1f;
					EquipText2.text = EquipText.text;
					EquipObject.SetActive(true);
					EquippedObject.SetActive(false);
					BuyObject.SetActive(false);
				}
				else if (id == 9 || id == 10 || id == 11)
				{
					EquipButton.gameObject.SetActive(true);
					FacebookButton.gameObject.SetActive(false);
					Tokens tokens = BubblesToken.Instance;
					switch (id)
					{
					case 9:
						BubblesTokenSprite.SetActive(true);
						tokens = BubblesToken.Instance;
						break;
					case 10:
						EricaTokenSprite.SetActive(true);
						tokens = EricaToken.Instance;
						break;
					case 11:
						CoreyTokenSprite.SetActive(true);
						tokens = CoreyToken.Instance;
						break;
					}
					MysteryCardIconSprite.SetActive(true);
					EquipText.text = tokens.CurrentTokens + "/" + tokens.MaxTokens;
					EquipText.scale = Vector3.one * 0.075f;
					EquipText2.scale = Vector3.one * 0.075f;
					EquipText2.text = EquipText.text;
					EquipObject.SetActive(true);
					EquippedObject.SetActive(false);
					BuyObject.SetActive(false);
					EquipText.transform.localPosition = new Vector3(0.05f, -0.0013f, 0f);
					EquipText2.transform.localPosition = EquipText.transform.localPosition;
				}
				else if (costumeId == 0 || CharacterData.GetDataForID(id).IsUnlocked(0))
				{
					EquipButton.gameObject.SetActive(true);
					FacebookButton.gameObject.SetActive(false);
					if (CharacterData.GetDataForID(id).Price[costumeId] < 0)
					{
						PriceCoin.SetActive(false);
						PriceGem.SetActive(true);
					}
					else
					{
						PriceCoin.SetActive(true);
						PriceGem.SetActive(false);
					}
					PriceOrEquipped.text = Math.Abs(CharacterData.GetDataForID(id).Price[costumeId]).ToString("N0");
					EquipObject.SetActive(false);
					EquippedObject.SetActive(false);
					BuyObject.SetActive(true);
				}
				else
				{
					EquipButton.gameObject.SetActive(true);
					FacebookButton.gameObject.SetActive(false);
					EquipText.text = "Get " + CharacterData.GetDataForID(id).Name + " to unlock costumes!";
					EquipText.scale = Vector3.one * 0.06f;
					EquipText2.scale = Vector3.one * 0.06f;
					EquipText2.text = EquipText.text;
					EquipObject.SetActive(true);
					EquippedObject.SetActive(false);
					BuyObject.SetActive(false);
				}
			}
		}
		else
		{
			SelectedName.text = BikeData.GetDataForID(id).Name;
			if (BikeData.GetDataForID(id).IsEquipped)
			{
				EquipObject.SetActive(false);
				EquippedObject.SetActive(true);
				BuyObject.SetActive(false);
			}
			else if (BikeData.GetDataForID(id).IsUnlocked)
			{
				EquipText.text = "Equip";
				EquipText2.text = "Equip";
				EquipText.scale = Vector3.one * 0.1f;
				EquipText2.scale = Vector3.one * 0.1f;
				EquipObject.SetActive(true);
				EquippedObject.SetActive(false);
				BuyObject.SetActive(false);
			}
			else
			{
				if (id == 7)
				{
					EquipButton.gameObject.SetActive(false);
					FacebookButton.gameObject.SetActive(true);
				}
				else if (id == 5 || id == 15 || id == 16)
				{
					EquipButton.gameObject.SetActive(true);
					FacebookButton.gameObject.SetActive(false);
					EquipText.text = "INFO";
					EquipText.scale = Vector3.one * 0.1f;
					EquipText2.scale = Vector3.one * 0.1f;
					EquipText2.text = EquipText.text;
					EquipObject.SetActive(true);
					EquippedObject.SetActive(false);
					BuyObject.SetActive(false);
				}
				else if (id == 9 || id == 10 || id == 11)
				{
					EquipButton.gameObject.SetActive(true);
					FacebookButton.gameObject.SetActive(false);
					Tokens bikeTokens = BubblesBikeToken.Instance;
					switch (id)
					{
					case 9:
						BubblesBikeTokenSprite.SetActive(true);
						bikeTokens = BubblesBikeToken.Instance;
						break;
					case 10:
						EricaBikeTokenSprite.SetActive(true);
						bikeTokens = EricaBikeToken.Instance;
						break;
					case 11:
						CoreyBikeTokenSprite.SetActive(true);
						bikeTokens = CoreyBikeToken.Instance;
						break;
					}
					MysteryCardIconSprite.SetActive(true);
					EquipText.text = bikeTokens.CurrentTokens + "/" + bikeTokens.MaxTokens;
					EquipText.scale = Vector3.one * 0.075f;
					EquipText2.scale = Vector3.one * 0.075f;
					EquipText2.text = EquipText.text;
					EquipObject.SetActive(true);
					EquippedObject.SetActive(false);
					BuyObject.SetActive(false);
					EquipText.transform.localPosition = new Vector3(0.05f, -0.0013f, 0f);
					EquipText2.transform.localPosition = EquipText.transform.localPosition;
				}
				else
				{
					if (BikeData.GetDataForID(id).Price < 0)
					{
						PriceCoin.SetActive(false);
						PriceGem.SetActive(true);
					}
					else
					{
						PriceCoin.SetActive(true);
						PriceGem.SetActive(false);
					}
					PriceOrEquipped.text = Math.Abs(BikeData.GetDataForID(id).Price).ToString("N0");
					EquipObject.SetActive(false);
					EquippedObject.SetActive(false);
					BuyObject.SetActive(true);
				}
			}
		}
		// PriceOrEquipped2 is copied on every path, including paths that left PriceOrEquipped
		// unchanged from an earlier call.
		PriceOrEquipped2.text = PriceOrEquipped.text;
	}

	/// <summary>
	/// Unlocks costume 0 of character 18 when it is still locked and the platform interface reports
	/// the named package as installed. Only a focus-driven call with character 18 previewed equips
	/// it at once; the call from Show passes false and only unlocks.
	/// </summary>
	private void UnlockMoto(bool fromFocus = false)
	{
		if (!CharacterData.GetDataForID(18).IsUnlocked(0) && AVAndroidInterface.IsAppInstalled("air.com.torriro.motox3m"))
		{
			CharacterData.GetDataForID(18).Unlock(0);
			if (prevCharSelected == 18 && fromFocus)
			{
				EquipOnPress();
			}
		}
	}

	/// <summary>
	/// The focus flag is forwarded, so regaining focus can equip, while losing focus can only
	/// unlock.
	/// </summary>
	private void OnApplicationFocus(bool focus)
	{
		UnlockMoto(focus);
	}

	/// <summary>
	/// Characters have no glider, so any glider left by a bike preview is removed first.
	/// SetEquipText receives the new id directly because the prev fields are updated only
	/// afterwards.
	/// </summary>
	private void MakeCharacter(int id, int costume)
	{
		DestroyGlider();
		SetEquipText(id, costume, true);
		if (bikeOrCharacter != null)
		{
			UnityEngine.Object.Destroy(bikeOrCharacter);
			bikeOrCharacter = null;
		}
		// A new id or costume clears the manager's cached character models. Picking exactly what
		// is already previewed counts as a repeat selection and calls EquipOnPress(true), which
		// equips an owned item but never opens popups or buys.
		if (id != prevCharSelected || costume != prevCharacterCostumeSelected)
		{
			CharacterBikeManager.ClearCharacters();
			prevCharSelected = id;
			prevCharacterCostumeSelected = costume;
		}
		else if (id == prevCharSelected && costume == prevCharacterCostumeSelected)
		{
			EquipOnPress(true);
		}
		// The model lookup uses a menu variant for this id, while prevCharSelected keeps the
		// original id for equip and price checks.
		if (id == SKELETON)
		{
			id = SKELETON_MENU;
		}
		// The manager's entry is loaded on demand and then copied with Instantiate. The copy is
		// parented to the panel so it is shown and hidden with the menu.
		if (CharacterBikeManager.GetCharacter(id, costume).IsLoaded())
		{
			bikeOrCharacter = (GameObject)UnityEngine.Object.Instantiate(CharacterBikeManager.GetCharacter(id, costume).ObjectData);
			bikeOrCharacter.transform.parent = Panel.transform;
		}
		else
		{
			CharacterBikeManager.GetCharacter(id, costume).Load();
			bikeOrCharacter = (GameObject)UnityEngine.Object.Instantiate(CharacterBikeManager.GetCharacter(id, costume).ObjectData);
			bikeOrCharacter.transform.parent = Panel.transform;
		}
		// The holder's world position plus an offset is used as a local position under the panel.
		// The model is then turned 180 degrees about Y.
		bikeOrCharacter.transform.localPosition = CharacterBikeHolder.transform.position + new Vector3(-0.3f, -0.3f, -1f);
		bikeOrCharacter.transform.localRotation = Quaternion.identity;
		bikeOrCharacter.transform.Rotate(new Vector3(0f, 180f, 0f));
		// IdleStart is played and justStartedIdle is set, so Update follows this clip with Idle.
		bikeOrCharacter.GetComponent<Animation>().Play("IdleStart");
		justStartedIdle = true;
		// Layer 9 is applied to the whole hierarchy, because setting it on the root alone would
		// leave child meshes on their old layer.
		MoveToLayer(bikeOrCharacter.transform, 9);
	}

	/// <summary>
	/// Calls SetGreenTick on every bike entry, which shows the tick on the entry matching id and
	/// hides it on all others.
	/// </summary>
	private void DeactivateBikeTicks(int id)
	{
		for (int i = 0; i < BikeDataArray.Length; i++)
		{
			BikeDataArray[i].SetGreenTick(id);
		}
	}

	private void DeactivateCharacterTicks(int id)
	{
		for (int i = 0; i < CharacterDataArray.Length; i++)
		{
			CharacterDataArray[i].SetGreenTick(id);
		}
	}

	/// <summary>
	/// Outfit toggles are hidden because bikes have none. The repeat-selection and cache-clearing
	/// rules are the same as in MakeCharacter.
	/// </summary>
	private void MakeBike(int id, int costume)
	{
		for (int i = 0; i < Outfits.Length; i++)
		{
			Outfits[i].SetOn(false);
			Outfits[i].gameObject.SetActive(false);
		}
		SetEquipText(id, costume, false);
		if (bikeOrCharacter != null)
		{
			UnityEngine.Object.Destroy(bikeOrCharacter);
			bikeOrCharacter = null;
		}
		if (id != prevBikeSelected || costume != prevBikeCostumeSelected)
		{
			CharacterBikeManager.ClearBikes();
			prevBikeSelected = id;
			prevBikeCostumeSelected = costume;
		}
		else if (id == prevBikeSelected && costume == prevBikeCostumeSelected)
		{
			EquipOnPress(true);
		}
		SelectedName.text = BikeData.GetDataForID(id).Name;
		// Maps the bike id to its glider id. An id not listed leaves prevGliderSelected unchanged,
		// and MakeGlider reads it after this switch.
		switch (id)
		{
		case BMX_BOY_BIKE:
			prevGliderSelected = BMX_BOY_GLIDER;
			break;
		case BMX_GIRL_BIKE:
			prevGliderSelected = BMX_GIRL_GLIDER;
			break;
		case BMX_NINJA_BIKE:
			prevGliderSelected = BMX_NINJA_GLIDER;
			break;
		case BMX_CHEETAH_BIKE:
			prevGliderSelected = BMX_CHEETAH_GLIDER;
			break;
		case BMX_ERIC_BIKE:
			prevGliderSelected = BMX_ERIC_GLIDER;
			break;
		case BMX_HIPSTER_BIKE:
			prevGliderSelected = BMX_HIPSTER_GLIDER;
			break;
		case BMX_DAREDEVIL_BIKE:
			prevGliderSelected = BMX_DAREDEVIL_GLIDER;
			break;
		case BMX_ROBOT_BIKE:
			prevGliderSelected = BMX_ROBOT_GLIDER;
			break;
		case BMX_SAM_BIKE:
			prevGliderSelected = SAM_GLIDER;
			break;
		case MONKEY_BIKE:
			prevGliderSelected = MONKEY_GLIDER;
			break;
		case ERICA_BIKE:
			prevGliderSelected = ERICA_GLIDER;
			break;
		case COREY_BIKE:
			prevGliderSelected = COREY_GLIDER;
			break;
		case WRESTLER_BIKE:
			prevGliderSelected = WRESTLER_GLIDER;
			break;
		case BABYMETAL_BIKE:
			prevGliderSelected = BABYMETAL_GLIDER;
			break;
		case FOOTBALLER_BIKE:
			prevGliderSelected = FOOTBALLER_GLIDER;
			break;
		case SANTA_BIKE:
			prevGliderSelected = SANTA_GLIDER;
			break;
		case SKELETON_BIKE:
			prevGliderSelected = SKELETON_GLIDER;
			break;
		}
		// Unlike the character preview, the bike uses a smaller vertical offset and no extra
		// rotation.
		if (CharacterBikeManager.GetBike(id, costume).IsLoaded())
		{
			bikeOrCharacter = (GameObject)UnityEngine.Object.Instantiate(CharacterBikeManager.GetBike(id, costume).ObjectData);
			bikeOrCharacter.transform.parent = Panel.transform;
		}
		else
		{
			CharacterBikeManager.GetBike(id, costume).Load();
			bikeOrCharacter = (GameObject)UnityEngine.Object.Instantiate(CharacterBikeManager.GetBike(id, costume).ObjectData);
			bikeOrCharacter.transform.parent = Panel.transform;
		}
		bikeOrCharacter.transform.localPosition = CharacterBikeHolder.transform.position + new Vector3(0f, -0.16f, -1f);
		bikeOrCharacter.transform.localRotation = Quaternion.identity;
		bikeOrCharacter.GetComponent<Animation>().Play("IdleStart");
		MoveToLayer(bikeOrCharacter.transform, 9);
		// The glider is built with the bike's costume index.
		MakeGlider(costume);
	}

	private void DestroyGlider()
	{
		if (glider != null)
		{
			UnityEngine.Object.Destroy(glider);
			glider = null;
		}
	}

	/// <summary>
	/// Depends on prevGliderSelected already being set by MakeBike's switch. It replaces any
	/// existing glider and places the new one at a fixed local pose and scale 0.3 playing Fly.
	/// </summary>
	private void MakeGlider(int costume)
	{
		if (glider != null)
		{
			UnityEngine.Object.Destroy(glider);
			glider = null;
		}
		if (CharacterBikeManager.GetGlider(prevGliderSelected, costume).IsLoaded())
		{
			glider = (GameObject)UnityEngine.Object.Instantiate(CharacterBikeManager.GetGlider(prevGliderSelected, costume).ObjectData);
			glider.transform.parent = Panel.transform;
		}
		else
		{
			CharacterBikeManager.GetGlider(prevGliderSelected, costume).Load();
			glider = (GameObject)UnityEngine.Object.Instantiate(CharacterBikeManager.GetGlider(prevGliderSelected, costume).ObjectData);
			glider.transform.parent = Panel.transform;
		}
		glider.transform.localPosition = new Vector3(-0.05f, -0.04f, 2.53f);
		glider.transform.localRotation = Quaternion.Euler(new Vector3(333.35f, 67.77f, 345.1f));
		glider.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		glider.GetComponent<Animation>().Play("Fly");
		MoveToLayer(glider.transform, 9);
	}

	/// <summary>
	/// Depth-first recursion over the transform hierarchy, setting the layer on each node.
	/// </summary>
	private void MoveToLayer(Transform root, int layer)
	{
		root.gameObject.layer = layer;
		foreach (Transform item in root)
		{
			MoveToLayer(item, layer);
		}
	}

	/// <summary>
	/// Previews the last previewed bike (or bike 0) if it is unlocked, and otherwise the equipped
	/// bike. When prevBikeSelected and prevBikeCostumeSelected are already set, the first call
	/// repeats them, so MakeBike takes its repeat path and EquipOnPress(true) commits that owned
	/// bike.
	/// </summary>
	private void BikesOnClick()
	{
		MenuTitle.text = "Select your bike";
		BikeScroll.SetActive(true);
		CharacterScroll.SetActive(false);
		bikesSelected = true;
		int id = ((prevBikeSelected >= 0) ? prevBikeSelected : 0);
		if (BikeData.GetDataForID(id).IsUnlocked)
		{
			MakeBike((prevBikeSelected >= 0) ? prevBikeSelected : 0, (prevBikeCostumeSelected >= 0) ? prevBikeCostumeSelected : 0);
		}
		else
		{
			MakeBike(PlayerData.BikeSelected, (prevBikeCostumeSelected >= 0) ? prevBikeCostumeSelected : 0);
		}
	}

	/// <summary>
	/// Outfit toggles are rebuilt first. Unlike the bike tab, the check is on the specific costume.
	/// If that costume is locked, the menu falls back to the saved character but keeps the
	/// previewed costume index.
	/// </summary>
	private void CharactersOnClick()
	{
		MenuTitle.text = "Select your character";
		BikeScroll.SetActive(false);
		CharacterScroll.SetActive(true);
		bikesSelected = false;
		int id = ((prevCharSelected >= 0) ? prevCharSelected : 0);
		for (int i = 0; i < CharacterDataArray.Length; i++)
		{
			CharacterDataArray[i].InitCostume();
		}
		if (CharacterData.GetDataForID(id).IsUnlocked((prevCharacterCostumeSelected >= 0) ? prevCharacterCostumeSelected : 0))
		{
			MakeCharacter((prevCharSelected >= 0) ? prevCharSelected : 0, (prevCharacterCostumeSelected >= 0) ? prevCharacterCostumeSelected : 0);
		}
		else
		{
			MakeCharacter(PlayerData.CharacterSelected, (prevCharacterCostumeSelected >= 0) ? prevCharacterCostumeSelected : 0);
		}
	}

	/// <summary>
	/// Acts as an exclusive radio button: all toggles off, then this one on. It rebuilds the
	/// preview with costume 0 for whichever tab is showing.
	/// </summary>
	private void Outfits1_OnToggle(tk2dUIToggleButton obj)
	{
		for (int i = 0; i < Outfits.Length; i++)
		{
			Outfits[i].SetOn(false);
		}
		Outfits[0].SetOn(true);
		if (bikesSelected)
		{
			MakeBike((prevBikeSelected >= 0) ? prevBikeSelected : 0, 0);
		}
		else
		{
			MakeCharacter((prevCharSelected >= 0) ? prevCharSelected : 0, 0);
		}
	}

	/// <summary>
	/// Same as the first toggle, but selects costume 1.
	/// </summary>
	private void Outfits2_OnToggle(tk2dUIToggleButton obj)
	{
		for (int i = 0; i < Outfits.Length; i++)
		{
			Outfits[i].SetOn(false);
		}
		Outfits[1].SetOn(true);
		if (bikesSelected)
		{
			MakeBike((prevBikeSelected >= 0) ? prevBikeSelected : 0, 1);
		}
		else
		{
			MakeCharacter((prevCharSelected >= 0) ? prevCharSelected : 0, 1);
		}
	}

	private void EquipButtonPress()
	{
		EquipOnPress();
	}

	/// <summary>
	/// Only starts a login when not already logged in. The reward comes later through
	/// FacebookLogin, which Start registers on OnLoggedIn.
	/// </summary>
	private void FacebookButtonPress()
	{
		if (!AVFacebook.Instance.IsLoggedIn())
		{
			AVFacebook.Instance.Login();
			GoogleAnalytics.Instance.LogEvent("Facebook", "Login", "Character Select Screen", 1L);
		}
	}

	/// <summary>
	/// The SignedInToFacebook flag makes the reward one-time. It gives the id 7 character and bike,
	/// 5000 coins and 5 helmets. The spendable GameData totals are updated first and then mirrored
	/// into PlayerData before saving.
	/// </summary>
	private void FacebookLogin()
	{
		if (PlayerData.SignedInToFacebook == 0)
		{
			PlayerData.SignedInToFacebook = 1;
			CharacterData.GetDataForID(7).Unlock(0);
			BikeData.GetDataForID(7).Unlock();
			GameData.CoinsToSpend += 5000;
			PlayerData.Coins = GameData.CoinsToSpend;
			GameData.HelmetQuantity += 5;
			PlayerData.Helmet = GameData.HelmetQuantity;
			PlayerData.SaveAll();
		}
		// After unlocking, whichever id 7 item is previewed is equipped straight away.
		if (prevCharSelected == 7)
		{
			EquipOnPress();
		}
		if (prevBikeSelected == 7)
		{
			EquipOnPress();
		}
	}

	/// <summary>
	/// Grants the id 5 character's costume 0 and the id 5 bike, then equips whichever of them is
	/// previewed.
	/// </summary>
	public void BuyResourcePack()
	{
		CharacterData.GetDataForID(5).Unlock(0);
		BikeData.GetDataForID(5).Unlock();
		if (prevCharSelected == 5)
		{
			EquipOnPress();
		}
		if (prevBikeSelected == 5)
		{
			EquipOnPress();
		}
	}

	/// <summary>
	/// Same pattern as BuyResourcePack for id 15.
	/// </summary>
	public void BuySanta()
	{
		CharacterData.GetDataForID(15).Unlock(0);
		BikeData.GetDataForID(15).Unlock();
		if (prevCharSelected == 15)
		{
			EquipOnPress();
		}
		if (prevBikeSelected == 15)
		{
			EquipOnPress();
		}
	}

	/// <summary>
	/// Same pattern as BuyResourcePack for id 16.
	/// </summary>
	public void BuySkeleton()
	{
		CharacterData.GetDataForID(16).Unlock(0);
		BikeData.GetDataForID(16).Unlock();
		if (prevCharSelected == 16)
		{
			EquipOnPress();
		}
		if (prevBikeSelected == 16)
		{
			EquipOnPress();
		}
	}

	/// <summary>
	/// Acts on whatever the prev* fields point to in the current tab. Owned items are committed;
	/// certain ids open their popups; anything else is bought if CanAfford allows. On a repeat
	/// selection (fromDoubleClick true), only the commit path can act. Every path ends by
	/// refreshing the button and the currency texts.
	/// </summary>
	private void EquipOnPress(bool fromDoubleClick = false)
	{
		if (bikesSelected)
		{
			// Glider id and costume are committed together with the bike, so the glider always
			// follows the chosen bike.
			if (BikeData.GetDataForID(prevBikeSelected).IsEquipped || BikeData.GetDataForID(prevBikeSelected).IsUnlocked)
			{
				PlayerData.BikeSelected = prevBikeSelected;
				GameData.CurrentBikeCostume = prevBikeCostumeSelected;
				PlayerData.GliderSelected = prevGliderSelected;
				GameData.CurrentGliderCostume = prevGliderCostumeSelected;
				DeactivateBikeTicks(prevBikeSelected);
			}
			else if (!fromDoubleClick && prevBikeSelected == 5)
			{
				NMenuManager.Manager.DisplayDaredevilPopup(true);
			}
			else if (!fromDoubleClick && prevBikeSelected == 15)
			{
				NMenuManager.Manager.DisplaySantaPopup(true);
			}
			else if (!fromDoubleClick && prevBikeSelected == 16)
			{
				NMenuManager.Manager.DisplaySkeletonPopup(true);
			}
			else
			{
				// Ids 9 to 11 cannot be bought here and open the mystery card popup instead.
				if (!fromDoubleClick && (prevBikeSelected == 9 || prevBikeSelected == 10 || prevBikeSelected == 11))
				{
					NMenuManager.Manager.DisplayMenuMysteryCardPopup(false);
				}
				else if (!fromDoubleClick && CanAfford(true, BikeData.GetDataForID(prevBikeSelected).Price))
				{
					GoogleAnalytics.Instance.LogEvent("Purchase", "Bike", BikeData.GetDataForID(prevBikeSelected).Name, 1L);
					Achievements.AddProgressToAchievements(AchievementType.BuyBike, 1f);
					BikeData.GetDataForID(prevBikeSelected).UnlockAndSelect();
					// The sign of the price picks the currency: -30 deducts 30 gems, and 30
					// deducts 30 coins.
					if (BikeData.GetDataForID(prevBikeSelected).Price >= 0)
					{
						GameData.CoinsToSpend -= BikeData.GetDataForID(prevBikeSelected).Price;
						PlayerData.Coins = GameData.CoinsToSpend;
					}
					else
					{
						GameData.GemsToSpend -= Math.Abs(BikeData.GetDataForID(prevBikeSelected).Price);
						PlayerData.Gems = GameData.GemsToSpend;
					}
					PlayerData.BikeSelected = prevBikeSelected;
					GameData.CurrentBikeCostume = prevBikeCostumeSelected;
					PlayerData.GliderSelected = prevGliderSelected;
					GameData.CurrentGliderCostume = prevGliderCostumeSelected;
					// Grey ticks are refreshed because a new bike is now owned.
					for (int i = 0; i < BikeDataArray.Length; i++)
					{
						BikeDataArray[i].CheckIfBikeOwned();
					}
					DeactivateBikeTicks(prevBikeSelected);
				}
			}
			SetEquipText(prevBikeSelected, prevBikeCostumeSelected, false);
		}
		else
		{
			// Ownership is checked per costume index. Padlocks are refreshed for the committed
			// character.
			if (CharacterData.GetDataForID(prevCharSelected).IsEquipped(prevCharacterCostumeSelected) || CharacterData.GetDataForID(prevCharSelected).IsUnlocked(prevCharacterCostumeSelected))
			{
				PlayerData.CharacterSelected = prevCharSelected;
				PlayerData.CharacterCostumeSelected = prevCharacterCostumeSelected;
				for (int j = 0; j < CharacterDataArray.Length; j++)
				{
					CharacterDataArray[j].SetPadlock(prevCharSelected);
				}
				DeactivateCharacterTicks(prevCharSelected);
			}
			else if (!fromDoubleClick && prevCharSelected == 5)
			{
				NMenuManager.Manager.DisplayDaredevilPopup(true);
			}
			else if (!fromDoubleClick && prevCharSelected == 15)
			{
				NMenuManager.Manager.DisplaySantaPopup(true);
			}
			else if (!fromDoubleClick && prevCharSelected == 16)
			{
				NMenuManager.Manager.DisplaySkeletonPopup(true);
			}
			else if (!fromDoubleClick && prevCharSelected == 18)
			{
				NMenuManager.Manager.DisplayMotoPopup(true);
			}
			else
			{
				if (!fromDoubleClick && (prevCharSelected == 9 || prevCharSelected == 10 || prevCharSelected == 11))
				{
					NMenuManager.Manager.DisplayMenuMysteryCardPopup(false);
				}
				else if (!fromDoubleClick && (CharacterData.GetDataForID(prevCharSelected).IsUnlocked(0) || prevCharacterCostumeSelected == 0) && CanAfford(true, CharacterData.GetDataForID(prevCharSelected).Price[prevCharacterCostumeSelected]))
				{
					if (prevCharacterCostumeSelected > 0)
					{
						Achievements.AddProgressToAchievements(AchievementType.PurchaseASkin, 1f);
					}
					GoogleAnalytics.Instance.LogEvent("Purchase", "Character", CharacterData.GetDataForID(prevCharSelected).Name + " Costume: " + prevCharacterCostumeSelected, 1L);
					CharacterData.GetDataForID(prevCharSelected).UnlockAndSelect(prevCharacterCostumeSelected);
					if (CharacterData.GetDataForID(prevCharSelected).Price[prevCharacterCostumeSelected] >= 0)
					{
						GameData.CoinsToSpend -= CharacterData.GetDataForID(prevCharSelected).Price[prevCharacterCostumeSelected];
						PlayerData.Coins = GameData.CoinsToSpend;
					}
					else
					{
						GameData.GemsToSpend -= Math.Abs(CharacterData.GetDataForID(prevCharSelected).Price[prevCharacterCostumeSelected]);
						PlayerData.Gems = GameData.GemsToSpend;
					}
					PlayerData.CharacterSelected = prevCharSelected;
					PlayerData.CharacterCostumeSelected = prevCharacterCostumeSelected;
					for (int k = 0; k < CharacterDataArray.Length; k++)
					{
						CharacterDataArray[k].CheckIfCharacterOwned();
					}
					for (int l = 0; l < CharacterDataArray.Length; l++)
					{
						CharacterDataArray[l].SetPadlock(prevCharSelected);
					}
					DeactivateCharacterTicks(prevCharSelected);
				}
			}
			SetEquipText(prevCharSelected, prevCharacterCostumeSelected, true);
		}
		// Currency texts are refreshed on every path, including when CanAfford sent the player to
		// the shop.
		CoinsText.text = GameData.CoinsToSpend.ToString("N0");
		GemsText.text = GameData.GemsToSpend.ToString("N0");
	}

	/// <summary>
	/// A negative price overrides coinNotGem and switches to gems at the absolute value. For
	/// example, -40 with 25 gems opens the gem shop and returns false. A balance equal to the price
	/// counts as affordable.
	/// </summary>
	private bool CanAfford(bool coinNotGem, float price)
	{
		if (price < 0f)
		{
			coinNotGem = false;
			price *= -1f;
		}
		if (coinNotGem)
		{
			if (GameData.CoinsToSpend >= price)
			{
				return true;
			}
			CoinButtonOnClick();
			return false;
		}
		if (GameData.GemsToSpend >= price)
		{
			return true;
		}
		GemButtonOnClick();
		return false;
	}

	/// <summary>
	/// On the bike tab, SelectScreenIdle is replayed whenever nothing is playing. bikeOrCharacter
	/// must exist while the panel is showing, because it is read without a null check.
	/// </summary>
	private void Update()
	{
		if (bikesSelected && IsPanelShowing())
		{
			if (!bikeOrCharacter.GetComponent<Animation>().isPlaying)
			{
				bikeOrCharacter.GetComponent<Animation>().Play("SelectScreenIdle");
			}
		}
		else
		{
			if (bikesSelected || !IsPanelShowing() || bikeOrCharacter.GetComponent<Animation>().isPlaying)
			{
				return;
			}
			// After IdleStart or an action clip, plain Idle always comes next.
			if (justStartedIdle)
			{
				bikeOrCharacter.GetComponent<Animation>().Play("Idle");
				justStartedIdle = false;
				return;
			}
			// Range with int bounds excludes 3, so the choice is 0, 1 or 2: Idle once in three
			// picks on average, otherwise one of two action clips that set the flag again so Idle
			// follows.
			int idleChoice = UnityEngine.Random.Range(0, 3);
			if (idleChoice == 0)
			{
				bikeOrCharacter.GetComponent<Animation>().Play("Idle");
				return;
			}
			if (idleChoice == 1)
			{
				justStartedIdle = true;
				bikeOrCharacter.GetComponent<Animation>().Play("IdleAction1");
				return;
			}
			justStartedIdle = true;
			bikeOrCharacter.GetComponent<Animation>().Play("IdleAction2");
		}
	}

	private void InitScroll()
	{
		// Each position on the bar is worth 0.3 content units, and positions up to 2 give 0. For
		// example, PosOnBar 5 with content 4 and visible area 1 gives 1/3 × 0.9 = 0.3.
		ScrollAreaBike.Value = 1f / (ScrollAreaBike.ContentLength - ScrollAreaBike.VisibleAreaLength) * Mathf.Max(0f, 0.3f * (BikeData.GetDataForID(prevBikeSelected).PosOnBar - 2));
		ScrollAreaCharacter.Value = 1f / (ScrollAreaCharacter.ContentLength - ScrollAreaCharacter.VisibleAreaLength) * Mathf.Max(0f, 0.3f * (CharacterData.GetDataForID(prevCharSelected).PosOnBar - 2));
	}

	public override void Show()
	{
		// Runs first, so an item unlocked here is already reflected when the tick and button state
		// is built below.
		UnlockMoto();
		bool wasHidden = true;
		// activeSelf is read before base.Show, so the setup below runs only when the panel goes
		// from hidden to shown. Showing again while visible only re-requests the banner.
		if (Panel.activeSelf)
		{
			wasHidden = false;
		}
		base.Show();
		if (wasHidden)
		{
			CoinsText.text = GameData.CoinsToSpend.ToString("N0");
			GemsText.text = GameData.GemsToSpend.ToString("N0");
			BikeScroll.SetActive(false);
			CharacterScroll.SetActive(true);
			for (int i = 0; i < CharacterDataArray.Length; i++)
			{
				CharacterDataArray[i].InitCostume();
			}
			bikesSelected = false;
			// Copies the saved selection into the prev fields before building the preview.
			// MakeCharacter then sees the same id and costume, takes its repeat path, and
			// EquipOnPress(true) commits the saved character if it is owned.
			prevCharSelected = PlayerData.CharacterSelected;
			prevCharacterCostumeSelected = PlayerData.CharacterCostumeSelected;
			prevBikeSelected = PlayerData.BikeSelected;
			prevGliderSelected = PlayerData.GliderSelected;
			prevCharacterCostumeSelected = PlayerData.CharacterCostumeSelected;
			prevBikeCostumeSelected = GameData.CurrentBikeCostume;
			prevGliderCostumeSelected = GameData.CurrentGliderCostume;
			BikeScroll.SetActive(false);
			CharacterScroll.SetActive(true);
			MakeCharacter(PlayerData.CharacterSelected, PlayerData.CharacterCostumeSelected);
			// Must run after the prev fields are seeded, because it reads prevBikeSelected and
			// prevCharSelected.
			InitScroll();
			StartCoroutine(AnimatedShow());
			for (int j = 0; j < CharacterDataArray.Length; j++)
			{
				CharacterDataArray[j].CheckIfCharacterOwned();
			}
			for (int k = 0; k < BikeDataArray.Length; k++)
			{
				BikeDataArray[k].CheckIfBikeOwned();
			}
			MenuTitle.text = "Select your character";
		}
		AVAdMobManager.Instance.ShowBanner();
	}

	private void ResetTransformsForAnimation()
	{
	}

	/// <summary>
	/// Calls the reset method and ends on its first step.
	/// </summary>
	private IEnumerator AnimatedShow()
	{
		ResetTransformsForAnimation();
		yield break;
	}

	/// <summary>
	/// The finish action runs inside the coroutine's first step, which StartCoroutine executes
	/// immediately. Navigation therefore happens during the handler's call, and m_Animating is
	/// false again before finishAction runs.
	/// </summary>
	private IEnumerator AnimatedHide(Action finishAction)
	{
		m_Animating = true;
		m_Animating = false;
		finishAction();
		yield break;
	}

	/// <summary>
	/// The platform back button goes through the same path as the on-screen back button.
	/// </summary>
	public override void OnBackButtonPressed()
	{
		BackButtonOnClick();
	}

	/// <summary>
	/// Moves by 0.3 content units, converted to the normalized scroll value by dividing by the
	/// scrollable distance. This is the same unit InitScroll uses per bar position.
	/// </summary>
	private void ScrollLeftOnClick()
	{
		if (bikesSelected)
		{
			ScrollAreaBike.Value -= 1f / (ScrollAreaBike.ContentLength - ScrollAreaBike.VisibleAreaLength) * 0.3f;
		}
		else
		{
			ScrollAreaCharacter.Value -= 1f / (ScrollAreaCharacter.ContentLength - ScrollAreaCharacter.VisibleAreaLength) * 0.3f;
		}
	}

	private void ScrollRightOnClick()
	{
		if (bikesSelected)
		{
			ScrollAreaBike.Value += 1f / (ScrollAreaBike.ContentLength - ScrollAreaBike.VisibleAreaLength) * 0.3f;
		}
		else
		{
			ScrollAreaCharacter.Value += 1f / (ScrollAreaCharacter.ContentLength - ScrollAreaCharacter.VisibleAreaLength) * 0.3f;
		}
	}

	/// <summary>
	/// Also reached from CanAfford when coins are short. The preview and glider are destroyed
	/// before the coin shop opens.
	/// </summary>
	private void CoinButtonOnClick()
	{
		if (!m_Animating)
		{
			GameAudioController.PlayMenuBack();
			StartCoroutine(AnimatedHide(delegate
			{
				if (bikeOrCharacter != null)
				{
					UnityEngine.Object.Destroy(bikeOrCharacter);
					DestroyGlider();
					bikeOrCharacter = null;
				}
				NMenuManager.Manager.DisplayShopMenu(NMenuManager.coin, "Character Select");
			}));
		}
	}

	/// <summary>
	/// Mirror of the coin handler that opens the gem shop. CanAfford calls it when gems are short.
	/// </summary>
	private void GemButtonOnClick()
	{
		if (!m_Animating)
		{
			GameAudioController.PlayMenuBack();
			StartCoroutine(AnimatedHide(delegate
			{
				if (bikeOrCharacter != null)
				{
					UnityEngine.Object.Destroy(bikeOrCharacter);
					DestroyGlider();
					bikeOrCharacter = null;
				}
				NMenuManager.Manager.DisplayShopMenu(NMenuManager.gem, "Character Select");
			}));
		}
	}

	private void BackButtonOnClick()
	{
		// Runs before the m_Animating check, so the manager's models are destroyed even when the
		// hide is not started.
		CharacterBikeManager.DestroyAll();
		if (!m_Animating)
		{
			GameAudioController.PlayMenuBack();
			StartCoroutine(AnimatedHide(delegate
			{
				if (bikeOrCharacter != null)
				{
					DestroyGlider();
					UnityEngine.Object.Destroy(bikeOrCharacter);
					bikeOrCharacter = null;
				}
				NMenuManager.Manager.PopMenu();
			}));
		}
	}

	/// <summary>
	/// Hides the banner that Show requested, then performs the base hide.
	/// </summary>
	public override void Hide()
	{
		AVAdMobManager.Instance.HideBanner();
		base.Hide();
	}
}
