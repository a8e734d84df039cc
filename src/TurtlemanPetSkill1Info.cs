/*
 * Static data for the Thunder Bolt active skill: icon key, name, description, type and a
 * constructor number, plus starting damage percent 280 and cooldown 12; it starts locked at level
 * 0.
 */
using UnityEngine;

[System.Serializable]
public class TurtlemanPetSkill1Info : PlayerSkillInformation
{
    public TurtlemanPetSkill1Info () : base ("SkillIconAtlas_138",
        "Thunder Bolt",
        "Summons a thunder bolt to strike an enemy.",
        PlayerSkillType.kPlayerSkillTypeActiveSkill,
        3)
    {

        setStartingDamagePercent (280, 0, 0);
        setStartingCooldownDuration (12, 0, 0);
        skillIsLocked = true;
        skillLevel = 0;
    }
}
