/*
 * Drives the character screen: equipment slot buttons, a 3D preview of the character, headline
 * stats, the XP bar and a toggleable attributes panel. Slot numbers are 1-based throughout and map
 * to slotButtons[slotNumber - 1]. Equipping and unequipping update the character data, save it,
 * then update the matching slot button's GameItemIcon child. refreshGUI rebuilds every slot from
 * inventorySlotsArray using the same helpers. Enabling and disabling the HUD switches the preview
 * camera and mask with it, and opening the attributes panel hides the camera until the panel is
 * closed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CharacterHUD : MonoBehaviour {
	public List<GameObject> slotButtons;
	public GameObject character3DPreviewCamera;
	public GamePlayerGUIPreview character3DGUIPreview;
	public GameObject character3DMaskWindow;
	public CharacterAttributesHUD characterAttributesHUD;
	public GameObject equipmentSetGlowObj;
	/// <summary>
	/// 1-based number of the last pressed slot button; this class only stores it.
	/// </summary>
	public int selectedSlotNumber;

	public XPBarScript XpBar;

	public Text playerNameTxt;
	public GameObject healthLbl;
	public GameObject manaLbl;
	public GameObject attackLbl;
	public GameObject defenseLbl;


	/// <summary>
	/// Set in the inspector; OnEnable shows the mask window only when this is true.
	/// </summary>
	public bool useCharacter3DMask;

	void Awake() {
		// Awake runs before OnEnable, so the preview already has the active class type when its
		// camera is switched on.
		character3DGUIPreview.setGamePlayerClassTypeOnDisplay(Global.activeGamePlayerClassType);
	}

	// Use this for initialization
	void Start () {
	}

	void OnEnable() {
		//Enable the camera
		if (character3DPreviewCamera != null) {
			character3DPreviewCamera.SetActive(true);
		}
		//Enable the mask
		if (character3DMaskWindow != null) {
			character3DMaskWindow.SetActive(useCharacter3DMask);
		}

		//Disable the character attributes HUD
		if (characterAttributesHUD != null) {
			// Each time the HUD opens, the attributes panel starts closed. This calls the panel
			// directly, so the glow object is not touched here.
			characterAttributesHUD.closeCharacterAttributesHUD();
		}
	}

	void OnDisable() {
		//Disable the camera
		if (character3DPreviewCamera != null) {
			character3DPreviewCamera.SetActive(false);
		}

		//Disable the mask
		if (character3DMaskWindow != null) {
			character3DMaskWindow.SetActive(false);
		}
	}

	public void equipItemGUI(GameItem item, int inSlotNumber) {
		// The counter starts at 1 to match 1-based slot numbers; a number outside 1 to
		// slotButtons.Count matches nothing and changes no button.
		int loopCount = 1;
		foreach (GameObject obj in slotButtons) {
			if (inSlotNumber == loopCount) {
				Transform iconHolderTF = obj.transform.Find("GameItemIcon");
				iconHolderTF.gameObject.SetActive(true);
				GameItemIcon gameItemIcon = iconHolderTF.GetComponent<GameItemIcon>();
				gameItemIcon.setDisplayedGameItem(item);
			}

			loopCount += 1;
		}
	}

	public void equipItemWithID(string itemID) {
		//NOTE THE ITEM HAS TO BE FOUND IN THE INVENTORY FIRST. IF NOT ITS MECHANICS WILL FAIL
		GameItem item = ActiveCharacter.searchInventoryArray (InventoryArrayType.kInventoryArrayInventoryBagItems, itemID);
		CharacterInformation characterInfo = ActiveCharacter.getActiveCharacterInformation ();
		// A positive return is read as the slot the item went into. Zero or less means the equip
		// was refused, and then nothing is saved or shown.
		int equippedSlotNumber = characterInfo.equipItemInInventorySlotWithItemID(item.itemID);
		if (equippedSlotNumber > 0) {
			equipItemGUI(item, equippedSlotNumber);
			characterInfo.saveCharacterInformation();
		}
		else {
			Debug.Log ("Failed to equip item " + item.itemName);
		}
	}

	public void removeEquippedItemFromSlotNumber(int slotNum) {
		CharacterInformation aci = GameAccountManager.GetActiveCharacterInformation();
		aci.removeItemFromInventorySlotNumber(slotNum);
		// The data change is saved before the button is cleared, so the saved state does not
		// depend on the GUI step below.
		aci.saveCharacterInformation ();

		int slotBtnLoopCount = 1;
		foreach (GameObject obj in slotButtons) {
			if (slotNum == slotBtnLoopCount) {
				Transform slotItemTransform = obj.transform.Find("GameItemIcon");
				GameItemIcon giIcon = slotItemTransform.GetComponent<GameItemIcon>();
				giIcon.setDisplayedGameItemToEmpty();
				// The icon is emptied and hidden, the reverse of equipItemGUI, which shows it.
				slotItemTransform.gameObject.SetActive(false);
			}
			slotBtnLoopCount += 1;
		}
	}

	#region GUI
	public void refreshGUI() {
		Debug.Log ("Refreshing character HUD");
		// Returning early keeps an inactive HUD from touching its children, so callers must enable
		// it first.
		if (!this.isActiveAndEnabled) {
			Debug.Log ("Error. Tried to refresh CharacterHUD when it's not active");
			return;
		}

		CharacterInformation characterInfo = GameAccountManager.GetActiveCharacterInformation();

		bool haveCompletedEquipmentSet = false;
		// Null means no equipment set is completed; otherwise every slot below 8 gets the set
		// highlight in the loop.
		EquipmentSet completedEquipmentSet = characterInfo.getCompletedEquipmentSetIfExist();
		if (null != completedEquipmentSet) {
			haveCompletedEquipmentSet = true;
		}

		playerNameTxt.text = characterInfo.characterUserName;

		int slotNumber = 1;
		foreach (InventorySlotInformation inventorySlotInfo in characterInfo.inventorySlotsArray) {
			//If full, display item
			if (inventorySlotInfo.inventorySlotState == InventorySlotState.kInventorySlotStateFull) {
				equipItemGUI (inventorySlotInfo.equippedItem, slotNumber);

				// The per-item highlight is on only if the item has at least one set bonus and
				// every one of its sets is completed; an item with no bonuses stays unhighlighted.
				bool showEquipmentHighlight = (inventorySlotInfo.equippedItem.itemEquipmentSetBonuses.Count > 0);
				foreach (GameItemEquipmentSetBonus bonus in inventorySlotInfo.equippedItem.itemEquipmentSetBonuses) {
					if (!characterInfo.gameItemHasCompletedEquipmentSet(inventorySlotInfo.equippedItem, bonus)) {
						showEquipmentHighlight = false;
					}
				}
				GameObject slotBtnObj = slotButtons[slotNumber - 1];
				Transform equipmentHighlightTF = slotBtnObj.transform.Find("EquipmentHighlight");
				if (null != equipmentHighlightTF) {
					equipmentHighlightTF.gameObject.SetActive(showEquipmentHighlight);
				}
			}
			//Else remove all traces of it
			else if (inventorySlotInfo.inventorySlotState == InventorySlotState.kInventorySlotStateEmpty) {
				// Clearing an empty slot goes through the same path as unequipping, so it also
				// saves the character information once per empty slot.
				removeEquippedItemFromSlotNumber(slotNumber);
			}

			// Only slots 1 to 7 take part in the set highlight. While a completed set exists, it
			// replaces the per-item highlight on those slots.
			if (slotNumber < 8) {
				GameObject slotBtnObj = slotButtons[slotNumber - 1];
				Transform equipmentSetHighlightTF = slotBtnObj.transform.Find("EquipmentSetHighlight");
				if (null != equipmentSetHighlightTF) {
					equipmentSetHighlightTF.gameObject.SetActive(haveCompletedEquipmentSet);
				}
				if (haveCompletedEquipmentSet) {
					Transform equipmentHighlightTF = slotBtnObj.transform.Find("EquipmentHighlight");
					if (null != equipmentHighlightTF) {
						equipmentHighlightTF.gameObject.SetActive(false);
					}
				}
			}

			slotNumber += 1;
		}

		character3DGUIPreview.refreshGUI ();

		// Totals are cast to int, which drops any fraction before formatting.
		int playerHP = (int) characterInfo.getPlayerTotalAttributeValue(PlayerAttributeType.kPlayerAttributeTypeHP);
		int playerMP = (int) characterInfo.getPlayerTotalAttributeValue(PlayerAttributeType.kPlayerAttributeTypeMP);
		int playerDMG = (int) characterInfo.getPlayerTotalAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDamage);
		int playerDEF = (int) characterInfo.getPlayerTotalAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDefence);

		Text playerHPTxt = healthLbl.GetComponent<Text>();
		playerHPTxt.text = Extensions.GetDecimalStyleStringFromInt(playerHP);
		Text playerManaTxt = manaLbl.GetComponent<Text>();
		playerManaTxt.text = Extensions.GetDecimalStyleStringFromInt(playerMP);
		Text playerAtkTxt = attackLbl.GetComponent<Text>();
		playerAtkTxt.text = Extensions.GetDecimalStyleStringFromInt(playerDMG);
		Text playerDefTxt = defenseLbl.GetComponent<Text>();
		playerDefTxt.text = Extensions.GetDecimalStyleStringFromInt(playerDEF);

		// The second argument is the XP total for the level: current XP plus the XP still needed.
		// For example, 300 earned with 200 to go passes 300 and 500.
		XpBar.setXPBarFillValueWithLevel(characterInfo.playerXP, characterInfo.getPlayerXPToNextLvl() + characterInfo.playerXP, characterInfo.playerLevel);
	}
	#endregion

	#region InventorySlotSelection
	public void slotButtonWasPressed(int slotNum) {
		selectedSlotNumber = slotNum;
		setSlotSelectedWithSlotNumber(slotNum);
	}

	public void setSlotSelectedWithSlotNumber(int slotNum) {
		int slotCount = 0;
		foreach (GameObject obj in slotButtons) {
			Transform slotHighlightTransform = obj.transform.Find("SlotHighlight");
			slotHighlightTransform.gameObject.SetActive(false);
			// All highlights are cleared first, then the 1-based match is turned on; a slot number
			// of 0 leaves every slot unhighlighted.
			if (slotNum == slotCount + 1) {
				slotHighlightTransform.gameObject.SetActive(true);
			}
			slotCount += 1;
		}
	}

	public void unselectAnySelectedSlots() {
		foreach (GameObject obj in slotButtons) {
			Transform slotHighlightTransform = obj.transform.Find("SlotHighlight");
			slotHighlightTransform.gameObject.SetActive(false);
		}
	}
	#endregion

	#region Displaying_Attribues_HUD_Methods
	public void showCharacterAttributesHUD() {
		characterAttributesHUD.showCharacterAttributesHUD ();
		// The 3D preview camera stays off while the attributes panel is open, and so does the
		// equipment set glow.
		character3DPreviewCamera.SetActive (false);

		equipmentSetGlowObj.SetActive(false);
	}

	public void closeCharacterAttributesHUD() {
		// The camera comes back only if this HUD is itself active, so closing the panel while the
		// HUD is hidden does not restart a camera that OnDisable turned off.
		if (this.isActiveAndEnabled) {
			character3DPreviewCamera.SetActive (true);
		}
		equipmentSetGlowObj.SetActive (true);
		characterAttributesHUD.closeCharacterAttributesHUD();
	}
	#endregion
}
