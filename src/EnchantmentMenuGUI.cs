/*
 * Drives the gem-enchantment screen for one equipped item: it shows that item's gem slots, lists
 * the total attribute bonus of the inserted gems, and previews whichever gem the player picks from
 * the bag scroller or from a slot icon. showMenuWithGameItem must run first because it sets
 * mainGameItem, which refreshGUI then looks up again by ID. Picking a gem routes through
 * setGemOnDisplay, which decides which of the insert, merge and remove buttons to show. Insert,
 * remove and remove-all go through a coin-priced confirmation popup, and merge goes through a
 * separate popup. After each change the character data is saved and both the slot view and the
 * scroller are rebuilt.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class EnchantmentMenuGUI : BaseMenuGUI
{
	/// <summary>
	/// The equipped item being enchanted. refreshGUI replaces it with a fresh lookup on each call,
	/// so it must already be set by showMenuWithGameItem.
	/// </summary>
	private GameItem mainGameItem;

	public NotificationMsgBar		msgNotificationBar;
	public GameObject				gameItemIcon;
	public Text						itemNameTxt;
	public Transform				totalGemAttrContentHolder;
	public GameObject				totalGemAttrTxtObj;
	public GemEnchantmentIcon[] 	gemEnchantmentIconSlots;
	public GemEnchantmentIcon		selectedGemSlot;
	public GemEnchantmentMenuGemScroller gemItemsScroller;

	public Image 					displayGemIcon;
	public Text 					displayGemName;
	public Image 					displayGemAttrIcon;
	public Text						displayGemAttribute;
	public GameObject				insertGemBtn;
	public GameObject				mergeGemsBtn;
	public GameObject				removeGemBtn;
	public GameObject				removeAllGemsBtn;
	public GameObject				emptyGemDisplayTxtObj;
	public Text						gemDisplayFooterTxt;

	/// <summary>
	/// A pool of attribute text rows that grows as needed and is never shrunk; rows beyond the
	/// current number of filled slots are only hidden.
	/// </summary>
	private List<GameObject>				totalGemAttributeTxtArray = new List<GameObject>();
	private SpriteAssetReferences 			spriteAssets;

	public ItemTransactionPopupGUI			transactionPopupGUI;
	public MergeGemsPopupGUI				mergeItemsPopupGUI;
	
	protected override void Awake ()
	{
		base.Awake();

		GameObject prefabRefGameObj = GameObject.Find("PrefabReferences");
		if (prefabRefGameObj) {
			spriteAssets = prefabRefGameObj.GetComponent<SpriteAssetReferences>();
		}

		gemItemsScroller = GetComponentInChildren<GemEnchantmentMenuGemScroller>();
		// The scroller reports selections here, so picking a bag gem clears any slot selection and
		// shows that gem.
		gemItemsScroller.scrollerItemSelectedCallback = (InventoryScrollerItem invItem) => {
			inventoryScrollerItemWasSelected(invItem);
		};
	}

	public override void refreshGUI ()
	{
		// Turning the holders off and on makes Unity redraw and lay them out again after their
		// contents change.
		totalGemAttrContentHolder.gameObject.SetActive(false);
		totalGemAttrContentHolder.gameObject.SetActive(true);

		displayGemIcon.transform.parent.gameObject.SetActive(false);
		displayGemIcon.transform.parent.gameObject.SetActive(true);

		// The item is looked up again by ID so that gems inserted or removed since the last draw
		// are shown.
		mainGameItem = ActiveCharacter.searchInventoryArray(InventoryArrayType.kInventoryArrayEquipmentSlots, mainGameItem.itemID);

		GameItemIcon itemIcon = gameItemIcon.GetComponent<GameItemIcon>();
		itemIcon.setDisplayedGameItem(mainGameItem);
		itemNameTxt.text = mainGameItem.itemName;

		// index walks every slot icon, while attrTxtIndex counts only filled slots and so counts
		// the text rows in use. For an item with 3 slots and 2 filled, icons 0 to 2 are shown and
		// 2 rows are filled.
		int index = 0;
		int attrTxtIndex = 0;
		foreach (GameItemGemEnchantmentSlot gemInsertSlot in mainGameItem.gemEnchantmentSlots) {
			gemEnchantmentIconSlots[index].gameObject.SetActive(true);

			if (gemInsertSlot.slotIsFilled) {
				GameItemGem gemItem = gemInsertSlot.generateGemItemFromInsertedGem();
				gemEnchantmentIconSlots[index].setDisplayedGemItem(gemItem);

				// A new row is created only when the pool has no free row at this position.
				if (totalGemAttributeTxtArray.Count <= attrTxtIndex) {
					GameObject attrTxtObj = (GameObject)Instantiate(totalGemAttrTxtObj);
					attrTxtObj.transform.SetParent(totalGemAttrContentHolder.transform, false);
					totalGemAttributeTxtArray.Add(attrTxtObj);
				}

				// Only the first fusion attribute of each inserted gem is listed.
				PlayerAttribute attr = gemItem.fusionAttributes [0];
				string attrName = attr.getAttributeNameString ();
				string attrValue = attr.getAttributeStringFromValue (attr.totalAttributeValue);

				GameObject totalAttr = totalGemAttributeTxtArray [attrTxtIndex];
				totalAttr.SetActive(true);
				Image attrIcon = totalAttr.transform.Find("AttributeIcon").GetComponent<Image>();
				attrIcon.sprite = spriteAssets.getAttributeIconForAttributeType(attr.attributeType);
				Text attrTxt = totalAttr.GetComponent<Text>();
				attrTxt.text = "+" + attrValue + " " + attrName;
				attrTxtIndex++;
			} else {
				gemEnchantmentIconSlots[index].setDisplayedGemItemToEmpty();
			}
			index++;
		}

		// Icons past the item's slot count are hidden, so the icon array must hold at least as
		// many icons as the item has slots.
		if (gemEnchantmentIconSlots.Length > index) {
 			for (int i=index; i<gemEnchantmentIconSlots.Length; i++) {
				gemEnchantmentIconSlots[i].gameObject.SetActive(false);
			}
		}

		if (totalGemAttributeTxtArray.Count > attrTxtIndex) {
			for (int i=attrTxtIndex; i<totalGemAttributeTxtArray.Count; i++) {
				totalGemAttributeTxtArray[i].SetActive(false);	
			}
		}

		// Remove All is offered only when at least one slot holds a gem.
		removeAllGemsBtn.SetActive(attrTxtIndex != 0);

		base.refreshGUI();
	}

	/// <summary>
	/// Every action button is hidden first and then re-enabled case by case. Insert and merge are
	/// considered only while a bag gem is selected in the scroller, and remove only while a slot
	/// icon is selected. Passing null shows the empty prompt.
	/// </summary>
	public void setGemOnDisplay(GameItemGem gemItem) {
		insertGemBtn.SetActive(false);
		mergeGemsBtn.SetActive(false);
		removeGemBtn.SetActive(false);
		gemDisplayFooterTxt.text = string.Empty;

		if (gemItem != null) {
			displayGemIcon.gameObject.SetActive(true);
			displayGemAttribute.gameObject.SetActive(true);
			emptyGemDisplayTxtObj.SetActive(false);
			displayGemName.text = gemItem.itemName + " (Lv. " + gemItem.itemFusionLevel + ")";
			displayGemIcon.sprite = spriteAssets.getGameItemSpriteNamed (gemItem.artworkFileName);
			
			PlayerAttribute gemAttribute = gemItem.fusionAttributes [0];
			displayGemAttrIcon.sprite = spriteAssets.getAttributeIconForAttributeType (gemAttribute.attributeType);
			string attrName = gemAttribute.getAttributeNameString ();
			string attrValue = gemAttribute.getAttributeStringFromValue (gemAttribute.totalAttributeValue);
			displayGemAttribute.text = "+" + attrValue + " " + attrName;
			
			if (gemItemsScroller.selectedItem != null) {
				bool foundMatchingSlot = false;
				bool slotIsEmpty = false;
				// Any slot of the gem's type that is still empty enables Insert. If slots of that
				// type exist but all are full, the "already has a gem" message plays; if none
				// exist, the "no available slots" message plays.
				foreach(GameItemGemEnchantmentSlot insertSlot in mainGameItem.gemEnchantmentSlots) {
					if (insertSlot.gemSlotType == gemItem.gemSlotType) {
						foundMatchingSlot = true;
						if (!insertSlot.slotIsFilled) {
							slotIsEmpty = true;
						}
					}
				}
				if (foundMatchingSlot) {
					if (slotIsEmpty) {
						insertGemBtn.SetActive(true);
					} else {
						gemDisplayFooterTxt.text = "Your equipment already has a gem of this type.";
						AudioController.Play("Popup_Failed");
					}
				} else {
					gemDisplayFooterTxt.text = "No available slots for this type of gem.";
					AudioController.Play("Popup_Failed");
				}

				CharacterInformation info = ActiveCharacter.getActiveCharacterInformation();
				// Merge needs at least two bag gems with the same name and fusion level.
				int itemsOfSameTypeAndLvl = info.numberOfGemItemsInInventoryWithNameAndLvl(gemItem.itemName, gemItem.itemFusionLevel);
				if(itemsOfSameTypeAndLvl > 1)
				{
					mergeGemsBtn.SetActive (true);
				}
			} 
			if (selectedGemSlot != null) {
				removeGemBtn.SetActive(true);
			}
		} else {
			emptyGemDisplayTxtObj.SetActive(true);
			gemDisplayFooterTxt.text = "Please select a gem to insert.";
			displayGemIcon.gameObject.SetActive(false);
			displayGemName.text = string.Empty;
			displayGemAttribute.gameObject.SetActive(false);
		}

		displayGemIcon.transform.parent.gameObject.SetActive(false);
		displayGemIcon.transform.parent.gameObject.SetActive(true);
	}

	private void clearGemDisplay() {
		insertGemBtn.SetActive(false);
		removeGemBtn.SetActive(false);
		emptyGemDisplayTxtObj.SetActive(false);
		displayGemIcon.gameObject.SetActive(false);
		displayGemName.text = string.Empty;
		gemDisplayFooterTxt.text = string.Empty;
		displayGemAttribute.gameObject.SetActive(false);
	}

	/// <summary>
	/// The item must be set before refreshGUI runs, and the scroller is sorted with its first entry
	/// auto-selected, so the preview starts on a gem.
	/// </summary>
	public void showMenuWithGameItem(string itemID) {
		mainGameItem = ActiveCharacter.searchInventoryArray(InventoryArrayType.kInventoryArrayEquipmentSlots, itemID);
		showMenu();
		gemItemsScroller.selectFirstScrollerItemAfterSort = true;
		gemItemsScroller.refreshAndSortInventoryItems();
		refreshGUI();
	}

	public override void closeMenu() {
		base.closeMenu();
	}

	public void inventoryScrollerItemWasSelected(InventoryScrollerItem invItem) {
		unselectAnySelectedEnchantmentSlots();
		// The gem is found through the scroller's current selectedItem ID, not through the invItem
		// argument.
		GameItemGem gemItem = (GameItemGem)GameItemManager.Instance.searchPlayerInventoryArrays(InventoryArrayType.kInventoryArrayInventoryBagItems, gemItemsScroller.selectedItem.inventoryItemID);
		setGemOnDisplay(gemItem);
	}

	/// <summary>
	/// slotNum counts from 1, so slot 1 maps to icon 0. The scroller selection is cleared before
	/// setGemOnDisplay so that only removal is offered for a gem already in a slot.
	/// </summary>
	public void gemSlotWasPressed(int slotNum) {
		unselectAnySelectedEnchantmentSlots();
		gemItemsScroller.unselectAnySelectedScrollerItems();
		selectedGemSlot = gemEnchantmentIconSlots[slotNum-1];
		selectedGemSlot.setSlotHighlighted(true);
		setGemOnDisplay(selectedGemSlot.displayedGemItem);
		gemItemsScroller.unselectAnySelectedScrollerItems();
	}

	/// <summary>
	/// The price grows with the item's star rating and the gem's slot type, then scales with the
	/// gem's fusion level. Example: star rating 4, slot type 1, level 2 gives 100 + 2*25 = 150,
	/// plus 12 = 162, times 2 = 324.
	/// </summary>
	private int calculateGemInsertPrice(GameItemGem gemItm) {
		int gemInsertionPrice = 100 + (mainGameItem.itemStarRating - 2) * 25;
		gemInsertionPrice += (int)gemItm.gemSlotType * 12;
		gemInsertionPrice *= gemItm.itemFusionLevel;
		return gemInsertionPrice;
	}

	private int calculateGemRemovePrice(GameItemGem gemItm) {
		// Removal costs a fifth of insertion, using integer division, so 324 becomes 64.
		int gemRemovePrice = calculateGemInsertPrice(gemItm)/5;
		return gemRemovePrice;
	}

	#region Button Callbacks
	public void insertGemBtnWasPressed() {
		CharacterInformation info = ActiveCharacter.getActiveCharacterInformation();

		GameItemGem gemItem = null;
		// When both a slot and a bag gem are selected, the bag gem wins because it is assigned
		// second.
		if (selectedGemSlot != null) {
			gemItem = selectedGemSlot.displayedGemItem;
		} 
		if (gemItemsScroller.selectedItem != null) {
			gemItem = (GameItemGem) info.searchInventoryArray(InventoryArrayType.kInventoryArrayInventoryBagItems, gemItemsScroller.selectedItem.inventoryItemID);
		}

		// The price is worked out and captured before the popup opens. Coins are taken only after
		// the player confirms and the balance subtraction reports success.
		int coinPrice = calculateGemInsertPrice(gemItem);
		string alertMsg = "Are you sure you want to insert <b><color=#FFC300FF>" + gemItem.itemName + "</color></b> into your equipment?";
		transactionPopupGUI.showTransactionPopup("Insert Gem", alertMsg, "Insert", coinPrice, (bool rslt) => {
			if (rslt) {
				bool success = ActiveCharacter.subtractFromCharacterInformationPropertyWithResult(CharacterInformationProperty.kCharacterInformationPropertyCoinBalance, coinPrice);
				if (success) {
					insertGem(gemItem);
					AudioController.Play("Button_Click_Sell_Coins");
				} else {
					msgNotificationBar.activateMessageBoxWithMsg("Insufficient Funds");
					AudioController.Play("Popup_Failed");
				}
			}
		});
	}

	public void removeGemBtnWasPressed() {
		// This relies on selectedGemSlot holding a gem, which is the case whenever the Remove
		// button was made visible.
		GameItemGem gemItem = (GameItemGem)selectedGemSlot.displayedGemItem;

		int coinPrice = calculateGemRemovePrice(gemItem);
		string alertMsg = "Are you sure you want to remove <b><color=#FFC300FF>" + gemItem.itemName + "</color></b> from your equipment?";
		transactionPopupGUI.showTransactionPopup("Remove Gem", alertMsg, "Remove", coinPrice, (bool rslt) => {
			if (rslt) {
				bool success = ActiveCharacter.subtractFromCharacterInformationPropertyWithResult(CharacterInformationProperty.kCharacterInformationPropertyCoinBalance, coinPrice);
				if (success) {
					removeGem(gemItem);
				} else {
					msgNotificationBar.activateMessageBoxWithMsg("Insufficient Funds");
					AudioController.Play("Popup_Failed");
				}
			}
		});
	}

	public void removeAllGemsBtnWasPressed() {
		List<GameItemGem> gemItems = new List<GameItemGem>();
		// The gems are gathered before the popup opens, and the total is the sum of each gem's
		// removal price, charged as one subtraction.
		foreach (GameItemGemEnchantmentSlot insertSlot in mainGameItem.gemEnchantmentSlots) {
			if (insertSlot.slotIsFilled) {
				GameItemGem gemItem = insertSlot.generateGemItemFromInsertedGem();
				gemItems.Add(gemItem);
			}
		}

		int coinPrice = 0;
		foreach(GameItemGem gemItem in gemItems) {
			coinPrice += calculateGemRemovePrice(gemItem);
		}

		string alertMsg = "Are you sure you want to remove all gems from your equipment?";
		transactionPopupGUI.showTransactionPopup("Remove All Gems", alertMsg, "Remove", coinPrice, (bool rslt) => {
			if (rslt) {
				CharacterInformation info = ActiveCharacter.getActiveCharacterInformation();
				bool success = info.subtractFromCharacterInformationPropertyWithResult(CharacterInformationProperty.kCharacterInformationPropertyCoinBalance, coinPrice);
				if (success) {
					// All gems are removed first and the data is saved once, then the view, the
					// scroller and the preview are reset.
					foreach (GameItemGem gemItem in gemItems) {
						info.removeGemFromGameItemID(mainGameItem.itemID, gemItem);
					}

					info.saveCharacterInformation();
					refreshGUI();
					gemItemsScroller.refreshAndSortInventoryItems();
					setGemOnDisplay(null);
				} else {
					msgNotificationBar.activateMessageBoxWithMsg("Insufficient Funds");
					AudioController.Play("Popup_Failed");
				}
			}
		});
	}
	#endregion

	private void insertGem(GameItemGem gemItem) {
		CharacterInformation info = ActiveCharacter.getActiveCharacterInformation();

		info.insertGemIntoGameItemID(mainGameItem.itemID, gemItem);
		info.saveCharacterInformation();
		refreshGUI();
		gemItemsScroller.refreshAndSortInventoryItems();
		// Adding 1 offsets the minus 1 in gemSlotWasPressed, so the icon selected afterwards is
		// the one at the array position equal to the gem's slot type value.
		gemSlotWasPressed((int)gemItem.gemSlotType + 1);

		AudioController.Play("Button_Click_Gem_Insert");
	}

	private void removeGem(GameItemGem gemItem) {
		CharacterInformation info = ActiveCharacter.getActiveCharacterInformation();

		info.removeGemFromGameItemID(mainGameItem.itemID, gemItem);
		info.saveCharacterInformation();
		refreshGUI();
		gemItemsScroller.refreshAndSortInventoryItems();
		setGemOnDisplay(null);

		AudioController.Play("Button_Click_Gem_Remove");
	}

	public void mergeGemsBtnWasPressed() {
		// This depends on a scroller selection, which is present whenever the Merge button is
		// visible.
		GameItem selectedItem = GameItemManager.Instance.searchPlayerInventoryArrays(InventoryArrayType.kInventoryArrayInventoryBagItems, gemItemsScroller.selectedItem.inventoryItemID);
		showMergePopupGUIForItem((GameItemGem)selectedItem);
	}

	public void showMergePopupGUIForItem(GameItemGem item) {
		mergeItemsPopupGUI.showPopupForItem(item, (bool rslt) => {
			if(rslt){
				AudioController.Play("Button_Click_Gem_Insert");
				mergeItemsPopupGUI.closePopup();

				CharacterInformation info = ActiveCharacter.getActiveCharacterInformation();
				// The selected gem is taken out first, so the scan below finds a different gem
				// with the same name and level. When several match, the last one the loop visits
				// is removed.
				info.removeItemFromInventory(item.itemID);
				string itemToRemove = string.Empty;

				foreach(KeyValuePair<string, GameItem> pair in info.inventoryGameItemsDict)
				{
					GameItem nextItem = pair.Value;
					if(!nextItem.itemID.Equals(item.itemID) && nextItem.itemName.Equals(item.itemName) && nextItem.itemFusionLevel == item.itemFusionLevel)
					{
						itemToRemove = nextItem.itemID;
					}
				}

				info.removeItemFromInventory (itemToRemove);
				// The surviving gem object is levelled up and added back to the bag, and the data
				// is saved only if the add succeeded.
				item.levelUpItemFusion();
				string oldItemID = item.itemID;
				bool itemIsAdded = info.addGameItemToInventoryWithSuccessResult(item);
				if(itemIsAdded) {
				info.saveCharacterInformation ();
				}

				// The scroller is told to reselect the merged gem by name and new level once it
				// re-sorts, so the preview follows the levelled-up gem.
				gemItemsScroller.setGemItemToBeSelectedAfterSort(item.itemName, item.itemFusionLevel);
				gemItemsScroller.refreshAndSortInventoryItems();

				GameItemGem gemItem = (GameItemGem)GameItemManager.Instance.searchPlayerInventoryArrays(InventoryArrayType.kInventoryArrayInventoryBagItems, item.itemID);
				setGemOnDisplay(gemItem);

				refreshGUI ();
			} else {
				msgNotificationBar.activateMessageBoxWithMsg("Insufficient Funds");
				AudioController.Play("Popup_Failed");
			}
		});
	}

	/// <summary>
	/// Clears both the stored selection and every highlight, so no slot icon stays lit after
	/// another selection.
	/// </summary>
	private void unselectAnySelectedEnchantmentSlots() {
		selectedGemSlot = null;
		foreach (GemEnchantmentIcon enchantIcon in gemEnchantmentIconSlots) {
			enchantIcon.setSlotHighlighted(false);
		}
	}
}
