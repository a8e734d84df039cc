/*
 * Defines the Reflection passive skill: one block-and-return chance effect that needs level 25,
 * whose current total appears as a percentage.
 */
using UnityEngine;

using System;

[System.Serializable]
public class PassiveSkill9Info : PlayerSkillInformation
{
    public PassiveSkill9Info () : base ("ReflectionSkillIcon","Reflection","You have a chance to block and return all the damage suffered back to the attacker.", PlayerSkillType.kPlayerSkillTypePassiveSkill, 25)
    {
        addSpecialEffectWithProperties (PlayerSkillSpecialEffectType.kPlayerSkillSpecialEffectChanceBlockAndReturnAllDamageSuffered, 1f, 10f, 2f);

        // With a required level above 1 the skill starts locked, and its unlock price is 2000 / 20
        // = 100.
        setStartingUpgradePrice (2000,1.13f);
    }

    public override string getSpecialEffectsDescriptionString()
    {
        PlayerSkillSpecialEffectInfo skillSEffect = skillSpecialEffects [0];

        return "+" + skillSEffect.specialEffectAttribute.totalAttributeValue.GetDecimalStyleStringFromFloat () + "% chance to block and return damage.";
    }
}
