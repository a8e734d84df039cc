/*
 * Holds the fusion altar: the upgraded item's icon, slot buttons showing the items to consume, and
 * totalXPFromItems for FusionMenuGUI to price. addItemsToSlots rebuilds the slots and the total
 * from item IDs, emptyOutAllSlots clears both, and slot presses are forwarded to the menu, which
 * opens the picker for that slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemFusionMenuAltar : MonoBehaviour {

	public GameItemIcon altarItemIcon;

	/// <summary>
	/// Sum of the slotted items' fusion XP; because addItemsToSlots calls emptyOutAllSlots first,
	/// the sum is rebuilt rather than added to.
	/// </summary>
	public int totalXPFromItems;
	public int totalFusionSlots = 7;
	public GameObject[] slotButtons;
	
	public FusionMenuGUI fusionMenu;
	
	// Variables::
	private int lastPressedSlotNumber = 1;
	// Use this for initialization
	void Start () {
	}

	public void setAnimationsActive (bool activeAnimations) {
	}
	
	public void activateFusionUpgradeEffect () {
	}

	
	public void enableAltarSlotButtons (bool enable) {
		// enable or disable all of the altar slot buttons
		foreach (GameObject slotButton in slotButtons) {
			slotButton.GetComponent<Button>().enabled = enable;
		}
	}
	
	public void updateAltarWithGameItem (GameItem gi)
	{
		altarItemIcon.setDisplayedGameItem(gi);
	}

	public void addItemsToSlots (List<string> itemIDs) {
		emptyOutAllSlots();
	
		// Slots are numbered from 1 and wrap back to 1 after totalFusionSlots, so an eighth ID
		// would replace slot 1's icon while its XP still counts.
		int slotToUse = 1;
		
		foreach (String itemID in itemIDs) {
			GameItem gi = ActiveCharacter.searchInventoryArray (InventoryArrayType.kInventoryArrayInventoryBagItems, itemID);

			totalXPFromItems += gi.getFusionXPWorth();
			
			// Slot picture image
			Transform gameItemIconTrans = slotButtons[slotToUse-1].transform.Find("GameItemIcon");

			if (!gameItemIconTrans.gameObject.activeInHierarchy) {
				gameItemIconTrans.gameObject.SetActive(true);
			}
			
			GameItemIcon itemIcon = gameItemIconTrans.GetComponent<GameItemIcon>();
			itemIcon.setDisplayedGameItem(gi);
			
			slotToUse++;
			
			if (slotToUse > totalFusionSlots) {
				slotToUse = 1;
			}
 		}
	}
	
	public void emptyOutAllSlots () {
		totalXPFromItems = 0;
		
		// Expects slotButtons to hold at least totalFusionSlots entries, each with a child named
		// GameItemIcon.
		for (int slotNum = 0; slotNum < totalFusionSlots; slotNum++) {
			Transform imageTrans = slotButtons[slotNum].transform.Find("GameItemIcon");
			imageTrans.gameObject.SetActive(false);
		}
		
	}
	
	public void slotButtonWasPressed (int slotNum) {
		lastPressedSlotNumber = slotNum;
		
		fusionMenu.altarSlotBtnWasPressedWithSlotNumber (slotNum);
	}

}
