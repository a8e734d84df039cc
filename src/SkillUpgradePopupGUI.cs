/*
 * Popup that compares a skill at its current level with its next level and buys the upgrade with
 * coins. showSkillUpgradePopupForSkillID activates the object, stores the id and fills the popup
 * from the active character. updateSkillInfoFor builds the next-level column from a
 * serialize-and-deserialize round trip of the skill, which is then levelled once.
 * activateSkillUpgrade deducts the upgrade price and, on success, levels the stored skill, redraws
 * the popup and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillUpgradePopupGUI : MonoBehaviour
{

	public string selectedSkillID { get; set; }

	public Text skillNameTxt;
	public SkillMenuSkillIcon skillIcon;
	public Text skillDescTxt;
	public Text upgradeBtnPriceTxt;
	public Text currentLvlTxt;

	public GameObject[] attributeContentTxtPieces;
	public Text passiveSkillAttrTxt;
	public Text nextLvlTxt;
	public GameObject[] nextLvlAttributeContentTxtPieces;
	public Text nextLvlPassiveSkillAttrTxt;

	// Use this for initialization
	void Start()
	{

	}


	/// <summary>
	/// Shows the skill at its level beside a copy of it levelled once, the next level's values.
	/// </summary>
	public void updateSkillInfoFor(PlayerSkillInformation skillInfo)
	{
		skillNameTxt.text = skillInfo.skillName + " (Lv. " + skillInfo.skillLevel + ")";
		skillDescTxt.text = skillInfo.skillDescription;
		skillIcon.setDisplayedSkillForInfoBox(skillInfo);
		upgradeBtnPriceTxt.text = Extensions.GetDecimalStyleStringFromInt(skillInfo.skillUpgradePrice);

		// The next-level numbers come from levelUpSkill itself rather than from a separate
		// formula, so both columns follow the same levelling rules.
		var nextLvlInfo = (PlayerSkillInformation)GameUtilities.ByteArrayToObject(GameUtilities.ObjectToByteArray(skillInfo));
		nextLvlInfo.levelUpSkill();

		currentLvlTxt.text = "Lv. " + skillInfo.skillLevel;
		nextLvlTxt.text = "Lv. " + nextLvlInfo.skillLevel;
		updateAttributePieces(skillInfo, attributeContentTxtPieces, passiveSkillAttrTxt);
		updateAttributePieces(nextLvlInfo, nextLvlAttributeContentTxtPieces, nextLvlPassiveSkillAttrTxt);
	}

	/// <summary>
	/// As in SkillMenuInfoBox, the pieces are read by position: 0 damage, 1 mana, 2 cooldown, 3
	/// effects, each with a child named ValueTxt. Special skills hide damage; passive skills show
	/// only the effects text.
	/// </summary>
	void updateAttributePieces(PlayerSkillInformation skillInfo, GameObject[] pieces, Text passiveTxt)
	{
		bool isPassive = skillInfo.skillType == PlayerSkillType.kPlayerSkillTypePassiveSkill;
		foreach (var ob in pieces)
		{
			// A passive skill hides all rows; any other type shows them all first, and row 0 may
			// be hidden again further down.
			ob.SetActive(!isPassive);
		}
		passiveTxt.gameObject.SetActive(isPassive);

		if (isPassive)
		{
			passiveTxt.text = skillInfo.getSpecialEffectsDescriptionString();
			return;
		}

		if (skillInfo.skillType == PlayerSkillType.kPlayerSkillTypeActiveSkill)
		{
			pieces[0].transform.Find("ValueTxt").GetComponent<Text>().text = skillInfo.getDamageDescriptionString();
		}
		else
		{
			pieces[0].SetActive(false);
		}
		pieces[1].transform.Find("ValueTxt").GetComponent<Text>().text = Extensions.GetDecimalStyleStringFromFloat(skillInfo.manaCost);
		pieces[2].transform.Find("ValueTxt").GetComponent<Text>().text = Extensions.GetDecimalStyleStringFromFloat(skillInfo.cooldownDuration) + " Sec";
		pieces[3].transform.Find("ValueTxt").GetComponent<Text>().text = skillInfo.getSpecialEffectsDescriptionString();
	}

	/// <summary>
	/// Reads the active character directly rather than SkillsMenuGUI's stored profile. No level or
	/// max-level checks are made here, unlike in SkillMenuInfoBox.
	/// </summary>
	public void activateSkillUpgrade()
	{
		var info = ActiveCharacter.getActiveCharacterInformation ();
		var skillInfo = info.getPlayerSkillInformationByID(selectedSkillID);

		int pointsNeedForUpgrade = skillInfo.skillUpgradePrice;

		// Only a true result leads to levelling; a false result leaves the popup as it is.
		var result = info.subtractFromCharacterInformationPropertyWithResult (CharacterInformationProperty.kCharacterInformationPropertyCoinBalance, pointsNeedForUpgrade);

		if (result) 
		{
			successfullyUpgradedSkill();
			info.saveCharacterInformation ();

		} 
		else 
		{
		}
	}

	public void successfullyUpgradedSkill()
	{
		Debug.Log("Successfully upgraded skill");
		var info = ActiveCharacter.getActiveCharacterInformation();
		info.levelUpPlayerSkillInfoWithID(selectedSkillID);
		updateSkillInfoFor(info.getPlayerSkillInformationByID(selectedSkillID));
		info.saveCharacterInformation();
	}
	

	/// <summary>
	/// Must run before the upgrade button is used, because activateSkillUpgrade looks up the skill
	/// by the selectedSkillID stored here.
	/// </summary>
	public void showSkillUpgradePopupForSkillID(string skillID)
	{
		gameObject.SetActive (true);
		selectedSkillID = skillID;
		var info = ActiveCharacter.getActiveCharacterInformation ();
		var skillInfo = info.getPlayerSkillInformationByID(skillID);
		updateSkillInfoFor (skillInfo);

	}

	public void closeSkillUpgradePopupGUI()
	{
		gameObject.SetActive (false);
	}
}
