/*
 * Buff icon that sets its sprite by attribute type, using the SpriteAssetReferences found on the
 * "PrefabReferences" object in Awake; buffType and buffDescription are only stored here.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerBuffIcon : MonoBehaviour
{
	public GameStageBuff buffType;
	public Image iconImg;

	private SpriteAssetReferences spriteAssets;
	public string buffDescription;

	void Awake()
	{
		GameObject prefabRefs = GameObject.Find("PrefabReferences");
		
		if(prefabRefs)
			spriteAssets = prefabRefs.GetComponent<SpriteAssetReferences>();

	}

	public void setBuffIconWithAttribute(PlayerAttribute attr)
	{
		Sprite buffSprite = spriteAssets.getBuffIconSpriteForBuff(attr.attributeType);
		iconImg.sprite = buffSprite;
	}
}
