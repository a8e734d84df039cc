/*
 * Drives the detail panel for one pet in the pet menu: it shows the chosen pet's name, level, lock
 * state and synthesis cost, copies the active character's two equipped pets into the petSlots
 * widgets, and switches between the equip, unequip and synthesize buttons. setPetOnDisplay fills
 * displayedPetProfile, which every button handler then reads, so it must run before any of them.
 * Each handler that changes equipment or inventory writes through the active character, saves it,
 * and then calls refreshGUI here and on petMenuGUI so both panels reread the saved state.
 * Synthesizing hides this panel and shows petSynthesizedGUI, and petSynthesizedGUIWasClosed brings
 * the panel back.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PetMenuHUD : MonoBehaviour {

    public PetMenuGUI petMenuGUI;
    public PetViewPopupHUD viewPetPopup;
    public PetSynthesizedGUI petSynthesizedGUI;

    public GameObject lockedImgOverlay;
    public Text petNameTxt;

    public Text petSynthesizeCostTxt;

    public GameObject pickEquipSlotScreenOverlay;

    /// <summary>
    /// Index 0 and 1 stand for character slots 1 and 2; the handlers below turn a 1-based slot
    /// number into an index by subtracting one.
    /// </summary>
    public PetEquipSlot[] petSlots;

    public GameObject equipPetBtn;
    public GameObject unequipPetBtn;
    public GameObject synthesizePetBtn;
    public Text synthesizeBtnCostTxt;

    /// <summary>
    /// Cached stone count, set only by refreshGUI; if no stones item exists it drops to zero.
    /// </summary>
    private int synthesizeStonesOwned;

    public PetCharacterProfile displayedPetProfile {
        get;
        set;
    }

    // Use this for initialization
    void Start () {
	
	}

    void OnDisable()
    {
        // The popup is hidden whenever this panel becomes inactive, including when synthesizePet
        // deactivates it.
        viewPetPopup.gameObject.SetActive(false);
    }

    public void refreshGUI()
    {
        // Turning the name label's parent off and on again re-runs its enable handling, the same
        // toggle used on the pet slot widgets further down.
        petNameTxt.transform.parent.gameObject.SetActive(false);
        petNameTxt.transform.parent.gameObject.SetActive(true);

        CharacterInformation activeChar = ActiveCharacter.getActiveCharacterInformation();

        // displayedPetProfile must already be set by setPetOnDisplay; a pet named Rex at level 3
        // shows "Rex (Lv. 3)".
        petNameTxt.text = displayedPetProfile.petName + " (Lv. " + displayedPetProfile.petLevel  + ")";

        // The stone count is looked up by item name in the material inventory, and a missing stack
        // counts as zero.
        GameItem spiritStones = activeChar.searchInventoryArrayForItemName(InventoryArrayType.kInventoryArrayMaterialItems, "Pet Spiritstone");
        synthesizeStonesOwned = 0;
        if (spiritStones != null) {
            synthesizeStonesOwned = spiritStones.identicalNumberOfItems;
        }
        
        // The character's slots are numbered from 1, and petSlots from 0. An empty slot clears its
        // widget, so a pet shown there earlier does not stay visible.
        PetCharacterProfile petProfileSlot1 = activeChar.getEquippedPetFromSlot(1);
        if (petProfileSlot1 != null) {
            petSlots[0].equipPetGameItemInSlot(petProfileSlot1);
        } else {
            petSlots[0].emptyOutEquipSlot();
        }

        PetCharacterProfile petProfileSlot2 = activeChar.getEquippedPetFromSlot(2);
        if (petProfileSlot2 != null)
        {
            petSlots[1].equipPetGameItemInSlot(petProfileSlot2);
        }
        else {
            petSlots[1].emptyOutEquipSlot();
        }

        // A pet counts as equipped when either slot widget holds its unique ID, and those widgets
        // were just reloaded from the character above.
        if (displayedPetProfile != null) {
            bool isEquipped = false;
            if (petSlots[0].checkIsPetEquipped(displayedPetProfile.petUniqueID))
            {
                isEquipped = true;
            }
            if (petSlots[1].checkIsPetEquipped(displayedPetProfile.petUniqueID))
            {
                isEquipped = true;
            }

            // Owned pets show only equip or unequip, whichever applies, and pets the player does
            // not own show only synthesize.
            if (displayedPetProfile.petIsOwnedByPlayer) {
                equipPetBtn.SetActive(!isEquipped);
                unequipPetBtn.SetActive(isEquipped);
                synthesizePetBtn.SetActive(false);
            } else {
                equipPetBtn.SetActive(false);
                unequipPetBtn.SetActive(false);
                synthesizePetBtn.SetActive(true);        
            }
        }
    }

    /// <summary>
    /// Unlike refreshGUI, this does not reload the slots from the character, so the equipped state
    /// comes from whatever the slot widgets hold at the moment.
    /// </summary>
    public void setPetOnDisplay(PetCharacterProfile petprofile) {

        petNameTxt.transform.parent.gameObject.SetActive(false);
        petNameTxt.transform.parent.gameObject.SetActive(true);

        displayedPetProfile = petprofile;

        

        petNameTxt.text = petprofile.petName + " (Lv. " + petprofile.petLevel + ")";
        // The lock overlay appears only for pets the player does not own.
        lockedImgOverlay.SetActive(!displayedPetProfile.petIsOwnedByPlayer);
        petSynthesizeCostTxt.text = displayedPetProfile.petSynthesizePrice.ToString();

        bool isEquipped = false;
        if (petSlots[0].checkIsPetEquipped(petprofile.petUniqueID))
        {
            isEquipped = true;
        }
        if (petSlots[1].checkIsPetEquipped(petprofile.petUniqueID))
        {
            isEquipped = true;
        }

        if (petprofile.petIsOwnedByPlayer) {
            equipPetBtn.SetActive(!isEquipped);
            unequipPetBtn.SetActive(isEquipped);
            synthesizePetBtn.SetActive(false);
        } else {
            equipPetBtn.SetActive(false);
            unequipPetBtn.SetActive(false);
            synthesizePetBtn.SetActive(true);
            // The button's cost label is written only in this branch, which shows the synthesize
            // button.
            synthesizeBtnCostTxt.text = displayedPetProfile.petSynthesizePrice.ToString();
        }

        // An open popup is closed and reopened with the new profile, so it shows the new pet
        // rather than the previous one.
        if (viewPetPopup.gameObject.activeInHierarchy)
        {
            viewPetPopup.gameObject.SetActive(false);
            viewPetPopup.showWithPetProfile(displayedPetProfile);
        }

    }

    public void equipPetBtnPressed() {
        // This only shows the slot-picking overlay. The pet is equipped later, in
        // petTeamSlotBtnWasPressed, once a slot is tapped.
        pickEquipSlotScreenOverlay.SetActive(true);      
    }

    /// <summary>
    /// The check uses the stone count cached by the last refreshGUI, not a fresh read of the
    /// inventory. For example, 12 stones against a price of 10 synthesizes, while 8 stones shows
    /// the message for one second.
    /// </summary>
    public void synthesizePetBtnPressed() {
        //Do not synthesize if there are insufficient funds.
        if (synthesizeStonesOwned >= displayedPetProfile.petSynthesizePrice)
        {
            synthesizePet();
        }
        else {
            petMenuGUI.notificationMsgBar.activateMessageBoxWithMsgAndDuration("Insufficient Funds", 1.0f);
        }
    }

    /// <summary>
    /// Spends the stones, builds a new profile of the displayed pet's type, evolves it once, adds
    /// it to the character and saves, then hands off to the result screen.
    /// </summary>
    private void synthesizePet() {
        CharacterInformation activeChar = ActiveCharacter.getActiveCharacterInformation();

        GameItem spiritStones = activeChar.searchInventoryArrayForItemName(InventoryArrayType.kInventoryArrayMaterialItems, "Pet Spiritstone");
        if (spiritStones != null)
        {
            // The price is subtracted from the stack, and a stack that drops to zero or below is
            // removed from the inventory. For example, 10 stones at a price of 10 removes the
            // item.
            spiritStones.identicalNumberOfItems -= displayedPetProfile.petSynthesizePrice;

            if (spiritStones.identicalNumberOfItems <= 0)
            {
                activeChar.removeItemFromInventory(spiritStones.itemID);
            }
        }


        // The new profile comes from the pet type, not from the displayed profile, and evolvePet
        // runs on it before it is stored.
        PetCharacterProfile newPetProfile = PetCharacterManager.Instance.generateNewPetFrofileFromPetType(displayedPetProfile.petType);
        newPetProfile.evolvePet();
                    
        activeChar.addNewPetOwned(newPetProfile);
        activeChar.saveCharacterInformation();

        
        // The new pet becomes the displayed one before this panel is hidden, so
        // petSynthesizedGUIWasClosed later refreshes around it.
        setPetOnDisplay(newPetProfile);
        petSynthesizedGUI.showMenuWithPetNameStr(newPetProfile);

        // Deactivating this panel fires OnDisable, which hides the popup as well.
        gameObject.SetActive(false);
        viewPetPopup.gameObject.SetActive(false);
    }

    public void unequipPetBtnPressed()
    {
        // Closing the popup first also runs refreshGUI on both panels and shows the scroller
        // again.
        closeViewPetPopup();

        // slotNum ends as the 1-based number of the last widget that holds this pet; a pet in the
        // second widget gives i = 1 and slotNum = 2.
        int slotNum = 0;
        for (int i = 0; i < petSlots.Length; i++)
        {
            if (petSlots[i].checkIsPetEquipped(displayedPetProfile.petUniqueID))
            {
                slotNum = i+1;
            }
        }

        CharacterInformation activeChar = ActiveCharacter.getActiveCharacterInformation();

        activeChar.unequipPetInSlot(slotNum);
        activeChar.saveCharacterInformation();

        // Both panels are refreshed after the save so the slot widgets show the emptied slot
        // before setPetOnDisplay works out the buttons again.
        petMenuGUI.refreshGUI();
        refreshGUI();

        setPetOnDisplay(displayedPetProfile);

        //Some weird graphical bug doesn't refresh equipped pets any other way.
        petSlots[slotNum - 1].gameObject.SetActive(false);
        petSlots[slotNum - 1].gameObject.SetActive(true);

    }

    /// <summary>
    /// Opens the popup for the displayed pet and hides the scroller behind it; closeViewPetPopup
    /// reverses both steps.
    /// </summary>
    public void viewPetBtnPressed() {
        viewPetPopup.showWithPetProfile(displayedPetProfile);

        petMenuGUI.petItemsScroller.gameObject.SetActive(false);
    }

    public void closeViewPetPopup() {
        viewPetPopup.gameObject.SetActive(false);

        petMenuGUI.petItemsScroller.gameObject.SetActive(true);

        refreshGUI();
        petMenuGUI.refreshGUI();
    }

    /// <summary>
    /// Runs when the synthesis result screen closes. It reactivates this panel, shows the scroller
    /// and refreshes both panels.
    /// </summary>
    public void petSynthesizedGUIWasClosed() {
        gameObject.SetActive(true);
        viewPetPopup.gameObject.SetActive(false);
        petMenuGUI.petItemsScroller.gameObject.SetActive(true);
        refreshGUI();
        petMenuGUI.refreshGUI();
    }

    /// <summary>
    /// slotNum is 1-based. When the pick overlay is open, a tap equips the displayed pet in that
    /// slot; otherwise it opens the slot's pet in the popup.
    /// </summary>
    public void petTeamSlotBtnWasPressed(int slotNum) {

        //If the pick equip slot screen is visible, close it and allow the player to view the equipped pet in the slot.
        if (pickEquipSlotScreenOverlay.activeInHierarchy) {
            pickEquipSlotScreenOverlay.SetActive(false);

            petSlots[slotNum - 1].gameObject.SetActive(false);
            petSlots[slotNum - 1].gameObject.SetActive(true);

            CharacterInformation activeChar = ActiveCharacter.getActiveCharacterInformation();

            // The pet is stored by unique ID and saved, and the widget is then filled directly
            // before both panels refresh.
            activeChar.equipPetInSlot(slotNum, displayedPetProfile.petUniqueID);
            activeChar.saveCharacterInformation();

            petSlots[slotNum - 1].equipPetGameItemInSlot(displayedPetProfile);

            refreshGUI();
            petMenuGUI.refreshGUI();
        }
        else {

            // Outside pick mode, tapping an empty slot does nothing.
            if (!petSlots[slotNum - 1].slotIsEmpty) {

                // A different pet in the slot becomes the displayed one, and the 3D preview and
                // scroller are updated before the popup opens.
                if (!displayedPetProfile.petUniqueID.Equals(petSlots[slotNum - 1].equippedPetProfile.petUniqueID)) {

                    setPetOnDisplay(petSlots[slotNum - 1].equippedPetProfile);
                    refreshGUI();

                    petMenuGUI.pet3DGUIPreview.setPetPlayerOnDisplay(displayedPetProfile);

                    // The scroller is switched on before the rebuild, because the rebuild finds
                    // existing rows with GetComponentsInChildren, which skips objects that are
                    // inactive in the hierarchy.
                    if (!petMenuGUI.petItemsScroller.gameObject.activeInHierarchy) {
                        petMenuGUI.petItemsScroller.gameObject.SetActive(true);
                    }

                    petMenuGUI.petItemsScroller.refreshAndSortInventoryPetItems();

                    //Refresh the scroller and make sure to disable it.
                    petMenuGUI.petItemsScroller.gameObject.SetActive(false);
                }
                
                // Opens the popup for the pet now on display, which may be the slot's pet chosen
                // above.
                viewPetBtnPressed();
            }
        }
    }

    /// <summary>
    /// Turns off the overlay's Button and Image components while the object stays active, so the
    /// overlay neither catches taps nor darkens the screen.
    /// </summary>
    public void disableEquipDarkOverlayForTutorial() {
        pickEquipSlotScreenOverlay.GetComponent<Button>().enabled = false;
        pickEquipSlotScreenOverlay.GetComponent<Image>().enabled = false;
    }

    public void enableEquipDarkOverlayForTutorial() {
        // Turns the overlay's Button and Image components back on, reversing
        // disableEquipDarkOverlayForTutorial.
        pickEquipSlotScreenOverlay.GetComponent<Button>().enabled = true;
        pickEquipSlotScreenOverlay.GetComponent<Image>().enabled = true;
    }
}
