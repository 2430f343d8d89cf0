/*
 * Popup that sells one in-app purchase, the entry at index 9 of AVAppConstants.InAppPurchases. The
 * buy button requests that purchase, and once it is bought the popup closes itself, but only if it
 * is still showing.
 */
using UnityEngine;

public class MenuDaredevilPopup : IMenu
{
	const int resourcePackInAppPos = 9;

	public tk2dUIItem BackButton;
	public tk2dUIItem BuyButton;

	void Start()
	{
		BackButton.OnClick += OnBackButtonPressed;
		BuyButton.OnClick += BuyButtonOnClick;
		AVAppConstants.InAppPurchases[resourcePackInAppPos].OnBought += PopupHide;
	}

	void BuyButtonOnClick()
	{
		AVInAppUnity.Instance.RequestPurchase(AVAppConstants.InAppPurchases[resourcePackInAppPos]);
	}

	void PopupHide()
	{
		if (IsPanelShowing())
			OnBackButtonPressed();
	}
}
