/*
 * Defines the Spinning Blade active skill data, which needs level 2 and so starts locked; its
 * unlock price is 900 / 20 = 45.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SwordsmanSkill2Info : PlayerSkillInformation
{
    public SwordsmanSkill2Info () : base ("BM_Skill_2","Spinning Blade","Launch a rapid spinning blade combo slashing all enemies in your path", PlayerSkillType.kPlayerSkillTypeActiveSkill, 2)
    {
        setStartingUpgradePrice (900,1.13f);
        setStartingDamagePercent (65f, 8f, 1f);
        setStartingManaCost (105f, 10f, 2f);
        setStartingCooldownDuration (14.5f, -1.5f, -0.5f);
    }
}
