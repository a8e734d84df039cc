/*
 * Shows the details of a non-equipment item, such as an enchantment gem, a material or another
 * item: icon, name, type, sell price, a description or gem bonus line, and a stack count.
 * showGameItemHUDForGameItem fills the panel and hides every action button.
 * showGameItemHUDForInventoryItem stores a callback, calls the former, then shows sell, plus merge
 * for gems held more than once and use for materials. Button presses reach the callback through
 * buttonPressedWithTag.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameItemNonEquipmentHUD : MonoBehaviour
{
	public GameObject gameItemIcon;
	public GameObject multipleItemsBG;
	public Text itemCountTxt;
	public Text itemNameTxt;
	public Text itemDescriptionTxt;

	public Text gemItemDescriptionTxt;
	public Image gemItemDescriptionAttrIcon;

	public Text itemTypeTxt;
	public Text sellPriceTxt;
	public GameObject sellBtn;
	public GameObject useBtn;
	public GameObject mergeBtn;

	private SpriteAssetReferences spriteAssets;

	private System.Action<GameItemHUDButtonAction> callbackDelegate;

	void Awake()
	{
		GameObject prefabRefs = GameObject.Find("PrefabReferences");
		if (prefabRefs)
		{
			spriteAssets = prefabRefs.GetComponent<SpriteAssetReferences>();
		}

		// Missing button references are found by name anywhere under this object.
		if (useBtn == null)
		{
			useBtn = this.transform.SearchForChildInHeirarchy("UseBtn").gameObject;
		}

		if (sellBtn == null)
		{
			sellBtn = this.transform.SearchForChildInHeirarchy("SellBtn").gameObject;
		}

		if (mergeBtn == null)
		{
			mergeBtn = this.transform.SearchForChildInHeirarchy("MergeBtn").gameObject;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}

	public void showGameItemHUDForGameItem(GameItem item)
	{
		if (!this.gameObject.activeInHierarchy)
		{
			this.gameObject.SetActive(true);
		}

		gameItemIcon.GetComponent<GameItemIcon>().setDisplayedGameItem(item);

		itemNameTxt.text = item.itemName;
		itemTypeTxt.text = item.getItemEquipmentTypeString();

		// Gems show their level in the name, as in X (Lv. 2), and describe only their first fusion
		// attribute, so a gem needs at least one.
		if (item.itemType == GameItemType.kGameItemTypeEnchantmentGem)
		{
			itemNameTxt.text = item.itemName + " (Lv. " + item.itemFusionLevel + ")";

			itemDescriptionTxt.gameObject.SetActive(false);
			gemItemDescriptionTxt.gameObject.SetActive(true);

			PlayerAttribute attr = item.fusionAttributes[0];
			gemItemDescriptionTxt.text = "+" + attr.getAttributeValueString() + " " + attr.getAttributeNameString();
			gemItemDescriptionAttrIcon.sprite = spriteAssets.getAttributeIconForAttributeType(attr.attributeType);
		}
		else if (item.itemType == GameItemType.kGameItemTypeMaterial || item.itemType == GameItemType.kGameItemTypeOther)
		{
			// Materials and other items switch to the plain description text. For any remaining
			// item type, both texts keep the state the previous item left.
			gemItemDescriptionTxt.gameObject.SetActive(false);
			itemDescriptionTxt.gameObject.SetActive(true);
			itemDescriptionTxt.text = item.itemDescription;
		}

		sellPriceTxt.text = Extensions.GetDecimalStyleStringFromInt (item.calculateItemSellPrice());

		// The background stays hidden here and only the inventory path shows it, though the label
		// still reads xN for a stack of N above 1.
		multipleItemsBG.SetActive(false);
		itemCountTxt.text = string.Empty;

		if (item.identicalNumberOfItems > 1)
		{
			itemCountTxt.text = "x" + item.identicalNumberOfItems;
		}

		sellBtn.SetActive(false);
		useBtn.SetActive(false);
		mergeBtn.SetActive(false);
	}

	public void showGameItemHUDForInventoryItem(GameItem gameItem, System.Action<GameItemHUDButtonAction> callback)
	{
		callbackDelegate = callback;

		showGameItemHUDForGameItem(gameItem);

		sellBtn.SetActive(true);

		CharacterInformation playerInfo = ActiveCharacter.getActiveCharacterInformation();
		int numberOfCopies = 0;
		// Only gems are counted, by name and fusion level, across the inventory. For other types
		// the count stays 0 and the stack-size label is kept.
		if (gameItem.itemType == GameItemType.kGameItemTypeEnchantmentGem)
		{
			numberOfCopies = playerInfo.numberOfGemItemsInInventoryWithNameAndLvl(gameItem.itemName, gameItem.itemFusionLevel);
		}

		// With 3 matching gems the label becomes x3 and merge is offered; a single copy shows
		// neither.
		if (numberOfCopies > 1)
		{
			multipleItemsBG.SetActive(true);
			itemCountTxt.text = "x" + numberOfCopies;

			if (gameItem.itemType == GameItemType.kGameItemTypeEnchantmentGem)
			{
				mergeBtn.SetActive(true);
			}
		}

		if (gameItem.itemType == GameItemType.kGameItemTypeMaterial)
		{
			useBtn.SetActive(true);
		}
	}

	public void closeGameItemHUD()
	{
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Tags are 0 close, 1 sell, 2 use and 3 merge. Close still hides the panel with no callback;
	/// the other tags need one.
	/// </summary>
	public void buttonPressedWithTag(int tag)
	{
		// close
		if (tag == 0)
		{
			if (callbackDelegate != null)
			{
				callbackDelegate(GameItemHUDButtonAction.kGameItemHUDButtonActionClose);
			}
			
			closeGameItemHUD();
		}
		
		// sell
		if (tag == 1 && callbackDelegate != null)
		{
			callbackDelegate(GameItemHUDButtonAction.kGameItemHUDButtonActionSellItem);
		}

		// use item
		if (tag == 2 && callbackDelegate != null)
		{
			callbackDelegate(GameItemHUDButtonAction.kGameItemHUDButtonActionUseItem);
		}

		// merge item
		if (tag == 3 && callbackDelegate != null)
		{
			callbackDelegate(GameItemHUDButtonAction.kGameItemHUDButtonActionMergeItem);
		}
	}

}
