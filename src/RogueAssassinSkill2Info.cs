/*
 * Defines the Blade Summon active skill, which needs level 2 and so starts locked; its unlock
 * price is 900 / 20 = 45.
 */
using UnityEngine;
using System;

[System.Serializable]
public class RogueAssassinSkill2Info : PlayerSkillInformation
{
    public RogueAssassinSkill2Info () : base ("RA_Skill_2","Blade Summon","Summon blades all around that spread out and carve up your enemies.", PlayerSkillType.kPlayerSkillTypeActiveSkill, 2)
    {
        setStartingUpgradePrice (900,1.13f);
        setStartingDamagePercent (35f, 8f, 1f);
        setStartingManaCost (125f, 10f, 2f);
        setStartingCooldownDuration (13.5f, -1.5f, -0.5f);
    }

}
