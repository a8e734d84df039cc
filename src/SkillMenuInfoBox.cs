/*
 * Shows the selected skill's details in the skills menu and carries out its upgrade and unlock
 * purchases. updateSkillInfoFor stores the skill id and fills in the name, level, description and
 * icon. It also fills the attribute rows by skill type and sets the button and price for the
 * locked or unlocked state. Upgrades spend coins at once, while unlocks first ask for confirmation
 * through the transaction popup and then spend crystals. Every purchase path goes through
 * skillMenuGUI's activePlayerProfile, which must already be set by the menu's refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillMenuInfoBox : MonoBehaviour 
{
	
	public SkillsMenuGUI skillMenuGUI;

	/// <summary>
	/// Set by updateSkillInfoFor; the purchase methods look the skill up again by this id instead
	/// of keeping the info object.
	/// </summary>
	public string selectedSkillID { get; set; }

	public Text skillNameTxt;
	public SkillMenuSkillIcon skillIcon;
	public Text skillDescTxt;

	/// <summary>
	/// Expects at least four rows, used by index 0 to 3 below, each holding a child found by the
	/// name ValueTxt.
	/// </summary>
	public GameObject[] attributeContentTxtPieces;
	public Text passiveSkillAttrTxt;

	//Buttons to unlock or purchase/upgrade skill.
	public Button upgradeBtn;
	public Button unlockBtn;

	public GameObject coinIconObj;
	public GameObject crystalIconObj;

	public Text skillPriceTxt;

	public GameObject upgradeSuccessFX;
	public GameObject upgradeFailFX;

	public ItemTransactionPopupGUI transactionPopupGUI;

	// Use this for initialization
	void Start()
	{

	}


	public void updateSkillInfoFor(PlayerSkillInformation skillInfo)
	{
		selectedSkillID = skillInfo.skillID;

		skillNameTxt.text = skillInfo.skillName + " (Lv. " + skillInfo.skillLevel + ")";
		skillDescTxt.text = skillInfo.skillDescription;
		skillIcon.setDisplayedSkillForInfoBox(skillInfo);

		// Compared with the profile's max level: with a max of 10 and a skill at level 10 the name
		// reads "Name (Lv. 10) - MAX".
		if (skillInfo.skillLevel >= skillMenuGUI.activePlayerProfile.playerMaxLevel) 
		{
			skillNameTxt.text += " - MAX";
		}

		// Active skills show all four rows: damage, mana, cooldown and effects.
		if (skillInfo.skillType == PlayerSkillType.kPlayerSkillTypeActiveSkill)
		{
			foreach(var ob in attributeContentTxtPieces)
			{
				ob.SetActive(true);
			}

			passiveSkillAttrTxt.gameObject.SetActive(false);

			var damageContentObj = attributeContentTxtPieces[0];
			var txtObj = damageContentObj.transform.Find("ValueTxt");
			txtObj.GetComponent<Text>().text = skillInfo.getDamageDescriptionString();

			var manaContentObj = attributeContentTxtPieces[1];
			txtObj = manaContentObj.transform.Find("ValueTxt");
			txtObj.GetComponent<Text>().text = Extensions.GetDecimalStyleStringFromFloat(skillInfo.manaCost);

			var cooldownContentObj = attributeContentTxtPieces[2];
			txtObj = cooldownContentObj.transform.Find("ValueTxt");
			txtObj.GetComponent<Text>().text = Extensions.GetDecimalStyleStringFromFloat(skillInfo.cooldownDuration) + " Sec";

			var effectsContentObj = attributeContentTxtPieces[3];
			txtObj = effectsContentObj.transform.Find("ValueTxt");
			txtObj.GetComponent<Text>().text = skillInfo.getSpecialEffectsDescriptionString();

		} 
		else if (skillInfo.skillType == PlayerSkillType.kPlayerSkillTypeSpecialSkill)
		{
			// All rows are shown first and then row 0 is hidden, so special skills show everything
			// but damage.
			foreach(var ob in attributeContentTxtPieces)
			{
				ob.SetActive(true);
			}

			attributeContentTxtPieces[0].SetActive(false);
			passiveSkillAttrTxt.gameObject.SetActive(false);

			var manaContentObj = attributeContentTxtPieces[1];
			var txtObj = manaContentObj.transform.Find("ValueTxt");
			txtObj.GetComponent<Text>().text = Extensions.GetDecimalStyleStringFromFloat(skillInfo.manaCost);

			var cooldownContentObj = attributeContentTxtPieces[2];
			txtObj = cooldownContentObj.transform.Find("ValueTxt");
			txtObj.GetComponent<Text>().text = Extensions.GetDecimalStyleStringFromFloat(skillInfo.cooldownDuration) + " Sec";

			var effectsContentObj = attributeContentTxtPieces[3];
			txtObj = effectsContentObj.transform.Find("ValueTxt");
			txtObj.GetComponent<Text>().text = skillInfo.getSpecialEffectsDescriptionString();

		}
		else
		{
			// Any other type, passive included, hides every row and shows only the single passive
			// effects text.
			foreach(var ob in attributeContentTxtPieces)
			{
				ob.SetActive(false);
			}

			passiveSkillAttrTxt.gameObject.SetActive(true);

			passiveSkillAttrTxt.text = skillInfo.getSpecialEffectsDescriptionString();
		}


		//Set up the upgrade button.
		upgradeBtn.gameObject.SetActive(!skillInfo.skillIsLocked);
		// A locked skill shows the unlock button with the crystal icon and unlock price; an
		// unlocked one shows the upgrade button with the coin icon and upgrade price.
		unlockBtn.gameObject.SetActive (skillInfo.skillIsLocked);			

		coinIconObj.SetActive (!skillInfo.skillIsLocked);
		crystalIconObj.SetActive (skillInfo.skillIsLocked);

		if (skillInfo.skillIsLocked) 
		{
			skillPriceTxt.text = Extensions.GetDecimalStyleStringFromInt(skillInfo.skillUnlockPrice);
		}
		else
		{
			skillPriceTxt.text = Extensions.GetDecimalStyleStringFromInt(skillInfo.skillUpgradePrice);
		}
	}

	public void activateSkillUpgrade()
	{
		var info = skillMenuGUI.activePlayerProfile;
		var skillInfo = info.getPlayerSkillInformationByID(selectedSkillID);

		// Skill level is capped at player level, so a level 5 player with a level 5 skill is
		// refused here. The max-level check runs only after this one passes.
		if (skillInfo.skillLevel >= info.playerLevel) 
		{
			skillMenuGUI.msgNotificationBar.activateMessageBoxWithMsg ("Cannot upgrade skill above player level");
			upgradeFailFX.SetActive (true);
			AudioController.Play ("Popup_Failed");
			return;
		}

		if (skillInfo.skillLevel == info.playerMaxLevel) {
			skillMenuGUI.msgNotificationBar.activateMessageBoxWithMsg ("Skill has reached max level");
			upgradeFailFX.SetActive (true);
			AudioController.Play ("Popup_Failed");
			return;
		}

		int pointsNeedForUpgrade = skillInfo.skillUpgradePrice;

		// The skill is levelled only when the subtraction reports success; the price is read
		// before levelling, so it is the current level's price.
		var result = info.subtractFromCharacterInformationPropertyWithResult (CharacterInformationProperty.kCharacterInformationPropertyCoinBalance, pointsNeedForUpgrade);

		if (result) 
		{
			successfullyUpgradedSkill();

		} 
		else 
		{
			AudioController.Play ("Popup_Failed");
			skillMenuGUI.msgNotificationBar.activateMessageBoxWithMsg ("Insufficient Funds");
			upgradeFailFX.SetActive (true);
		}
	}

	/// <summary>
	/// Levels the skill and redraws this box from the re-fetched info. It saves before refreshGUI
	/// re-reads the profile to redraw the icon grid.
	/// </summary>
	public void successfullyUpgradedSkill()
	{
		var player = skillMenuGUI.activePlayerProfile;
		player.levelUpPlayerSkillInfoWithID(selectedSkillID);
		PlayerSkillInformation newInfo = player.getPlayerSkillInformationByID (selectedSkillID);
		updateSkillInfoFor (newInfo);

		//Save the skill level
		player.saveCharacterInformation();

		skillMenuGUI.refreshGUI ();
		skillMenuGUI.msgNotificationBar.activateMessageBoxWithMsg ("Upgraded Skill: <color=#FFC852FF>" + newInfo.skillName + " (Lv." + newInfo.skillLevel + ")</color>");
		upgradeSuccessFX.SetActive (true);
		AudioController.Play ("Skills_Upgrade");
	}

	public void skillUnlockBtnPressed()
	{
		var info = skillMenuGUI.activePlayerProfile;
		var skillInfo = info.getPlayerSkillInformationByID(selectedSkillID);

		int skillPrice = skillInfo.skillUnlockPrice;

		var confirmMsg = "Are you sure you want to unlock <b><color=#FFD859FF>" + skillInfo.skillName + "</color></b>?";

		// Crystals are deducted only inside the callback, and only when it reports true; info and
		// skillPrice are captured when the button is pressed.
		transactionPopupGUI.showTransactionPopupForCrystalCurrency ("Unlock Skill", confirmMsg, "Unlock", skillPrice, (rslt) =>
			{
				if (rslt) 
				{
					var isSuccess = info.subtractFromCharacterInformationPropertyWithResult (CharacterInformationProperty.kCharacterInformationPropertyCrystalBalance, skillPrice);

					if (isSuccess) 
					{
						successfullyUnlockedSkill ();

					} 
					else 
					{
						skillMenuGUI.msgNotificationBar.activateMessageBoxWithMsg ("Insufficient Funds");
						upgradeFailFX.SetActive (true);
						AudioController.Play ("Popup_Failed");
					}

				}
			});
	}

	/// <summary>
	/// Follows the same order as an upgrade: change the profile, redraw the box, save, then refresh
	/// the menu. The notice uses the overload that takes a shorter 1.5-second duration.
	/// </summary>
	public void successfullyUnlockedSkill()
	{
		var player = skillMenuGUI.activePlayerProfile;
		player.unlockPlayerSkillWithSkillID(selectedSkillID);
		PlayerSkillInformation info = player.getPlayerSkillInformationByID (selectedSkillID);
		updateSkillInfoFor (info);

		//Save the skill level
		player.saveCharacterInformation();

		skillMenuGUI.refreshGUI ();
		skillMenuGUI.msgNotificationBar.activateMessageBoxWithMsgAndDuration ("Unlocked Skill: <color=#FFD859FF>" + info.skillName + "</color>", 1.5f);
	}
}
