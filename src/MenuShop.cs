/*
 * Runs the shop menu: it shows coin and gem balances, lets the player spend coins on consumables
 * and powerup upgrades, and sends real-money packs to the in-app purchase service. Each
 * serializable item class owns its own labels and buy button, and its click is passed to MenuShop
 * through an event. Start wires the buttons and events, and fills in every item. Show refreshes
 * the in-app prices and the consumable counts. PurchaseItem checks the balance with CanAfford,
 * changes GameData, copies the new values into PlayerData, and then redraws the balance text.
 */
using UnityEngine;
using System.Collections;
using DalvaTra;
using AVAds;
using AVInAppPurchases;
using System;
using static BMXCharacterBikeIds;

public class MenuShop : IMenu
{
    /// <summary>
    /// A real-money pack whose price and label come from the AVAppConstants.InAppPurchases entry at
    /// inAppArrayPos.
    /// </summary>
    [System.Serializable]
    public class InAppItem
    {
        /// <summary>
        /// Index into AVAppConstants.InAppPurchases; it is the value passed to PurchaseInApp on a
        /// click.
        /// </summary>
        public int inAppArrayPos;
        public tk2dTextMesh PriceTextFront;
        public tk2dTextMesh PriceTextBack;
        public tk2dTextMesh DescriptionText;
        public tk2dUIItem BuyButton;
        /// <summary>
        /// MenuShop.Start subscribes PurchaseInApp here before any click can arrive, so invoking
        /// the event without a null check relies on that wiring.
        /// </summary>
        public event Action<int> PurchaseInApp;

        //assigns values for the In app items
        public void SetPriceAndDescription()
        {
            string price = AVAppConstants.InAppPurchases[inAppArrayPos].Price;
            // An empty price string leaves whatever price text is already on the labels, so the
            // front and back labels change only when a price is available.
            if (price != string.Empty)
            {
                PriceTextFront.text = AVAppConstants.InAppPurchases[inAppArrayPos].Price;
                PriceTextBack.text = PriceTextFront.text;
            }
            DescriptionText.text = AVAppConstants.InAppPurchases[inAppArrayPos].Display;
        }

        public void BuyButtonOnClick()
        {
            // Raises the event with this item's array index rather than calling the store, so the
            // request itself goes through MenuShop.PurchaseInApp.
            PurchaseInApp(inAppArrayPos);
        }
    }

    //class for resource packs
    [System.Serializable]
    public class ResourceItem
    {
        /// <summary>
        /// A character pack: its button shows "BOUGHT" or "INFO" based on whether the character
        /// with CharacterId is unlocked, rather than showing a price.
        /// </summary>
        public int inAppArrayPos;
        public tk2dTextMesh PriceTextFront;
        public tk2dTextMesh PriceTextBack;
        public tk2dUIItem BuyButton;
        public Characters CharacterId;

        // assigns values for the In app items
        public void SetPriceAndDescription()
        {
            // The label is decided from the unlock state, not from the store entry, so an unlocked
            // character reads "BOUGHT" even without a purchase event.
            if (CharacterData.GetDataForID((int)CharacterId).IsUnlocked(0))
            {
                PriceTextFront.text = "BOUGHT";
                PriceTextBack.text = PriceTextFront.text;
            }
            else
            {
                PriceTextFront.text = "INFO";
                PriceTextBack.text = PriceTextFront.text;
            }

            // Adds a handler on each call; Start calls this once per item, and later purchase
            // events turn the labels to "BOUGHT" through InAppBought.
            AVAppConstants.InAppPurchases[inAppArrayPos].OnBought += new InAppBoughtFunction(InAppBought);
        }

        //button presed detect
        public void BuyButtonOnClick()
        {

            Purchase();
            
        }

        void InAppBought()
        {
            PriceTextFront.text = "BOUGHT";
            PriceTextBack.text = PriceTextFront.text;
        }
        public void Purchase()
        {
            // For a locked character this opens the popup through NMenuManager; for an unlocked
            // one the click does nothing.
            if (!CharacterData.GetDataForID((int)CharacterId).IsUnlocked(0))
            {
                NMenuManager.Manager.DisplayDaredevilPopup(true);
            }
        }
    }

    //class for non-resource Consumable items
    [System.Serializable]
    public class ShopConsumable
    {
        /// <summary>
        /// A coin-priced consumable whose price is read from PlayerData and whose owned count is
        /// read from GameData, selected by itemType.
        /// </summary>
        public ItemType itemType;
        public tk2dTextMesh PriceTextFront;
        public tk2dTextMesh PriceTextBack;
        public tk2dTextMesh DescriptionText;
        public tk2dUIItem BuyButton;
        public tk2dTextMesh itemAmount;
        public event Action<ItemType> PurchaseItem;

