/*
 * A confirm popup for purchases and sales. Each show call sets the title, body, button label,
 * price and currency icon, and stores a single result callback that replaces any earlier one. The
 * action button reports true and closing reports false; both then hide the popup.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ItemTransactionPopupGUI : MonoBehaviour
{
	public Text titleTxt;
	public Text bodyTxt;
	public Text priceTxt;
	public GameObject goldCoinIcon;
	public GameObject crystalIcon;
	public Text btnTxt;
	/// <summary>
	/// Only the callback from the latest show call is kept; it is called once per button press.
	/// </summary>
	Action<bool> callbackWithResult;

	// Use this for initialization
	void Start ()
	{

	}

	public void showTransactionPopup (string title, string bodyMsg, string btnMsg, int transPrice, Action<bool> callbck)
	{
		gameObject.SetActive (true);

		goldCoinIcon.SetActive (true);
		crystalIcon.SetActive (false);

		callbackWithResult = callbck;

		titleTxt.text = title;
		bodyTxt.text = bodyMsg;
		btnTxt.text = btnMsg;

		priceTxt.text = transPrice.GetDecimalStyleStringFromInt ();
	}

	/// <summary>
	/// The coin version runs first, then the icons are swapped, so the crystal icon ends up as the
	/// only one visible.
	/// </summary>
	public void showTransactionPopupForCrystalCurrency (string title, string bodyMsg, string btnMsg, int transPrice, Action<bool> callbck)
	{
		showTransactionPopup (title, bodyMsg, btnMsg, transPrice, callbck);
		crystalIcon.SetActive (true);
		goldCoinIcon.SetActive (false);
	}

	public void showPopupForItemSale (GameItem item, Action<bool> callbck)
	{
		gameObject.SetActive (true);

		goldCoinIcon.SetActive (true);
		crystalIcon.SetActive (false);

		callbackWithResult = callbck;

		titleTxt.text = "Sell Item";
		// The item name is wrapped in rich-text bold and color tags inside the body text.
		bodyTxt.text = "Are you sure you want to sell <b><color=#FFC300FF>" + item.itemName + "</color></b> ?";
		btnTxt.text = "Sell Item";

		priceTxt.text = item.calculateItemSellPrice ().GetDecimalStyleStringFromInt ();
	}

	public void transactionBtnWasPressed ()
	{
		if (callbackWithResult != null) {
			callbackWithResult (true);
		}

		gameObject.SetActive (false);
	}

	public void closePopup ()
	{
		if (callbackWithResult != null) {
			callbackWithResult (false);
		}

		gameObject.SetActive (false);
	}
}
