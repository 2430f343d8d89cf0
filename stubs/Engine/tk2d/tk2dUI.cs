// Stand-in for 2D Toolkit's UI items (tk2dUIItem, tk2dUIBaseItemControl, tk2dUIToggleButton, tk2dUIScrollableArea),
// with only what Bike Blast's scripts use. The host taps a button with tk2dUIItem.Tap().
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;

	public void Tap()
	{
		if (gameObject.activeInHierarchy && OnClick != null)
			OnClick();
	}
}

public class tk2dUIBaseItemControl : MonoBehaviour
{
	public tk2dUIItem uiItem;
}

public class tk2dUIToggleButton : tk2dUIBaseItemControl
{
	public event Action<tk2dUIToggleButton> OnToggle;

	tk2dUIItem m_Hooked;

	public void SetOn(bool on)
	{
	}

	void OnEnable()
	{
		Hook();
	}

	void Start()
	{
		Hook();
	}

	void OnDisable()
	{
		if (m_Hooked != null)
			m_Hooked.OnClick -= Toggle;
		m_Hooked = null;
	}

	void Hook()
	{
		if (!uiItem)
			uiItem = GetComponent<tk2dUIItem>();
		if (m_Hooked == null && uiItem)
		{
			m_Hooked = uiItem;
			uiItem.OnClick += Toggle;
		}
	}

	/// <summary>
	/// Raises OnToggle without flipping any on or off state, where 2D Toolkit's toggle button flips
	/// IsOn on each click first.
	/// </summary>
	void Toggle()
	{
		if (OnToggle != null)
			OnToggle(this);
	}
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public float ContentLength, VisibleAreaLength;

	float m_Value;

	public float Value
	{
		get { return m_Value; }
		set { m_Value = value > 0f ? (value < 1f ? value : 1f) : 0f; }
	}

	public void SetScrollPercentWithoutEvent(float percent)
	{
		Value = percent;
	}
}
