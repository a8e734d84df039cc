/*
 * Shows the character's inventory as tabs of slot grids, with only one tab active at a time. Tab 1
 * shows equipment, one slot per item, and gems, stacked by name and level. Tab 2 shows materials,
 * stacked by name. Switching tabs, showing the scroller or selecting by ID all lead to a refresh.
 * The refresh scans on a worker thread, then uses a coroutine that waits on a lock-guarded flag to
 * rebuild slots, counts, lock states and the capacity label on the main thread. Tab numbers are
 * 1-based positions in the tabs list.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Threading;

public class InventoryScroller : MonoBehaviour
{
    public RectTransform scrollerSize;
    /// <summary>
    /// Unused here.
    /// </summary>
    private Vector2 itemSize;
    public GameObject scrollerItemPrefab = null;
    public List<GameObject> tabsArray;
    /// <summary>
    /// Its content is switched to the active tab in selectTab, so scrolling always moves the
    /// visible grid.
    /// </summary>
    public CustomScrollRect scrollRectScript;
    public Action<InventoryScrollerItem> scrollerItemSelectedCallback = null;
    public GameObject inventoryItemCountObj;
    public Text inventoryItemCountTxt;
    
    private bool _isSortingItemsOnBGThread = false;
    /// <summary>
    /// Set by selectInventoryItem. A refresh clears it, then rebinds it to the rebuilt slot with
    /// the same ID.
    /// </summary>
    public InventoryScrollerItem selectedItem {
        get;
        set;
    }
    /// <summary>
    /// The active tab; every slot query, add or remove in this class works on it.
    /// </summary>
    public GameObject selectedTab { 
        get;
        set;
    }
    /// <summary>
    /// Lock object guarding the sorting flag, which the worker thread and the main thread both
    /// access.
    /// </summary>
    private System.Object m_Handle = new System.Object();


    void Awake() {   
    }
    
    /// <summary>
    /// Selects the first tab if nothing selected one earlier, which also triggers the first
    /// refresh.
    /// </summary>
    void Start() {
        
        if (selectedTab == null) {
            selectTab(tabsArray[0]);
        }
    }
    
    /// <summary>
    /// Always clears the selection. Showing then selects the first tab if none is chosen, or
    /// otherwise refreshes the current one. Hiding does nothing more.
    /// </summary>
    public void showInventoryScroller(bool show) {
        if (selectedItem != null) {
            selectedItem.setInventoryItemSelected(false);
        }
        selectedItem = null;
        
        if (show) {
            if (selectedTab == null) {
                selectTab(tabsArray[0]);
            }
            else {
                updateInventoryScrollerItems();
            }
        }
    }
    
    /// <summary>
    /// Ignores presses during a scroll drag. The scroll rect is fetched lazily, and the drag check
    /// is skipped on that first press. Unlike selectInventoryItem, this path also fires the
    /// external callback.
    /// </summary>
    public void buttonWasPressedWithScrollerItem(InventoryScrollerItem invItem) {
        if(scrollRectScript == null) {
            scrollRectScript = GetComponent<CustomScrollRect>();
        }
        else {        
            if (scrollRectScript.isDragging) {
                return;
            }
        }
        selectInventoryItem(invItem);
        if (scrollerItemSelectedCallback != null) {
            scrollerItemSelectedCallback(invItem);
        }
    }
    
    /// <summary>
    /// tabNum is 1-based, so tab 1 maps to tabsArray[0]. The slot is filled from the item and
    /// routes its clicks back through buttonWasPressedWithScrollerItem.
    /// </summary>
    public void addGameItemToInventoryScrollerWithitemID(GameItem gItem, int tabNum) {
        GameObject tab = tabsArray[tabNum -1];
        
        bool showItem = true;
        if (showItem) {
            GameObject newInvItem = GameObject.Instantiate(scrollerItemPrefab) as GameObject;
            newInvItem.transform.SetParent(tab.transform, false);
    
            InventoryScrollerItem scrollerItemObj = newInvItem.GetComponent<InventoryScrollerItem>();
            scrollerItemObj.setItemInformation(gItem, (InventoryScrollerItem invItem) => {
                buttonWasPressedWithScrollerItem(invItem);
            });
        }
    }

    /// <summary>
    /// New empty slots always go under the active tab.
    /// </summary>
    public void addEmptyItemSlotsToTabWithAmount(int amount) {
        for (int index = 0; index < amount; index++) {
            GameObject newInvItem = GameObject.Instantiate(scrollerItemPrefab) as GameObject;
            newInvItem.transform.SetParent(selectedTab.transform, false);
        }
    }

    /// <summary>
    /// Removes up to the given number of empty slots in child order; filled slots are kept.
    /// </summary>
    public void removeEmptyItemSlotsFromTabWithAmount(int amount) {
        int count = 0;
        InventoryScrollerItem[] scrollerItems = selectedTab.GetComponentsInChildren<InventoryScrollerItem>();
        foreach (InventoryScrollerItem invItem in scrollerItems) {
            if (count < amount && invItem.isEmptyItemSlot){
                Destroy(invItem.gameObject);
                count ++;
            }
        }
    }

    /// <summary>
    /// Clears the selection before selectedTab changes, so the old tab's highlights are removed. It
    /// then shows only the target tab, points the scroll rect at it and refreshes it.
    /// </summary>
    public void selectTab(GameObject tab) {
        unselectAnySelectedItems();

        // Deselect any previous tab and make it inactive 
        foreach (GameObject t in tabsArray) {
            if (tab != t) {
                t.SetActive(false);
            }
        }
        // and select the new one
        tab.SetActive(true);
        selectedTab = tab;
        scrollRectScript.content = tab.GetComponent<RectTransform>();
        updateInventoryScrollerItems();
    }

    /// <summary>
    /// Returns the 1-based position of the active tab, for example 2 for the second entry, or 0
    /// when no tab matches.
    /// </summary>
    public int getShowingTabNumber() {
        int count = 1;
        foreach (GameObject t in tabsArray) {
            if (t == selectedTab) {
                return count;
            }
            count++;
        }
        
        return 0;
    }

    /// <summary>
    /// Highlights only. No callback fires, so selections made by ID stay silent.
    /// </summary>
    public void selectInventoryItem(InventoryScrollerItem invItem) {
        if (selectedItem) {
            selectedItem.setInventoryItemSelected (false);
        }
        selectedItem = invItem.gameObject.GetComponent<InventoryScrollerItem>();
        selectedItem.setInventoryItemSelected(true);
    }

    /// <summary>
    /// Uses the first slot whose ID matches in any tab. Switching to that tab starts a refresh, so
    /// the selection waits for the worker flag to clear, and the method returns at once so later
    /// matches are ignored.
    /// </summary>
    public void selectInventoryItemByID(string itemID) {
        foreach (GameObject t in tabsArray) {
            InventoryScrollerItem[] scrollerItems = t.GetComponentsInChildren<InventoryScrollerItem>();
            foreach (InventoryScrollerItem invItem in scrollerItems) {
                if (invItem.inventoryItemID.Equals(itemID)) {
                    selectTab(t);
                    StartCoroutine(WaitUntilLoadingFinished( () => {
                        selectInventoryItem(invItem);
                    }));
                    return;
                }
            }
        }
    }


    /// <summary>
    /// Clears highlights on every slot of the active tab as well as the tracked one.
    /// </summary>
    public void unselectAnySelectedItems() {
        if (selectedItem) {
            selectedItem.setInventoryItemSelected (false);
        }
        selectedItem = null;
        
        if (selectedTab != null) {
            InventoryScrollerItem[] scrollerItems = selectedTab.GetComponentsInChildren<InventoryScrollerItem>();
            foreach (InventoryScrollerItem invItem in scrollerItems) {
                invItem.setInventoryItemSelected(false);
            }
        }


    }

    /// <summary>
    /// Indexes the active tab's active slots in hierarchy order, which after a sort is priority
    /// order; an out-of-range index throws.
    /// </summary>
    public InventoryScrollerItem getInvItemAtIndex(int index) {
        InventoryScrollerItem[] scrollerItems = selectedTab.GetComponentsInChildren<InventoryScrollerItem>();
        return scrollerItems[index];
    }

    /// <summary>
    /// Returns the first slot in the active tab with exactly this name, or null if none has it.
    /// </summary>
    public InventoryScrollerItem getInvItemName(string itmName) {
        InventoryScrollerItem[] scrollerItems = selectedTab.GetComponentsInChildren<InventoryScrollerItem>();
        foreach (InventoryScrollerItem invItem in scrollerItems) {
            if (itmName.Equals(invItem.inventoryItemName)) {
                return invItem;
            }
        }
        return null;
    }

    public void setAllowScrolling(bool allow) {
        scrollRectScript.allowScrolling = allow;
    }

    /// <summary>
    /// Resetting the flag lets a refresh requested after the object is re-enabled pass its guard.
    /// </summary>
    void OnDisable() {
        isSortingItemsOnBGThread = false;
    }

    public bool isSortingItemsOnBGThread {
        get {
            bool ret;
            lock (m_Handle) {
                ret = _isSortingItemsOnBGThread;
            }
            return ret;
        }
        set {
            lock (m_Handle) {
                _isSortingItemsOnBGThread = value;
            }
        }
    }

    /// <summary>
    /// Polls once per frame and runs the callback on the main thread after the worker clears the
    /// flag.
    /// </summary>
    public IEnumerator WaitUntilLoadingFinished(Action callback) {
        while (isSortingItemsOnBGThread) {
            yield return null;
        }
        callback();
    }


    /// <summary>
    /// Rebuilds the active tab. The worker thread only reads slots and inventory data and fills the
    /// captured collections and counters. The coroutine then destroys, creates, pads, trims and
    /// updates slots on the main thread once the flag is down.
    /// </summary>
    public void updateInventoryScrollerItems() {
        // A request made during a running scan is dropped, not queued.
        if (isSortingItemsOnBGThread) {
            Debug.Log("already sorting items on BG thread. returning");
            return;
        }
        
        string selectedItemID = string.Empty;
        if(selectedItem != null) {
            selectedItemID = selectedItem.inventoryItemID;
        }
        
        // Read once here, so the thread and the coroutine both use the tab that was active when
        // the call began.
        int selectedTabNum = getShowingTabNumber();
        
        List<InventoryScrollerItem> itemsToRemove = new List<InventoryScrollerItem>();
        Dictionary<string, GameItem> itemsToAdd = new Dictionary<string, GameItem>();
        Dictionary<string, GameItem> itemsAlreadyAdded = new Dictionary<string, GameItem>();

        int slotsToAdd = 0;
        int slotsToRemove = 0;
        

        CharacterInformation info = GameAccountManager.GetActiveCharacterInformation();
        
        // The slot array is gathered on the main thread, because the worker may only read the
        // captured array.
        InventoryScrollerItem[] selTabItems = selectedTab.GetComponentsInChildren<InventoryScrollerItem>();
        Dictionary<string, GameItem> inventoryArray = null;
        // Tab 1 reads the bag dictionary and tab 2 reads the materials dictionary.
        if (selectedTabNum == 1) {
            inventoryArray = info.inventoryGameItemsDict;
        }
        else if (selectedTabNum == 2) {
            inventoryArray = info.inventoryGameItemMaterialsDict;
        }

        // Raised before the thread starts, so the coroutine's first poll already sees the scan as
        // running.
        isSortingItemsOnBGThread = true;
        
        Thread thread = new Thread( () => {
            try {
            // Each slot type has its own stack key: equipment by item ID, gems by name plus level,
            // materials by name. Each key must match the one built for inventory entries below, or
            // a shown item would be added twice.
            foreach (InventoryScrollerItem selTabItem in selTabItems) {
                if (!selTabItem.isEmptyItemSlot) {
                    if (selTabItem.gameItemType == GameItemType.kGameItemTypeEquipment) {
                        if (!info.isGameItemIDInPlayerInventory(InventoryArrayType.kInventoryArrayInventoryBagItems, selTabItem.inventoryItemID)) {
                            itemsToRemove.Add(selTabItem);
                        }
                        else {
                            string itemKey = selTabItem.inventoryItemID;
                            if (!itemsAlreadyAdded.ContainsKey(itemKey)) {
                                itemsAlreadyAdded.Add(itemKey, null);
                            }
                        }
                    }
                    else if (selTabItem.gameItemType == GameItemType.kGameItemTypeEnchantmentGem) {
                        if (!info.isGameItemIDInPlayerInventory(InventoryArrayType.kInventoryArrayInventoryBagItems, selTabItem.inventoryItemID)) {
                            itemsToRemove.Add(selTabItem);
                        }
                        else {
                            string itemKey = selTabItem.inventoryItemName + selTabItem.itemLevel;
                            if (!itemsAlreadyAdded.ContainsKey(itemKey)) {
                                itemsAlreadyAdded.Add(itemKey, null);
                            }
                        }
                    }
                    else if (selTabItem.gameItemType == GameItemType.kGameItemTypeMaterial) {
                        // Materials are checked against the material array, not the bag array.
                        if (!info.isGameItemIDInPlayerInventory(InventoryArrayType.kInventoryArrayMaterialItems, selTabItem.inventoryItemID)) {
                            itemsToRemove.Add(selTabItem);
                        }
                        else {
                            string itemKey = selTabItem.inventoryItemName;
                            if (!itemsAlreadyAdded.ContainsKey(itemKey)) {
                                itemsAlreadyAdded.Add(itemKey, null);
                            }
                        }
                    }
                }
            }

            // For each key not already shown, the first inventory entry becomes the item behind a
            // new slot; other types in the dictionary are skipped for the tab.
            foreach (KeyValuePair<string, GameItem> item in inventoryArray) {
                GameItem gItem = item.Value;
                if (selectedTabNum == 1) {
                    if (gItem.itemType == GameItemType.kGameItemTypeEquipment) {
                        string itemKey = gItem.itemID;
                        if (!itemsToAdd.ContainsKey(itemKey) && !itemsAlreadyAdded.ContainsKey(itemKey)) {
                            itemsToAdd.Add(itemKey, gItem);
                        }
                    }
                    else if (gItem.itemType == GameItemType.kGameItemTypeEnchantmentGem) {
                        string itemKey = gItem.itemName + gItem.itemFusionLevel;
                        if (!itemsToAdd.ContainsKey(itemKey) && !itemsAlreadyAdded.ContainsKey(itemKey)) {
                            itemsToAdd.Add(itemKey, gItem);
                        }
                    }   
                }
                else if (selectedTabNum == 2) {
                    if (gItem.itemType == GameItemType.kGameItemTypeMaterial) {
                        string itemKey = gItem.itemName;
                        if (!itemsToAdd.ContainsKey(itemKey) && !itemsAlreadyAdded.ContainsKey(itemKey)) {
                            itemsToAdd.Add(itemKey, gItem);
                        }
                    }
                }
            }
            

            // The bag tab is sized to the character's capacity, and the material tab is fixed at
            // 20 slots.
            int totalAmountOfSlotsToDisplay = info.inventoryCapacity;
            if (selectedTabNum == 2) {
                totalAmountOfSlotsToDisplay = 20;
            }
            
            // Counts dictionary entries, not stacked slots. For example, capacity 30, 12 entries
            // and 10 empty slots give 30 - 22 = 8 empty slots to add. The remove count is its
            // negative, so only one of the two is positive.
            int usedSlotsToDisplayCounter = inventoryArray.Count;
            int emptySlotsToDisplayCounter = 0;
            foreach (InventoryScrollerItem selTabItem in selTabItems) {
                if (selTabItem.isEmptyItemSlot) {
                    emptySlotsToDisplayCounter++;
                }
            }
            
            slotsToAdd = totalAmountOfSlotsToDisplay - (usedSlotsToDisplayCounter + emptySlotsToDisplayCounter);
            slotsToRemove = usedSlotsToDisplayCounter + emptySlotsToDisplayCounter - totalAmountOfSlotsToDisplay;
            
            } finally {
                // The flag is cleared in the finally block even if the scan throws, so the waiting
                // coroutine still runs.
                isSortingItemsOnBGThread = false;
            }
        });
        thread.Start();
        
                     
        
        
        StartCoroutine(WaitUntilLoadingFinished( () =>  {
            // Remove inventory scroller items that we don't own anymore.
            foreach (InventoryScrollerItem invItem in itemsToRemove) {
                // Destroy is deferred to the end of the frame, so these slots are deactivated first
                // to keep them out of the child lookup below.
                invItem.gameObject.SetActive(false);
                Destroy(invItem.gameObject);
            }
            
            // Add new Items to inventory scroller
            foreach (KeyValuePair<string, GameItem> item in itemsToAdd) {
                GameItem gItem = item.Value;
                // The captured 1-based tab number is passed, so new slots land in the tab that was
                // scanned.
                addGameItemToInventoryScrollerWithitemID(gItem, selectedTabNum);
            }

            
            // Add amount of new empty slots to fill the grid.
            if (slotsToAdd > 0) {
                addEmptyItemSlotsToTabWithAmount(slotsToAdd);
            }
            // Remove amount of empty slots to fit the grid.
            if (slotsToRemove > 0) {
                removeEmptyItemSlotsFromTabWithAmount(slotsToRemove);
            }


            // Cleared first so that selectedItem ends up null if the selected slot was removed.
            selectedItem = null;
            
            // Update Scroller Items
            InventoryScrollerItem[] newSelTabItems = selectedTab.GetComponentsInChildren<InventoryScrollerItem>();
            foreach (InventoryScrollerItem selTabItem in newSelTabItems) {
                if (selTabItem.inventoryItemID.Equals(selectedItemID)) {
                    selectedItem = selTabItem;
                }
                
                // Empty slots keep the count and lock state they had.
                if (!selTabItem.isEmptyItemSlot) {
                    int itemCount = 0;
                    // In tab 1, gems get their level and a stack count from the bag. Other items
                    // keep a count of 0, which hides the badge, and their icon is refreshed
                    // instead.
                    if (selectedTabNum == 1) {
                        if (selTabItem.gameItemType == GameItemType.kGameItemTypeEnchantmentGem) {
                            if (info.isGameItemIDInPlayerInventory(InventoryArrayType.kInventoryArrayInventoryBagItems, selTabItem.inventoryItemID)) {
                                GameItem gItem = info.searchInventoryArray(InventoryArrayType.kInventoryArrayInventoryBagItems, selTabItem.inventoryItemID);
                                selTabItem.itemLevel = gItem.itemFusionLevel;
                                itemCount = info.numberOfGemItemsInInventoryWithNameAndLvl(selTabItem.inventoryItemName, gItem.itemFusionLevel);
                            }
                        }
                        else {
                            selTabItem.refreshEnchantmentGemsGUIOnItem(info);
                        }
                    }
                    else if (selectedTabNum == 2) {
                        // Material counts come from the stored item's identical-items count.
                        GameItem gItem = info.searchInventoryArray(InventoryArrayType.kInventoryArrayMaterialItems, selTabItem.inventoryItemID);
                        itemCount = gItem.identicalNumberOfItems;
                    }
                    selTabItem.multipleItemsCount = itemCount;
                    
                    // A slot is locked while the player's level is below the item's required
                    // level, and unlocked otherwise.
                    if (info.playerLevel >= selTabItem.requiredPlayerLevel) {
                        if (selTabItem.isItemLocked) {
                            selTabItem.isItemLocked = false;
                        }
                    }
                    else {
                        if (!selTabItem.isItemLocked) {
                            selTabItem.isItemLocked = true;
                        }
                    }
                }
            }
            
            if (selectedTabNum == 1) {
                inventoryItemCountObj.SetActive(true);
                // Shows the bag entry count against capacity, for example "12/30"; the label is
                // hidden on other tabs.
                inventoryItemCountTxt.text = info.inventoryGameItemsDict.Count + "/" + info.inventoryCapacity.ToString();
            } else {
                inventoryItemCountObj.SetActive(false);
            }
            

            // Only re-sorted when slots were added; removals keep the existing order.
            if (itemsToAdd.Count > 0) {
                sortInventoryItemsByRarity();
            }
            
        } ));
    }

    /// <summary>
    /// Sorts the active tab by descending getItemSortPriority. Each position takes the
    /// highest-priority remaining slot by swapping, then gets its sibling index, so the hierarchy
    /// follows the array front to back.
    /// </summary>
    public void sortInventoryItemsByRarity() { 
        InventoryScrollerItem[] items = selectedTab.GetComponentsInChildren<InventoryScrollerItem>();
        for (int scrollItemCounter1 = 0; scrollItemCounter1 < items.Length; scrollItemCounter1++) {
            for (int scrollItemCounter2 = scrollItemCounter1 + 1; scrollItemCounter2 < items.Length; scrollItemCounter2++) {
                if (items[scrollItemCounter1].getItemSortPriority() < items[scrollItemCounter2].getItemSortPriority()) {
                    InventoryScrollerItem tempSlot = items[scrollItemCounter1];
                    items[scrollItemCounter1] = items[scrollItemCounter2];
                    items[scrollItemCounter2] = tempSlot;
                }
            }
            items[scrollItemCounter1].transform.SetSiblingIndex(scrollItemCounter1);
        }
    }
    
}
