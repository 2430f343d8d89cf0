/*
 * Base for every menu: Show and Hide switch its Panel object, and the back button calls PopMenu on
 * NMenuManager.Manager.
 */
using UnityEngine;

public abstract class IMenu : MonoBehaviour
{
	public const float TWEEN_POSITION_TIME = 0.3f;

	public GameObject Panel;
	public bool RequiresShadowBackground, RequiresPaintSplat, RequiresAudioFilter, ShouldPlayMusic;

	public virtual void Show()
	{
		Panel.SetActive(true);
	}

	public virtual void Hide()
	{
		Panel.SetActive(false);
	}

	public bool IsPanelShowing()
	{
		// Reads the Panel's own flag and ignores its parents.
		return Panel.activeSelf;
	}

	public virtual void OnBackButtonPressed()
	{
		NMenuManager.Manager.PopMenu();
	}

	public virtual void StartCameraTransition()
	{
	}
}
