/*
 * A single row of the pet scroller. setPetProfile builds a game item from the profile, keeps its
 * ID and name, and fills either a stats block for pets above level zero or a locked block that
 * shows the spiritstone balance against the synthesis price. Taps reach the scroller through
 * onClickCallBack, which each setPetProfile call replaces.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PetScrollerItem : MonoBehaviour {

    public string inventoryItemID;
    public Text petNameTxt;
    public string inventoryItemName {
        get;
        set;
    }

    public GameObject petStatsContent;
    public Text petHealthTxt;
    public Text petDamageTxt;
    public Text petLvlTxt;
    public GameObject lockedImgObj;

    public GameObject petSpiritstonesContent;
    public Text petSpiritstoneValueTxt;

    public GameObject itemSelectedObj;
    public GameObject gameItemIcon;

    public GameItem petGameItem {
        get;
        set;
    }
    public PetCharacterProfile displayedPetProfile {
        get;
        set;
    }

    public GameObject equippedIconImg;

    public Action<PetScrollerItem> onClickCallBack {
        get;
        set;
    }

    void Awake() {

    }

    public void setPetProfile(PetCharacterProfile petProfile, int synthStoneBalance, Action<PetScrollerItem> callback)
    {

        // This local hides the property of the same name, so the next line assigns the property
        // through this.
        GameItem petGameItem = petProfile.generateGameItemFromPetProfile();
        this.petGameItem = petGameItem;

        displayedPetProfile = petProfile;

        this.inventoryItemID = petGameItem.itemID;
        this.inventoryItemName = petGameItem.itemName;

        petNameTxt.text = petGameItem.itemName;

        // A level of zero or below selects the locked layout.
        if (petProfile.petLevel > 0)
        {
            petStatsContent.SetActive(true);
            petSpiritstonesContent.SetActive(false);
            lockedImgObj.SetActive(false);


            petHealthTxt.text = Extensions.GetDecimalStyleStringFromInt(petProfile.health);
            petDamageTxt.text = Extensions.GetDecimalStyleStringFromInt(petProfile.attack);
            petLvlTxt.text = petProfile.petLevel.ToString();
        }
        else {
            petStatsContent.SetActive(false);
            petSpiritstonesContent.SetActive(true);
            lockedImgObj.SetActive(true);

            // With a balance of 7 and a price of 10 the label reads "7/10" in red; with 10 of 10
            // it turns green.
            petSpiritstoneValueTxt.text = synthStoneBalance + "/" + petProfile.petSynthesizePrice;
            if (synthStoneBalance >= displayedPetProfile.petSynthesizePrice) {
                petSpiritstoneValueTxt.color = Color.green;
            }
            else {
                petSpiritstoneValueTxt.color = new Color(1f, 0.1f, 0.1f, 1.0f);
            }
        }

        // gameItemIcon is optional, and when it is unset the icon update is skipped.
        if (gameItemIcon)
        {
            gameItemIcon.GetComponent<GameItemIcon>().setDisplayedGameItem(this.petGameItem);
        }

        onClickCallBack = callback;

    }

    public void setInventoryItemSelected(bool selected)
    {
        itemSelectedObj.SetActive(selected);
    }

    public void petScrollerItemWasPressed()
    {
        // Wired to the row's button; it does nothing until setPetProfile has supplied a callback.
        if (onClickCallBack != null) {
            onClickCallBack(this);
        }
    }

}
