/*
 * Static definitions for the three Hydra pet skills, built like the other skill info classes: base
 * constructor with icon, name, description, type and a number, then a starting damage percent and
 * cooldown, locked at level 0.
 */
using System;

[System.Serializable]
public class HydraPetSkill1Info : PlayerSkillInformation {

	public HydraPetSkill1Info() : base (
		"SkillIconAtlas_64",
		"Aqua Shot",
		"Shoot concentrated water balls that damage all enemies in range, followed by water explosions upon landing that deal additional damage to all enemies in the blast radius",
		PlayerSkillType.kPlayerSkillTypeActiveSkill,
		5
	) {

		this.setStartingDamagePercent(180f, 0f, 0f);
		this.setStartingCooldownDuration(10f, 0f, 0f);

		this.skillIsLocked = true;
		this.skillLevel = 0;

	}

}

[System.Serializable]
public class HydraPetSkill2Info : PlayerSkillInformation {

	public HydraPetSkill2Info() : base (
		"SkillIconAtlas_241",
		"Tail Whip",
		"Spins around and quickly whips tail, damaging all enemies in striking distance.",
		PlayerSkillType.kPlayerSkillTypeActiveSkill,
		15
	) {

		this.setStartingDamagePercent(320f, 0f, 0f);
		// Pairs a high 320 damage percent with the shortest cooldown of these three, 6.
		this.setStartingCooldownDuration(6f, 0f, 0f);

		this.skillIsLocked = true;
		this.skillLevel = 0;

	}

}

[System.Serializable]
public class HydraPetSkill3Info : PlayerSkillInformation {

	public HydraPetSkill3Info() : base (
		"SkillIconAtlas_208",
		"Aqua Death Ray",
		"Charges up and unleashes a deadly aqua ray of heavily concentrated energy that deals rapid damage every 0.1 seconds to enemies in its path.",
		PlayerSkillType.kPlayerSkillTypeActiveSkill,
		30
	) {

		// The 0.1 second tick in this description matches intervalReq in HydraPetSkill3.
		this.setStartingDamagePercent(125f, 0f, 0f);
		this.setStartingCooldownDuration(18f, 0f, 0f);

		this.skillIsLocked = true;
		this.skillLevel = 0;

	}

}
