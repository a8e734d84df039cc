/*
 * Fills a panel with one row per base attribute of the active character, each row showing an icon,
 * a name and the total value. Rows are pooled in attributeContentPieces: refreshGUI reuses
 * existing rows and instantiates more from attributeTxtPiece only when the character has more
 * attributes than rows. Leftover rows are hidden. After filling, the rows are reordered under
 * their holder into the fixed order given by getIndexOfAttribute. showCharacterAttributesHUD
 * activates the panel before refreshing it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CharacterAttributesHUD : MonoBehaviour
{
	/// <summary>
	/// Looked up once in Awake from the scene object named PrefabReferences; it stays unassigned if
	/// that object is absent.
	/// </summary>
	SpriteAssetReferences spriteAssets;

	public GameObject attributesContentHolder;
	public GameObject attributeTxtPiece;
	/// <summary>
	/// Pool of row objects that grows but never shrinks; rows past the current attribute count are
	/// deactivated rather than destroyed.
	/// </summary>
	public List<GameObject> attributeContentPieces = new List<GameObject>();

	void Awake() {
		GameObject prefabReferences = GameObject.Find ("PrefabReferences");
		if (prefabReferences) {
			spriteAssets = prefabReferences.GetComponent<SpriteAssetReferences>();	
		}
	}

	#region GUI
	public void refreshGUI() {
		const int totalPlayerAttributes = 15;
		// Records each row's attribute type by row index so the ordering pass below can place the
		// row; it is sized for 15 attributes.
		PlayerAttributeType[] playerAttributeTypes = new PlayerAttributeType[totalPlayerAttributes];

		CharacterInformation characterInfo = ActiveCharacter.getActiveCharacterInformation ();

		int loopCount = 0;

		foreach (PlayerAttribute attribute in characterInfo.playerBaseAttributes) {
			//Need another content piece?
			if (attributeContentPieces.Count <= loopCount) {
				GameObject newAttributeContent = Instantiate (attributeTxtPiece) as GameObject;
				// Passing false keeps the prefab's local layout instead of preserving its world
				// position under the new parent.
				newAttributeContent.transform.SetParent(attributesContentHolder.transform, false);
				attributeContentPieces.Add(newAttributeContent);
			}

			//Set the Attribute associated with this contentPiece
			string attributeName = attribute.getAttributeNameString();
			string attributeValue = attribute.getAttributeStringFromValue(attribute.totalAttributeValue);

			//Grab the holder
			GameObject attributeContentToUpdate = attributeContentPieces[loopCount];
			attributeContentToUpdate.SetActive(true);

			playerAttributeTypes[loopCount] = attribute.attributeType;

			//Set the icon
			Image iconImage = attributeContentToUpdate.transform.Find("AttributeIcon").GetComponent<Image>();
			if (iconImage != null) {
				iconImage.gameObject.SetActive(true);
				Sprite attrIconSprite = spriteAssets.getAttributeIconForAttributeType(attribute.attributeType);
				if (attrIconSprite != null) {
					iconImage.sprite = attrIconSprite;
				}
				else {
					// A type with no icon sprite hides the icon object, so a sprite from the row's
					// earlier use is not left showing.
					iconImage.gameObject.SetActive(false);
				}
			}

			//First set the Attribute type txt
			Text attrTypeTxt = attributeContentToUpdate.transform.Find("AttrTypeTxt").GetComponent<Text>();
			attrTypeTxt.text = attributeName;

			//Next set the Attribute value txt
			Text attrValueTxt = attributeContentToUpdate.transform.Find("AttrValueTxt").GetComponent<Text>();
			attrValueTxt.text = attributeValue;

			//Up loop count for next Attribute content piece
			loopCount += 1;

		}

		//Disable any unused content pieces
		if (attributeContentPieces.Count > loopCount) {
			for (int i = loopCount; i < attributeContentPieces.Count; i++) {
				attributeContentPieces[i].SetActive(false);
			}
		}

		//Fix up the ordering
		for (int i = 0; i < loopCount; i++) {
			GameObject attributePiece = attributeContentPieces[i];
			int newSiblingIndex = getIndexOfAttribute(playerAttributeTypes[i]);
			// Each row moves to the sibling slot its type holds in the fixed order. For example, a
			// Defence row goes to index 3 whatever position the character data listed it in.
			attributePiece.transform.SetSiblingIndex(newSiblingIndex);
		}
	}

	int getIndexOfAttribute(PlayerAttributeType attr) {
		PlayerAttributeType[] attributes = {
			PlayerAttributeType.kPlayerAttributeTypeHP,
			PlayerAttributeType.kPlayerAttributeTypeMP,
			PlayerAttributeType.kPlayerAttributeTypeDamage,
			PlayerAttributeType.kPlayerAttributeTypeDefence,
			PlayerAttributeType.kPlayerAttributeTypeCriticalChance,
			PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate,
			PlayerAttributeType.kPlayerAttributeTypeDodgeChance,
			PlayerAttributeType.kPlayerAttributeTypeHPRegen,
			PlayerAttributeType.kPlayerAttributeTypeMPRegen,
			PlayerAttributeType.kPlayerAttributeTypeHPRecoverOnHit,
			PlayerAttributeType.kPlayerAttributeTypeMPRecoverOnHit,
			PlayerAttributeType.kPlayerAttributeTypeReviveChance,
			PlayerAttributeType.kPlayerAttributeTypeDamageReflection,
			PlayerAttributeType.kPlayerAttributeTypeXPBonus,
			PlayerAttributeType.kPlayerAttributeTypeGoldBonus,
		};

		// Matches the 15 entries above; a type not in the list falls through to 14, the same slot
		// as GoldBonus.
		int length = 15;
		for (int i = 0; i < length; i++) {
			if (attr == attributes[i]) {
				return i;
			}
		}

		return 14;
	}
	#endregion

	public void showCharacterAttributesHUD() {
		this.gameObject.SetActive (true); //Active this BG
		refreshGUI ();
	}

	public void closeCharacterAttributesHUD() {
		this.gameObject.SetActive (false); //Deactive this BG
	}
}
