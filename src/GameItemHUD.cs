/*
 * Shows the full details of one equipment item in a scrollable panel: icon, name, fusion level,
 * type, quality, a one-to-five star row, attributes, gem enchantment slots and set bonuses.
 * Attribute rows are pooled in attributeContentPieces, and set bonus rows are the children of
 * itemSetBonusContentTransform; both grow by instantiating a prefab when an item needs more rows,
 * and surplus rows are hidden. showGameItemHUDForInventoryItem stores a callback and builds
 * colored comparison suffixes against the equipped item of the same equipment type. It then calls
 * showGameItemHUDForGameItem and shows the buttons that call hid. Button tags and gem slot clicks
 * all go through buttonPressedWithTag into the stored callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameItemHUD : MonoBehaviour
{
	public GameObject gameItemIcon;
	public GameObject starRatingGroup;
	public Text itemNameTxt;
	public Text itemFusionLvlTxt;
	public Text itemTypeTxt;
	public Text itemQualityTxt;
	public GameObject equipBtn;
	public GameObject unequipBtn;
	public GameObject upgradeBtn;

	public GameObject attributesContentHolder;
	public GameObject attributeTxtPiecePrefab;
	/// <summary>
	/// Attribute rows created so far. They are reused in order across items and never destroyed,
	/// only hidden when a later item has fewer attributes.
	/// </summary>
	private List<GameObject> attributeContentPieces = new List<GameObject>();
	public GemEnchantmentIcon[] gemEnchantmentIconSlots;
	/// <summary>
	/// 1-based number of the gem slot clicked last. It is written before the callback fires so the
	/// receiver can read which slot was pressed.
	/// </summary>
	public int pressedGemSlot;
	
	public Transform itemSetBonusContentTransform;
	public GameObject itemSetBonusTxt;
	public GameObject itemSpecialEffectsContent;

	/// <summary>
	/// Colored text appended after an attribute's value, keyed by attribute type. Only
	/// showGameItemHUDForInventoryItem clears and fills it, so a direct showGameItemHUDForGameItem
	/// call shows whatever it last left.
	/// </summary>
	private Dictionary<PlayerAttributeType, string> itemCompareStringsDict = new Dictionary<PlayerAttributeType, string>();

	public RectTransform scrollerContentRect;
	
	private System.Action<GameItemHUDButtonAction> callbackDelegate;

	private SpriteAssetReferences spriteAssets;
	private CharacterInformation playerInfo;

	void Awake()
	{
		GameObject prefabRefs = GameObject.Find("PrefabReferences");
		if (prefabRefs)
		{
			spriteAssets = prefabRefs.GetComponent<SpriteAssetReferences>();
		}

		// Slot numbers start at 1: the first entry of gemEnchantmentIconSlots reports 1, the
		// second 2, and so on.
		int slotNum = 1;
		foreach (GemEnchantmentIcon gemEnchantIcon in gemEnchantmentIconSlots)
		{
			GemEnchantmentIconButton iconBtn = gemEnchantIcon.gameObject.GetComponentInChildren<GemEnchantmentIconButton>();
			iconBtn.slotNumber = slotNum;
			// iconBtn is declared inside the loop, so each closure keeps its own button and reads
			// its slotNumber at click time.
			iconBtn.callbackOnClick = () => {
				enchantmentGemSlotWasPressed(iconBtn.slotNumber);
			};
			
			slotNum++;
		}

	}

	public void showGameItemHUDForGameItem(GameItem item)
	{
		// A null item is logged and leaves the panel exactly as it was.
		if (item == null)
		{
			Debug.Log("Game Item for GameItemHUD is null");
			return;
		}

		// The object must be active before the StartCoroutine call at the end, since Unity does
		// not start coroutines on an inactive object.
		if (!this.gameObject.activeInHierarchy)
		{
			this.gameObject.SetActive(true);
		}

		gameItemIcon.GetComponent<GameItemIcon>().setDisplayedGameItem(item);

		itemNameTxt.text = item.itemName;
		itemFusionLvlTxt.text = "" + item.itemFusionLevel;
		
		itemTypeTxt.text = item.getItemEquipmentTypeString();
		int starRating = item.getItemStarRating();
		// Star1 to Star5 are shown when the rating reaches their number. A rating of 3 shows Star1
		// to Star3 and hides Star4 and Star5; a rating above 5 shows all, and 0 or less shows
		// none.
		Transform starRatingTransform = this.transform.SearchForChildInHeirarchy("StarRating");
		for (int i = 1; i < 6; i++)
		{
			Transform star = starRatingTransform.Find("Star"+i);
			star.gameObject.SetActive(starRating >= i);
		}

		int addIndex = 0;
		foreach (PlayerAttribute playerAttr in item.fusionAttributes)
		{
			if (attributeContentPieces.Count <= addIndex)
			{
				GameObject attributePiece = (GameObject)Object.Instantiate(attributeTxtPiecePrefab);
				attributePiece.transform.SetParent(attributesContentHolder.transform, false);
				attributeContentPieces.Add(attributePiece);
			}

			string attrName = playerAttr.getAttributeNameString();
			string attrValueStr = playerAttr.getAttributeStringFromValue(playerAttr.totalAttributeValue);

			// Appends the comparison suffix, if one exists for this attribute type, such as a
			// green (+15) after the value.
			if (itemCompareStringsDict.ContainsKey(playerAttr.attributeType))
			{
				string itemCompareStr = itemCompareStringsDict[playerAttr.attributeType];
				attrValueStr += itemCompareStr;
			}

			GameObject attrPiece = attributeContentPieces[addIndex];
			attrPiece.SetActive(true);

			Image attributeIcon = attrPiece.transform.Find("AttributeIcon").GetComponent<Image>();
			attributeIcon.sprite = spriteAssets.getAttributeIconForAttributeType(playerAttr.attributeType);

			// The row's root Text holds the label "Name: ", while the child ValueTxt holds the
			// value and its suffix.
			Text attrValueTxt = attrPiece.GetComponent<Text>();
			attrValueTxt.text = attrName + ": ";

			Transform attrValue = attrPiece.transform.Find("ValueTxt");
			attrValue.GetComponent<Text>().text = "" + attrValueStr;

			addIndex++;
		}

		if (attributeContentPieces.Count > addIndex)
		{
			for (int i = addIndex; i < attributeContentPieces.Count; i++)
			{
				GameObject pc = attributeContentPieces[i];
				pc.SetActive(false);
			}
		}

		itemQualityTxt.text = "" + item.itemEquipmentQuality;

		addIndex = 0;
		// Each item gem slot maps to the icon slot at the same index, so the item may have no more
		// slots than gemEnchantmentIconSlots holds; unused icon slots are hidden below.
		foreach (GameItemGemEnchantmentSlot gemEnchantmentSlot in item.gemEnchantmentSlots)
		{
			gemEnchantmentIconSlots[addIndex].gameObject.SetActive(true);

			if (gemEnchantmentSlot.slotIsFilled)
			{
				GameItemGem enchantmentGem = gemEnchantmentSlot.generateGemItemFromInsertedGem();
				gemEnchantmentIconSlots[addIndex].setDisplayedGemItem(enchantmentGem);
			}
			else
			{
				gemEnchantmentIconSlots[addIndex].setDisplayedGemItemToEmpty();
			}

			addIndex++;
		}

		if (gemEnchantmentIconSlots.Length > addIndex)
		{
			for (int i = addIndex; i < gemEnchantmentIconSlots.Length; i++)
			{
				gemEnchantmentIconSlots[i].gameObject.SetActive(false);
			}
		}

		// The pool is rebuilt from the current children on every call, so rows instantiated
		// earlier are found again through their parent.
		List<GameObject> setBonusPieces = new List<GameObject>();
		for (int i = 0; i < itemSetBonusContentTransform.childCount; i++)
		{
			setBonusPieces.Add(itemSetBonusContentTransform.GetChild(i).gameObject);
		}

		addIndex = 0;
		foreach (GameItemEquipmentSetBonus setBonus in item.itemEquipmentSetBonuses)
		{
			if (playerInfo == null)
			{
				playerInfo = ActiveCharacter.getActiveCharacterInformation();
			}

			if (setBonusPieces.Count <= addIndex)
			{
				GameObject setBonusPiece = (GameObject)Object.Instantiate(itemSetBonusTxt);
				setBonusPiece.transform.SetParent(itemSetBonusContentTransform, false);
				setBonusPieces.Add(setBonusPiece);
			}

			string setBonusDesc = setBonus.getSetBonusDescriptionString();

			GameObject bonusPiece = setBonusPieces[addIndex];
			bonusPiece.SetActive(true);

			Text setBonusTxt = bonusPiece.GetComponent<Text>();
			setBonusTxt.text = setBonusDesc;
			// The text is green when this item completes the set bonus for the character, and grey
			// otherwise.
			if (playerInfo.gameItemHasCompletedEquipmentSet(item, setBonus))
			{
				setBonusTxt.color = Color.green;
			}
			else
			{
				setBonusTxt.color = Color.grey;
			}
			
			addIndex++;
		}

		// With no set bonuses, the first child row shows a grey N/A. This needs at least one row
		// already under itemSetBonusContentTransform.
		if (addIndex == 0)
		{
			GameObject bonusPiece = setBonusPieces[addIndex];
			bonusPiece.SetActive(true);
			
			Text setBonusTxt = bonusPiece.GetComponent<Text>();
			setBonusTxt.text = "N/A";
			setBonusTxt.color = Color.grey;

			addIndex++;
		}

		if (setBonusPieces.Count > addIndex)
		{
			for (int i = addIndex; i < setBonusPieces.Count; i++)
			{
				setBonusPieces[i].SetActive(false);
			}
		}

		itemSpecialEffectsContent.SetActive(false);

		equipBtn.SetActive(false);
		unequipBtn.SetActive(false);
		upgradeBtn.SetActive(false);

		// Resets the scroll content's anchored position to zero after a 0.1-second delay rather
		// than in this frame.
		StartCoroutine(Extensions.DelayWithDurationAndCallback(0.1f, () => {
			scrollerContentRect.anchoredPosition = Vector2.zero;
		}));
	}

	public void showGameItemHUDForInventoryItem(GameItem gameItem, System.Action<GameItemHUDButtonAction> callback)
	{
		callbackDelegate = callback;
		
		bool canEquip = true;
		playerInfo = null;
		playerInfo = ActiveCharacter.getActiveCharacterInformation();
		
		itemCompareStringsDict.Clear();

		// Comparisons are made only for an item that is not equipped; for an equipped item the
		// dictionary stays empty.
		if (!playerInfo.isGameItemIDEquipped(gameItem.itemID))
		{
			GameItem equippedItem = null;
			// Looks for an equipped item of the same equipment type in a full slot; if several
			// match, the last one wins.
			foreach (InventorySlotInformation slotInfo in playerInfo.inventorySlotsArray)
			{
				if ((slotInfo.inventorySlotState == InventorySlotState.kInventorySlotStateFull) && (slotInfo.equippedItem.itemEquipmentType == gameItem.itemEquipmentType))
				{
					equippedItem = slotInfo.equippedItem;
				}
			}

			if (equippedItem != null)
			{
				foreach (PlayerAttribute playerAttr in gameItem.fusionAttributes)
				{
					// This is the difference between this item's total and the equipped item's
					// total. 50 against 35 gives 15, shown green as (+15); 30 against 35 gives
					// -15, shown red with no plus sign added.
					float attrValue = gameItem.getGameItemTotalAttributeValue(playerAttr.attributeType);
					attrValue -= equippedItem.getGameItemTotalAttributeValue(playerAttr.attributeType);

					string valStr = playerAttr.getAttributeStringFromValue(attrValue);

					// A difference of exactly zero adds no entry, so that value shows without a
					// suffix.
					if (attrValue > 0.0f)
					{
						itemCompareStringsDict.Add(playerAttr.attributeType, "<color=#00ff00ff> (+" + valStr + ")</color>");
					}
					else if (attrValue < 0.0f)
					{
						itemCompareStringsDict.Add(playerAttr.attributeType, "<color=#FF0F00FF> (" + valStr + ")</color>");
					}
				}
			}
		}

		// This call must come after the dictionary is filled, because it reads the suffixes, and
		// before the button updates, because it hides every button.
		showGameItemHUDForGameItem(gameItem);

		equipBtn.SetActive(!ActiveCharacter.isGameItemIDEquipped(gameItem.itemID));
		// canEquip is always true here, so unequip is shown exactly when the item is equipped, the
		// opposite of equip.
		unequipBtn.SetActive(ActiveCharacter.isGameItemIDEquipped(gameItem.itemID) == canEquip);
		
		upgradeBtn.SetActive(true);
	}

	public void closeGameItemHUD()
	{
		// Dropping the cached character forces a fresh fetch on the next show.
		playerInfo = null;
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Tags are 0 close, 1 equip, 2 unequip, 3 upgrade and 4 gem slot. Other values do nothing, and
	/// tags 1 to 4 do nothing without a callback.
	/// </summary>
	public void buttonPressedWithTag(int tag)
	{
		// close
		if (tag == 0)
		{
			// The callback hears about the close before the panel is hidden, and the panel closes
			// even with no callback.
			if (callbackDelegate != null)
			{
				callbackDelegate(GameItemHUDButtonAction.kGameItemHUDButtonActionClose);
			}
			
			closeGameItemHUD();
		}

		// equip
		if (tag == 1 && callbackDelegate != null)
		{
			callbackDelegate(GameItemHUDButtonAction.kGameItemHUDButtonActionEquip);
		}

		// unequip
		if (tag == 2 && callbackDelegate != null)
		{
			callbackDelegate(GameItemHUDButtonAction.kGameItemHUDButtonActionUnequip);
		}

		// upgrade
		if (tag == 3 && callbackDelegate != null)
		{
			callbackDelegate(GameItemHUDButtonAction.kGameItemHUDButtonActionUpgrade);
		}

		// enchant gem slot
		if (tag == 4 && callbackDelegate != null)
		{
			callbackDelegate(GameItemHUDButtonAction.kGameItemHUDButtonActionEnchantmentGemSlotPressed);
		}
	}

	public void enchantmentGemSlotWasPressed(int slotNumber)
	{
		// The slot is stored first so the tag-4 callback can read pressedGemSlot.
		pressedGemSlot = slotNumber;
		
		buttonPressedWithTag(4);
	}

}
