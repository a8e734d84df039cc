/*
 * Static data for the Soul Link active skill: icon key, name, description, type, a constructor
 * number and cooldown 40; no damage percent is set, and it starts locked at level 0.
 */
using UnityEngine;

[System.Serializable]
public class WolfPetSkill3Info : PlayerSkillInformation
{
    public WolfPetSkill3Info () : base ("SkillIconAtlas_156",
        "Soul Link",
        "Reflect half of the damage suffered by the pet back to the attacker, and the other half is converted into Health for your player. Soul Link lasts 10 seconds.",
        PlayerSkillType.kPlayerSkillTypeActiveSkill,
        28)
    {

        setStartingCooldownDuration (40, 0, 0);
        skillIsLocked = true;
        skillLevel = 0;
    }
}
