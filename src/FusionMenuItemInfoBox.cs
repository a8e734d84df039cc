/*
 * Shows a fusion candidate's name, its attribute rows and its level bonuses, and previews how far
 * the XP from altar items would raise it. refreshGUIWithGameItem works out how many whole levels
 * the incoming XP buys, passes that count to the attribute labels as a preview gain, and passes it
 * to the XP bar together with the span of the current level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class FusionMenuItemInfoBox : MonoBehaviour {

	public Text					itemNameTxt;
	public FusionXPBarScript	XpBar;
	public GameObject 			attributesContentHolder;
	public GameObject			attributeContentPiecePrefab;

	private GameItem 			fusionGameItem;

	public int					XPFromAltarItems { get; set; }

	private List<GameObject>	attributeContentPieces = new List<GameObject>();

	public GameObject[]			fusionLvlBonusBoxes;

	SpriteAssetReferences spriteAssets;

	private void Awake() {
		GameObject prefabRefGameObj = GameObject.Find("PrefabReferences");
		if (prefabRefGameObj) {
			spriteAssets = prefabRefGameObj.GetComponent<SpriteAssetReferences>();
		}
	}

	/// <summary>
	/// Attribute rows are pooled the same way as the enchantment menu's text rows: created when
	/// missing and hidden when unused.
	/// </summary>
	private void updateAttributeLabelsForGameItem(GameItem gi, int lvlIncrements) {
		int index = 0;
		foreach (PlayerAttribute attr in gi.fusionAttributes) {
			if (attributeContentPieces.Count <= index) {
				GameObject attrPiece = (GameObject)Instantiate(attributeContentPiecePrefab);
				attrPiece.transform.SetParent(attributesContentHolder.transform, false);
				attributeContentPieces.Add(attrPiece);
			}

			string attrName = attr.getAttributeNameString();
			string attrValue = attr.getAttributeStringFromValue(attr.totalAttributeValue);

			GameObject attrContentPiece = attributeContentPieces [index];
			attrContentPiece.SetActive (true);
			Image attrIcon = attrContentPiece.transform.Find("AttributeIcon").GetComponent<Image>();
			attrIcon.sprite = spriteAssets.getAttributeIconForAttributeType(attr.attributeType);
			Text attrNameAndValueTxt = attrContentPiece.GetComponent<Text>();
			attrNameAndValueTxt.text = attrName + ": ";

			GameObject attrValueTxtObj = attrContentPiece.transform.Find ("ValueTxt").gameObject;
			Text attrValueTxt = attrValueTxtObj.GetComponent<Text> ();
			attrValueTxt.text = string.Empty + attrValue;

			Text attrValueIncrementTxt = attrValueTxtObj.transform.Find("IncreaseValueTxt").GetComponent<Text>();
			if (lvlIncrements > 0) {
				// The previewed gain is the attribute's value at the projected level minus its
				// current attributeValue. Gains below 0.1 show no text.
				float incrementValue = gi.getItemFusionAttributeValueForLevel(attr, gi.itemFusionLevel + lvlIncrements) - attr.attributeValue;
				if (incrementValue >= 0.1f) {
					string attrValueIncrement = attr.getAttributeStringFromValue (incrementValue);
					attrValueIncrementTxt.text = "  (+" + attrValueIncrement + ")";
				} else {
					attrValueIncrementTxt.text = string.Empty;
				}
			} else {
				attrValueIncrementTxt.text = string.Empty;
			}

			index++;
		}

		if (attributeContentPieces.Count > index) {
			for (int i = index; i < attributeContentPieces.Count; i++) {
				attributeContentPieces [i].SetActive (false);
			}
		}

		int bonusItemIndex = 0;
		foreach (ItemUpgradeBonusAttribute bonus in gi.gameItemFusionLvlBonuses) {
			// Bonus boxes are filled in order, so fusionLvlBonusBoxes needs at least as many
			// entries as the item has level bonuses.
			GameObject box = fusionLvlBonusBoxes[bonusItemIndex++];

			FusionLvlBonusBox lvlBonusBox = box.GetComponent<FusionLvlBonusBox>();
			lvlBonusBox.updateLvlBoxWithBonusInfo(bonus);
		}
	}

	public void refreshGUIWithGameItem(GameItem gi, int xp) {
		fusionGameItem = gi;
		XPFromAltarItems = xp;
        itemNameTxt.text = gi.itemName + " (Lv. " + gi.itemFusionLevel + ")";

		// maxXP is the XP span of the current level: the total needed for this level minus the
		// total needed for the level before it.
		int maxXP = fusionGameItem.calculateTotalXPRequiredForLevel (fusionGameItem.itemFusionLevel) - fusionGameItem.calculateTotalXPRequiredForLevel(fusionGameItem.itemFusionLevel - 1);
		int xpVal = XPFromAltarItems;
		int xpRemaining = fusionGameItem.getItemFusionXPRemainingToNextLevel();
		int levelIncrements = 0;
		// Each pass spends the XP still needed for the next level. Example: 50 still needed, 130
		// incoming, next levels spanning 60 and 80: 130 becomes 80 (1 level), then 20 (2 levels),
		// and 20 is less than 80, so levelIncrements is 2.
		while (xpVal >= xpRemaining) {
			xpVal -= xpRemaining;
			levelIncrements++;
			xpRemaining = fusionGameItem.calculateTotalXPRequiredForLevel (fusionGameItem.itemFusionLevel + levelIncrements) - fusionGameItem.calculateTotalXPRequiredForLevel(fusionGameItem.itemFusionLevel + levelIncrements - 1);
		}
		updateAttributeLabelsForGameItem(fusionGameItem, levelIncrements);

		XpBar.levelIncrementsAmount = levelIncrements;
		XpBar.setBarFillValueWithIncomingXP(fusionGameItem.itemFusionXP, maxXP, XPFromAltarItems, fusionGameItem.itemFusionLevel);
	}
}
