/*
 * Static data for the Fiery Fist active skill: icon key, name, description, type and a constructor
 * number, plus starting damage percent 80 and cooldown 8; it starts locked at level 0.
 */
using UnityEngine;

[System.Serializable]
public class LavaLeaperPetSkill1Info : PlayerSkillInformation
{
	public LavaLeaperPetSkill1Info () : base ("SkillIconAtlas_22",
		                                      "Fiery Fist",
		                                      "Launch a spinning fist attack that deals rapid damage to your enemies.",
		                                      PlayerSkillType.kPlayerSkillTypeActiveSkill,
		                                      5)
	{

		setStartingDamagePercent (80, 0, 0);
		setStartingCooldownDuration (8, 0, 0);
		skillIsLocked = true;
		skillLevel = 0;
	}
}
