/*
 * Static data for the Rejuvenation active skill: icon key, name, description, type, a constructor
 * number and cooldown 28; no damage percent is set, and it starts locked at level 0.
 */
using UnityEngine;

[System.Serializable]
public class TurtlemanPetSkill2Info : PlayerSkillInformation
{
    public TurtlemanPetSkill2Info () : base ("LongevitySkillIcon",
        "Rejuvenation",
        "Temporarily regenerates your player's Health and Mana by a significant amount.",
        PlayerSkillType.kPlayerSkillTypeActiveSkill,
        10)
    {

        setStartingCooldownDuration (28, 0, 0);
        skillIsLocked = true;
        skillLevel = 0;
    }
}
