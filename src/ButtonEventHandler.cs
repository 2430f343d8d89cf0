/*
 * Raises onTouchUpInside on each OnClick of its tk2dUIItem, which RequireComponent ensures exists.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(tk2dUIItem))]
public class ButtonEventHandler : MonoBehaviour
{
	public event EventHandler onTouchUpInside;

	void Awake()
	{
		GetComponent<tk2dUIItem>().OnClick += OnClick;
	}

	void OnClick()
	{
		if (onTouchUpInside != null)
			onTouchUpInside(this, EventArgs.Empty);
	}
}
