/*
 * Defines the Longevity passive skill, which needs level 18 and has two effects whose current
 * totals are shown in its description.
 */
using UnityEngine;

using System;

[System.Serializable]
public class PassiveSkill8Info : PlayerSkillInformation
{
    public PassiveSkill8Info () : base ("LongevitySkillIcon","Longevity","Increase your character's Health and Mana regeneration.", PlayerSkillType.kPlayerSkillTypePassiveSkill, 18)
    {
        // The description reads index 0 as health and index 1 as mana, so these two adds must stay
        // in this order.
        addSpecialEffectWithProperties (PlayerSkillSpecialEffectType.kPlayerSkillSpecialEffectMaximumHealthBonus, 2.5f,8f, 2f);
        addSpecialEffectWithProperties (PlayerSkillSpecialEffectType.kPlayerSkillSpecialEffectMaximumManaBonus, 2.0f, 8f, 2f);

        // At level 1 this gives an unlock price of 1800 / 20 = 90.
        setStartingUpgradePrice (1800,1.13f);
    }

    public override string getSpecialEffectsDescriptionString()
    {
        PlayerSkillSpecialEffectInfo healthSkillSEffect = skillSpecialEffects [0];
        PlayerSkillSpecialEffectInfo manaSkillSEffect = skillSpecialEffects [1];

        return "+" + healthSkillSEffect.specialEffectAttribute.totalAttributeValue.GetDecimalStyleStringFromFloat () +" Health and +" + manaSkillSEffect.specialEffectAttribute.totalAttributeValue.GetDecimalStyleStringFromFloat() + " Mana regeneration per second." ;
    }
}
