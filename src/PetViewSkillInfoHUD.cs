/*
 * Shows the detail panel for one pet skill: its description, an optional damage line, an optional
 * cooldown line and the skill's icon. Each optional line appears only when its value is above
 * zero, and their shared parent is hidden when neither line appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetViewSkillInfoHUD : MonoBehaviour {

	public Text skillDescTxt;
	public Text skillDamageTxt;
	public Text skillCooldownTxt;
	public SkillMenuSkillIcon skillIcon;

	// Use this for initialization
	void Start () {
	
	}

	public void showWithSkillInfo(PlayerSkillInformation skillInfo){
		// Turning the object off and then on runs OnDisable and OnEnable on its components, even
		// when the panel is already open for another skill.
		gameObject.SetActive(false);
		gameObject.SetActive(true);
		skillDescTxt.text = skillInfo.skillDescription;
		if(skillInfo.damagePercent > 0){
			skillDamageTxt.gameObject.SetActive(true);
			skillDamageTxt.text = "Damage: "+skillInfo.getDamageDescriptionString();
		}
		else{
			skillDamageTxt.gameObject.SetActive(false);
		}
		if(skillInfo.cooldownDuration > 0){
			skillCooldownTxt.gameObject.SetActive(true);
			skillCooldownTxt.text = "Cooldown: "+skillInfo.cooldownDuration.GetDecimalStyleStringFromFloat()+" seconds";
		}
		else{
			skillCooldownTxt.gameObject.SetActive(false);
		}

		//Turn off sub holder
		if(skillDamageTxt.gameObject.activeSelf == false && skillCooldownTxt.gameObject.activeSelf == false){
			// The damage text's parent is used as the holder of both lines.
			skillDamageTxt.transform.parent.gameObject.SetActive(false);
		}
		else{
			skillDamageTxt.transform.parent.gameObject.SetActive(true);
		}

		skillIcon.setDisplayedPlayerSkill(skillInfo);
	}

	// Update is called once per frame
	void Update () {
	    
	}
}
