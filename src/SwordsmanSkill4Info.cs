/*
 * Defines the Blade Frenzy active skill data, locked until level 12, with cooldown rates of -1 and
 * -0.2, smaller in size than the -1.5 and -0.5 of Blade Master skills 1 to 3.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SwordsmanSkill4Info : PlayerSkillInformation
{
    public SwordsmanSkill4Info () : base ("BM_Skill_4","Blade Frenzy","Launch into a slashing frenzy, releasing slash waves from the blade in the swinging direction. *Tap to increase slashes*", PlayerSkillType.kPlayerSkillTypeActiveSkill, 12)
    {
        setStartingUpgradePrice (2500,1.14f);
        setStartingDamagePercent (96f, 8f, 1f);
        setStartingManaCost (350f, 10f, 2f);
        setStartingCooldownDuration (25f, -1f, -0.2f);
    }
}
