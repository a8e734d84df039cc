/*
 * Static data for the Paw Stomp active skill: icon key, name, description, type and a constructor
 * number, plus starting damage percent 540 and cooldown 18; it starts locked at level 0.
 */
using UnityEngine;

[System.Serializable]
public class WolfPetSkill2Info : PlayerSkillInformation
{
    public WolfPetSkill2Info () : base ("SkillIconAtlas_232",
        "Paw Stomp",
        "The Wolf jumps and stomps his paws into the ground causing a shockwave that damages all nearby enemies.",
        PlayerSkillType.kPlayerSkillTypeActiveSkill,
        17)
    {

        setStartingDamagePercent (540, 0, 0);
        setStartingCooldownDuration (18, 0, 0);
        skillIsLocked = true;
        skillLevel = 0;
    }
}
