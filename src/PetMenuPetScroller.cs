/*
 * Fills a scroll list with one PetScrollerItem per pet in PetCharacterManager's list, putting the
 * active character's saved profiles in place of entries for pets it owns, and tracks which row is
 * selected. Existing rows under scrollerContent are reused in order, and new ones are created only
 * when the list runs short. Each row's tap goes through buttonWasPressedWithInvItem, which drops
 * presses while the scroll rect is being dragged. selectInventoryItem then marks the row and
 * passes it to scrollerItemSelectedCallback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PetMenuPetScroller : MonoBehaviour {

    public GameObject scrollerItemPrefab;
    public GameObject scrollerContent;
    public CustomScrollRect scrollRectScript;

    /// <summary>
    /// NonSerialized keeps this field out of Unity serialization and the Inspector.
    /// </summary>
    [NonSerialized]
    public PetScrollerItem selectedItem;

    /// <summary>
    /// An optional listener that receives each newly selected row; when it is null, nothing is
    /// notified.
    /// </summary>
    public System.Action<PetScrollerItem> scrollerItemSelectedCallback;

    // Use this for initialization
    void Start () {
	
	}

    /// <summary>
    /// Rows are filled with new data but never destroyed, so rows beyond the pet count keep their
    /// earlier contents.
    /// </summary>
    public void refreshAndSortInventoryPetItems() {
        Debug.Log("Refreshing pet scroller");
        string selectedItemID = string.Empty;
        if (selectedItem != null) {
            selectedItemID = selectedItem.inventoryItemID;
        }

        CharacterInformation activeChar = ActiveCharacter.getActiveCharacterInformation();

        // The stone balance is read once and given to every row, so locked rows can show balance
        // against price.
        int synthStoneBalance = 0;
        GameItem spiritStones = activeChar.searchInventoryArrayForItemName(InventoryArrayType.kInventoryArrayMaterialItems, "Pet Spiritstone");
        if (spiritStones != null)
        {
            synthStoneBalance = spiritStones.identicalNumberOfItems;
        }

        // GetComponentsInChildren skips inactive children by default, so only active rows are
        // reused.
        PetScrollerItem[] itemsInScroller = scrollerContent.GetComponentsInChildren<PetScrollerItem>();
        List<PetScrollerItem> itemsList = new List<PetScrollerItem>();

        foreach (PetScrollerItem petScrollerItem in itemsInScroller) {
            itemsList.Add(petScrollerItem);
        }
        
        //Generate pet listing for pregame pet to be added.
        List<PetCharacterProfile> allPets = PetCharacterManager.Instance.allGamePetProfilesArray;

        //Replace any matched pets in the game pet game profiles list with ones from the character's list.
        //This is the most lame way to do this, but it saves us from refactoring for a resaved pet object.
        foreach (string petUniqueID in activeChar.allOwnedPetIDs) {
            // Owned pets are matched to list entries by petName, not by ID, and the saved profile
            // replaces the matching entry at the same index.
            PetCharacterProfile ownedPetProfile = PetCharacterManager.Instance.getSavedPetProfileForPetID(petUniqueID);

            // The loop runs over a ToArray copy because writing to a List index during a foreach
            // over that same list would throw.
            foreach (PetCharacterProfile currentPetProfilesList in allPets.ToArray()) {
                if (ownedPetProfile.petName.Equals(currentPetProfilesList.petName)) {
                    allPets[allPets.IndexOf(currentPetProfilesList)] = ownedPetProfile;
                }
            }
        }

        // indexForNewItem is both the pet's position and the row index, so the nth pet always goes
        // into the nth row.
        int indexForNewItem = 0;
        foreach (PetCharacterProfile petProfile in allPets)
        {
            //Create a new item in the scroller if it's not available.
            if (itemsList.Count <= indexForNewItem)
            {

                GameObject newInvItem = Instantiate(scrollerItemPrefab);
                newInvItem.transform.SetParent(scrollerContent.transform, false);

                PetScrollerItem petScrollerItem = newInvItem.GetComponent<PetScrollerItem>();

                itemsList.Add(petScrollerItem);

                // The callback sends taps through buttonWasPressedWithInvItem so the drag check
                // applies.
                petScrollerItem.setPetProfile(petProfile, synthStoneBalance, (PetScrollerItem invItem) =>
                {
                    buttonWasPressedWithInvItem(invItem);
                });

                // The equipped icon is taken from the character's equipped state for this pet's
                // unique ID.
                petScrollerItem.equippedIconImg.SetActive(activeChar.isPetEquipped(petProfile.petUniqueID));

            }
            //Use an item that's already freed from a previous beta.
            else {

                PetScrollerItem petScrollerItem = itemsList[indexForNewItem];

                petScrollerItem.setPetProfile(petProfile, synthStoneBalance, (PetScrollerItem invItem) =>
                {
                    buttonWasPressedWithInvItem(invItem);
                });

                petScrollerItem.equippedIconImg.SetActive(activeChar.isPetEquipped(petProfile.petUniqueID));

            }

            indexForNewItem++;
        }
        
    }

    // Called from Scroll Rect From
    public void selectInventoryItem(PetScrollerItem invItem)
    {

        //Unslect the previously selected item if it's enabled.
        if (selectedItem)
        {
            // The truthiness check above is Unity's object test, which is false for a destroyed
            // row as well as for null.
            selectedItem.setInventoryItemSelected(false);
        }

        selectedItem = invItem.gameObject.GetComponent<PetScrollerItem>();
        selectedItem.setInventoryItemSelected(true);

        if (scrollerItemSelectedCallback != null)
        {
            scrollerItemSelectedCallback(invItem);
        }
    }

    /// <summary>
    /// The index counts only active rows under scrollerContent, and an index past the end does
    /// nothing.
    /// </summary>
    public void selectInventoryItemAtIndex(int index)
    {
        PetScrollerItem[] loadedItems = scrollerContent.GetComponentsInChildren<PetScrollerItem>();

        if (index < loadedItems.Length)
        {
            selectInventoryItem(loadedItems[index]);
        }
    }

    /// <summary>
    /// Each row with a matching ID is selected in turn, so when IDs repeat, the last match stays
    /// selected.
    /// </summary>
    public void selectInventoryItemWithID(string invItemID)
    {
        PetScrollerItem[] loadedItems = scrollerContent.GetComponentsInChildren<PetScrollerItem>();

        foreach (PetScrollerItem invItem in loadedItems)
        {
            if (invItem.inventoryItemID.Equals(invItemID))
            {
                selectInventoryItem(invItem);
            }
        }
    }

    /// <summary>
    /// Clears the stored selection and also the marker on every active row, which covers markers
    /// set without going through selectedItem.
    /// </summary>
    public void unselectAnySelectedScrollerItems()
    {

        if (selectedItem)
        {
            selectedItem.setInventoryItemSelected(false);
        }
        selectedItem = null;


        PetScrollerItem[] loadedItems = scrollerContent.GetComponentsInChildren<PetScrollerItem>();

        foreach (PetScrollerItem visibleItem in loadedItems)
        {
            visibleItem.setInventoryItemSelected(false);
        }
    }

    /// <summary>
    /// On the first press, the scroll rect is looked up on this object and the press goes through
    /// without a drag check; later presses made during a drag are dropped.
    /// </summary>
    public void buttonWasPressedWithInvItem(PetScrollerItem invItem)
    {

        if (scrollRectScript == null)
        {
            scrollRectScript = GetComponent<CustomScrollRect>();
        }
        else if (scrollRectScript.isDragging)
        {
            return;
        }

        selectInventoryItem(invItem);

    }
}
