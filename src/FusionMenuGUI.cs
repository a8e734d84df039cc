/*
 * Drives the item fusion screen, where the player upgrades one chosen item by paying coins and
 * consuming other equipment items for their fusion XP. The selection lives in the picker's
 * selectedItemIDsArray, which this class, the picker and the altar all read. The altar turns that
 * list into slot icons and totalXPFromItems, and refreshGUI prices that total. A fuse press goes
 * through itemFusionButtonWasPressed, which charges coins, then activateItemFusion, which updates
 * and saves the inventory. activateItemFusionVFX then locks the buttons for half a second before
 * the altar is cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FusionMenuGUI : BaseMenuGUI {
	
	public NotificationMsgBar msgNotificationBar;
	public FusionMenuItemInfoBox itemInfoBox; 
	public ItemFusionMenuAltar altar;

	public ItemFusionEquipmentPickerPopup inventoryEquipmentPicker;

	public Text xpAmountTxt;
	public Text costAmountTxt;

	public Text fuseBtnCostTxt;
	public Button closeBtn;
	public Button autoAddBtn;
	public Button fuseBtn;
	/// <summary>
	/// Backing field for fusionVFXIsActive; write it through the property so the interface buttons
	/// follow it.
	/// </summary>
	private bool _fusionVFXIsActive;
	public GameItem fusionGameItem { get; set; }

	protected override void Awake() {
		base.Awake();
		

	}

	/// <summary>
	/// Cost grows linearly with XP: the factor is 0.075 per star, plus 1, plus a fifth of the
	/// fusion level, and the cast truncates. Example: 4 stars, level 10 and 1000 XP give 1000 *
	/// (0.3 + 3) = 3300 coins. Zero XP costs 0.
	/// </summary>
	public int calculateFusionCostForGameItem(GameItem gameItem, int xpAmount) {
		float rarityFactor = 0.075f * gameItem.getItemStarRating();
		float levelFactor = 1f + gameItem.itemFusionLevel / 5f;
		
		return (int)(xpAmount * (rarityFactor + levelFactor));
	}

	public override void refreshGUI () {
		if (null == fusionGameItem) {
			Debug.Log("Refreshing FusionGUI but fusionGameItem is null");
		}

		CharacterInformation info = GameAccountManager.GetActiveCharacterInformation();

		// Re-fetches the item by ID so the screen shows its current fusion level after XP was
		// added; if the ID is not found, the old reference is kept.
		GameItem inf = info.searchInventoryArray(InventoryArrayType.kInventoryArrayAllItems, fusionGameItem.itemID);

		if (null != inf) {
			fusionGameItem = inf;
		}

		itemInfoBox.refreshGUIWithGameItem(fusionGameItem, altar.totalXPFromItems);
		
		this.fuseBtnCostTxt.text = this.calculateFusionCostForGameItem(fusionGameItem, altar.totalXPFromItems).GetDecimalStyleStringFromInt();

		
		// Fusing is offered only when the altar holds some XP, so an empty altar can't be paid
		// for.
		this.fuseBtn.interactable = altar.totalXPFromItems > 0;
		
		xpAmountTxt.text = altar.totalXPFromItems.GetDecimalStyleStringFromInt();
		costAmountTxt.text = calculateFusionCostForGameItem(fusionGameItem, altar.totalXPFromItems).GetDecimalStyleStringFromInt();		
		
		// The picker uses this item to leave it out of its list and its selection.
		this.inventoryEquipmentPicker.mainFusionGameItem = fusionGameItem;
	
		base.refreshGUI();
	}
	

	public void showMenuWithGameItem (GameItem gi)
	{
		fusionGameItem = gi;
		
		altar.updateAltarWithGameItem(fusionGameItem);
		
		altar.setAnimationsActive(true);
		
		// Closing the picker resets its selection to the last saved snapshot before the menu is
		// shown.
		inventoryEquipmentPicker.closeMenu();
		
		base.showMenu();
	}
	


	public override void closeMenu () {
		altar.setAnimationsActive(false);
		
		altar.emptyOutAllSlots();
		
		// Order matters: the picker's closeMenu restores the saved selection, so clearing
		// afterwards is what leaves both lists empty for the next opening.
		inventoryEquipmentPicker.closeMenu();
		
		this.inventoryEquipmentPicker.emptyOutAllSelectedItems();
		
		base.closeMenu();
	}

	public void altarSlotBtnWasPressedWithSlotNumber(int slotNum) {
		inventoryEquipmentPicker.openInventoryEquipmentPickerFromSelectedAltarSlot(slotNum, this.fusionGameItem);
	}

	/// <summary>
	/// Replaces the selection with the lowest-rated equipment. Items are sorted by star rating
	/// ascending, and the first totalFusionSlots of them are taken, skipping the item being fused.
	/// Example: with 10 equipment items including the fused one and 7 slots, the 7 lowest-rated
	/// others are chosen.
	/// </summary>
	public void autoAddItemsToAltar() {
		this.inventoryEquipmentPicker.selectedItemIDsArray.Clear();

		var info = GameAccountManager.GetActiveCharacterInformation();
		List<GameItem> sortedItemsArray = new List<GameItem>();
		
		foreach (KeyValuePair<string, GameItem> pair in info.inventoryGameItemsDict) {
			GameItem item = pair.Value;
			
			if (GameItemType.kGameItemTypeEquipment == item.itemType) {
				sortedItemsArray.Add(item);
			}
		}


		// Sort items
		for (int i = 0; i < sortedItemsArray.Count; i++) {
			for (int j = i + 1; j < sortedItemsArray.Count; j++) {
				
				// Exchange sort: after each inner loop, position i holds the lowest star rating
				// among the remaining items.
				if (sortedItemsArray[i].getItemStarRating() > sortedItemsArray[j].getItemStarRating()) {
					GameItem tmp = sortedItemsArray[i];
					sortedItemsArray[i] = sortedItemsArray[j];
					sortedItemsArray[j] = tmp;
				}
			}	
		}

		int idx = 0;
		int addedItemNumber = 0;

		foreach (GameItem gi in sortedItemsArray) {
			// idx advances in step with the loop, so sortedItemsArray[idx] is the same item as gi.
			if (addedItemNumber < altar.totalFusionSlots && !this.fusionGameItem.itemID.Equals(gi.itemID)) {
				this.inventoryEquipmentPicker.selectedItemIDsArray.Add(sortedItemsArray[idx].itemID);
				addedItemNumber++;
			}
			idx++;
		}

		// Populate the altar here		
		altar.addItemsToSlots(this.inventoryEquipmentPicker.selectedItemIDsArray);
		
		// Refresh GUI. Set the costs.
		refreshGUI();

		// The auto-add sound plays only when some equipment was found; the default click always
		// plays.
		if (sortedItemsArray.Count > 0) {
			AudioController.Play("Button_Click_Fusion_AutoAdd");
		}
		AudioController.Play("Button_Click_Default");
	}
	
	/// <summary>
	/// Order matters here. The previous level is read before XP is added, the consumed items are
	/// removed and the result saved, and then refreshGUI swaps in the inventory's copy of the item.
	/// Comparing levels afterwards is how a level-up is detected for the sound.
	/// </summary>
	public void activateItemFusion() {
		CharacterInformation charInfo = ActiveCharacter.getActiveCharacterInformation();
		
		var prevItemLevel = this.fusionGameItem.itemFusionLevel;
		
		charInfo.addItemFusionXP(altar.totalXPFromItems, fusionGameItem.itemID);
		foreach (String itemIDToRemove in this.inventoryEquipmentPicker.selectedItemIDsArray) {
			charInfo.removeItemFromInventory(itemIDToRemove);
		}
		charInfo.saveCharacterInformation();
		
		refreshGUI();

		// HIT FUSION SFX ACTIVATION EVENT
		activateItemFusionVFX();
		
		// The altar keeps showing the consumed items until the delayed callback empties it.
		this.inventoryEquipmentPicker.emptyOutAllSelectedItems();
		
		var currItemLevel = this.fusionGameItem.itemFusionLevel;
		
		if (currItemLevel > prevItemLevel) {
			AudioController.Play("LevelUpGUI");
		}
		
	}
	
	/// <summary>
	/// Setting the flag disables close, auto-add and fuse until the 0.5-second callback clears it,
	/// and it makes itemFusionButtonWasPressed return early so a fusion can't be charged twice.
	/// </summary>
	public void activateItemFusionVFX() {
		fusionVFXIsActive = true;

		
		// Activate the vfx and add all of the items that need to fly
		altar.activateFusionUpgradeEffect();
		
		// Delay callback after x seconds.
		float delayToShake = 0.5f;
		StartCoroutine(Extensions.DelayWithDurationAndCallback(delayToShake, () => {
			this.fusionVFXIsActive = false;
			// Refresh the item window, which will show the new level!
			itemInfoBox.refreshGUIWithGameItem(this.fusionGameItem, this.altar.totalXPFromItems);
			
			// Empty out the altar
			altar.emptyOutAllSlots();
			
			// Refresh the button cost
			refreshGUI();
		}));

	}


	
	/// <summary>
	/// Toggles the Button components themselves; fuseBtn's interactable state is set separately by
	/// refreshGUI from the altar XP.
	/// </summary>
	public void enableInterfaceButtons (bool enable) {
		closeBtn.enabled = enable;
		autoAddBtn.enabled = enable;
		fuseBtn.enabled = enable;
		
	}
	
	public bool fusionVFXIsActive { get { return _fusionVFXIsActive; } set {
			_fusionVFXIsActive = value;
			enableInterfaceButtons(!_fusionVFXIsActive);
		} 
	}

	public void itemFusionButtonWasPressed() {
		if (fusionVFXIsActive) {
			return;
		}
		
		int fusionPrice = this.calculateFusionCostForGameItem(fusionGameItem, altar.totalXPFromItems);
		// Coins are deducted before any inventory change, and fusion runs only if the deduction
		// reports success.
		bool subtractionWasSuccessful = ActiveCharacter.subtractFromCharacterInformationPropertyWithResult(CharacterInformationProperty.kCharacterInformationPropertyCoinBalance, fusionPrice);
	
		if (subtractionWasSuccessful) {
			activateItemFusion();
			AudioController.Play("Button_Click_Fusion_Approved");
		} else {
			msgNotificationBar.activateMessageBoxWithMsg("Insufficient Funds");
			AudioController.Play("Button_Click_Fusion_Denied");
		}
	}

	/// <summary>
	/// Called by the picker on confirm; addItemsToSlots recomputes totalXPFromItems from the new
	/// selection before refreshGUI prices it.
	/// </summary>
	public void itemFusionPickerPopupWasConfirmedAndClosed() {		
		// Populate the altar here
		altar.addItemsToSlots(this.inventoryEquipmentPicker.selectedItemIDsArray);
		
		// Refresh GUI. Set the costs.
		refreshGUI();
	}
	
	/// <summary>
	/// Grants exactly the XP missing to the next level without charging coins or consuming items,
	/// then plays the same effect as a paid fusion.
	/// </summary>
	public void cheatSheet_LevelUpFusion () {
		var info = ActiveCharacter.getActiveCharacterInformation();
		
		info.addItemFusionXP(this.fusionGameItem.getItemFusionXPRemainingToNextLevel(), this.fusionGameItem.itemID);

		info.saveCharacterInformation();
		
		refreshGUI();
		
		activateItemFusionVFX();
		
	}
}
