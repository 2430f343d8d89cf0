/*
 * Runs the scene's menus. Awake publishes the instance through the static Manager, finds each menu
 * component and deactivates the active UIPanels; Start then loads saved options and pushes the
 * main menu. Menus live on MenuStack: PushMenu hides the current top before showing the new menu,
 * PushMenuNoHide layers it over the top, and PushDontShowMenu only records it. PopMenu hides the
 * top and can re-show the one beneath through ShowMenu, which sets the shadow background, paint
 * splat, low-pass filter and music for that menu. Many public methods forward gameplay HUD calls
 * to MenuPlay, and the purchase helpers deduct currency from PlayerData and mirror it into
 * GameData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NMenuManager : IMenuManager 
{
	/// <summary>
	/// Result of the two purchase methods: the coin method returns only HAS_ENOUGH_GOLD or
	/// NO_CURRENCY, and the gem method only HAS_ENOUGH_GEMS or NO_CURRENCY.
	/// </summary>
	public enum PurchaseResult
    {
        HAS_ENOUGH_GOLD,
        HAS_ENOUGH_GEMS,
        NO_CURRENCY,
    }
	 
	/// <summary>
	/// Values for DisplayShopMenu's coinOrGem. 2 opens the coin tab and 1 the gem tab; any other
	/// value, neither included, shows the shop without choosing a tab.
	/// </summary>
	public const int coin = 2;
	public const int gem = 1;
	public const int neither = 0;
	
	
	/// <summary>
	/// Set when losing focus opens the pause menu and cleared when focus returns, so repeated
	/// focus-loss events push the pause menu only once.
	/// </summary>
	bool paused = false;
	public AudioLowPassFilter lowPassFilter;
	/// <summary>
	/// The first DisplayMainMenu call shows MenuMain; every later call, including ClearToMainMenu,
	/// shows MenuMain2.
	/// </summary>
	bool shownMainMenu = false;


    /// <summary>
    /// Assigned in Awake. ResumeGame, OnApplicationFocus and DisplayPauseMenu reach the menus
    /// through it, so it must be set before they run.
    /// </summary>
    public static NMenuManager  Manager;
    MenuDailyTask               m_MenuDailyTask;
    MenuDeath                   m_MenuDeath;
    MenuMain                    m_MenuMain;
    MenuMain2                   m_MenuMain2;
    MenuCharacterSelect			m_MenuCharacterSelect;
    /// <summary>
    /// Public but hidden in the inspector, because Awake overwrites it with the found component.
    /// </summary>
    [HideInInspector]
    public MenuNotEnoughGems    m_MenuNotEnoughGems;
    MenuMissions                m_MenuMissions;
    MenuOptions                 m_MenuSettings;
    MenuPause                   m_MenuPause;
    MenuPlay                    m_MenuPlay;
    MenuShop                    m_MenuShop;
    MenuResurrection            m_MenuResurrection;
    MenuFreeCoinGem             m_MenuFreeCoinGem;
	MenuFriendsAndLeaderboards	m_MenuFriends;
    MenuFacebookPopup           m_FacebookPopup;
	MenuFacebookPopupMainMenu	m_FacebookPopupMainMenu;
    MenuDaredevilPopup          m_DaredevilPopup;
    MenuSantaPopup              m_SantaPopup;
    MenuSkeletonPopup           m_SkeletonPopup;
	MenuMotoPopup				m_MotoPopup;
	MenuMonthlyPopup			m_MonthlyPopup;
	MenuWeeklyLeaderboardReward	m_WeeklyLeaderboardReward;
	MenuTrophyScreen			m_TrophyScreen;
    MenuMysteryCard             m_MenuMysteryCard;
    MenuMysteryCardPopup        m_MenuMysteryCardPopup;
    MenuCardCharacterUnlock     m_MenuCardCharacterUnlock;
    [HideInInspector]
    public MenuMissionsComplete m_MissionComplete;
    MenuHighScore               m_MenuHighScore;
    MenuFreeGemsInfoPanel       m_MenuFreeGemsInfoPanel;
	
    public GameObject ShadowBackgroundObject;
    public GameObject ResurrectionWhiteBack;
	
	
	public GameObject PaintSplat;
	public tk2dSprite PaintSplatTop, PaintSplatBottom;

    /// <summary>
    /// The top entry is the menu in front. The back key goes to it, and popping the last entry with
    /// showNextMenu quits the application.
    /// </summary>
    public Stack<IMenu> MenuStack = new Stack<IMenu>();
	
	void Awake()
	{
        Manager = this;

        DrawingSettings.DetectDimensions();
        // FindObjectOfType returns only components on active objects, so these lookups must run
        // before the UIPanel loop below deactivates panels; a menu that is not found stays null.
        m_MenuDailyTask = FindObjectOfType( typeof(MenuDailyTask)) as MenuDailyTask;
        m_MenuDeath = FindObjectOfType(typeof(MenuDeath)) as MenuDeath;
        m_MenuMain = FindObjectOfType(typeof(MenuMain)) as MenuMain;
        m_MenuMain2 = FindObjectOfType(typeof(MenuMain2)) as MenuMain2;
        m_MenuCharacterSelect = FindObjectOfType( typeof(MenuCharacterSelect)) as MenuCharacterSelect;
        m_MenuMissions = FindObjectOfType(typeof(MenuMissions)) as MenuMissions;
        m_MenuSettings = FindObjectOfType(typeof(MenuOptions)) as MenuOptions;
        m_MenuPlay = FindObjectOfType(typeof(MenuPlay)) as MenuPlay;
        m_MenuShop = FindObjectOfType(typeof(MenuShop)) as MenuShop;
        m_MenuPause = FindObjectOfType(typeof(MenuPause)) as MenuPause;
        m_MenuResurrection = FindObjectOfType(typeof(MenuResurrection)) as MenuResurrection;
        m_MenuNotEnoughGems = FindObjectOfType(typeof(MenuNotEnoughGems)) as MenuNotEnoughGems;
        m_MenuFreeCoinGem = FindObjectOfType(typeof(MenuFreeCoinGem)) as MenuFreeCoinGem;
        m_FacebookPopup = FindObjectOfType(typeof(MenuFacebookPopup)) as MenuFacebookPopup;
		m_FacebookPopupMainMenu = FindObjectOfType(typeof(MenuFacebookPopupMainMenu)) as MenuFacebookPopupMainMenu;
        m_DaredevilPopup = FindObjectOfType(typeof(MenuDaredevilPopup)) as MenuDaredevilPopup;
        m_SantaPopup = FindObjectOfType(typeof(MenuSantaPopup)) as MenuSantaPopup;
        m_SkeletonPopup = FindObjectOfType(typeof(MenuSkeletonPopup)) as MenuSkeletonPopup;
		m_MotoPopup = FindObjectOfType(typeof(MenuMotoPopup)) as MenuMotoPopup;
        m_MissionComplete = FindObjectOfType(typeof(MenuMissionsComplete)) as MenuMissionsComplete;
        m_MenuHighScore = FindObjectOfType(typeof(MenuHighScore)) as MenuHighScore;
		m_WeeklyLeaderboardReward = FindObjectOfType(typeof(MenuWeeklyLeaderboardReward)) as MenuWeeklyLeaderboardReward;
		m_TrophyScreen = FindObjectOfType(typeof(MenuTrophyScreen)) as MenuTrophyScreen;
		m_MonthlyPopup = FindObjectOfType( typeof(MenuMonthlyPopup)) as MenuMonthlyPopup;
		m_MenuFriends = FindObjectOfType(typeof(MenuFriendsAndLeaderboards)) as MenuFriendsAndLeaderboards;
        m_MenuMysteryCard = FindObjectOfType(typeof(MenuMysteryCard)) as MenuMysteryCard;
        m_MenuMysteryCardPopup = FindObjectOfType(typeof(MenuMysteryCardPopup)) as MenuMysteryCardPopup;
        m_MenuCardCharacterUnlock = FindObjectOfType(typeof(MenuCardCharacterUnlock)) as MenuCardCharacterUnlock;
        m_MenuFreeGemsInfoPanel = FindObjectOfType(typeof(MenuFreeGemsInfoPanel)) as MenuFreeGemsInfoPanel;

        // Starts with no panel visible, so nothing shows until Start pushes the main menu through
        // ShowMenu.
        foreach (UIPanel panel in FindObjectsOfType(typeof(UIPanel)) as UIPanel[])
            NGUITools.SetActive(panel.gameObject, false);

        BMXEnvironmentManager.Instance.Initialise();
    }
	
	
	public void ResumeGame()
	{
		// Acts only while paused: pops the top menu, re-showing the menu under it, and starts
		// MenuPlay's resume countdown.
		if (GameData.IsPaused)
		{
			Manager.PopMenu();
			Manager.SetPlayResumeCountdown();
		}
	}
	
	// Use this for initialization
	void Start ()
	{
        SetPaintSplatSize();

        // Options are copied from PlayerData into GameData before the main menu is shown, so the
        // first menu sees the saved values.
        LoadGameData();
        Achievements.LoadAll();
		DisplayMainMenu();
        
        CheckForFacebookConnection();

        if (Debug.isDebugBuild)
            AVMsgBox.Show("Debug Mode!", "You're currently in development mode! In-App Purchases are free and there's a sweet FPS counter down the bottom left!");
	}
    void SetPaintSplatSize()
    {
        // Does nothing unless both splat sprites are assigned.
        if (PaintSplatBottom != null && PaintSplatTop != null)
        {
            float baseAspect = 5.0f / 3.0f;
            // Height over width, compared with a 5:3 base. On a 768-wide, 1024-high screen,
            // deviceAspect is 1.333 and the factor is 1.667 / 1.333 = 1.25, so the x scale grows
            // 25%. On a 1080 × 1920 screen it is 1.667 / 1.778 ≈ 0.94, so the splats narrow.
            float deviceAspect = (float)Screen.height / (float)Screen.width;

            Vector3 newScaleVector = PaintSplatTop.scale;
            newScaleVector.x = PaintSplatTop.scale.x * (baseAspect / deviceAspect);

            Vector3 newScaleVectorEnd = PaintSplatBottom.scale;
            newScaleVectorEnd.x = PaintSplatBottom.scale.x * (baseAspect / deviceAspect);

            PaintSplatBottom.scale = newScaleVectorEnd;
            PaintSplatTop.scale = newScaleVector;
        }
    }

    void OnApplicationFocus(bool focus)
    {
        // Losing focus mid-run pauses only when no message box, not-enough-gems panel or
        // resurrection panel is up and the game has not already been paused this way. Regaining
        // focus clears the flag but does not resume the game.
        if (!focus && GameData.GameState == GameState.Playing)
        {
            if (!AVMsgBox.IsShowingDialog() && !Manager.m_MenuNotEnoughGems.IsPanelShowing() && !Manager.m_MenuResurrection.IsPanelShowing() && !paused)
            {
                paused = true;
                DisplayPauseMenu();
            }
        }

        if (focus == true)
        {
            paused = false;
        }
    }

    void Update()
    {
        // Unity reports the Android back button as Escape; it and P go to the top menu's back
        // handler, and an empty stack ignores them.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P))
        {
            if (MenuStack.Count > 0)
            {
                MenuStack.Peek().OnBackButtonPressed();
            }
        }
    }

    void CheckForFacebookConnection()
    {
    }

    void LoadGameData()
    {
        // Loads saved data, then copies the sensitivity, sound and music options into GameData.
        // SaveGameData copies the same three values the other way.
        GameData.LoadSavedData();
        GameData.OptionSensitivity = PlayerData.Sensitivity;
        GameData.OptionSoundVolume = PlayerData.Sound;
        GameData.OptionMusicVolume = PlayerData.Music;
    }

    void SaveGameData()
    {
        PlayerData.Sensitivity = GameData.OptionSensitivity;
        PlayerData.Sound = GameData.OptionSoundVolume;
        PlayerData.Music = GameData.OptionMusicVolume;
    }

    // Other button functions
    public PurchaseResult CanSpendAmountAndPurchase(int moneyVal)
    {
        // Deducts only when the balance covers the cost. With 500 coins and a cost of 300,
        // PlayerData.Coins and GameData.CoinsToSpend become 200 and HAS_ENOUGH_GOLD is returned.
        // With a cost of 600 nothing changes and NO_CURRENCY is returned.
        int coinsToSpend = PlayerData.Coins;
        if ((coinsToSpend >= moneyVal))
        {
            coinsToSpend -= moneyVal;
            PlayerData.Coins = coinsToSpend;
            GameData.CoinsToSpend = coinsToSpend;
            GameAudioController.PlayShopUpgrade();
            return PurchaseResult.HAS_ENOUGH_GOLD;
        }

        return PurchaseResult.NO_CURRENCY;
    }

    public MenuPlay GetMenuPlay()
    {
        return m_MenuPlay;
    }

    public PurchaseResult CanSpendGemAmountAndPurchase(int gemVal)
    {
        // Same rule as the coin purchase, applied to PlayerData.Gems and GameData.GemsToSpend.
        int gemsToSpend = PlayerData.Gems;
        if ((gemsToSpend >= gemVal))
        {
            gemsToSpend -= gemVal;
            PlayerData.Gems = gemsToSpend;
            GameData.GemsToSpend = gemsToSpend;
            GameAudioController.PlayShopUpgrade();
            return PurchaseResult.HAS_ENOUGH_GEMS;
        }

        return PurchaseResult.NO_CURRENCY;
    }


    void AlertToMoreCoinsScreen()
    {
        DisplayMoreCoinsMenu();
    }



    // Inherited menu functions
    public override void DisplayMainMenu()
    {
        if (!shownMainMenu)
        {
            shownMainMenu = true;
            PushMenu(m_MenuMain);
        }
        else
        {
            PushMenu(m_MenuMain2);
        }
    }

    public override void DisplayCharacterSelect()
    {
    	PushMenu(m_MenuCharacterSelect);
    }
   
   public override void DisplayNotEnoughGemsMenu()
    {
		// Shown and hidden directly and never pushed, so the stack top and the back-key target
		// stay the same; the pause paths check IsPanelShowing on it instead.
		m_MenuNotEnoughGems.Show();
    } 
    
    public override void HideNotEnoughGemsMenu()
    {
        m_MenuNotEnoughGems.Hide();
    }
     
    public void DisplayFreeGemsInfoPanel()
    {
        // Layered over the current menu, which stays visible.
        PushMenuNoHide(m_MenuFreeGemsInfoPanel);
    }

    public override void DisplaySettingsMenu()
    {
        PushMenu(m_MenuSettings);
    }

    public override void DisplayDailyTaskMenu()
    {
        PushMenu(m_MenuDailyTask);
    }

    public override void DisplayLevelEndMenu()
    {
        PushMenu(m_MenuDeath);
    }

    public override void DisplayMissionsMenu()
    {
        PushMenu(m_MenuMissions);
    }

    public override void DisplayMoreCoinsMenu()
    {
    }

    public override void DisplayPauseMenu()
    {
        // No pause menu while the not-enough-gems or resurrection panel is showing; PushMenu also
        // ignores it if the pause menu is already on top.
        if (!Manager.m_MenuNotEnoughGems.IsPanelShowing() && !Manager.m_MenuResurrection.IsPanelShowing())
        {
            PushMenu(m_MenuPause);
        }
    }

    public override void DisplayPlayMenu()
    {
        PushMenu(m_MenuPlay);
    }

    public override void DisplayShopMenu(int coinOrGem, string screenFrom)
    {
        // The shop is pushed and shown first, then the tab is chosen. With coinOrGem 1,
        // GemsOnClick receives screenFrom.
        PushMenu(m_MenuShop);

        if (coinOrGem == gem)
        {
            m_MenuShop.GemsOnClick(screenFrom);
        }
        else if (coinOrGem == coin)
        {
            m_MenuShop.CoinsOnClick(screenFrom);
        }
    }

    public override void DisplayFreeCoinsGemsMenu()
    {
        PushMenu(m_MenuFreeCoinGem);
    }
	
	public override void DisplayFriendsMenu()
	{
		PushMenu(m_MenuFriends);
	}
	
	public override void DisplayFacebookPopup()
	{
		PushMenu(m_FacebookPopup);
	}

	public override void DisplayFacebookPopupMainMenu()
	{
		PushMenu(m_FacebookPopupMainMenu);
	}
   
    public override void DisplayDaredevilPopup(bool hide)
    {
        // When hide is true the popup is layered with PushMenuNoHide and the menu under it stays
        // visible; when false, PushMenu hides that menu. The Santa, Skeleton and Moto popups below
        // follow the same mapping.
        if (hide)
        {
            PushMenuNoHide(m_DaredevilPopup);
        }
        else
        {
            PushMenu(m_DaredevilPopup);
        }
    }
    public override void DisplaySantaPopup(bool hide)
    {
        if (hide)
        {
            PushMenuNoHide(m_SantaPopup);
        }
        else
        {
            PushMenu(m_SantaPopup);
        }
    }
    public override void DisplaySkeletonPopup(bool hide)
    {
        if (hide)
        {
            PushMenuNoHide(m_SkeletonPopup);
        }
        else 
        {
            PushMenu(m_SkeletonPopup);
        }
    }

	public override void DisplayMotoPopup(bool hide)
	{
		if (hide)
		{
			PushMenuNoHide(m_MotoPopup);
		}
		else
		{
			PushMenu(m_MotoPopup);
		}
	}
	
	public override void DisplayMonthlyPopup()
	{
		PushMenu(m_MonthlyPopup);
	}

	public override void DisplayMenuWeeklyLeaderboardReward()
	{
		PushMenu(m_WeeklyLeaderboardReward);

	}
	
	public override void DisplayMenuTrophyScreen()
	{
		PushMenu(m_TrophyScreen);
	}
	
	public MenuTrophyScreen GetMenuTrophyScreen()
	{
		
		return m_TrophyScreen;
	}
	
	public override void DisplayMissionCompleteMenu(bool gotMysteryBox)
	{
        // Pops the top without re-showing the menu beneath. With a mystery box, the screen is only
        // recorded on the stack, so a later PopMenu(true) brings it up through ShowMenu.
        PopMenu(false);
        if (!gotMysteryBox)
        {
            PushMenu(m_MissionComplete);
        }
        else
        {
            PushDontShowMenu(m_MissionComplete);
        }
	}

    public override void DisplayMenuHighScore(bool gotMysteryBox)
    {
        // Same pop-then-push-or-record pattern as the mission complete screen.
        PopMenu(false);
        if (!gotMysteryBox)
        {
            PushMenu(m_MenuHighScore);
        }
        else
        {
            PushDontShowMenu(m_MenuHighScore);
        }
    }

    public override void DisplayMenuMysteryCard(bool gotSanta)
    {
        // Shop and character select are hidden directly, so they are gone even when
        // PushDontShowMenu, which hides nothing, records the card menu; CheckShop can show them
        // again later.
        m_MenuShop.Hide();
        m_MenuCharacterSelect.Hide();
        if (!gotSanta)
        {
            PushMenu(m_MenuMysteryCard);
        }
        else
        {
            PushDontShowMenu(m_MenuMysteryCard);
        }
    }

    public override void DisplayMenuMysteryCard()
    {
        m_MenuShop.Hide();
        m_MenuCharacterSelect.Hide();
        PushMenu(m_MenuMysteryCard);
    }

    public override void DisplayMenuMysteryCardPopup(bool hide)
    {
        // The mapping is the reverse of the other popups: hide false layers the popup over the
        // current menu, and hide true hides that menu.
        if (!hide)
        {
            PushMenuNoHide(m_MenuMysteryCardPopup);
        }
        else
        {
            PushMenu(m_MenuMysteryCardPopup);
        }
    }

    public override void DisplayMenuCardCharacterUnlock(Tokens.TokenType UnlockedCharacterType)
    {
        // The character is set before PushMenu calls Show, so the menu has it when it appears.
        m_MenuCardCharacterUnlock.SetCharacter(UnlockedCharacterType);
        PushMenu(m_MenuCardCharacterUnlock);
    }

    void PushDontShowMenu(IMenu menu)
    {
        // Neither hides the current top nor shows the new menu; pushing the menu already on top is
        // ignored.
        if (MenuStack.Count > 0)
        {
            IMenu currMenu = MenuStack.Peek();
            if (currMenu == menu)
                return;
        }
        MenuStack.Push(menu);
    }

    void PushMenu(IMenu menu)
    {
        // Only the top entry is checked for duplicates, so the same menu can sit lower in the
        // stack. The current top is hidden before the new menu is pushed and shown.
        if (MenuStack.Count > 0)
        {
            IMenu currMenu = MenuStack.Peek();
            if (currMenu == menu)
                return;

            if (currMenu != null)
                currMenu.Hide();
        }
        MenuStack.Push(menu);
        ShowMenu(menu);
    }

    void PushMenuNoHide(IMenu menu)
    {
        if (MenuStack.Count > 0)
        {
            IMenu currMenu = MenuStack.Peek();
            if (currMenu == menu)
                return;
        }
        MenuStack.Push(menu);
        ShowMenu(menu);
    }

    IEnumerator ShowMenuAfterSeconds(IMenu menu, float time)
    {
        yield return new WaitForSeconds(time);
        ShowMenu(menu);
    }

    void ShowMenu(IMenu menu)
    {
        // Every show resets the background, splat, filter and music to this menu's flags, so
        // popping back to a menu restores its own setup.
        if (menu.RequiresShadowBackground)
            ShadowBackgroundObject.SetActive(true);
        else
            ShadowBackgroundObject.SetActive(false);

		if ( menu.RequiresPaintSplat )
		{
			PaintSplat.SetActive( true );
		}
		else
		{
			PaintSplat.SetActive( false );
		}

        if (menu.RequiresAudioFilter)
            lowPassFilter.enabled = true;
        else
            lowPassFilter.enabled = false;

        if (menu.ShouldPlayMusic)
            GameAudioController.ResumeMusic();
        else
            GameAudioController.PauseMusic();

        menu.Show();
    }

    public override void PopMenu()
    {
        PopMenu(true);
    }

    public void CheckShop()
    {
        // Needs at least two entries. It pops the top to peek at the menu beneath, shows that menu
        // if its exact type is MenuShop or MenuCharacterSelect, then pushes the top back, leaving
        // the stack as it was.
        if (MenuStack.Count > 1)
        {
            IMenu tempMenu = MenuStack.Pop();
            IMenu currMenu = MenuStack.Peek();
            if(currMenu != null &&  currMenu.GetType() == typeof(MenuShop))
                m_MenuShop.Show();

            if (currMenu != null && currMenu.GetType() == typeof(MenuCharacterSelect))
                m_MenuCharacterSelect.Show();

            MenuStack.Push(tempMenu);
        }
    }
    public void ClearToMainMenu()
    {
        // Entries are dropped without calling Hide. With the stack empty, PushMenu hides nothing
        // and shows MenuMain2 once the first main menu has been shown.
        MenuStack.Clear();
        DisplayMainMenu();
    }

    public void ResetPlay()
    {
        m_MenuPlay.Reset();
    }

    public void PopMenu(bool showNextMenu)
    {
        // An empty stack does nothing. The popped menu is always hidden; the menu beneath is
        // re-shown only when showNextMenu is true, and the no-argument PopMenu passes true.
        if (MenuStack.Count > 0)
        {
            IMenu poppedMenu = MenuStack.Pop();

            if (poppedMenu != null)
                poppedMenu.Hide();

            if (showNextMenu)
            {
                if (MenuStack.Count > 0)
                {
                    poppedMenu = MenuStack.Peek();
                    
                    if (poppedMenu != null)
                        ShowMenu(poppedMenu);
                }
                else
                {
                    // Reached when the last menu is popped with showNextMenu.
                    Application.Quit();
                    // Uh... no menus.
                }
            }
        }
    }

    public void SetPlayResumeCountdown()
    {
        // The coroutine runs on MenuPlay, so it follows that object's lifetime.
        m_MenuPlay.StartCoroutine(m_MenuPlay.WaitForPauseResume());
    }

    public void OnShowDynamicAdvert()
    {
    }
    public void OnDestroyDynamicAdvert()
    {
    }

    public void SendNotification(string title, string message)
    {
        m_MenuPlay.ShowNotification(title, message);
    }

    public void SendLetterNotification()
    {
        m_MenuPlay.DisplayLetterNotification();
    }

    public void OnDeathOccurred()
    {
        m_MenuPlay.HidePauseButton();
    }

    public void OnHideStartingConsumables()
    {
        m_MenuPlay.ShowPause();
    }

    public void OnResurrectionUsed()
    {
        // Each resurrection adds one unit of progress to Revive missions and Resurrect
        // achievements.
        Mission.AddProgressToMissions( MissionType.Revive, 1.0f );
        Achievements.AddProgressToAchievements( AchievementType.Resurrect, 1.0f);
    }

    public void OpenResurrectionMenu()
    {
        PushMenu(m_MenuResurrection);
    }

    public void OpenResurrectionWhiteBack()
    {
        // Activated before the fade-in starts, so the tween is visible.
        ResurrectionWhiteBack.SetActive(true);
        StartCoroutine(TweenAlpha(ResurrectionWhiteBack, 0.0f, 1.0f, 0.2f, null));
    }

    IEnumerator TweenAlpha(GameObject go, float startAlpha, float endAlpha, float time, System.Action onComplete)
    {
        // Alpha moves by (start − end) / time per second. From 0 to 1 over 0.2 s that is 5 per
        // second, about 0.083 per frame at 60 fps. Time counts only outside Pause, and leaving
        // both Playing and Pause ends the tween at once without calling onComplete.
        float timeToWait = time;
        float t = 0.0f;

        Color col = go.GetComponent<tk2dSprite>().color;
        col.a = startAlpha;

        while (t < timeToWait)
        {
            if (GameData.GameState != GameState.Pause)
                t += Time.deltaTime;

            if (GameData.GameState != GameState.Playing && GameData.GameState != GameState.Pause)
                yield break;

            col.a -= ((startAlpha - endAlpha) / timeToWait) * Time.deltaTime;
            go.GetComponent<tk2dSprite>().color = col;
            yield return new WaitForEndOfFrame();
        }

        if(onComplete != null)
            onComplete();
    }

    public void CloseResurrectionWhiteBack()
    {
        // Deactivation waits for the completion callback, so the fade-out plays first; an
        // interrupted tween leaves the object active.
        StartCoroutine(TweenAlpha(ResurrectionWhiteBack, 1.0f, 0.0f, 0.2f,
                                  delegate() { ResurrectionWhiteBack.SetActive(false); }));
    }

    public void UpdateCoinDisplay()
    {
        // This method and those down to TapGlider only forward to the MenuPlay found in Awake.
        m_MenuPlay.UpdateCoinDisplay();
    }
	
	public void UpdateMultiplier()
	{
		m_MenuPlay.UpdateMultiplier();
	}

    public void UpdateGliderDisplay(PlayerState currentState,float timeRemaining)
    {
        m_MenuPlay.UpdateGliderDisplay(currentState, timeRemaining);
    }

    public void ShowGliderDisplay()
    {
        m_MenuPlay.ShowGliderMeter();
    }

    public void ShowTapGlider()
    {
        m_MenuPlay.ShowHillTutorial();
    }

    public void HideTapGlider()
    {
        m_MenuPlay.HideHillTutorial();
    }

    public void ShowTiltGlider()
    {
        m_MenuPlay.ShowGliderTutorial();
    }

    public void HiderTiltGlider()
    {
        m_MenuPlay.HideGliderTutorial();
    }

    public void HideGliderMeter()
    {
        m_MenuPlay.HideGliderMeter();
    }

    public void ShowDeathRocketTilt()
    {
        m_MenuPlay.ShowDeathRocketTilt();
    }

    public void HideDeathRocketTilt()
    {
        m_MenuPlay.HideDeathRocketTilt();
    }

    public void TapGlider(PlayerState currentState)
    {
        m_MenuPlay.TapGlider(currentState);
    }

    public void OnDeathMenuShow(bool gotMysteryBox)
    {
        // Same pattern as DisplayMissionCompleteMenu: DisplayLevelEndMenu pushes MenuDeath, and
        // with a mystery box it is only recorded on the stack.
        PopMenu(false);
        if (!gotMysteryBox)
        {
            DisplayLevelEndMenu();
        }
        else
        {
            PushDontShowMenu(m_MenuDeath);
        }
    }

    public void PlayGame()
    {
        // Options are reloaded before the run starts. csGranRun is found anew on each call, and
        // the play menu is pushed after StartNewGame.
        LoadGameData();
        csGranRun gran = FindObjectOfType(typeof(csGranRun)) as csGranRun;
        gran.StartNewGame();
        DisplayPlayMenu();
    }

    public void RestartGame()
    {
        // Unlike PlayGame, no menu is pushed here.
        LoadGameData();
        csGranRun gran = FindObjectOfType(typeof(csGranRun)) as csGranRun;
        gran.RunAgain();
    }

    public void EndGame()
    {
        // Sets the game state to MainMenu after csGranRun ends the run; the menu stack is left
        // unchanged.
        csGranRun gran = FindObjectOfType(typeof(csGranRun)) as csGranRun;
        gran.EndGame();
        GameData.GameState = GameState.MainMenu;
    }

}
