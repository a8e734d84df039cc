/*
 * Drives the inventory screen: it shows the character HUD, the inventory bag with its scroller,
 * and up to three item HUDs. It routes scroller picks and slot presses to the right HUD, then acts
 * on the HUD buttons by equipping, unequipping, selling, merging gems or opening the upgrade,
 * fusion and enchant menus. selectedGameItemIDForUpgrade carries the item from the HUD into the
 * fusion and enchant menus and back when they close. Most actions end by clearing selections,
 * rebuilding the scroller and calling refreshGUI, so the sell button and its price match the
 * current selection. A tutorial path walks the player through equipping fixed sets of items.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using HardCodeLab;
using UnityEngine.UI;

public class InventoryMenuGUI : BaseMenuGUI
{
	public NotificationMsgBar msgNotificationBar;
	public GameObject overlayGUI;
	public CharacterHUD characterHUD;
	public GameObject inventoryBag;
	public FusionMenuGUI fusionUpgMenu;
	public GameObject enchantmentMenu;
	public MergeGemsPopupGUI mergeItemsPopupGUI;
	public InventoryScroller inventoryScroller;
	public GameObject leftGameItemHUD;
	public GameObject rightGameItemHUD;
	public GameObject gameItemHUDForNonEquipmentItems;
	/// <summary>
	/// Item ID taken from the item HUD and read back by showFusionMenu, showEnchantMenu and the two
	/// menu-closed handlers, so it must be set before any of them runs.
	/// </summary>
	string selectedGameItemIDForUpgrade;
	public GameObject upgradeOptionsPopupGUI;
	public GameObject sellItemPopupObj;
	public GameObject sellBtn;
	public Text sellPriceTxt;
	public Button itemsTabBtn;
	public Button materialsTabBtn;

	public bool useBothGameItemHUDs;

	TutorialMasterScript tutMaster;
	//Tutorial stuff
	//-------------------
	bool allItemsInCycleEquipped = false;

	/// <summary>
	/// Records which item HUD showFusionMenu closed: this one for the left HUD, the next one for
	/// the right HUD. fusionMenuWasClosed reopens only the HUD whose flag is set.
	/// </summary>
	bool gItemHUDWasOpen = false;
	bool gItemHUDForEqItemWasOpen = false;
	/// <summary>
	/// When true, closing the item HUD rebuilds the scroller list. Upgrade and enchant actions set
	/// it to false so the scroller keeps its page, and the menu-closed handlers set it back to true
	/// after reopening the right HUD.
	/// </summary>
	bool updateInventoryScrollerAfterGameItemHUDIsClosed;//used after upgrading equipment through GameItemHUD



	void OnEnable ()
	{
		AudioController.Play ("Button_Click_Inventory_Open");
	}

	void OnDisable ()
	{
		AudioController.Play ("Button_Click_Inventory_Close");
	}

	// Use this for initialization
	protected override void Awake ()
	{
		base.Awake ();

		characterHUD.unselectAnySelectedSlots ();

		// Every item picked in the scroller goes through inventoryScrollerItemWasSelected.
		inventoryScroller.scrollerItemSelectedCallback = (InventoryScrollerItem invItem) => {
			inventoryScrollerItemWasSelected (invItem);
		};
		tutMaster = GameObject.FindObjectOfType<TutorialMasterScript> ();
	}

	/// <summary>
	/// Locks scrolling and, 0.1 seconds later, points the current tutorial frame at the named
	/// item's icon. The icon's click is routed to its IconButtonBehaviour callback so the
	/// highlighted button still selects the item. Scrolling stays locked until
	/// finishedSelectingItemForTutorial runs.
	/// </summary>
	public void selectScrollerItemForTutorial (string itmName)
	{
		Debug.Log ("Selecting item for tutorial");
		inventoryScroller.setAllowScrolling (false);
		InventoryScrollerItem invItem = inventoryScroller.getInvItemName (itmName);
		if (invItem != null) {
			GameObject gameItmObj = invItem.transform.Find ("GameItemIcon_Inv").gameObject;
			if (gameItmObj != null) {
				StartCoroutine (Extensions.DelayWithDurationAndCallback (0.1f, () => {
					string currFrame = tutMaster.frame_data.frameName;
					tutMaster.gameObject.GetComponent<TutorialMasterExtras> ().updateFrame (currFrame, gameItmObj, true);
					gameItmObj.GetComponent<UIBoundsDirectButton> ().callbackOnClick = () => {
						gameItmObj.GetComponent<IconButtonBehaviour> ().callbackOnClick ();
					};
				}));
			} else {
				Debug.Log ("BAD WARNING!!! INVENTORY ITEM WAS NOT SELECTED FOR TUTORIAL");
			}
		} else {
			Debug.Log ("Did not find item " + itmName + " in scroller");
		}
	}

	public void finishedSelectingItemForTutorial ()
	{
		inventoryScroller.setAllowScrolling (true);
	}

	/// <summary>
	/// Called at the end of a selection frame. While the cycle is unfinished it jumps back to
	/// itmSelectFrameID and highlights the next unequipped item. Once the last item has been
	/// highlighted it unlocks scrolling and advances the tutorial.
	/// </summary>
	public void cycleItemSelectTutorialFrame (int itmSelectFrameID)
	{
		if (allItemsInCycleEquipped == false) {
			TutorialMaster.frame.Goto (itmSelectFrameID);
			configureTutorial ();
		} else {
			finishedSelectingItemForTutorial ();
			//scroll down
			TutorialMaster.frame.Next ();
		}
	}

	/// <summary>
	/// Runs only while a tutorial is playing. It waits for the scroller to finish loading, plus 0.1
	/// seconds, then checks the frame name. Only the two named selection frames highlight anything,
	/// and each highlights at most one item.
	/// </summary>
	void configureTutorial ()
	{
		Debug.Log ("Configure tutorial was called");
		if (TutorialMaster.tutorial.isPlaying) {
			Debug.Log ("-configureTutorial tutorial is playing on frame " + tutMaster.frame_data.frameName);
			allItemsInCycleEquipped = false;//reset flag
			StartCoroutine (inventoryScroller.WaitUntilLoadingFinished (() => {
				StartCoroutine (Extensions.DelayWithDurationAndCallback (0.1f, () => { 
					if (tutMaster.frame_data.frameName.Equals ("T1_SelectEquipment")) {
						// select all the equipment for this cycle
						string[] cycleItemNames = new string[] { "Novice Rags", "Novice Helmet", "Novice Arm Bandages" };
						CharacterInformation currChar = GameAccountManager.GetActiveCharacterInformation ();
						// Writing i = Length ends the loop after the first unequipped item. For
						// example, if Rags and Helmet are equipped, i reaches 2 on Arm Bandages,
						// so the flag becomes true. If Helmet is the first unequipped item, the
						// flag stays false. If all three are equipped, nothing is highlighted and
						// the flag stays false.
						for (int i = 0; i < cycleItemNames.Length; i++) {
							if (currChar.isGameItemNameEquipped (cycleItemNames [i]) == false) {
								selectScrollerItemForTutorial (cycleItemNames [i]);
								allItemsInCycleEquipped = (i == cycleItemNames.Length - 1);
								i = cycleItemNames.Length;
							}
						}
					} else if (tutMaster.frame_data.frameName.Equals ("T2_SelectEquipment")) {
						// select all the equipment for this cycle
						string[] cycleItemNames = new string[] { "Novice Boots", "Novice Necklace", "Novice Ring" };
						CharacterInformation currChar = GameAccountManager.GetActiveCharacterInformation ();
						// Same single-pick loop as the first cycle, over the second set of three
						// items.
						for (int i = 0; i < cycleItemNames.Length; i++) {
							if (currChar.isGameItemNameEquipped (cycleItemNames [i]) == false) {
								selectScrollerItemForTutorial (cycleItemNames [i]);
								allItemsInCycleEquipped = (i == cycleItemNames.Length - 1);
								i = cycleItemNames.Length;
							}
						}
					}
				}));
			}));
		}
	}







	/// <summary>
	/// The sell button appears only while the bag is visible and a scroller item is selected. Its
	/// price comes from the item found in the inventory-items array under the selected ID.
	/// </summary>
	public override void refreshGUI ()
	{
		if (characterHUD.isActiveAndEnabled) {
			characterHUD.refreshGUI ();
		}

		if (inventoryBag.activeInHierarchy) {
			bool showSellBtnObj = true;
			if (inventoryScroller.selectedItem == null) {
				showSellBtnObj = false;
			}

			sellBtn.SetActive (showSellBtnObj);

			if (showSellBtnObj) {
				GameItem item = ActiveCharacter.searchInventoryArray (InventoryArrayType.kInventoryArrayInventoryItems, inventoryScroller.selectedItem.inventoryItemID);
				if (sellPriceTxt != null) {
					sellPriceTxt.text = item.calculateItemSellPrice ().GetDecimalStyleStringFromInt ();
				}
			}
		}

		base.refreshGUI ();
	}


	//================================================================================
	//																		MENU DISPLAY
	//assumes they are a FULLSCREEN MENU

	public override void showMenu ()
	{
		base.showMenu ();

		overlayGUI.SetActive (true);

		// The tab highlight is read back from the scroller so it matches whichever tab the
		// scroller is showing.
		inventoryScroller.showInventoryScroller (true);
		highlightTabButtonNumber (inventoryScroller.getShowingTabNumber ());

		characterHUD.gameObject.SetActive (true);
		characterHUD.unselectAnySelectedSlots ();
		characterHUD.refreshGUI ();
		// Gives the tutorial a chance to highlight an item each time the menu opens.
		configureTutorial ();
	}



	public override void closeMenu ()
	{
		//need to turn these off, otherwise the sell button will override the back button of the inventory menu
		leftGameItemHUD.SetActive (false);
		rightGameItemHUD.SetActive (false);

		inventoryScroller.showInventoryScroller (false);
		// Runs after the scroller is hidden, so the refresh reflects the closed state before the
		// player profile is queued for saving.
		refreshGUI ();

		overlayGUI.SetActive (false);


		GameAccountManager.GameServerConnect.queueGameFileForSavingToServer (GameSaveFileType.kGameSaveFileTypePlayerProfile);

		base.closeMenu ();
	}





	//-------------------------------------------
	//					CONTROL
	//==================================================
	//equip/change/remove items
	//===============================================
	public void slotButtonWasPressed (int slotNum)
	{
		//This will highlight the selected slot
		characterHUD.slotButtonWasPressed (slotNum);

		CharacterInformation currActiveChar = GameAccountManager.GetActiveCharacterInformation ();
		bool shouldShowActiveInventoryBag = true;

		int count = 1;
		foreach (InventorySlotInformation invSlotInfo in currActiveChar.inventorySlotsArray) {
			if (count == slotNum) {
				if (invSlotInfo.inventorySlotState == InventorySlotState.kInventorySlotStateFull) {
					inventoryScroller.unselectAnySelectedItems ();
					showRightGameItemHUD (invSlotInfo.equippedItem);
					shouldShowActiveInventoryBag = false;
				}
			}
			count++;
		}

		if (shouldShowActiveInventoryBag) {
			//deselect
			rightGameItemHUD.GetComponent<GameItemHUD> ().closeGameItemHUD ();

			if (inventoryBag.activeInHierarchy == false) {
				inventoryBag.SetActive (true);
			}
		}
	

		refreshGUI ();
	}



	//										SCROLLER CALLBACK
	public void inventoryScrollerItemWasSelected (InventoryScrollerItem invItem)
	{
		string itemID = invItem.inventoryItemID;
		GameItem item = ActiveCharacter.searchInventoryArray (InventoryArrayType.kInventoryArrayAllArrays, itemID);

		if (item.itemType == GameItemType.kGameItemTypeEquipment) {
			characterHUD.closeCharacterAttributesHUD ();

			if (useBothGameItemHUDs) {
				showLeftGameItemHUD (item);
			} else {
				showRightGameItemHUD (item);
			}

			refreshGUI ();
		} else {
			//only able to sell non-equipment items
			showGameItemHUDForNonEquipmentItem (item);
		}
	}







	//-----------------------------

	public void highlightTabButtonNumber (int tabNum)
	{
		Transform highlightItemsTransform = itemsTabBtn.transform.Find ("Highlighted");
		Transform highlightMatTransform = materialsTabBtn.transform.Find ("Highlighted");
		highlightItemsTransform.gameObject.SetActive (tabNum == 1);
		highlightMatTransform.gameObject.SetActive (tabNum == 2);

		itemsTabBtn.enabled = (tabNum != 1);
		materialsTabBtn.enabled = (tabNum != 2);
	}

	//::implementation::SCROLL BUTTON::
	public void selectScrollerTab (GameObject tabContent)
	{
		inventoryScroller.selectTab (tabContent);
		highlightTabButtonNumber (inventoryScroller.getShowingTabNumber ());

		// The materials tab has no equipment to show, so any open item HUD is closed, the
		// character HUD is brought back and the selection is dropped.
		if (inventoryScroller.getShowingTabNumber () == 2) {
			//deselect selected item
			if (leftGameItemHUD.activeInHierarchy) {
				leftGameItemHUD.GetComponent<GameItemHUD> ().closeGameItemHUD ();
			}

			if (rightGameItemHUD.activeInHierarchy) {
				rightGameItemHUD.GetComponent<GameItemHUD> ().closeGameItemHUD ();
			}

			if (characterHUD.isActiveAndEnabled == false) {
				characterHUD.gameObject.SetActive (true);
			}

			inventoryScroller.unselectAnySelectedItems ();
		}

		refreshGUI ();
	}


	/// <summary>
	/// The price is read once, before the popup, and credited as coins only if the player confirms.
	/// Removal, crediting and saving happen in that order, and then every item HUD is closed and
	/// the scroller is rebuilt.
	/// </summary>
	public void sellButtonWasPressed ()
	{
		GameItem item = ActiveCharacter.searchInventoryArray (InventoryArrayType.kInventoryArrayInventoryItems, inventoryScroller.selectedItem.inventoryItemID);
		int price = item.calculateItemSellPrice ();
		sellItemPopupObj.GetComponent<ItemTransactionPopupGUI> ().showPopupForItemSale (item, (bool result) => {
			if (result) {
				Debug.Log ("Selling item " + item.itemID);
				CharacterInformation characterInfo = ActiveCharacter.getActiveCharacterInformation ();
				characterInfo.removeItemFromInventory (inventoryScroller.selectedItem.inventoryItemID);

				characterInfo.addToCharacterInformationProperty (CharacterInformationProperty.kCharacterInformationPropertyCoinBalance, price);

				characterInfo.saveCharacterInformation ();

				//Close the item HUDs
				if (leftGameItemHUD.activeInHierarchy) {
					leftGameItemHUD.GetComponent<GameItemHUD> ().closeGameItemHUD ();
				}

				if (rightGameItemHUD.activeInHierarchy) {
					rightGameItemHUD.GetComponent<GameItemHUD> ().closeGameItemHUD ();
				}

				if (gameItemHUDForNonEquipmentItems.activeInHierarchy) {
					gameItemHUDForNonEquipmentItems.GetComponent<GameItemNonEquipmentHUD> ().closeGameItemHUD ();
				}

				//Turn on the character hud again
				if (characterHUD.isActiveAndEnabled == false) {
					characterHUD.gameObject.SetActive (true);
				}

				inventoryScroller.unselectAnySelectedItems ();
				inventoryScroller.updateInventoryScrollerItems ();

				refreshGUI ();

				AudioController.Play ("Button_Click_Sell_Coins");
			}
		});
	}

	//===================================
	//		CHARACTER ATTRIBUTE HUD
	//===================================
	public void showCharacterAttributesHUD ()
	{
		characterHUD.showCharacterAttributesHUD ();
	}

	//===================================
	//		GameItemHUD
	//===================================
	public void showGameItemHUD (GameObject giHUD, GameItem gameItem)
	{
		giHUD.SetActive (false);
		giHUD.SetActive (true);
		GameItemHUD thisHUD = giHUD.GetComponent<GameItemHUD> ();

		//show seleclted game item
		thisHUD.showGameItemHUDForInventoryItem (gameItem, (GameItemHUDButtonAction btnAction) => {
			Debug.Log ("Button action " + btnAction);
			// Close undoes what showLeftGameItemHUD and showRightGameItemHUD hid, bringing back
			// the character HUD and the bag before clearing both selections.
			if (btnAction == GameItemHUDButtonAction.kGameItemHUDButtonActionClose) {
				//turn on main character when close, since its off when viewing an item
				if (characterHUD.isActiveAndEnabled == false) {
					characterHUD.gameObject.SetActive (true);
				}

				//open inventory view again
				if (inventoryBag.activeInHierarchy == false) {
					inventoryBag.SetActive (true);
				}
				//update inventory scroller since we only unequip one at a time, the scroller list needs to be updated
				if (updateInventoryScrollerAfterGameItemHUDIsClosed) {
					inventoryScroller.updateInventoryScrollerItems ();
				}
				//unselect any selected slots
				characterHUD.unselectAnySelectedSlots ();
				inventoryScroller.unselectAnySelectedItems ();

				refreshGUI ();
			}
			if (btnAction == GameItemHUDButtonAction.kGameItemHUDButtonActionEquip) {
				//turn on main character when close, since its off when viewing an item
				if (characterHUD.isActiveAndEnabled == false) {
					characterHUD.gameObject.SetActive (true);
				}

				equipGameitem (gameItem);
			}

			if (btnAction == GameItemHUDButtonAction.kGameItemHUDButtonActionUnequip) {
				//can't remove the weapon
				if (characterHUD.selectedSlotNumber == 1) {
					msgNotificationBar.activateMessageBoxWithMsgAndDuration ("Cannot unequip your weapon", 1);
				} else {
					//turn on inventory bag, so you can see your other gear
					if (inventoryBag.activeInHierarchy == false) {
						inventoryBag.SetActive (true);
					}

					unequipGameItemInSelectedSlot ();
				}
			}

			if (btnAction == GameItemHUDButtonAction.kGameItemHUDButtonActionUpgrade) {
				upgradeGameItem (gameItem.itemID);
			}

			if (btnAction == GameItemHUDButtonAction.kGameItemHUDButtonActionEnchantmentGemSlotPressed) {
				// The item ID is stored before the enchant menu opens, because showEnchantMenu
				// reads it.
				selectedGameItemIDForUpgrade = gameItem.itemID;
				//don't update scroller because it will reset the page that you are on otherwise
				updateInventoryScrollerAfterGameItemHUDIsClosed = false;
				showEnchantMenu ();
				enchantmentMenu.GetComponent<EnchantmentMenuGUI> ().gemItemsScroller.selectFirstScrollerItemAfterSort = false;
				enchantmentMenu.GetComponent<EnchantmentMenuGUI> ().gemSlotWasPressed (thisHUD.pressedGemSlot);
			}
		});
	}

	//===================================
	//		GameItemNonEquipmentHUD
	//===================================
	public void showGameItemHUDForNonEquipmentItem (GameItem item)
	{
		if (characterHUD.gameObject.activeInHierarchy == false) {
			characterHUD.gameObject.SetActive (true);
		}

		//unselect any items that are selected in the bag
		characterHUD.unselectAnySelectedSlots ();

		if (leftGameItemHUD.activeInHierarchy) {
			leftGameItemHUD.GetComponent<GameItemHUD> ().closeGameItemHUD ();
		}

		gameItemHUDForNonEquipmentItems.SetActive (true);
		gameItemHUDForNonEquipmentItems.GetComponent<GameItemNonEquipmentHUD> ().showGameItemHUDForInventoryItem (item, (GameItemHUDButtonAction btnAction) => {
			if (btnAction == GameItemHUDButtonAction.kGameItemHUDButtonActionClose) {
				//unselect any items that are selected in the bag
				inventoryScroller.unselectAnySelectedItems ();
				refreshGUI ();
			}

			if (btnAction == GameItemHUDButtonAction.kGameItemHUDButtonActionMergeItem) {
				//open menu to show item you are about to merge
				showMergePopupGUIForItem ((GameItemGem)item);
			}

			if (btnAction == GameItemHUDButtonAction.kGameItemHUDButtonActionSellItem) {				
				sellButtonWasPressed ();
			}
		});
	}

	/// <summary>
	/// Used for scroller picks when both HUDs are in use. The character HUD is hidden after the
	/// item HUD is shown.
	/// </summary>
	public void showLeftGameItemHUD (GameItem item)
	{
		showGameItemHUD (leftGameItemHUD, item);

		//hide character info
		characterHUD.gameObject.SetActive (false);
	}

	/// <summary>
	/// Used for equipped slots, and for scroller picks when only one HUD is used. It hides the bag,
	/// and the HUD's Close action shows the bag again.
	/// </summary>
	public void showRightGameItemHUD (GameItem item)
	{
		showGameItemHUD (rightGameItemHUD, item);

		//hides inventory bag
		inventoryBag.SetActive (false);
	}


	//============================================

	//UTILITY

	//============================================
	void unequipGameItemInSelectedSlot ()
	{
		if (rightGameItemHUD.activeInHierarchy) {
			rightGameItemHUD.GetComponent<GameItemHUD> ().closeGameItemHUD ();
		}

		//unequip
		characterHUD.removeEquippedItemFromSlotNumber (characterHUD.selectedSlotNumber);
		characterHUD.unselectAnySelectedSlots ();

		inventoryScroller.unselectAnySelectedItems ();
		inventoryScroller.updateInventoryScrollerItems ();
		refreshGUI ();
	}

	/// <summary>
	/// Equips only when the player's level is at least the item's required level. Whatever the
	/// outcome, both item HUDs are closed, the scroller is rebuilt and all selections are cleared.
	/// </summary>
	void equipGameitem (GameItem item)
	{
		//a little gray area here, not sure what will happen if you can't equip becasue you don't have the correct level (just shouldn't do it)
		CharacterInformation characterInfo = GameAccountManager.GetActiveCharacterInformation ();
		if (characterInfo.playerLevel >= item.requiredPlayerLevel) {
			characterHUD.equipItemWithID (item.itemID);
		}

		//if we equip, we close the hud, (all of this should be done before we send the request and get confirmation from the server)
		if (leftGameItemHUD.activeInHierarchy) {
			leftGameItemHUD.GetComponent<GameItemHUD> ().closeGameItemHUD ();
		}

		if (rightGameItemHUD.activeInHierarchy) {
			rightGameItemHUD.GetComponent<GameItemHUD> ().closeGameItemHUD ();
		}

		//unselect any items that are selected in the bag
		inventoryScroller.unselectAnySelectedItems ();
		inventoryScroller.updateInventoryScrollerItems ();
		characterHUD.unselectAnySelectedSlots ();//unselect selected character slot

		refreshGUI ();
	}

	//================================
	//			Upgrade
	//================================
	void upgradeGameItem (string itemID)
	{
		selectedGameItemIDForUpgrade = itemID;

		//don't update scroller because it will reset the page that you are on otherwise
		updateInventoryScrollerAfterGameItemHUDIsClosed = false;

		upgradeOptionsPopupGUI.SetActive (true);
	}

	/// <summary>
	/// The item is looked up in the current inventory by the stored ID. If both HUDs are open, the
	/// right HUD's check runs second, so only gItemHUDForEqItemWasOpen ends up true. The character
	/// HUD and bag are hidden after refreshGUI, so the fusion menu has the screen.
	/// </summary>
	public void showFusionMenu ()
	{
		GameItem item = ActiveCharacter.searchInventoryArray (InventoryArrayType.kInventoryArrayCurrentInventory, selectedGameItemIDForUpgrade);
		fusionUpgMenu.showMenuWithGameItem (item);

		//close the game item HUDs
		if (leftGameItemHUD.activeInHierarchy) {
			leftGameItemHUD.GetComponent<GameItemHUD> ().closeGameItemHUD ();

			gItemHUDWasOpen = true;
			gItemHUDForEqItemWasOpen = false;
		}

		if (rightGameItemHUD.activeInHierarchy) {
			rightGameItemHUD.GetComponent<GameItemHUD> ().closeGameItemHUD ();

			gItemHUDForEqItemWasOpen = true;
			gItemHUDWasOpen = false;
		}

		refreshGUI ();


		characterHUD.gameObject.SetActive (false);
		inventoryBag.gameObject.SetActive (false);
	}

	//=================
	//		ENCHANT
	//=================
	public void showEnchantMenu ()
	{
		enchantmentMenu.GetComponent<EnchantmentMenuGUI> ().showMenuWithGameItem (selectedGameItemIDForUpgrade);

		//disable inventory items scrolling when visable, otherwise you will acciedentally select items in both
		if (inventoryScroller.gameObject.activeInHierarchy) {
			inventoryScroller.gameObject.GetComponent<CustomScrollRect> ().enabled = false;
		}

		//disable item scrolling for left visable, otherwise you will acciedentally select items in both
		if (leftGameItemHUD.activeInHierarchy) {
			leftGameItemHUD.GetComponentInChildren<CustomScrollRect> ().enabled = false;
		}

		//disable item scrolling for right visable, otherwise you will acciedentally select items in both
		if (rightGameItemHUD.activeInHierarchy) {
			rightGameItemHUD.GetComponentInChildren<CustomScrollRect> ().enabled = false;
		}
	}

	public void showMergePopupGUIForItem (GameItemGem item)
	{
		// On confirm, the chosen gem is removed first. The loop then finds another inventory item
		// with the same name and fusion level but a different ID; if several match, the last one
		// found is used. That item is removed too, and the chosen gem levels up and is added back.
		// The character is saved only if adding succeeds. A false result shows the
		// insufficient-funds notice.
		mergeItemsPopupGUI.showPopupForItem (item, (bool rslt) => {
			if (rslt) {
				//hide pop up
				mergeItemsPopupGUI.closePopup ();
				//remove fused and main item from inventory, add gem to inventory
				CharacterInformation charInfo = ActiveCharacter.getActiveCharacterInformation ();
				charInfo.removeItemFromInventory (item.itemID);
				string removeDupeItemId = string.Empty;
				foreach (KeyValuePair<string, GameItem> itemEntry in charInfo.inventoryGameItemsDict) {
					GameItem invItem = itemEntry.Value;
					if (!invItem.itemID.Equals (item.itemID) && invItem.itemName.Equals (item.itemName) && invItem.itemFusionLevel == item.itemFusionLevel) {
						removeDupeItemId = invItem.itemID;
					}
				}
				charInfo.removeItemFromInventory (removeDupeItemId);
				item.levelUpItemFusion ();
				bool resultFromAdding = charInfo.addGameItemToInventoryWithSuccessResult (item);
				if (resultFromAdding) {
					Debug.Log ("Successfully merged gem into " + item.itemID + " and added to inventory");
					//save
					charInfo.saveCharacterInformation ();
				}

				gameItemHUDForNonEquipmentItems.GetComponent<GameItemNonEquipmentHUD> ().closeGameItemHUD ();

				inventoryScroller.unselectAnySelectedItems ();
				inventoryScroller.updateInventoryScrollerItems ();
				refreshGUI ();
			} else {
				msgNotificationBar.activateMessageBoxWithMsg ("Insufficient Funds");
			}
		});
	}

	/// <summary>
	/// The item is looked up again by the stored ID, so the reopened HUD shows its state after
	/// fusion. Reopening the right HUD also turns scroller rebuilding back on.
	/// </summary>
	public void fusionMenuWasClosed ()
	{
		GameItem itemForUpgrade = ActiveCharacter.searchInventoryArray (InventoryArrayType.kInventoryArrayCurrentInventory, selectedGameItemIDForUpgrade);
		if (gItemHUDWasOpen) {
			inventoryBag.SetActive (true);
			inventoryScroller.updateInventoryScrollerItems ();
			showLeftGameItemHUD (itemForUpgrade);
		}

		if (gItemHUDForEqItemWasOpen) {
			characterHUD.gameObject.SetActive (true);
			characterHUD.refreshGUI ();
			showRightGameItemHUD (itemForUpgrade);
			updateInventoryScrollerAfterGameItemHUDIsClosed = true;
		}
	}

	/// <summary>
	/// Item HUDs that are still active are re-enabled for scrolling and shown again with the item
	/// as it now stands in the inventory.
	/// </summary>
	public void enchantMenuWasClosed ()
	{
		GameItem itemForUpgrade = ActiveCharacter.searchInventoryArray (InventoryArrayType.kInventoryArrayCurrentInventory, selectedGameItemIDForUpgrade);

		if (characterHUD.gameObject.activeInHierarchy) {
			characterHUD.refreshGUI ();
		}

		//enable inventory items scrolling when visable, otherwise you will acciedentally select items in both
		if (inventoryScroller.gameObject.activeInHierarchy) {
			inventoryScroller.gameObject.GetComponent<CustomScrollRect> ().enabled = true;
			inventoryScroller.updateInventoryScrollerItems ();
		}

		//enable left
		if (leftGameItemHUD.activeInHierarchy) {
			leftGameItemHUD.GetComponentInChildren<CustomScrollRect> ().enabled = true;
			showLeftGameItemHUD (itemForUpgrade);
		}

		//enable right
		if (rightGameItemHUD.activeInHierarchy) {
			rightGameItemHUD.GetComponentInChildren<CustomScrollRect> ().enabled = true;
			showRightGameItemHUD (itemForUpgrade);
			updateInventoryScrollerAfterGameItemHUDIsClosed = true;
		}
	}
}
