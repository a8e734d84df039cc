/*
 * Renders one fusion-level bonus line with its attribute icon, green and in colour once
 * bonusHasBeenUsedUp is true and grey otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class FusionLvlBonusBox : MonoBehaviour
{
	public Text 	attributeValueTxt;
	public Image	iconImage;

	SpriteAssetReferences spriteAssets;

	private void Awake() {
		GameObject prefabRefGameObj = GameObject.Find("PrefabReferences");
		if (prefabRefGameObj) {
			spriteAssets = prefabRefGameObj.GetComponent<SpriteAssetReferences>();
		}
	}

	public void updateLvlBoxWithBonusInfo(ItemUpgradeBonusAttribute bonusInfo) {
		// Only the first bonus attribute is shown, together with the fusion level that unlocks it.
		attributeValueTxt.text = "+" + bonusInfo.bonusAttributes[0].getAttributeValueString() + " " + bonusInfo.bonusAttributes[0].getAttributeNameString() + " at Fusion Level " + bonusInfo.requiredUpgradeLvl;
		if (bonusInfo.bonusHasBeenUsedUp == true) {
			attributeValueTxt.color = Color.green;
			iconImage.sprite = spriteAssets.getAttributeIconForAttributeType(bonusInfo.bonusAttributes[0].attributeType);
		} else {
			attributeValueTxt.color = Color.grey;
			iconImage.sprite = spriteAssets.getAttributeGreyIconForAttributeType(bonusInfo.bonusAttributes[0].attributeType);
		}
	}
}
