/*
 * Static definitions for the three Dark Knight pet skills: each constructor passes an icon name,
 * display name, description, skill type and a number to the base class, then sets a starting
 * damage percent and cooldown and leaves the skill locked at level 0.
 */
using System;

[System.Serializable]
public class DarkKnightPetSkill1Info : PlayerSkillInformation {

	public DarkKnightPetSkill1Info() : base (
		"SkillIconAtlas_11",
		"Slash Wave",
		"Unleashes a powerfull slash wave that cuts through all enemies in its path.",
		PlayerSkillType.kPlayerSkillTypeActiveSkill,
		5
	) {

		this.setStartingDamagePercent(225f, 0f, 0f);
		this.setStartingCooldownDuration(8f, 0f, 0f);

		this.skillIsLocked = true;
		this.skillLevel = 0;

	}

}

[System.Serializable]
public class DarkKnightPetSkill2Info : PlayerSkillInformation {

	public DarkKnightPetSkill2Info() : base (
		"SkillIconAtlas_30",
		"Attack Combo",
		"Launches a spining attack combo and finishes it with an uppercut slash",
		PlayerSkillType.kPlayerSkillTypeActiveSkill,
		12
	) {

		// Across the three skills the damage percent rises 225, 350, 700 along with the cooldown
		// values 8, 13, 18.
		this.setStartingDamagePercent(350f, 0f, 0f);
		this.setStartingCooldownDuration(13f, 0f, 0f);

		this.skillIsLocked = true;
		this.skillLevel = 0;

	}

}

[System.Serializable]
public class DarkKnightPetSkill3Info : PlayerSkillInformation {

	public DarkKnightPetSkill3Info() : base (
		"SkillIconAtlas_13",
		"Dual Slash Wave",
		"Charges up and unleashes two giant slash waves to cut through all enemies in their path.",
		PlayerSkillType.kPlayerSkillTypeActiveSkill,
		20
	) {

		this.setStartingDamagePercent(700f, 0f, 0f);
		this.setStartingCooldownDuration(18f, 0f, 0f);

		this.skillIsLocked = true;
		this.skillLevel = 0;

	}

}