        //sets the values for the game items
        public void SetPriceAndDescription()
        {
            // Stays 0 for any itemType the switch does not list, so such an item shows a price of
            // "0".
            int item = 0;


            switch (itemType)
            {
                case ItemType.Helmet:
                    item = PlayerData.HelmetPrice;
                    break;
                case ItemType.BonusBlast:
                    item = PlayerData.DeathRockePrice;
                    break;
                case ItemType.SuperBoost:
                    item = PlayerData.SuperBoostPrice;
                    break;
                case ItemType.MysteryCard:
                    item = PlayerData.MysteryCardPrice;
                    break;
            }

            // "N0" adds group separators with no decimals, so a price of 12500 shows as "12,500"
            // in a culture that uses commas.
            PriceTextBack.text = item.ToString("N0");
            PriceTextFront.text = PriceTextBack.text;
            SetAmount();
        }

        //sets the text for the amount of game items
        public void SetAmount()
        {
            // MysteryCard has no case here, so its amount label always reads 0.
            int items = 0;

           switch (itemType)
                {
                    case ItemType.Helmet:
                        items = GameData.HelmetQuantity;
                        break;
                    case ItemType.BonusBlast:
                        items = GameData.DeathRocketQuantity;
                        break;
                    case ItemType.SuperBoost:
                        items = GameData.SuperBoostQuantity;
                        break;
                  
                }
            
            itemAmount.text = items.ToString("N0");
            // Shrinks three-digit counts so they fit: 150 owned gives a scale of 0.7, and 99 or
            // fewer gives full scale.
            if (items > 99)
            {
                itemAmount.transform.localScale = Vector3.one * 0.7f;
            }
            else
            {
                itemAmount.transform.localScale = Vector3.one;
            }
        }

        //button pressed dection
        public void BuyButtonOnClick()
        {
            // The MenuShop handler runs synchronously and updates GameData first, so SetAmount
            // then reads the new quantity.
            PurchaseItem(itemType);
            SetAmount();
        }
    }

    //class for non-resource powerup items
    [System.Serializable]
    public class ShopPowerup
    {
        /// <summary>
        /// A levelled powerup: the price is the entry in the type's price array at the current
        /// level, and the level is also shown as a row of filled sprites.
        /// </summary>
        public ItemType itemType;
        public tk2dTextMesh PriceTextFront;
        public tk2dTextMesh PriceTextBack;
        public tk2dTextMesh LevelText;
        public tk2dTextMesh DurationText;
        public tk2dUIItem BuyButton;
        /// <summary>
        /// Pips that are switched on for each level reached; index i is shown when i is below the
        /// current level.
        /// </summary>
        public tk2dSprite[] FullLevels;
        public event Action<ItemType> PurchaseItem;


