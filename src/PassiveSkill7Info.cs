/*
 * Defines the Damage Bonus passive skill: a single damage-percent effect that needs level 15, with
 * a description built from that effect's current total.
 */
using UnityEngine;

using System;

[System.Serializable]
public class PassiveSkill7Info : PlayerSkillInformation
{
    public PassiveSkill7Info () : base ("BonusDamageSkillIcon","Damage Bonus","Gives your character a damage bonus.", PlayerSkillType.kPlayerSkillTypePassiveSkill, 15)
    {
        addSpecialEffectWithProperties (PlayerSkillSpecialEffectType.kPlayerSkillSpecialEffectDamagePercentBonus , 25f, 25f, 5f);

        setStartingUpgradePrice (1750,1.13f);
    }

    public override string getSpecialEffectsDescriptionString()
    {
        PlayerSkillSpecialEffectInfo skillSEffect = skillSpecialEffects [0];

        // The cast truncates toward zero, so a total of 25.9 shows as +25.
        return "+" + ((int)skillSEffect.specialEffectAttribute.totalAttributeValue).GetDecimalStyleStringFromInt () + " Damage bonus.";
    }
}
