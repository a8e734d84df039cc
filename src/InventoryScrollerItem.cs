/*
 * One slot in an inventory grid, which either shows a game item or acts as an empty placeholder.
 * It keeps the item's ID, name, type, star rating, required level and source item, and its
 * property setters push the stack count, level and empty state to the UI. Clicks from a child icon
 * button are forwarded to a callback that is set when the item is assigned. A numeric sort
 * priority ranks slots by star rating, then equipment kind, then level.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class InventoryScrollerItem : MonoBehaviour
{
    public string inventoryItemID;
    [NonSerialized] public string inventoryItemName;
    [NonSerialized] public GameItemType gameItemType;
    public Text itemCountTxt;
    public GameObject multipleItemBGImg;
    public GameObject itemLvlHolder;
    public Text itemLvlTxt;
    public GameObject betterItemArrow;

    /// <summary>
    /// Set directly in Awake, which bypasses the setter, so the level badge is left as the prefab
    /// has it.
    /// </summary>
    private int _itemLevel;
    /// <summary>
    /// Starts at 1, which the setter treats as no stack.
    /// </summary>
    private int _multipleItemsCount = 1;
    private bool _isItemLocked = false;
    private bool _isEmptyItemSlot = false;

    public GameObject itemSelectedObj;
    public GameObject gameItemIcon;
    private GameItem activeGameItem;


    public int itemStarRating {
        get;
        set;
    }

    public int requiredPlayerLevel {
        get;
        set;
    }

    public Action<InventoryScrollerItem> onClickCallBack {
        get;
        set;
    }



    /// <summary>
    /// Every new instance starts as an empty slot with a placeholder ID, star rating 0, required
    /// level 1 and level 1.
    /// </summary>
    protected virtual void Awake() {
        inventoryItemID = "EmptySlot";
        isEmptyItemSlot = true;
        itemStarRating = 0;
        requiredPlayerLevel = 1;
        _itemLevel = 1;
    }

    /// <summary>
    /// The click handler reads onClickCallBack when the click happens, so a callback set later by
    /// setItemInformation still receives clicks.
    /// </summary>
    protected virtual void Start() {
        IconButtonBehaviour iBB = GetComponentInChildren<IconButtonBehaviour>();
        if (iBB) {
            iBB.callbackOnClick = () => {
                if (onClickCallBack != null) {
                    onClickCallBack(this);
                }
            };
        }
    }



    /// <summary>
    /// Re-renders the icon from the current bag entry with this slot's ID; nothing changes if that
    /// entry or the icon is missing.
    /// </summary>
    public void refreshEnchantmentGemsGUIOnItem(CharacterInformation info) {
        GameItem gItem = info.searchInventoryArray(InventoryArrayType.kInventoryArrayInventoryBagItems, inventoryItemID);
        if (gameItemIcon && gItem != null) {
            gameItemIcon.GetComponent<GameItemIcon>().setDisplayedGameItem(gItem);
        }
    }





    /// <summary>
    /// The empty flag must be cleared before the ID is assigned, because that setter always resets
    /// inventoryItemID to the placeholder.
    /// </summary>
    public void setItemInformation(GameItem gItem, Action<InventoryScrollerItem> callback) {
        isEmptyItemSlot = false;
        activeGameItem = gItem;
        inventoryItemID = gItem.itemID;
        inventoryItemName = gItem.itemName;
        gameItemType = gItem.itemType;
        itemStarRating = gItem.itemStarRating;
        requiredPlayerLevel = gItem.requiredPlayerLevel;


        if (gameItemIcon) {
            gameItemIcon.GetComponent<GameItemIcon>().setDisplayedGameItem(gItem);
        }
        
        onClickCallBack = callback;
    }

    /// <summary>
    /// Toggles only the highlight object; no other state is kept.
    /// </summary>
    public void setInventoryItemSelected(bool selected) {
        itemSelectedObj.SetActive(selected);
    }



    /// <summary>
    /// A count above 1 shows a badge such as "x3"; 1 or less clears the text and hides the
    /// background.
    /// </summary>
    public int multipleItemsCount {
        get {
            return _multipleItemsCount;
        }
        set {
            _multipleItemsCount = value;
            if (_multipleItemsCount > 1) {
                if (itemCountTxt != null) {
                    itemCountTxt.text = "x" + _multipleItemsCount;
                }
                if (multipleItemBGImg != null) {
                    multipleItemBGImg.SetActive(true);
                }
            }   
            else {
                if (itemCountTxt != null) {
                    itemCountTxt.text = string.Empty;
                }
                if (multipleItemBGImg != null) {
                    multipleItemBGImg.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// A level above 1 shows the holder with text such as "Lv.2"; 1 or less only hides the holder
    /// and leaves the text unchanged.
    /// </summary>
    public int itemLevel {
        get {
            return _itemLevel;
        }
        set {
            _itemLevel = value;
            if (_itemLevel > 1) {
                if (itemLvlHolder != null) {
                    itemLvlHolder.SetActive(true);
                }
                if (itemLvlTxt != null) {
                    itemLvlTxt.text = "Lv." + _itemLevel;
                }
            }
            else {
                if (itemLvlHolder != null) {
                    itemLvlHolder.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Any assignment, true or false, resets the ID to the placeholder, the count to 1 and the lock
    /// to false. It also shows the icon only for filled slots, and the slot's own Image only for
    /// empty ones.
    /// </summary>
    public bool isEmptyItemSlot {
        get {
            return _isEmptyItemSlot;
        }
        set {
            _isEmptyItemSlot = value;
            inventoryItemID = "EmptySlot";
            multipleItemsCount = 1;
            isItemLocked = false;
            
            if (gameItemIcon) {
                gameItemIcon.SetActive(!_isEmptyItemSlot);
            }
            
            GetComponent<Image>().enabled = _isEmptyItemSlot;
        }
    }
    
    /// <summary>
    /// Only stores the value; nothing on the slot changes visually here.
    /// </summary>
    public bool isItemLocked {
        get {
            return _isItemLocked;
        }
        set {
            _isItemLocked = value;
        }
    }

    
    /// <summary>
    /// Star rating dominates at 1000 per star. Equipment adds 100 plus a kind bonus from 10 for
    /// weapons down to 2 for wings, and level is added last. For example, a 3-star level 1 weapon
    /// scores 3000 + 1 + 100 + 10 = 3111, while a 3-star level 4 gem scores 3004.
    /// </summary>
    public int getItemSortPriority() {
        int rtnVal = itemStarRating * 1000 + _itemLevel;

        if (gameItemType == GameItemType.kGameItemTypeEquipment) {
            rtnVal += 100;
            if (activeGameItem.itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeWeapon) {
                rtnVal += 10;
            }
            if (activeGameItem.itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeArmour) {
                rtnVal += 9;
            }
            if (activeGameItem.itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeHead) {
                rtnVal += 8;
            }
            if (activeGameItem.itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeRelic) {
                rtnVal += 7;
            }
            if (activeGameItem.itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeArms) {
                rtnVal += 6;
            }
            if (activeGameItem.itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeLegs) {
                rtnVal += 5;
            }
            if (activeGameItem.itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeNecklace) {
                rtnVal += 4;
            }
            if (activeGameItem.itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeRing) {
                rtnVal += 3;
            }
            if (activeGameItem.itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeWings) {
                rtnVal += 2;
            }
        }
        
        return rtnVal;
    }

}
