using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// One chest of the treasure menu. It shows its price and the time until its next free open, and
/// its buttons open it once or ten times through the TreasureMenuGUI above it. Chests 1 and 2 are
/// paid in gold and chest 3 in crystals.
/// </summary>
public class TreasureChestMenuChest : MonoBehaviour
{
	public int treasureChestNumber = 1;
	// The price of one open; TreasureMenuGUI charges eight of these for ten.
	public int openPrice;

	public Image chestImage;
	public GameObject openChestSelectionBox;
	public Text openPriceTxt;
	public Text freeOpenTimeTxt;

	// 1 while a free open is waiting, otherwise 0. TreasureMenuGUI spends it on a single open.
	[NonSerialized]
	public int amountOfFreeChestOpens = 0;

	/// <summary>
	/// Called when the menu opens and once a second while it is open. At 0 seconds the free open
	/// is ready; otherwise the countdown is shown, e.g. 1800 as "30:00".
	/// </summary>
	public void setChestTimeRemainingForFreeOpen(int seconds)
	{
		if (seconds <= 0) {
			amountOfFreeChestOpens = 1;
			openPriceTxt.text = "Free";
			freeOpenTimeTxt.text = "Free open ready";
		}
		else {
			amountOfFreeChestOpens = 0;
			openPriceTxt.text = openPrice.GetDecimalStyleStringFromInt();
			freeOpenTimeTxt.text = "Free in " + seconds.GetTimeStringFormattedFromSeconds();
		}
	}

	// Called by the chest's button: offers the choice of one or ten opens.
	public void chestWasPressed()
	{
		openChestSelectionBox.SetActive(true);
	}

	/// <summary>
	/// Called by the selection box's buttons with 1 or 10.
	/// </summary>
	public void openChestsWasPressed(int chestsAmount)
	{
		openChestSelectionBox.SetActive(false);

		TreasureMenuGUI treasureMenu = GetComponentInParent<TreasureMenuGUI>();
		treasureMenu.openTreasureChestWithChestSprite(chestImage.sprite, this, chestsAmount);
	}
}
