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


	public void updateSkillInfoFor(PlayerSkillInformation skillInfo)
	{
	}

	public void activateSkillUpgrade()
	{
		var info = ActiveCharacter.getActiveCharacterInformation ();
		var skillInfo = info.getPlayerSkillInformationByID(selectedSkillID);

		int pointsNeedForUpgrade = skillInfo.skillUpgradePrice;

		// The coin balance changes only when the result is true; on false nothing is charged.
		var result = info.subtractFromCharacterInformationPropertyWithResult (CharacterInformationProperty.kCharacterInformationPropertyCoinBalance, pointsNeedForUpgrade);

		if (result) 
		{
			successfullyUpgradedSkill();
			// The character information is also saved inside successfullyUpgradedSkill, so it is
			// saved twice on success.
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
