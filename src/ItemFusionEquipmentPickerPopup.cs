/*
 * Lists the player's equipment, except the item being fused, so the player can pick up to seven
 * items to feed into a fusion. refreshAndSortInventoryEquipmentItems works out on a background
 * thread which rows to drop and which items to add, guarded by a locked flag. A coroutine waits
 * for that flag to clear, then destroys and creates rows on the main thread and sorts them by
 * rarity. Row taps edit selectedItemIDsArray, whose order maps to altar slots. A snapshot taken on
 * opening lets closeMenu restore the selection on cancel, while confirmAndCloseMenu hands the list
 * to FusionMenuGUI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemFusionEquipmentPickerPopup : MonoBehaviour {
	
	public GameObject scrollerItemPrefab;
	public FusionMenuGUI fusionMenu;
	public GameObject scrollerContent;
	public CustomScrollRect scrollRectScript;

	public Text selectedItemsTxt;
	public Text xpAmountTxt;
	
	/// <summary>
	/// Ordered selection shared with FusionMenuGUI and the altar; index 0 fills altar slot 1, and
	/// so on.
	/// </summary>
	[NonSerialized]
	public List<string> selectedItemIDsArray = new List<string>();
	
	/// <summary>
	/// Snapshot of the selection taken when the picker opens; closeMenu copies it back so a cancel
	/// undoes row taps.
	/// </summary>
	List<string> selectedItemIDArraySave = new List<string>();
	private int selectedSlotNumber;
	private int maxItemSelectLimit = 7;
	private bool _isSortingItemsOnBGThread;
	private object m_Handle = new object();
	public GameItem mainFusionGameItem { get; set; }
	
	
	// Use this for initialization

	void Awake () {
		Debug.Log("Inventory item picker awake was called");
		selectedItemIDsArray = new List<string>();
		selectedItemIDArraySave = new List<string>();
		
		if (mainFusionGameItem != null) {
			refreshAndSortInventoryEquipmentItems();
		}

	}
	
	void Start () {
		
	}

	void OnDisable () {
		// Clears the flag on disable so a later refresh is not turned away by the guard in
		// refreshAndSortInventoryEquipmentItems.
		isSortingItemsOnBGThread = false;
	}


	/// <summary>
	/// Read on the main thread and written by the worker thread, so both sides go through the same
	/// lock.
	/// </summary>
	public bool isSortingItemsOnBGThread {
		get
		{
			bool tmp;
			lock(m_Handle)
			{
				tmp = _isSortingItemsOnBGThread;
			}
			return tmp;
		}
		set
		{
			lock(m_Handle)
			{
				_isSortingItemsOnBGThread = value;
			}
		}
	}


	/// <summary>
	/// Polls once per frame and runs the callback on the main thread after the worker clears the
	/// flag.
	/// </summary>
	IEnumerator WaitUntilThreadFinished(Action callback)
	{
		while(isSortingItemsOnBGThread)
		{
			yield return null;
		}
		callback();
	}

	
	public void refreshAndSortInventoryEquipmentItems() {
		
		
		// Only one refresh runs at a time; a second call while the worker is busy is dropped.
		if (isSortingItemsOnBGThread) {
			Debug.Log("already sorting items on BG thread. returning");
			return;
		}

		Debug.Log("Refreshing equipment picker");
		
		List<ItemFusionEquipmentScrollerItem> itemsToRemove = new List<ItemFusionEquipmentScrollerItem>();
		Dictionary<string, GameItem> itemsToAdd = new Dictionary<string, GameItem>();
		Dictionary<string, GameItem> itemsAlreadyAdded = new Dictionary<string, GameItem>();
		
		CharacterInformation info = GameAccountManager.GetActiveCharacterInformation();
		ItemFusionEquipmentScrollerItem[] scrollerItems = scrollerContent.GetComponentsInChildren<ItemFusionEquipmentScrollerItem>();
		
		Dictionary<string, GameItem> inventoryArray = info.inventoryGameItemsDict;		
		
		// Set before the thread starts so the waiting coroutine can't see false before the work
		// begins.
		isSortingItemsOnBGThread = true;
		
		// A row is dropped if its item is no longer in the bag (unless it is an empty slot) or if
		// it is the main fusion item; the remaining rows' IDs are recorded so the same item is not
		// added twice. Unity objects are created and destroyed later, in the coroutine on the main
		// thread.
		Thread thread = new Thread(() => {

			foreach (ItemFusionEquipmentScrollerItem item in scrollerItems) {
				if (!info.isGameItemIDInPlayerInventory(InventoryArrayType.kInventoryArrayInventoryBagItems, item.inventoryItemID) && !item.isEmptyItemSlot) {
					itemsToRemove.Add(item);
				} else if (mainFusionGameItem.itemID.Equals(item.inventoryItemID)) {
					itemsToRemove.Add(item);
				} else {
					var sID = item.inventoryItemID;
					if (!itemsAlreadyAdded.ContainsKey(sID)) {
						itemsAlreadyAdded.Add(sID, null);
					}
				}
			}
			
			foreach (KeyValuePair<string, GameItem> pair in inventoryArray) {
				GameItem item = pair.Value;
				
				//  Only show equipment items
				if (GameItemType.kGameItemTypeEquipment == item.itemType) {
					var sID = item.itemID;
					
					if (!itemsToAdd.ContainsKey(sID) && !itemsAlreadyAdded.ContainsKey(sID) && !mainFusionGameItem.itemID.Equals(item.itemID)) {
						itemsToAdd.Add(sID, item);
					}
				}
				
			}
			
			isSortingItemsOnBGThread = false;
		});
		thread.Start();
		
		
		
		StartCoroutine(WaitUntilThreadFinished(() => {
			
			foreach (ItemFusionEquipmentScrollerItem removeItem in itemsToRemove) {
				Destroy(removeItem.gameObject);
			}
			
			foreach (KeyValuePair<string, GameItem> pair in itemsToAdd) {
				GameItem gameItem = pair.Value;
				
				GameObject itemPref = (GameObject) Instantiate(scrollerItemPrefab);
				
				
				itemPref.transform.SetParent(scrollerContent.transform, false);
				
				ItemFusionEquipmentScrollerItem itemScrollerItem = itemPref.GetComponent<ItemFusionEquipmentScrollerItem>();
				itemScrollerItem.setItemInformation(gameItem, (InventoryScrollerItem invItem) => {
					buttonWasPressedWithScrollerItem(invItem);
				});

				
			}
			// this is a hack to prevent the scrolling from moving down from that middle portion of the scroll list randomly
			scrollerItems = scrollerContent.GetComponentsInChildren<ItemFusionEquipmentScrollerItem>();
			// Re-binds every row, old and new, to its displayed item and the tap handler before
			// sorting.
			for (int i = 0; i < scrollerItems.Length; i++) {
				ItemFusionEquipmentScrollerItem item = scrollerItems[i];
				GameItem gameItem = item.gameItemIcon.GetComponent<GameItemIcon>().displayedGameItem;
				item.setItemInformation(gameItem, (InventoryScrollerItem invItem) => {
					buttonWasPressedWithScrollerItem(invItem);
				});
			}
			
			sortInventoryItemsByRarity();
			
			//  This hack ends
			
		}));
		
	
	}
	
	
	
	/// <summary>
	/// Orders rows by star rating, highest first. Each pass moves the best remaining row to
	/// position i and sets its sibling index at once. Each pass also re-marks the row as selected
	/// or not, from selectedItemIDsArray.
	/// </summary>
	public void sortInventoryItemsByRarity() {
		
		ItemFusionEquipmentScrollerItem[] itms = scrollerContent.GetComponentsInChildren<ItemFusionEquipmentScrollerItem>();
		
		for (int i = 0; i < itms.Length; i++) {
			for (int j = i + 1; j < itms.Length; j++) {
			
				if (itms [i].itemStarRating < itms [j].itemStarRating) {
					ItemFusionEquipmentScrollerItem tmp = itms [i];
					itms [i] = itms [j];
					itms [j] = tmp;
				}
			}	
			
			
			ItemFusionEquipmentScrollerItem itm = (ItemFusionEquipmentScrollerItem)itms[i];
			
			itm.transform.SetSiblingIndex(i);
			
			itm.itemIsSelected = selectedItemIDsArray.Contains(itm.inventoryItemID);
			
		}
	}
	
	/// <summary>
	/// The refresh finishes on a later frame, so the snapshot, XP total and count text here come
	/// from selectedItemIDsArray rather than from the rows.
	/// </summary>
	public void openInventoryEquipmentPickerFromSelectedAltarSlot(int slotNum, GameItem mainFsnItem) {
		if (!gameObject.activeInHierarchy) {
			gameObject.SetActive(true);
		}

		this.mainFusionGameItem = mainFsnItem;

		
		refreshAndSortInventoryEquipmentItems();
		
		this.selectedSlotNumber = slotNum;
		// Save current item IDs that are selected... this menu uses the selected slot to determine where the item gets applied
		this.selectedItemIDArraySave.Clear();
		foreach (String iID in selectedItemIDsArray) {
			selectedItemIDArraySave.Add(iID);
		}
		
		// Bag items only; an ID that is no longer in the bag adds no XP.
		int itmXPsum = 0;
		foreach (String ss in this.selectedItemIDsArray) {
			GameItem gmItm = ActiveCharacter.searchInventoryArray(InventoryArrayType.kInventoryArrayInventoryBagItems, ss);
			if (gmItm != null) {
				itmXPsum += gmItm.getFusionXPWorth();
			}
		}
		this.xpAmountTxt.text = string.Empty + itmXPsum;
		
		
		this.selectedItemsTxt.text = "Selected "+ selectedItemIDsArray.Count + "/" + maxItemSelectLimit.ToString();
	}

	
	public void closeMenu() {
		Debug.Log("InventoryPicker closeMenu was called");
		if (null != selectedItemIDsArray) {
			selectedItemIDsArray.Clear();
		}
		if (null != selectedItemIDArraySave) {
			foreach (String ss in selectedItemIDArraySave) {
				selectedItemIDsArray.Add(ss);
			}
		}
		
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Keeps the current selection, unlike closeMenu, and lets the menu rebuild the altar from it.
	/// </summary>
	public void confirmAndCloseMenu() {
		fusionMenu.itemFusionPickerPopupWasConfirmedAndClosed();		
		
		gameObject.SetActive(false);
	}
	
	public void emptyOutAllSelectedItems() {
		Debug.Log("InventoryPicker emptyOutAllSelectedItems was called");
		selectedItemIDsArray.Clear();
		selectedItemIDArraySave.Clear();
	}
	
	/// <summary>
	/// Selects the last seven rows in hierarchy order; after sortInventoryItemsByRarity these are
	/// the lowest-rated ones.
	/// </summary>
	public void autoSelectItems() {
		ItemFusionEquipmentScrollerItem[] itms = scrollerContent.GetComponentsInChildren<ItemFusionEquipmentScrollerItem>();

		foreach (ItemFusionEquipmentScrollerItem itm in itms) {
			Debug.Log("Iterating autoselect item "+itm.inventoryItemID);	
			itm.itemIsSelected = false;
		} 
		
		selectedItemIDsArray.Clear();


		int x = itms.Length - 1;

		// Limit this to seven items

		// Add the last 7 items to list
		for (int i = x; i >= Mathf.Max(x - 6, 0); i--) {
			ItemFusionEquipmentScrollerItem itm = itms[i];
			itm.itemIsSelected = true;
			selectedItemIDsArray.Add(itm.inventoryItemID);
		}

	}

	public void buttonWasPressedWithScrollerItem(InventoryScrollerItem invItem) {
		
		// Ignores taps that end a scroll drag.
		if (scrollRectScript.isDragging) {
			return;
		}
		
		ItemFusionEquipmentScrollerItem itm = (ItemFusionEquipmentScrollerItem) invItem;

		if (itm.itemIsSelected) {
			selectedItemIDsArray.Remove(invItem.inventoryItemID);
			itm.itemIsSelected = false;
		} else {
			selectedItemIDsArray.Add(invItem.inventoryItemID);
			
			itm.itemIsSelected = true;
			// On an eighth pick, the new item takes the place of the one in the slot the picker
			// was opened from. Example: with slot 3 and the list a..g, adding h puts h at index 2
			// and c at index 7; c is then deselected and removed. selectedSlotNumber is 1-based
			// and must not exceed the list length.
			if (selectedItemIDsArray.Count > maxItemSelectLimit) {
				// Replace the selected item slot with the last item in the selected array.
				String firstItm = selectedItemIDsArray[selectedSlotNumber - 1];
				selectedItemIDsArray[selectedSlotNumber - 1] = selectedItemIDsArray[maxItemSelectLimit];
				
				// Swap the first item and the extra item we just added to the array
				selectedItemIDsArray[maxItemSelectLimit] = firstItm;
				
				// Deselect the item
				String itemIDToRemove = selectedItemIDsArray[selectedItemIDsArray.Count - 1];
				
				ItemFusionEquipmentScrollerItem[] scrollerItems = scrollerContent.GetComponentsInChildren<ItemFusionEquipmentScrollerItem>();
				
				foreach (ItemFusionEquipmentScrollerItem scrollerItem in scrollerItems) {
					if (itemIDToRemove.Equals(scrollerItem.inventoryItemID)) {
						scrollerItem.itemIsSelected = false;
					}
				}
				
				// Remove last item
				selectedItemIDsArray.RemoveAt(maxItemSelectLimit);
			}
		}
		
		// Recomputes the XP and count texts from the whole selection after each change.
		int itmXPsum = 0;
		foreach (String ss in this.selectedItemIDsArray) {
			GameItem gmItm = ActiveCharacter.searchInventoryArray(InventoryArrayType.kInventoryArrayInventoryBagItems, ss);
			if (gmItm != null) {
				itmXPsum += gmItm.getFusionXPWorth();
			}
		}
		this.xpAmountTxt.text = string.Empty + itmXPsum;
		
		this.selectedItemsTxt.text = "Selected "+ selectedItemIDsArray.Count + "/" + maxItemSelectLimit.ToString();
	}
}