        // sets the values for the power up items
        public void SetPriceAndDescription()
        {
            int item = 0;
            int level = 0;
            float duration = 0;
            bool maxItem = false;


            switch (itemType)
            {
                case ItemType.Magnet:
                    // A level equal to or above the price array length means every upgrade is
                    // bought. With five prices, levels 0 to 4 show a price and level 5 shows
                    // "Max".
                    if (GameData.MagnetLevel < PlayerData.MagnetPrices.Length)
                    {
                        item = PlayerData.MagnetPrices[GameData.MagnetLevel];
                    }
                    else
                    {
                        maxItem = true;
                    }
                    level = GameData.MagnetLevel;
                    duration = PlayerData.MagnetLengths[GameData.MagnetLevel];
                    break;
                case ItemType.Glider:
                    if (GameData.GliderLevel < PlayerData.GliderPrices.Length)
                    {
                        item = PlayerData.GliderPrices[GameData.GliderLevel];
                    }
                    else
                    {
                        maxItem = true;
                    }
                    level = GameData.GliderLevel;
                    duration = PlayerData.GliderLengths[GameData.GliderLevel];
                    break;
                case ItemType.Double_Jump:
                    if (GameData.DoubleJumpLevel < PlayerData.DoubleJumpPrices.Length)
                    {
                        item = PlayerData.DoubleJumpPrices[GameData.DoubleJumpLevel];
                    }
                    else
                    {
                        maxItem = true;
                    }
                    level = GameData.DoubleJumpLevel;
                    duration = PlayerData.DoubleJumpLengths[GameData.DoubleJumpLevel];
                    break;
                case ItemType.Score_Doubler:
                    if (GameData.ScoreDoublerLevel < PlayerData.ScoreDoublerPrices.Length)
                    {
                        item = PlayerData.ScoreDoublerPrices[GameData.ScoreDoublerLevel];
                    }
                    else
                    {
                        maxItem = true;
                    }
                    level = GameData.ScoreDoublerLevel;
                    duration = PlayerData.ScoreDoublerLengths[GameData.ScoreDoublerLevel];
                    break;

            }

            // Both labels show the same text, either the formatted price or "Max".
            if (!maxItem)
            {
                PriceTextBack.text = item.ToString("N0");
                PriceTextFront.text = PriceTextBack.text;
                
            }
            else
            {
                PriceTextBack.text = "Max";
                PriceTextFront.text = PriceTextBack.text;
            }

            // Example: at level 2, FullLevels[0] and FullLevels[1] are active and every later pip
            // is hidden.
            for (int i = 0; i < FullLevels.Length; i++)
            {
                if (i < level)
                {
                    FullLevels[i].gameObject.SetActive(true);
                }
                else
                {
                    FullLevels[i].gameObject.SetActive(false);
                }
            }

            LevelText.text = "Level " + level;
            // The duration value read in the switch is not displayed; the duration label is always
            // cleared.
            DurationText.text = string.Empty;
        }

        //button pressed detection
        public void BuyButtonOnClick()
        {
            PurchaseItem(itemType);
            // Redraws the price, pips and level after the handler may have raised the level.
            SetPriceAndDescription();
        }
    }

    //enum of all the items that can be purchased
    public enum ItemType
    {
        /// <summary>
        /// Unity stores serialized enum fields by their integer value, so reordering or inserting
        /// members changes what the inspector-set itemType fields refer to.
        /// </summary>
        SuperBoost,
        Helmet,
        BonusBlast,
        Magnet,
        Double_Jump,
        Score_Doubler,
        Glider,
        MysteryCard
    }

    //array of the conumable items
    public ShopConsumable[] ConsumableItems;
    //array of the resource items that take up character slot
    public ResourceItem[] ResourceItems;

    //array of inapp items
    public InAppItem[] InAppItems;
    //array of power up items
    public ShopPowerup[] PowerupItems;

    /// <summary>
    /// Its click asks the in-app service to restore purchases.
    /// </summary>
    public tk2dUIItem RestorePurchaseButton;



    /// <summary>
    /// Checked by BackButtonOnClick so that a second back press during a hide starts no second
    /// coroutine.
    /// </summary>
    bool m_Animating = false;

    //In-screen general UI elements
    public tk2dTextMesh CoinAmount;
    public tk2dTextMesh GemAmount;

    //button for selecting the resource items UI
    public tk2dUIItem ResourcePack;

    //button for to go back to the main menu
    public tk2dUIItem Back;

    //button to bring up the in-app panel
    public tk2dUIItem InApps;

    //button to bring up the power up panel
    public tk2dUIItem Powerups;

    /// <summary>
    /// Its click plays a rewarded video through AVUnityAdsManager.
    /// </summary>
    public tk2dUIItem FreeCoinGems;

    //button for to display the coin packs
    public tk2dUIItem Coins;
    public tk2dUIItem Gems;
    public tk2dUIItem Coins1;
    public tk2dUIItem Coins2;
    public tk2dUIItem Coins3;
    public tk2dUIItem Gems1;
    public tk2dUIItem Gems2;
    public tk2dUIItem Gems3;

    //refernce to the powerup panel for displaying and not
    public GameObject PowerupScroll;
    public GameObject InAppScroll;

    /// <summary>
    /// Set to a fixed scroll fraction by InAppsOnClick, CoinsOnClick and GemsOnClick without
    /// raising scroll events.
    /// </summary>
    public tk2dUIScrollableArea InAppScrollArea;
    /// <summary>
    /// Static, so it holds the label from the most recent CoinsOnClick or GemsOnClick call; the
    /// overloads without arguments pass "Shop Screen".
    /// </summary>
    public static string InAppFrom = "Shop Screen";



