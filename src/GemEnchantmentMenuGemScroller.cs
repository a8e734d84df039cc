/*
 * Keeps a fixed grid of enchantment-gem slots under one content object in step with the active
 * character's bag. A refresh compares the existing slots against the inventory on a worker thread,
 * while a coroutine waits on a lock-guarded flag. Once the flag clears, the coroutine applies the
 * result on the main thread: it removes stale slots, creates new ones, pads or trims empty slots,
 * refreshes the counts and sorts by priority. Sorting can also select the first slot, or a slot
 * matching a stored name-and-level key. Selection goes through one method that also fires the
 * external callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Threading;

/// <summary>
/// Gem slots are stacked, one slot per gem name and fusion level, so several owned gems can share a
/// slot that shows their count.
/// </summary>
public class GemEnchantmentMenuGemScroller : MonoBehaviour
{
    public GameObject scrollerItemPrefab = null;
    public GameObject scrollerContent;
    public CustomScrollRect scrollRectScript;
    /// <summary>
    /// Set by selectInventoryItem and cleared by unselectAnySelectedScrollerItems; a refresh
    /// rebinds it to the rebuilt slot whose ID matches the one captured at the start.
    /// </summary>
    [NonSerialized] public InventoryScrollerItem selectedItem;
    /// <summary>
    /// One-shot flag read by sortInventoryItemsByRarity: it selects whichever slot lands first,
    /// then clears itself.
    /// </summary>
    [NonSerialized] public bool selectFirstScrollerItemAfterSort = false;
    /// <summary>
    /// One-shot key built as gem name followed by level, for example "Ruby" and 2 give "Ruby2"; it
    /// is compared against each slot during the next sort.
    /// </summary>
    [NonSerialized] public string selectItemWithKeyAfterSort = null;
    /// <summary>
    /// Fired by selectInventoryItem, so it runs both for user presses and for selections made after
    /// a sort.
    /// </summary>
    public Action<InventoryScrollerItem> scrollerItemSelectedCallback = null;

    private bool _isSortingItemsOnBGThread = false;
    /// <summary>
    /// Lock object that guards the flag, because the worker thread clears it while the main thread
    /// polls it.
    /// </summary>
    private System.Object m_Handle = new System.Object();

    
    void Awake() { }
    
    void Start() { }

    /// <summary>
    /// Clearing the flag here lets the next refresh pass its guard instead of being refused as
    /// already running.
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
    /// Polls once per frame until the worker thread clears the flag, then runs the callback on the
    /// main thread, where Unity objects may be touched.
    /// </summary>
    IEnumerator WaitUntilThreadFinished(Action callback) {
        while (isSortingItemsOnBGThread)
        {
            yield return null;
        }
        callback();
    }

    
    /// <summary>
    /// Clears the visual state on every slot under the content, not only the tracked one, so no
    /// slot is left highlighted.
    /// </summary>
    public void unselectAnySelectedScrollerItems() {
        if (selectedItem) {
            selectedItem.setInventoryItemSelected(false);
        }
        selectedItem = null;
        
        InventoryScrollerItem[] items = scrollerContent.GetComponentsInChildren<InventoryScrollerItem>();
        foreach (InventoryScrollerItem invItem in items) {
            invItem.setInventoryItemSelected(false);
        }
    }
    
    /// <summary>
    /// Rebuilds the gem grid. The worker thread only reads the slots and the inventory and fills
    /// the captured lists and counters. All object creation and destruction happens later in the
    /// coroutine, after the flag shows that the thread has finished.
    /// </summary>
    public void refreshAndSortInventoryItems() {
        // A call made while a scan is running is dropped rather than queued.
        if (isSortingItemsOnBGThread) {
            Debug.Log("already sorting items on BG thread. returning");
            return;
        }
        
        // The ID is captured now because the selected slot may be destroyed during the rebuild.
        string selectedItemID = string.Empty;
        if(selectedItem != null) {
            selectedItemID = selectedItem.inventoryItemID;
        }
        
        // These collections and the two counters below are written by the worker thread and read
        // only after the flag clears.
        List<InventoryScrollerItem> itemsToRemove = new List<InventoryScrollerItem>();
        Dictionary<string, GameItem> itemsToAdd = new Dictionary<string, GameItem>();
        // Used as a set of stack keys already shown; its values are always null.
        Dictionary<string, GameItem> itemsAlreadyAdded = new Dictionary<string, GameItem>();


        CharacterInformation info = GameAccountManager.GetActiveCharacterInformation();
        
        InventoryScrollerItem[] scrollerItems = scrollerContent.GetComponentsInChildren<InventoryScrollerItem>();
        Dictionary<string, GameItem> inventoryArray = info.inventoryGameItemsDict;
        

        int slotsToAdd = 0;
        int slotsToRemove = 0;
        
        // The flag is raised before the thread starts, so the coroutine below cannot see it
        // cleared before the scan has begun.
        isSortingItemsOnBGThread = true;
        
        Thread thread = new Thread( () => {
            foreach (InventoryScrollerItem scrollerItem in scrollerItems) {
                if (!scrollerItem.isEmptyItemSlot) {
                    if (!info.isGameItemIDInPlayerInventory(InventoryArrayType.kInventoryArrayInventoryBagItems, scrollerItem.inventoryItemID)) {
                        itemsToRemove.Add(scrollerItem);
                    }
                    else {
                        // Key of name plus level, the same form used for the inventory entries
                        // below, so a gem already shown is not added twice.
                        string itemKey = scrollerItem.inventoryItemName + scrollerItem.itemLevel;
                        if (!itemsAlreadyAdded.ContainsKey(itemKey)) {
                            itemsAlreadyAdded.Add(itemKey, null);
                        }
                    }
                }
            }

            // Only enchantment gems are considered; the first inventory entry for each
            // name-and-level key becomes the item behind a new slot.
            foreach (KeyValuePair<string, GameItem> item in inventoryArray) {
                GameItem gItem = item.Value;
                if (gItem.itemType == GameItemType.kGameItemTypeEnchantmentGem) {
                    string itemKey = gItem.itemName + gItem.itemFusionLevel;
                    if (!itemsToAdd.ContainsKey(itemKey) && !itemsAlreadyAdded.ContainsKey(itemKey)) {
                        itemsToAdd.Add(itemKey, gItem);
                    }
                }   
            }
            
    
            // The grid always aims for nine slots in total, counting filled and empty ones.
            int totalAmountOfSlotsToDisplay = 9;
            int usedSlotsToDisplayCounter = 0;
            int emptySlotsToDisplayCounter = 0;
            foreach (InventoryScrollerItem scrollerItem in scrollerItems) {
                if (scrollerItem.isEmptyItemSlot) {
                    emptySlotsToDisplayCounter++;
                }
                else {
                    usedSlotsToDisplayCounter++;
                }
            }
            // Projects the filled count after the pending adds and removals; for example, 4
            // filled, 2 to add and 1 to remove give 5.
            usedSlotsToDisplayCounter = usedSlotsToDisplayCounter + itemsToAdd.Count - itemsToRemove.Count;
            // With 5 filled and 3 empty this gives 9 - 8 = 1 slot to add and -1 to remove. The two
            // values are always negatives of each other, so at most one of them is acted on.
            slotsToAdd = totalAmountOfSlotsToDisplay - (usedSlotsToDisplayCounter + emptySlotsToDisplayCounter);
            slotsToRemove = usedSlotsToDisplayCounter + emptySlotsToDisplayCounter - totalAmountOfSlotsToDisplay;

            // Clearing the flag is the handoff that lets the waiting coroutine read the results.
            isSortingItemsOnBGThread = false;
        });
        thread.Start();


        StartCoroutine(WaitUntilThreadFinished( () =>  {
            // Remove inventory scroller items that we don't own anymore.
            foreach (InventoryScrollerItem invItem in itemsToRemove) {
                // Destroy is deferred to the end of the frame, so the slot is detached first to keep
                // it out of child lookups made later in this same frame.
                invItem.transform.SetParent(null, false);
                Destroy(invItem.gameObject);
            }
        
            // Add new Items to inventory scroller
            foreach (KeyValuePair<string, GameItem> item in itemsToAdd) {
                GameItem gItem = item.Value;
                
                GameObject newInvItem = GameObject.Instantiate(scrollerItemPrefab) as GameObject;
                newInvItem.transform.SetParent(scrollerContent.transform, false);

                InventoryScrollerItem scrollerItemObj = newInvItem.GetComponent<InventoryScrollerItem>();
                // Clicks on the new slot go through buttonWasPressedWithScrollerItem, so presses
                // made while dragging are ignored.
                scrollerItemObj.setItemInformation(gItem, (InventoryScrollerItem invItem) => {
                    buttonWasPressedWithScrollerItem(invItem);
                });
            }
            
            
            // Add amount of new empty slots to fill the grid.
            if (slotsToAdd > 0) {
                addEmptyItemSlotsToTabWithAmount(slotsToAdd);
            }
            // Remove amount of empty slots to fit the grid.
            if (slotsToRemove > 0) {
                removeEmptyItemSlotsFromTabWithAmount(slotsToRemove);
            }


            // Update Scroller Items
            InventoryScrollerItem[] newScrollerItems = scrollerContent.GetComponentsInChildren<InventoryScrollerItem>();
            // Every slot is checked: the matching ID restores selectedItem, and stack counts are
            // refreshed from the current inventory.
            foreach (InventoryScrollerItem scrollerItem in newScrollerItems) {
                if (scrollerItem.inventoryItemID.Equals(selectedItemID)) {
                    selectedItem = scrollerItem;
                }
              
                // Empty slots and gems no longer in the bag get a count of 0, which hides the
                // count badge.
                int itemCount = 0;
                if (!scrollerItem.isEmptyItemSlot) {
                    if (info.isGameItemIDInPlayerInventory(InventoryArrayType.kInventoryArrayInventoryBagItems, scrollerItem.inventoryItemID)) {
                        GameItem gItem = info.searchInventoryArray(InventoryArrayType.kInventoryArrayInventoryBagItems, scrollerItem.inventoryItemID);
                        scrollerItem.itemLevel = gItem.itemFusionLevel;
                        itemCount = info.numberOfGemItemsInInventoryWithNameAndLvl(scrollerItem.inventoryItemName, gItem.itemFusionLevel);
                    }
                }
                scrollerItem.multipleItemsCount = itemCount;
            }

            // Always sorted here, which also lets any pending select-after-sort request take
            // effect.
            sortInventoryItemsByRarity();
            
        } ));
    }

    /// <summary>
    /// Orders slots by descending getItemSortPriority. For each position, every later slot with a
    /// higher priority is swapped in, so the position ends up holding the highest remaining one.
    /// Its sibling index is then set, so the hierarchy follows the sorted array front to back.
    /// </summary>
    public void sortInventoryItemsByRarity() { 
        InventoryScrollerItem[] items = scrollerContent.GetComponentsInChildren<InventoryScrollerItem>();
        for (int scrollItemCounter1 = 0; scrollItemCounter1 < items.Length; scrollItemCounter1++) {
            for (int scrollItemCounter2 = scrollItemCounter1 + 1; scrollItemCounter2 < items.Length; scrollItemCounter2++) {
                if (items[scrollItemCounter1].getItemSortPriority() < items[scrollItemCounter2].getItemSortPriority()) {
                    InventoryScrollerItem tempSlot = items[scrollItemCounter1];
                    items[scrollItemCounter1] = items[scrollItemCounter2];
                    items[scrollItemCounter2] = tempSlot;
                }
            }
            
            InventoryScrollerItem invItem = items[scrollItemCounter1];
            invItem.transform.SetSiblingIndex(scrollItemCounter1);
            
            // Only the slot at index 0 qualifies, and the flag is cleared so later sorts keep the
            // user's choice.
            if (selectFirstScrollerItemAfterSort && scrollItemCounter1 == 0) {
                selectInventoryItem(invItem);
                selectFirstScrollerItemAfterSort = false;
            }
            
            // The key is rebuilt from the slot's name and level in the same form used by
            // setGemItemToBeSelectedAfterSort.
            if (selectItemWithKeyAfterSort != null) {
                string itemKey = invItem.inventoryItemName + invItem.itemLevel.ToString();
                if (itemKey.Equals(selectItemWithKeyAfterSort)) {
                    selectInventoryItem(invItem);
                    // Clearing the key after the first match stops later sorts from selecting
                    // again.
                    selectItemWithKeyAfterSort = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// New prefab instances stay empty slots, because setItemInformation is never called on them.
    /// </summary>
    public void addEmptyItemSlotsToTabWithAmount(int amount) {
        for (int index = 0; index < amount; index++) {
            GameObject newInvItem = GameObject.Instantiate(scrollerItemPrefab) as GameObject;
            newInvItem.transform.SetParent(scrollerContent.transform, false);
        }
    }

    /// <summary>
    /// Removes up to the given number of empty slots, taken in child order; filled slots are never
    /// touched.
    /// </summary>
    public void removeEmptyItemSlotsFromTabWithAmount(int amount) {
        int count = 0;
        InventoryScrollerItem[] scrollerItems = scrollerContent.GetComponentsInChildren<InventoryScrollerItem>();
        foreach (InventoryScrollerItem invItem in scrollerItems) {
            if (count < amount && invItem.isEmptyItemSlot){
                Destroy(invItem.gameObject);
                count ++;
            }
        }
    }

    /// <summary>
    /// Has no visible effect until the next sort.
    /// </summary>
    public void setGemItemToBeSelectedAfterSort(string itmName, int itmLvl) {
        selectItemWithKeyAfterSort = itmName + itmLvl.ToString();
    }

    public void selectInventoryItem(InventoryScrollerItem invItem) {
        if (selectedItem) {
            selectedItem.setInventoryItemSelected (false);
        }
        // The component is looked up again on the passed object, and the new slot is highlighted
        // after the old one is cleared.
        selectedItem = invItem.gameObject.GetComponent<InventoryScrollerItem>();
        selectedItem.setInventoryItemSelected(true);
        if (scrollerItemSelectedCallback != null) {
            scrollerItemSelectedCallback(invItem);
        }
    }
    
    /// <summary>
    /// Handles a slot press. A press that ends a scroll drag is ignored. On the first press the
    /// scroll rect is fetched from this object, and the drag check is skipped for that press.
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
    }

}
