/*
 * Static data for the Savage Bite active skill: icon key, name, description, type and a
 * constructor number, plus starting damage percent 225 and cooldown 7; it starts locked at level
 * 0.
 */
using UnityEngine;

[System.Serializable]
public class WolfPetSkill1Info : PlayerSkillInformation
{
    public WolfPetSkill1Info () : base ("SkillIconAtlas_195",
        "Savage Bite",
        "Launches into a sequence of consecutive attacks that tear your enemies to shreds.",
        PlayerSkillType.kPlayerSkillTypeActiveSkill,
        5)
    {

        setStartingDamagePercent (225, 0, 0);
        setStartingCooldownDuration (7, 0, 0);
        skillIsLocked = true;
        skillLevel = 0;
    }
}
