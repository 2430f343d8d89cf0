/*
 * Runs the main menu screen. Start wires button clicks and outside events, records each widget's
 * resting local position, then moves the widgets to offset positions. Show decides which seasonal
 * and offer buttons stay visible and creates the character once per showing. On the first showing
 * it runs a fake loading bar (FakeLoading); otherwise it goes straight to the camera transition
 * and AnimatedShow, which tweens the widgets back. Most buttons leave through AnimatedHide, which
 * slides the widgets out, waits TWEEN_POSITION_TIME, then runs a callback that opens the next
 * menu, while m_Animating blocks a second hide. VideoShown grants rewards when ad videos finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MenuMain2 : IMenu {

	private const float ADVERT_HEIGHT_OFFSET = 0;
	/// <summary>
	/// These offsets are added to a widget's recorded position for both the hide target and the
	/// pre-show reset. For example, a button resting at (1,2,0) goes to (4,2,1) with RightOffset.
	/// </summary>
	private Vector3 RightOffset = new Vector3(3f, 0f, 1f);
	private Vector3 LeftOffset = new Vector3(-3f, 0f, 1f);
	private Vector3 UpOffset = new Vector3(0, 5f, 1f);
	private Vector3 DownOffset = new Vector3(0, -5f, 1f);
	private int timesShown = 0;

	public TweenScale wobbleTween;

	/// <summary>
	/// Set at the start of AnimatedHide and cleared only after its callback runs. Most handlers
	/// check it so that hides and menu openings do not overlap.
	/// </summary>
	private bool m_Animating = false;
	
	public tk2dUIItem TapToPlay, Settings, RobotButton, WhatsNewButton, ResourcePackButton, Daily, Friends, Characters, Shop, FreeStuff, MysteryCards, SantaButton, SkeletonButton;
	public tk2dTextMesh FreeStuffFront, FreeStuffBack;
	public GameObject FreeButtonObject, PaintSplatObject, TapToPlayObject, SettingsObject, RobotButtonObject, SantaButtonObject, SkeletonButtonObject, DailyObject, FriendsObject, CharactersObject, ShopObject;
	
	/// <summary>
	/// Cleared in Hide, so each Show that follows a Hide calls CreateCharacter exactly once.
	/// </summary>
	private bool createdCharacter = false;

    public tk2dSprite PaintSplat;
	
	/// <summary>
	/// Resting positions, filled in Start before ResetTransformsForAnimation moves anything.
	/// AnimatedShow tweens back to them, and AnimatedHide and ResetTransformsForAnimation add
	/// offsets to them.
	/// </summary>
	private Vector3 origEventsPos, origSettingePos, origEventsRightPos, origTapToPlayPos, origMissionsPos, origDailyPos;
	private Vector3 origFriendsPos, origCharactersPos, origShopPos;
	private Vector3 origPaintSplatPos;
	private Vector3 origFreeButtonPos;
	private Vector3 origRobotButtonPos, origResourcePackButtonPos, origWhatsNewButtonPos;
	private Vector3 origMysterCardButtonPos, origSantaPresentPos, origSkeletonPresentPos;

	public GameObject Preloader;
	public tk2dClippedSprite LoadingBar;
	public GameObject LoadingText;

	public MenuDeath.HouseAdParts motoAd;

	void Start()
	{
		// These external events hide the robot and resource pack buttons at once when they fire,
		// without waiting for the next Show.
		DalvaTra.AVFacebook.Instance.OnLoggedIn += HideRobotButton;
		AVAppConstants.InAppPurchases[9].OnBought += HideResourcePackButton;

		SetPaintSplatSize();
		SetPreloaderSize();
		TapToPlay.OnClick += TapToPlayOnClick;
		Settings.OnClick += SettingsButtonOnClick;
		Daily.OnClick += DailyButtonOnClick;
		Friends.OnClick += FriendsButtonOnClick;
		Characters.OnClick += CharactersButtonOnClick;
		Shop.OnClick += ShopButtonOnClick;
		FreeStuff.OnClick += FreeStuffOnClick;
		MysteryCards.OnClick += MysteryCardOnClick;
		SantaButton.OnClick += SantaButtonOnClick;
		SkeletonButton.OnClick += SkeletonButtonOnClick;
		RobotButton.OnClick += RobotButtonOnClick;
		WhatsNewButton.OnClick += MonthlyPopupOnClick;
		ResourcePackButton.OnClick += ResourcePackButtonOnClick;
        AVUnityAdsManager.Instance.OnVideoWatched += VideoShown;

		// The capture must happen before ResetTransformsForAnimation below. Otherwise the offset
		// positions would not be based on the designed layout.
		origSettingePos = SettingsObject.transform.localPosition;
		origTapToPlayPos = TapToPlayObject.transform.localPosition;
		origDailyPos = DailyObject.transform.localPosition;
		origFriendsPos = FriendsObject.transform.localPosition;
		origCharactersPos = CharactersObject.transform.localPosition;
		origPaintSplatPos = PaintSplatObject.transform.localPosition;
		origFreeButtonPos = FreeButtonObject.transform.localPosition;
		origRobotButtonPos = RobotButtonObject.transform.localPosition;
		origMysterCardButtonPos = MysteryCards.gameObject.transform.localPosition;
		origWhatsNewButtonPos = WhatsNewButton.gameObject.transform.localPosition;
		origResourcePackButtonPos = ResourcePackButton.gameObject.transform.localPosition;
		origShopPos = ShopObject.transform.localPosition;
		origSantaPresentPos = SantaButtonObject.transform.localPosition;
		origSkeletonPresentPos = SkeletonButtonObject.transform.localPosition;
		ResetTransformsForAnimation();

		motoAd.Start();
	}

	private void FreeStuffOnClick()
	{
        // No reward is given here. The gem is granted later in VideoShown, when OnVideoWatched
        // reports this same zone string.
        AVUnityAdsManager.Instance.ShowVideo("rewardedVideoZoneGem");
	}

    /// <summary>
    /// Dispatches on the zone string sent by OnVideoWatched. The message box is skipped when
    /// another dialog is open, but the reward is still applied.
    /// </summary>
    private void VideoShown(string watched)
	{
        if (watched == "rewardedVideoZoneGem")
		{
            if (!AVMsgBox.IsShowingDialog())
            {
                AVMsgBox.Show("Reward ", "You earned " + 1 + " Gem(s)!", AVMsgBoxType.OK, delegate(AVMsgBoxResponse response) { });
            }
			PlayerData.GemVideoWatched();
			// Adds one gem to the spendable total and copies it to the player's gem count, so 4
			// becomes 5 and Gems is set to 5.
			GameData.GemsToSpend = GameData.GemsToSpend + 1;
			PlayerData.Gems = GameData.GemsToSpend;

		}
        else if (watched == "1000coins")
		{
			if (!AVMsgBox.IsShowingDialog())
				AVMsgBox.Show("Reward ", "You earned 1000 Coins!", AVMsgBoxType.OK, delegate(AVMsgBoxResponse response) { });
			// Adds the coins to the saved balance, copies that balance to the spendable value, and
			// then saves.
			PlayerData.Coins += 1000;
			GameData.CoinsToSpend = PlayerData.Coins;
			PlayerData.SaveAll();
		}
        else if (watched == "bikeBlastMysteryCard")
		{
			NMenuManager.Manager.DisplayMenuMysteryCard();
		}
	}

	
	/// <summary>
	/// The ideal ratio is about 1.667, measured as height over width. Scaling only happens when the
	/// screen is taller than 1.67. For a 1080x2340 screen, curAspect is about 2.167, and the Max
	/// picks cur/ideal, about 1.3, to enlarge the preloader.
	/// </summary>
	private void SetPreloaderSize()
	{
		float idealAspect = 2f / 1.2f;
		float curAspect = (float)Screen.height / (float)Screen.width;
		if (curAspect > 1.67f)
		{
			Preloader.transform.localScale *= Mathf.Max((idealAspect / curAspect), (curAspect / idealAspect));
		}
	}

	/// <summary>
	/// Narrows the splat's x scale by ideal/current aspect. On a 2.167 screen x becomes about 0.77
	/// of its size, while y and z stay the same.
	/// </summary>
	private void SetPaintSplatSize()
	{
		if (PaintSplat != null)
		{
			float idealAspect = 2f / 1.2f;
			float curAspect = (float)Screen.height / (float)Screen.width;
			Vector3 newScale = PaintSplat.scale;
			newScale.x = PaintSplat.scale.x * (idealAspect / curAspect);
			PaintSplat.scale = newScale;
		}
	}

	void EventsRight_OnClick()
	{

	}

	void EventsOnClick()
	{

	}

	/// <summary>
	/// Reset before Play restarts the wobble from its start even if the tween is already running.
	/// </summary>
	void OnLogoClick()
	{
		wobbleTween.enabled = true;
		wobbleTween.Reset();
		wobbleTween.Play(true);
	}

	/// <summary>
	/// The game starts right away, even while a hide is running. Only the slide-out and the sound
	/// depend on m_Animating, and the hide has an empty callback.
	/// </summary>
	void TapToPlayOnClick()
	{
		NMenuManager.Manager.PlayGame();
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate() { }));
			AudioManager.Manager.PlaySound(GameAudioController.Instance.MenuBongoTry);
		}
	}

	void RobotButtonOnClick()
	{
		// Opens the popup at once, with no hide animation and no m_Animating check.
		NMenuManager.Manager.DisplayFacebookPopupMainMenu();
	}

	void MysteryCardOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate() { NMenuManager.Manager.DisplayMenuMysteryCardPopup(true); }));
			GameAudioController.PlayMenuForward();
		}
	}

	void SantaButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate() { NMenuManager.Manager.DisplaySantaPopup(true); }));
			GameAudioController.PlayMenuForward();
		}
	}

	void SkeletonButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate() { NMenuManager.Manager.DisplaySkeletonPopup(true); }));
			GameAudioController.PlayMenuForward();
		}
	}

	void ResourcePackButtonOnClick()
	{
		if (!m_Animating)
		{
			// Each of these popup handlers follows the same pattern: if no hide is running, slide
			// the menu out, then open the popup once the tween time has passed.
			StartCoroutine(AnimatedHide(delegate() { NMenuManager.Manager.DisplayDaredevilPopup(false); }));
			GameAudioController.PlayMenuForward();
		}
	}

	void MonthlyPopupOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate() { NMenuManager.Manager.DisplayMonthlyPopup(); }));
			GameAudioController.PlayMenuForward();
		}
	}

	void HideRobotButton()
	{
		RobotButton.gameObject.SetActive(false);
	}

	void HideResourcePackButton()
	{
		ResourcePackButton.gameObject.SetActive(false);
	}

	void SettingsButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate() { NMenuManager.Manager.DisplaySettingsMenu(); }));
			GameAudioController.PlayMenuForward();
		}
	}
	
	void MissionsButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate() { NMenuManager.Manager.DisplayMissionsMenu(); }));
			GameAudioController.PlayMenuForward();
		}
	}
	
	void DailyButtonOnClick()
	{
		if (!m_Animating)
		{
			// The Daily button opens the missions menu, the same call used by
			// MissionsButtonOnClick.
			StartCoroutine(AnimatedHide(delegate() { NMenuManager.Manager.DisplayMissionsMenu(); }));
			GameAudioController.PlayMenuForward();
		}
	}
	
	void FriendsButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate() { NMenuManager.Manager.DisplayFriendsMenu(); }));
			GameAudioController.PlayMenuForward();
		}
	}
	
	public void CharactersButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate() { NMenuManager.Manager.DisplayCharacterSelect(); }));
			GameAudioController.PlayMenuForward();
		}
	}
	
	void ShopButtonOnClick()
	{
		if (!m_Animating)
		{
			// The shop is opened with NMenuManager.neither and the "MainMenu" label passed through
			// as given.
			StartCoroutine(AnimatedHide(delegate() { NMenuManager.Manager.DisplayShopMenu(NMenuManager.neither, "MainMenu"); }));
			GameAudioController.PlayMenuForward();
		}
	}
	
	public override void Show()
	{
		// A one-shot flag: the interstitial is shown once and the flag is cleared, so later Shows
		// skip it until something sets it again.
		if (GameData.ShowMainInter)
		{
			AVAdMobManager.Instance.ShowAbMobIntersitial2();
			GameData.ShowMainInter = false;
		}

		// Each seasonal button is hidden once its character is unlocked or the season flag is off.
		// Show only ever deactivates these buttons and never reactivates them.
		if (CharacterData.GetDataForID(16).IsUnlocked() || !GameData.HalloweenTime)
		{
			SkeletonButtonObject.SetActive(false);
		}

		if (CharacterData.GetDataForID(15).IsUnlocked() || !GameData.ChristmasTime)
		{
			SantaButtonObject.SetActive(false);
		}

		// The flag is stored before the popup handler runs, so the automatic monthly popup appears
		// only on the first Show with the flag at 0.
		if (PlayerData.ShownMonthlyPopup == 0)
		{
			PlayerData.ShownMonthlyPopup = 1;
			MonthlyPopupOnClick();
		}

		if (PlayerData.SignedInToFacebook != 0)
		{
			HideRobotButton();
		}

		if (CharacterData.GetDataForID(5).IsUnlocked())
		{
			HideResourcePackButton();
		}
		
		timesShown++;
		// The character is created at most once between Hides. Hide resets createdCharacter, so it
		// is created again on the next Show.
		if(!createdCharacter)
		{
			csGranRun.Instance.CreateCharacter(false, true);
		}
		createdCharacter = true;

		base.Show();

		// ShownMenuBefore is set to true in the else branch, so only the first Show runs the fake
		// loading. The back-button quit sets it to false again.
		if (MenuMain.ShownMenuBefore)
		{
			Preloader.SetActive(false);
			LoadingBar.gameObject.SetActive(false);
			LoadingText.gameObject.SetActive(false);

			StartCameraTransition();

			StartCoroutine(AnimatedShow());
			// The label shows 1, matching the single gem granted in VideoShown.
			FreeStuffFront.text = string.Empty + 1;
			FreeStuffBack.text = string.Empty + 1;

            // The free-stuff button is shown only when the gem video zone has a video ready and
            // PlayerData allows another gem video.
            if (AVUnityAdsManager.Instance.VideoAvailable("rewardedVideoZoneGem") && PlayerData.CanShowGemVideo())
			{
				FreeStuff.gameObject.SetActive(true);
			}
			else
			{
				FreeStuff.gameObject.SetActive(false);
			}
			
			if (DalvaTra.AVScoreboards.ShowWeekComplete)
			{
				// The flag is cleared before the reward menu opens, so the weekly reward appears
				// only once.
				DalvaTra.AVScoreboards.ShowWeekComplete = false;
				StartCoroutine(AnimatedHide(delegate() { NMenuManager.Manager.DisplayMenuWeeklyLeaderboardReward(); }));
				GameAudioController.PlayMenuForward();
			}
		}
		else
		{
			Preloader.SetActive(true);
			LoadingBar.gameObject.SetActive(true);
			LoadingText.gameObject.SetActive(true);
			MenuMain.ShownMenuBefore = true;
			StartCoroutine(FakeLoading());
		}
	}

	/// <summary>
	/// Fills the loading bar over at most 6 seconds. The clip width goes from 0.5 to 1.0, so at 3
	/// seconds it is 0.5 + 0.5 × 0.5 = 0.75. The loop ends early if the panel stops showing, but
	/// the reveal steps after it still run.
	/// </summary>
	IEnumerator FakeLoading()
	{
		float waitTime = 0f;
		float timeToWait = 6f;

		while (waitTime < timeToWait && IsPanelShowing())
		{
			waitTime += Time.deltaTime;
			LoadingBar.ClipRect = new Rect(0f, 0f, 0.5f + ((0.5f) * (waitTime / timeToWait)), 1f);
			yield return new WaitForEndOfFrame();
		}

		// This runs the same reveal sequence as the shown-before branch of Show, once the loading
		// time is over.
		Preloader.SetActive(false);
		LoadingBar.gameObject.SetActive(false);
		LoadingText.gameObject.SetActive(false);

		StartCameraTransition();

		StartCoroutine(AnimatedShow());
		FreeStuffFront.text = string.Empty + 1;
		FreeStuffBack.text = string.Empty + 1;

        if (AVUnityAdsManager.Instance.VideoAvailable("rewardedVideoZoneGem") && PlayerData.CanShowGemVideo())
		{
			FreeStuff.gameObject.SetActive(true);
		}
		else
		{
			FreeStuff.gameObject.SetActive(false);
		}
		
		if (DalvaTra.AVScoreboards.ShowWeekComplete)
		{
			DalvaTra.AVScoreboards.ShowWeekComplete = false;
			StartCoroutine(AnimatedHide(delegate() { NMenuManager.Manager.DisplayMenuWeeklyLeaderboardReward(); }));
			GameAudioController.PlayMenuForward();
		}
	}

	public override void StartCameraTransition()
	{
		csGranRun.Instance.ApplyInstantCameraTransform(CutsceneCameraTransform.AGR2_MAINMENU, true);
	}

	/// <summary>
	/// Clearing the flag here lets the next Show create the character again.
	/// </summary>
	public override void Hide()
	{
		createdCharacter = false;
		base.Hide();
	}

	private bool movingButtons = false;
	/// <summary>
	/// A call made while a move is in progress exits at once. Only SettingsObject is moved, and the
	/// guard is cleared after TWEEN_POSITION_TIME.
	/// </summary>
	IEnumerator MoveBottomButtons(Vector3 pos)
	{
		if (movingButtons)
			yield break;
		
		movingButtons = true;
		AVUtility.TweenPositionEaseInOut(SettingsObject, TWEEN_POSITION_TIME, pos);
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);
		movingButtons = false;
		yield break;
	}

	/// <summary>
	/// The method first snaps widgets to their offset positions and then starts the tweens back to
	/// the resting spots. The coroutine ends in the same frame, while the tweens carry on by
	/// themselves.
	/// </summary>
	IEnumerator AnimatedShow()
	{
		ResetTransformsForAnimation();

		
		AVUtility.TweenPositionEaseInOut(SettingsObject, TWEEN_POSITION_TIME, origSettingePos);
		AVUtility.TweenPositionEaseInOut(TapToPlayObject, TWEEN_POSITION_TIME, origTapToPlayPos);
		AVUtility.TweenPositionEaseInOut(PaintSplatObject, TWEEN_POSITION_TIME, origPaintSplatPos);
		AVUtility.TweenPositionEaseInOut(FreeButtonObject, TWEEN_POSITION_TIME, origFreeButtonPos);
		AVUtility.TweenPositionEaseInOut(RobotButtonObject, TWEEN_POSITION_TIME, origRobotButtonPos);
		AVUtility.TweenPositionEaseInOut(MysteryCards.gameObject, TWEEN_POSITION_TIME, origMysterCardButtonPos);
		AVUtility.TweenPositionEaseInOut(SantaButtonObject.gameObject, TWEEN_POSITION_TIME, origSantaPresentPos);
		AVUtility.TweenPositionEaseInOut(SkeletonButtonObject.gameObject, TWEEN_POSITION_TIME, origSkeletonPresentPos);
		AVUtility.TweenPositionEaseInOut(WhatsNewButton.gameObject, TWEEN_POSITION_TIME, origWhatsNewButtonPos);
		AVUtility.TweenPositionEaseInOut(ResourcePackButton.gameObject, TWEEN_POSITION_TIME, origResourcePackButtonPos);
		
		AVUtility.TweenPositionEaseInOut(DailyObject, TWEEN_POSITION_TIME, origDailyPos);
		AVUtility.TweenPositionEaseInOut(FriendsObject, TWEEN_POSITION_TIME, origFriendsPos);
		AVUtility.TweenPositionEaseInOut(CharactersObject, TWEEN_POSITION_TIME, origCharactersPos);
		AVUtility.TweenPositionEaseInOut(ShopObject, TWEEN_POSITION_TIME, origShopPos);

		// The house ad appears at most once while GameData.ShownMotoAd stays false. It needs more
		// than one play and character 18 still locked.
		if (PlayerData.NumTimesPlayed > 1 && !GameData.ShownMotoAd && !CharacterData.GetDataForID(18).IsUnlocked())
		{
			GameData.ShownMotoAd = true;
			motoAd.Show();
		}

		yield break;
	}

	IEnumerator AnimatedHide(Action finishAction)
	{
		m_Animating = true;

		// Only the play prompt is faded to alpha 0. Every other widget just slides.
		TweenAlpha.Begin(TapToPlayObject, TWEEN_POSITION_TIME, 0f);
		AVUtility.TweenPositionEaseInOut(SettingsObject, TWEEN_POSITION_TIME, origSettingePos + UpOffset);
		AVUtility.TweenPositionEaseInOut(TapToPlayObject, TWEEN_POSITION_TIME, origTapToPlayPos + DownOffset);
		AVUtility.TweenPositionEaseInOut(PaintSplatObject, TWEEN_POSITION_TIME, origPaintSplatPos + DownOffset);
		AVUtility.TweenPositionEaseInOut(FreeButtonObject, TWEEN_POSITION_TIME, origFreeButtonPos + RightOffset);
		AVUtility.TweenPositionEaseInOut(RobotButtonObject, TWEEN_POSITION_TIME, origRobotButtonPos + RightOffset);
		AVUtility.TweenPositionEaseInOut(MysteryCards.gameObject, TWEEN_POSITION_TIME, origMysterCardButtonPos + RightOffset);
		AVUtility.TweenPositionEaseInOut(SantaButtonObject.gameObject, TWEEN_POSITION_TIME, origSantaPresentPos + LeftOffset);
		AVUtility.TweenPositionEaseInOut(SkeletonButtonObject.gameObject, TWEEN_POSITION_TIME, origSkeletonPresentPos + LeftOffset);
		AVUtility.TweenPositionEaseInOut(WhatsNewButton.gameObject, TWEEN_POSITION_TIME, origWhatsNewButtonPos + RightOffset);
		AVUtility.TweenPositionEaseInOut(ResourcePackButton.gameObject, TWEEN_POSITION_TIME, origResourcePackButtonPos + UpOffset);

		AVUtility.TweenPositionEaseInOut(DailyObject, TWEEN_POSITION_TIME, origDailyPos + DownOffset);
		AVUtility.TweenPositionEaseInOut(FriendsObject, TWEEN_POSITION_TIME, origFriendsPos + DownOffset);
		AVUtility.TweenPositionEaseInOut(CharactersObject, TWEEN_POSITION_TIME, origCharactersPos + DownOffset);
		AVUtility.TweenPositionEaseInOut(ShopObject, TWEEN_POSITION_TIME, origShopPos + DownOffset);
		
		// Waiting the full tween time makes the next menu open only after the slide-out has
		// finished.
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);

		finishAction();

		// The flag is cleared after the callback runs, so clicks made during the callback are
		// still ignored.
		m_Animating = false;
		
		yield break;
	}

	/// <summary>
	/// Each widget gets the same offset it is sent to in AnimatedHide. As a result, AnimatedShow
	/// brings every widget back in from the side it left by.
	/// </summary>
	void ResetTransformsForAnimation()
	{
		SettingsObject.transform.localPosition = origSettingePos + UpOffset;
		PaintSplatObject.transform.localPosition = origPaintSplatPos + DownOffset;
		FreeButtonObject.transform.localPosition = origFreeButtonPos + RightOffset;
		RobotButtonObject.transform.localPosition = origRobotButtonPos + RightOffset;
		MysteryCards.gameObject.transform.localPosition = origMysterCardButtonPos + RightOffset;
		SantaButtonObject.gameObject.transform.localPosition = origSantaPresentPos + LeftOffset;
		SkeletonButtonObject.gameObject.transform.localPosition = origSkeletonPresentPos + LeftOffset;
		WhatsNewButton.gameObject.transform.localPosition = origWhatsNewButtonPos + RightOffset;
		ResourcePackButton.gameObject.transform.localPosition = origResourcePackButtonPos + UpOffset;
		TapToPlayObject.transform.localPosition = origTapToPlayPos + DownOffset;

		DailyObject.transform.localPosition = origDailyPos + DownOffset;
		FriendsObject.transform.localPosition = origFriendsPos + DownOffset;
		CharactersObject.transform.localPosition = origCharactersPos + DownOffset;
		ShopObject.transform.localPosition = origShopPos + DownOffset;
	}

	/// <summary>
	/// Nothing happens while a dialog is already open. Otherwise the data is saved first, so it is
	/// saved even if the player answers No.
	/// </summary>
	public override void OnBackButtonPressed ()
	{
		if (!AVMsgBox.IsShowingDialog())
		{
			PlayerData.SaveAll();
			AVMsgBox.Show("Are You Sure?", CharacterData.GetDataForID(PlayerData.CharacterSelected).Name + " still needs your help!" + Environment.NewLine + "Are you sure you want to quit?", 
                          AVMsgBoxType.YES_NO, delegate(AVMsgBoxResponse response) { if (response == AVMsgBoxResponse.YES && !m_Animating)
				{
					// Clearing ShownMenuBefore makes the next Show run the fake loading again.
					// PopMenu runs only after the slide-out, and a Yes while a hide is running is
					// ignored.
					MenuMain.ShownMenuBefore = false;
					StartCoroutine(AnimatedHide(delegate() { NMenuManager.Manager.PopMenu(); }));
				} });
		}
	}
}
