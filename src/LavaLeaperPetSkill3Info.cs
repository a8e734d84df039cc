/*
 * Static data for the Fire Vortex active skill: icon key, name, description, type and a
 * constructor number, plus starting damage percent 175 and cooldown 22; it starts locked at level
 * 0.
 */
using UnityEngine;

[System.Serializable]
public class LavaLeaperPetSkill3Info : PlayerSkillInformation
{
	public LavaLeaperPetSkill3Info () : base ("SkillIconAtlas_252",
		                                      "Fire Vortex",
		                                      "Unleash a deadly fire vortex that deals rapid damage every 0.1 seconds to all enemies in the area.",
		                                      PlayerSkillType.kPlayerSkillTypeActiveSkill,
		                                      35)
	{

		setStartingDamagePercent (175, 0, 0);
		setStartingCooldownDuration (22, 0, 0);
		skillIsLocked = true;
		skillLevel = 0;
	}
}