    // Use this for initialization
    void Start()
    {
        //registers the buttons with the values above
        Back.OnClick += BackButtonOnClick;
        RestorePurchaseButton.OnClick += RestorePurchaseOnClick;
        InApps.OnClick += InAppsOnClick;
        Powerups.OnClick += PowerupsOnClick;
        FreeCoinGems.OnClick += FreeCoinGemsOnClick;
        Coins.OnClick += CoinsOnClick;
        Gems.OnClick += GemsOnClick;

        // For each consumable, the button is wired to the item and the item's event to
        // MenuShop.PurchaseItem before the labels are first filled.
        for (int i = 0; i < ConsumableItems.Length; i++)
        {
            ConsumableItems[i].BuyButton.OnClick += ConsumableItems[i].BuyButtonOnClick;
            ConsumableItems[i].PurchaseItem += PurchaseItem;
            ConsumableItems[i].SetPriceAndDescription();
        }

        // In-app items route clicks through their own PurchaseInApp event to
        // MenuShop.PurchaseInApp.
        for (int i = 0; i < InAppItems.Length; i++)
        {
            InAppItems[i].BuyButton.OnClick += InAppItems[i].BuyButtonOnClick;
            InAppItems[i].PurchaseInApp += PurchaseInApp;
            InAppItems[i].SetPriceAndDescription();
        }


        //registers the button sfor the resource items
        for (int i = 0; i < ResourceItems.Length; i++)
        {
            // Resource items raise no event; their clicks are handled inside the item.
            ResourceItems[i].BuyButton.OnClick += ResourceItems[i].BuyButtonOnClick;
            ResourceItems[i].SetPriceAndDescription();
        }
		
		 //registers the buttons for the powerup items
        for (int i = 0; i < PowerupItems.Length; i++)
        {
            // Powerups share the PurchaseItem handler with consumables; the handler's switch on
            // ItemType tells them apart.
            PowerupItems[i].BuyButton.OnClick += PowerupItems[i].BuyButtonOnClick;
            PowerupItems[i].PurchaseItem += PurchaseItem;
            PowerupItems[i].SetPriceAndDescription();
        }
    }

    public void Update()
    {
        // Rewrites the balance labels every frame, so changes made outside this menu still show.
        UpdateCoinGem();
    }


    /// <summary>
    /// Called each time the menu opens. In-app prices are read again here, so a price that was
    /// empty at Start shows once it is set.
    /// </summary>
    public override void Show()
    {     
        base.Show();

        // update coin and gem values on main menu
        if (isActiveAndEnabled)
        {
            // Only runs when the component is active and enabled after base.Show; otherwise Update
            // refreshes the balances once it is running.
            UpdateCoinGem();
        }
        //set the text values for In app packs
        for (int i = 0; i < InAppItems.Length; i++)
        {
            InAppItems[i].SetPriceAndDescription();
        }

        //set amounts for consumables
        for (int i = 0; i < ConsumableItems.Length; i++)
        {
            // Only the counts are refreshed here; consumable prices are set once in Start.
            ConsumableItems[i].SetAmount();
        }

        // Paired with HideBanner in Hide, so the banner is visible only while the shop is open.
        AVAdMobManager.Instance.ShowBanner();
    }


    void UpdateCoinGem()
    {
        CoinAmount.text = GameData.CoinsToSpend.ToString("N0");
        GemAmount.text = GameData.GemsToSpend.ToString("N0");
    }

    //activates the purchase for in app items
    void PurchaseInApp(int inappType)
    {
        // The index is the InAppItem's inAppArrayPos; the outcome arrives later through the
        // entry's OnBought event, not through this call.
        AVInAppUnity.Instance.RequestPurchase(AVAppConstants.InAppPurchases[inappType]);
    }

    /// <summary>
    /// Returns whether the balance covers the price. On a shortfall it opens the in-app panel at
    /// the coin or gem scroll position as a side effect. Each caller here passes true, so coins are
    /// the only currency checked.
    /// </summary>
    bool CanAfford(bool coinNotGem, float price)
    {
        if (coinNotGem)
        {
            if (GameData.CoinsToSpend >= price)
            {
                return true;
            }
            else
            {
                CoinsOnClick();
                return false;
            }
        }
        else
        {
            if (GameData.GemsToSpend >= price)
            {
                return true;
            }
            else
            {
                GemsOnClick();
                return false;
            }
        }
    }

