/*
 * Draws one item as an icon: artwork, rarity outline, an optional stack count and small icons for
 * gems inserted into equipment, with coroutines that fade the art and outline in or out. Sprites
 * come from a SpriteAssetReferences component on the PrefabReferences object; it is looked up in
 * Awake and again on first use if Awake found nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameItemIcon : MonoBehaviour
{
	public Image itemRarityImage;
	public Image itemArtImage;

	public GameObject gemSlotsHolder;
	public List<Image> gemSlots;
	
	public Text itemCountTxt;

	[System.NonSerialized]
	public GameItem displayedGameItem;

	private SpriteAssetReferences spriteAssets;

	void Awake()
	{
		GameObject prefabRefs = GameObject.Find("PrefabReferences");
		if (prefabRefs)
		{
			spriteAssets = prefabRefs.GetComponent<SpriteAssetReferences>();
		}

		// Unassigned image references fall back to the children named RarityOutline and ItemIcon.
		if (itemRarityImage == null)
		{
			itemRarityImage = this.transform.Find("RarityOutline").GetComponent<Image>();
		}

		if (itemArtImage == null)
		{
			itemArtImage = this.transform.Find("ItemIcon").GetComponent<Image>();
		}
	}

	public void setDisplayedGameItem(GameItem gi)
	{
		if (spriteAssets == null)
		{
			GameObject prefabRefs = GameObject.Find("PrefabReferences");
			if (prefabRefs)
			{
				spriteAssets = prefabRefs.GetComponent<SpriteAssetReferences>();
			}

			// Without sprite assets the call is logged and returns before anything changes,
			// including displayedGameItem.
			if (spriteAssets == null)
			{
				Debug.Log ("Could not get SpriteAssetReferences script from PrefabReferences object");
				return;
			}
		}

		displayedGameItem = gi;
		
		Sprite artSprite = spriteAssets.getGameItemSpriteNamed(gi.artworkFileName);
		Sprite raritySprite = spriteAssets.getGameItemRaritySpriteForGameItem(gi);
		
		itemArtImage.sprite = artSprite;
		itemRarityImage.sprite = raritySprite;

		if (itemCountTxt != null)
		{
			// A stack of 3 reads x3; a single item clears the label.
			if (gi.identicalNumberOfItems > 1)
			{
				itemCountTxt.text = "x" + gi.identicalNumberOfItems;
			}
			else
			{
				itemCountTxt.text = string.Empty;
			}
		}

		if (gemSlotsHolder != null)
		{
			// The gem holder starts hidden and is shown only for equipment with at least one
			// filled slot.
			gemSlotsHolder.SetActive(false);
			if (gi.itemType == GameItemType.kGameItemTypeEquipment)
			{
				int i = 0;
				foreach (GameItemGemEnchantmentSlot gemEnchantmentSlot in gi.gemEnchantmentSlots)
				{
					if (gemEnchantmentSlot.slotIsFilled)
					{
						if (!gemSlotsHolder.activeInHierarchy)
						{
							gemSlotsHolder.SetActive(true);
						}
						
						// Each gem image's parent object is toggled, with gemSlots[i] matching the
						// item's slot i.
						gemSlots[i].transform.parent.gameObject.SetActive(true);

						GameItemGem gemItem = gemEnchantmentSlot.generateGemItemFromInsertedGem();

						Sprite gemSprite = spriteAssets.getGameItemSpriteNamed(gemItem.artworkFileName);
						gemSlots[i].sprite = gemSprite;
					}
					else
					{
						gemSlots[i].transform.parent.gameObject.SetActive(false);
					}
					
					i++;
				}
				for (int j = i; j < gemSlots.Count; j++)
				{
					gemSlots[j].transform.parent.gameObject.SetActive(false);
				}
			}
		}
	}

	public void setDisplayedGameItemToEmpty()
	{
		// Only the reference is cleared; the sprites and text keep showing the last item.
		displayedGameItem = null;
	}

	public void fadeInIcon(float fadeDur)
	{
		StartCoroutine(animateFade(fadeDur, true));
	}

	public void fadeOutIcon(float fadeDur)
	{
		StartCoroutine(animateFade(fadeDur, false));
	}

	IEnumerator animateFade(float fadeInDur, bool fadeIn)
	{
		if (fadeIn)
		{
			float t = 0.0f;

			while (t <= 1.0f)
			{
				// Each frame, alpha moves by the frame time divided by the duration. With 0.5 s at
				// 60 frames per second, each step is about 0.033 and the fade takes about 31
				// frames. The loop stops once t passes 1, so the last alpha written can go
				// slightly past 1, or below 0 when fading out.
				t += Time.deltaTime / fadeInDur;
				itemRarityImage.color = new Color(itemRarityImage.color.r, itemRarityImage.color.g, itemRarityImage.color.b, t);
				itemArtImage.color = new Color(itemArtImage.color.r, itemArtImage.color.g, itemArtImage.color.b, t);

				yield return null;
			}
		}
		else
		{
			float t = 0.0f;
			
			while (t <= 1.0f)
			{
				t += Time.deltaTime / fadeInDur;
				itemRarityImage.color = new Color(itemRarityImage.color.r, itemRarityImage.color.g, itemRarityImage.color.b, (1.0f - t));
				itemArtImage.color = new Color(itemArtImage.color.r, itemArtImage.color.g, itemArtImage.color.b, (1.0f - t));
				
				yield return null;
			}
		}
	}

}
