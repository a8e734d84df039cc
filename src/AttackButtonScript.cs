/*
 * A UI button that records whether it is being held down and, at start, shows the attack skill art
 * for the active player class. Awake finds the sprite lookup and the image, and Start then uses
 * both.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttackButtonScript : Button {

	/// <summary>
	/// Set true on pointer down and false on pointer up, so other code can poll it every frame
	/// while the button is held.
	/// </summary>
	public bool isPressedDown;
	
	private SpriteAssetReferences spriteAssets;
	public Image skillArtImage;
	
	// Use this for initialization
	protected override void Awake () {
		base.Awake ();
		GameObject prefabRef = GameObject.Find("PrefabReferences");
		if(prefabRef) {
			spriteAssets = prefabRef.GetComponent<SpriteAssetReferences>();
		}
		if(skillArtImage == null) {
			skillArtImage = transform.GetComponent<Image>();
		}
	}
	
	protected override void Start() {
        base.Start();
        // Default art name, kept for any class other than the rogue assassin and the mage checked
        // below.
        string atkSkillSpriteName = "BM_Atk";
		if(Global.activeGamePlayerClassType == GamePlayerClassType.kPlayerClassRogueAssassin) {
			atkSkillSpriteName = "RA_Atk";
		}
		if(Global.activeGamePlayerClassType == GamePlayerClassType.kPlayerClassMage) {
			atkSkillSpriteName = "FM_Atk";
		}
		Sprite portraitSprite = spriteAssets.getPlayerSkillSpriteNamed(atkSkillSpriteName);
		skillArtImage.sprite = portraitSprite;
	}
	
    public override void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData){
        isPressedDown = true;
        base.OnPointerDown(eventData);
    }
    public override void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData){
        isPressedDown = false;
        base.OnPointerUp(eventData);
    }
}
