/*
 * An abstract set of calls a menu manager must provide: one to display each menu or popup, plus
 * PopMenu. IMenu and GamePlayer call methods with these names on NMenuManager.Manager, such as
 * PopMenu, DisplayFacebookPopup and DisplayMenuHighScore.
 */
using UnityEngine;

public abstract class IMenuManager : MonoBehaviour
{
	public abstract void DisplayMainMenu();
	public abstract void DisplayCharacterSelect();
	public abstract void DisplayNotEnoughGemsMenu();
	public abstract void HideNotEnoughGemsMenu();
	public abstract void DisplaySettingsMenu();
	public abstract void DisplayDailyTaskMenu();
	public abstract void DisplayLevelEndMenu();
	public abstract void DisplayMissionsMenu();
	public abstract void DisplayMoreCoinsMenu();
	public abstract void DisplayPauseMenu();
	public abstract void DisplayPlayMenu();
	public abstract void DisplayShopMenu(int coinOrGem, string screenFrom);
	public abstract void DisplayFreeCoinsGemsMenu();
	public abstract void DisplayFriendsMenu();
	public abstract void DisplayFacebookPopup();
	public abstract void DisplayFacebookPopupMainMenu();
	public abstract void DisplayDaredevilPopup(bool hide);
	public abstract void DisplaySantaPopup(bool hide);
	public abstract void DisplaySkeletonPopup(bool hide);
	public abstract void DisplayMotoPopup(bool hide);
	public abstract void DisplayMonthlyPopup();
	public abstract void DisplayMenuWeeklyLeaderboardReward();
	public abstract void DisplayMenuTrophyScreen();
	public abstract void DisplayMissionCompleteMenu(bool gotMysteryBox);
	public abstract void DisplayMenuHighScore(bool gotMysteryBox);
	public abstract void DisplayMenuMysteryCard(bool gotSanta);
	/// <summary>
	/// Overloads the bool version above, so a concrete manager must implement both.
	/// </summary>
	public abstract void DisplayMenuMysteryCard();
	public abstract void DisplayMenuMysteryCardPopup(bool hide);
	public abstract void DisplayMenuCardCharacterUnlock(Tokens.TokenType UnlockedCharacterType);
	public abstract void PopMenu();
}
