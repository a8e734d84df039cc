/*
 * Defines the Blade Dash active skill data, available at level 1, plus one agility percent bonus
 * effect.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SwordsmanSkill1Info : PlayerSkillInformation
{
    public SwordsmanSkill1Info () : base ("BM_Skill_1","Blade Dash","Throw your blade towards your enemies then finish them off with a spinning attack.", PlayerSkillType.kPlayerSkillTypeActiveSkill, 1)
    {
        setStartingUpgradePrice (750,1.13f);
        setStartingDamagePercent (110f, 8f, 1f);
        setStartingManaCost (70f, 10f, 2f);
        setStartingCooldownDuration (9.5f, -1.5f, -0.5f);

        PlayerSkillSpecialEffectInfo sSEffect = new PlayerSkillSpecialEffectInfo ( PlayerSkillSpecialEffectType.kPlayerSkillSpecialEffectAgilityPercentBonus, 5.2f , 10f, 5f);
        // The duration attribute starts at 5.0 with zero upgrade rates; the 25.0 limit, being
        // above 0, sets hasSpecialEffectMaxLimitValue.
        sSEffect.setSpecialEffectDuration (5.0f, 0, 0);
        sSEffect.specialEffectMaxLimitValue = 25.0f;

        addSpecialEffect (sSEffect);
    }
}
