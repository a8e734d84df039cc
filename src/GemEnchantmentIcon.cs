/*
 * One gem slot icon, which either shows an inserted gem's sprite and first attribute or shows a
 * grey placeholder chosen by the slot's gemSlotType. The enchantment menu calls
 * setDisplayedGemItem or setDisplayedGemItemToEmpty on each refresh and toggles the highlight on
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemEnchantmentIcon : MonoBehaviour
{
	private SpriteAssetReferences spriteAssets;

	public GameItemGemSlotType 			gemSlotType;
	public Image						gemIconImage;
	public Image						highlightImage;
	public Text							attributeTxt;
	public Image						attributeIcon;

	public GameObject					emptyTxtObj;

	[System.NonSerialized]
	public GameItemGem					displayedGemItem;

	// Use this for initialization
	void Awake ()
	{
		GameObject prefabRefGameObj = GameObject.Find("PrefabReferences");
		if (prefabRefGameObj) {
			spriteAssets = prefabRefGameObj.GetComponent<SpriteAssetReferences>();
		}
	}

	/// <summary>
	/// If Awake found no sprite references, Start looks for them again before giving up.
	/// </summary>
	void Start() {
		if (spriteAssets == null) {
			GameObject prefabRefObj = GameObject.Find("PrefabReferences");
			if (prefabRefObj) {
				spriteAssets = prefabRefObj.GetComponent<SpriteAssetReferences>();
			}
			if (spriteAssets == null) {
				Debug.Log ("Could not get SpriteAssetReferences script from PrefabReferences object");
				return;
			}
		}
	}

	public void setDisplayedGemItem(GameItemGem gi) {
		if (displayedGemItem == null) {
			//Hack to force unity to redraw image, otherwise the image will be squashed
			gemIconImage.gameObject.SetActive(false);
			gemIconImage.gameObject.SetActive(true);
		}
		displayedGemItem = gi;
		// Storing the gem's slot type means that a later switch to empty picks the grey sprite for
		// that type.
		gemSlotType = gi.gemSlotType;
		Sprite gemSprite = spriteAssets.getGameItemSpriteNamed (gi.artworkFileName);
		gemIconImage.sprite = gemSprite;

		PlayerAttribute attr = gi.fusionAttributes [0];
		// Only the first fusion attribute is shown on the icon.
		attributeTxt.text = attr.getAttributeValueString ();
		attributeIcon.sprite = spriteAssets.getAttributeIconForAttributeType (attr.attributeType);

		emptyTxtObj.SetActive (false);
		attributeTxt.gameObject.SetActive (true);
	}

	public void setDisplayedGemItemToEmpty() {
		if (displayedGemItem != null) {
			//Hack to force unity to redraw image, otherwise the image will be squashed
			gemIconImage.gameObject.SetActive(false);
			gemIconImage.gameObject.SetActive(true);
		}
		string[] emptyGemTextures = {"GemAtlasGrey_0", "GemAtlasGrey_1", "GemAtlasGrey_2", "GemAtlasGrey_4", "GemAtlasGrey_5"};
		// The grey sprite list is indexed by the slot type's integer value, so that value must lie
		// from 0 to 4.
		Sprite emptyGemSprite = spriteAssets.getGameItemSpriteNamed(emptyGemTextures[(int)gemSlotType]);
		gemIconImage.sprite = emptyGemSprite;
		// Clearing the gem here makes the next setDisplayedGemItem call perform its redraw toggle.
		displayedGemItem = null;

		emptyTxtObj.SetActive (true);
		attributeTxt.gameObject.SetActive (false);
	}

	public void setSlotHighlighted(bool b) {
		highlightImage.gameObject.SetActive(b);
	}
}