    //powerup purchase detecttion
    void PurchaseItem(ItemType itemType)
    {
        // Every branch checks affordability before changing anything, so a failed check changes no
        // balance or count.
        switch (itemType)
        {
            case ItemType.BonusBlast:
                // Example: with 300 coins and a price of 250, the check passes, 50 coins remain,
                // and the rocket count goes from n to n+1.
                if (CanAfford(true, PlayerData.DeathRockePrice))
                {
                    GameData.CoinsToSpend -= PlayerData.DeathRockePrice;

                    GameData.DeathRocketQuantity++;
                    // PlayerData receives the new count, so the runtime value in GameData and its
                    // PlayerData copy stay equal.
                    PlayerData.DeathRocket = GameData.DeathRocketQuantity;

					Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1);
                    GoogleAnalytics.Instance.LogEvent("Boost", "Bought", "Bonus Blast", 1);

                    Achievements.AddProgressToAchievements(AchievementType.BuyConsumable, 1);
                }
                break;
            case ItemType.SuperBoost:
                if (CanAfford(true, PlayerData.SuperBoostPrice))
                {
                    GameData.CoinsToSpend -= PlayerData.SuperBoostPrice;

                    GameData.SuperBoostQuantity++;
                    PlayerData.SuperBoost = GameData.SuperBoostQuantity;

					Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1);
                    GoogleAnalytics.Instance.LogEvent("Boost", "Bought", "Helicopter", 1);

                    Achievements.AddProgressToAchievements(AchievementType.BuyConsumable, 1);
                }
                break;
            case ItemType.Helmet:
                if (CanAfford(true, PlayerData.HelmetPrice))
                {
                    GameData.CoinsToSpend -= PlayerData.HelmetPrice;

                    GameData.HelmetQuantity++;
                    PlayerData.Helmet = GameData.HelmetQuantity;

					Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1);
                    GoogleAnalytics.Instance.LogEvent("Boost", "Bought", "Helmet", 1);
                    Achievements.AddProgressToAchievements(AchievementType.BuyConsumable, 1);
                }
                break;
            case ItemType.MysteryCard:
                // Only the coins are taken here; opening the card menu is the whole purchase, with
                // no mission, analytics or achievement progress.
                if (CanAfford(true, PlayerData.MysteryCardPrice))
                {
                    GameData.CoinsToSpend -= PlayerData.MysteryCardPrice;
                    NMenuManager.Manager.DisplayMenuMysteryCard();
                }
                break;
            case ItemType.Magnet:
                // The level test runs first, so the price array is never indexed at the maximum
                // level. Example: with five prices and level 4, 4 <= 4 passes, MagnetPrices[4] is
                // charged and the level becomes 5.
                if (GameData.MagnetLevel <= PlayerData.MagnetPrices.Length - 1 && CanAfford(true, PlayerData.MagnetPrices[GameData.MagnetLevel]))
                {
                    GameData.CoinsToSpend -= PlayerData.MagnetPrices[GameData.MagnetLevel];

                    GameData.MagnetLevel++;
                    PlayerData.Magnet = GameData.MagnetLevel;

					Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1);
                    GoogleAnalytics.Instance.LogEvent("Powerup", "Magnet", "Level " + GameData.MagnetLevel, 1);

                    // The achievement counts only the upgrade that reaches the top level: level 5
                    // with five prices meets the test, and lower levels do not.
                    if (GameData.MagnetLevel >= PlayerData.MagnetPrices.Length)
                        Achievements.AddProgressToAchievements(AchievementType.UpgradePowerup, 1);
                }
                break;
            case ItemType.Glider:
                if (GameData.GliderLevel <= PlayerData.GliderPrices.Length - 1 && CanAfford(true, PlayerData.GliderPrices[GameData.GliderLevel]))
                {
                    GameData.CoinsToSpend -= PlayerData.GliderPrices[GameData.GliderLevel];

                    GameData.GliderLevel++;
                    PlayerData.Glider = GameData.GliderLevel;

					Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1);
                    GoogleAnalytics.Instance.LogEvent("Powerup", "Glider", "Level " + GameData.GliderLevel, 1);

                    if (GameData.GliderLevel >= PlayerData.GliderPrices.Length)
                        Achievements.AddProgressToAchievements(AchievementType.UpgradePowerup, 1);
                }
                break;
            case ItemType.Double_Jump:
                if (GameData.DoubleJumpLevel <= PlayerData.DoubleJumpPrices.Length - 1 && CanAfford(true, PlayerData.DoubleJumpPrices[GameData.DoubleJumpLevel]))
                {
                    GameData.CoinsToSpend -= PlayerData.DoubleJumpPrices[GameData.DoubleJumpLevel];

                    GameData.DoubleJumpLevel++;
                    PlayerData.DoubleJump = GameData.DoubleJumpLevel;

					Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1);
                    GoogleAnalytics.Instance.LogEvent("Powerup", "Double Jump", "Level " + GameData.DoubleJumpLevel, 1);

                    if (GameData.DoubleJumpLevel >= PlayerData.DoubleJumpPrices.Length)
                        Achievements.AddProgressToAchievements(AchievementType.UpgradePowerup, 1);
                }
                break;            
            case ItemType.Score_Doubler:
                if (GameData.ScoreDoublerLevel <= PlayerData.ScoreDoublerPrices.Length - 1 && CanAfford(true, PlayerData.ScoreDoublerPrices[GameData.ScoreDoublerLevel]))
                {
                    GameData.CoinsToSpend -= PlayerData.ScoreDoublerPrices[GameData.ScoreDoublerLevel];

                    GameData.ScoreDoublerLevel++;
                    PlayerData.ScoreDoubler = GameData.ScoreDoublerLevel;

					Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1);
                    GoogleAnalytics.Instance.LogEvent("Powerup", "Score Doubler", "Level " + GameData.ScoreDoublerLevel, 1);

                    if (GameData.ScoreDoublerLevel >= PlayerData.ScoreDoublerPrices.Length)
                        Achievements.AddProgressToAchievements(AchievementType.UpgradePowerup, 1);
                }
                break;
        }

        // Runs for every item type and also when nothing was bought, copying the coin balance into
        // PlayerData and redrawing the labels.
        PlayerData.Coins = GameData.CoinsToSpend;
        UpdateCoinGem();
    }

    public override void OnBackButtonPressed()
    {
        BackButtonOnClick();
    }

    /// <summary>
    /// There is no yield before finishAction, so the callback and the PopMenu it carries run during
    /// the StartCoroutine call, and m_Animating is already false by then.
    /// </summary>
    IEnumerator AnimatedHide(Action finishAction)
    {
        m_Animating = true;

        m_Animating = false;
        finishAction();

        yield break;
    }

    //bacj to main menu
    void BackButtonOnClick()
    {
        // Only the first press while not animating plays the sound and pops the menu.
        if (!m_Animating)
        {
            GameAudioController.PlayMenuBack();
            StartCoroutine(AnimatedHide(() =>
            {
                NMenuManager.Manager.PopMenu();
            }));
        }
    }

    //restore purchase
    void RestorePurchaseOnClick()
    {
        // The results come back through the service and the entries' OnBought events, which
        // ResourceItem uses to show "BOUGHT".
        AVInAppUnity.Instance.RestorePurchases();
    }

    // show video ad for free coins
    void FreeCoinGemsOnClick()
    {
        // "1000coins" is the placement string handed to the ad manager; any reward is handled
        // outside this class.
        AVUnityAdsManager.Instance.ShowVideo("1000coins");
    }

    public void CoinsOnClick()
    {
        // Uses "Shop Screen" as the source label, which is the same as InAppFrom's initial value.
        CoinsOnClick("Shop Screen");
    }

    public void GemsOnClick()
    {
        GemsOnClick("Shop Screen");
    }

    //display the In app panel with menu prompt or not
    public void CoinsOnClick(string screenFrom)
    {
        InAppFrom = screenFrom;
        InAppsOnClick();
        // InAppsOnClick resets the scroll to 0 first, and this call then moves it to 0.76 of the
        // range; GemsOnClick moves it to 0.24.
        InAppScrollArea.SetScrollPercentWithoutEvent(0.76f);
    }

    //display the In app panel with menu prompt or not
    public void GemsOnClick(string screenFrom)
    {
        InAppFrom = screenFrom;
        InAppsOnClick();
        InAppScrollArea.SetScrollPercentWithoutEvent(0.24f);
    }

    //Displays the powerups panel
    void PowerupsOnClick()
    {
        // The powerup and in-app panels are mutually exclusive: each click enables one and
        // disables the other.
        PowerupScroll.SetActive(true);
        InAppScroll.SetActive(false);
    }

    //displays the In app panel
    void InAppsOnClick()
    {
        // The scroll is set to 0 before the panel is enabled, so each opening starts at the top
        // unless a caller sets it afterwards.
        InAppScrollArea.SetScrollPercentWithoutEvent(0f);
        PowerupScroll.SetActive(false);
        InAppScroll.SetActive(true);
    }

 //hide the banner when the screen goes away
    public override void Hide()
    {
        // The banner is hidden before base.Hide runs.
        AVAdMobManager.Instance.HideBanner();
        base.Hide();
    }
}
