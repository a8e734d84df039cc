/*
 * Static data for the Magic Storm active skill: icon key, name, description, type and a
 * constructor number, plus starting damage percent 600 and cooldown 25; it starts locked at level
 * 0.
 */
using UnityEngine;

[System.Serializable]
public class TurtlemanPetSkill3Info : PlayerSkillInformation
{
    public TurtlemanPetSkill3Info () : base ("SkillIconAtlas_209",
        "Magic Storm",
        "Cast a powerful magic thunder storm that heavily damages all nearby enemies.",
        PlayerSkillType.kPlayerSkillTypeActiveSkill,
        20)
    {

        setStartingDamagePercent (600, 0, 0);
        setStartingCooldownDuration (25, 0, 0);
        skillIsLocked = true;
        skillLevel = 0;
    }
}
