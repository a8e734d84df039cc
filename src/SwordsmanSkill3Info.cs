/*
 * Defines the 1000 Slashes active skill data, locked until level 7, with an upgrade price that
 * starts at 1250 and grows by 14% per level.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SwordsmanSkill3Info : PlayerSkillInformation
{
    public SwordsmanSkill3Info () : base ("BM_Skill_3","1000 Slashes","Instantly dash and slash any enemy inside the range of the dome.", PlayerSkillType.kPlayerSkillTypeActiveSkill, 7)
    {
        setStartingUpgradePrice (1250,1.14f);
        setStartingDamagePercent (70f, 8f, 1f);
        setStartingManaCost (200f, 10f, 2f);
        setStartingCooldownDuration (19.2f, -1.5f, -0.5f);
    }
}
