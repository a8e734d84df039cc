/*
 * Draws one skill slot in the skills menu grid and also the icon shown inside the info boxes.
 * Awake finds the sprite lookup component on a scene object found by name. If skillArtImage is
 * unassigned, it searches the children for the image, and it records the outline colour for later
 * dimming. setDisplayedPlayerSkill shows a locked skill with its unlock level, price and a
 * darkened outline, and an unlocked skill with its level. setDisplayedSkillForInfoBox writes the
 * skill kind into the name text instead. Both look up the artwork by file name through
 * spriteAssets, which stays null when the named scene object is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillMenuSkillIcon : MonoBehaviour 
{

	SpriteAssetReferences spriteAssets;

	/// <summary>
	/// Set only by setDisplayedPlayerSkill; SkillsMenuGUI matches its selection against this id.
	/// </summary>
	public string skillInfoID { get; set;}

	//Displayed in the timeline.
	public Image skillArtImage;
	public GameObject skillLvlObj;
	public Text skillLvlTxt;
	public Text skillNameTxt;

	public GameObject skillLockImageObj;
	public Text skillUnlockLvlTxt;
	public Text skillUnlockPriceTxt;

	public Image skillIconOutline;

	public GameObject highlighter;

	public GameObject upgradeAvailableVFX;


	private Color originalOutlineCol;

	void Awake()
	{
		GameObject referencesObject = GameObject.Find("PrefabReferences");
		if (referencesObject){
			spriteAssets = referencesObject.GetComponent<SpriteAssetReferences>();
		}

		if (skillArtImage == null) 
		{
			var obj = this.gameObject.transform.SearchForChildInHeirarchy("SkillIconImage");
			skillArtImage = obj.GetComponent<Image> ();
		}
			
		// Saved once so the dimming for a locked skill can be undone when the same icon later
		// shows an unlocked skill.
		originalOutlineCol = skillIconOutline.color;
	}

	public void setDisplayedPlayerSkill(PlayerSkillInformation si)
	{
		skillInfoID = si.skillID;

		skillNameTxt.text = si.skillName;

		if (skillLvlObj != null) 
		{
			skillLvlObj.SetActive (!si.skillIsLocked);
		}

		if (skillLockImageObj != null) 
		{
			skillLockImageObj.SetActive (si.skillIsLocked);
		}

		if (si.skillIsLocked) 
		{
			if (skillUnlockLvlTxt != null) 
			{
				skillUnlockLvlTxt.text = "Lv." + si.levelRequiredToUnlockSkill;
			}

			if (skillUnlockPriceTxt != null) 
			{
				skillUnlockPriceTxt.text = string.Empty + si.skillUnlockPrice;
			}

			if (skillIconOutline != null) 
			{
				// Each colour channel is scaled to 70 percent and alpha is forced to 1, so a
				// channel of 1.0 becomes 0.7.
				skillIconOutline.color = new Color (originalOutlineCol.r * 0.7f, originalOutlineCol.g * 0.7f, originalOutlineCol.b * 0.7f, 1.0f);
			}

		} 
		else 
		{
			if (skillLvlTxt != null) 
			{
				skillLvlTxt.text = string.Empty + si.skillLevel;
			}

			if (skillIconOutline != null) 
			{
				skillIconOutline.color = originalOutlineCol;
			}

		}

		Sprite artSprite = spriteAssets.getPlayerSkillSpriteNamed (si.artworkFileName);
		skillArtImage.sprite = artSprite;

	}


	public void setDisplayedSkillForInfoBox(PlayerSkillInformation si)
	{
		Sprite artSprite = spriteAssets.getPlayerSkillSpriteNamed (si.artworkFileName);
		skillArtImage.sprite = artSprite;

		if (skillLvlObj != null) {
			skillLvlObj.SetActive (!si.skillIsLocked);
		}

		if (skillLockImageObj != null) {
			// The info box hides the lock overlay even for locked skills, which are marked there
			// by their buttons and price instead.
			skillLockImageObj.SetActive (false);
		}

		if (si.skillType == PlayerSkillType.kPlayerSkillTypeActiveSkill) 
		{
			skillNameTxt.text = "Active Skill";
		}

		if (si.skillType == PlayerSkillType.kPlayerSkillTypeSpecialSkill) 
		{
			skillNameTxt.text = "Special Skill";
		}

		if (si.skillType == PlayerSkillType.kPlayerSkillTypePassiveSkill) 
		{
			skillNameTxt.text = "Passive Skill";
		}



		// Locked skills keep whatever level text was set before, since the level object is hidden
		// for them anyway.
		if (!si.skillIsLocked && skillLvlTxt != null) 
		{
			skillLvlTxt.text = string.Empty + si.skillLevel;
		}
	}


	public void setSkillAvailableForUpgrade(bool b)
	{
		if (upgradeAvailableVFX != null) {
			upgradeAvailableVFX.SetActive (false);
		}
	}

	public void setIconSelected(bool selected)
	{
		highlighter.SetActive (selected);
	}
}
