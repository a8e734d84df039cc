/*
 * Static data for the Ground Smash active skill: icon key, name, description, type and a
 * constructor number, plus starting damage percent 120 and cooldown 10; it starts locked at level
 * 0.
 */
using UnityEngine;

[System.Serializable]
public class LavaLeaperPetSkill2Info : PlayerSkillInformation
{
	public LavaLeaperPetSkill2Info () : base ("SkillIconAtlas_46",
		                                      "Ground Smash",
		                                      "Smashes fists into the ground causing a small shockwave followed by a temporary burning affect that damages all enemies in the area.",
		                                      PlayerSkillType.kPlayerSkillTypeActiveSkill,
		                                      10)
	{

		setStartingDamagePercent (120, 0, 0);
		setStartingCooldownDuration (10, 0, 0);
		skillIsLocked = true;
		skillLevel = 0;
	}
}
