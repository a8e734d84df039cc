/*
 * Defines the Dagger Throw active skill, available at level 1, with damage, mana and cooldown
 * values; its unlock price is 750 / 20 = 37.
 */
using UnityEngine;
using System;

[System.Serializable]
public class RogueAssassinSkill1Info : PlayerSkillInformation
{
    public RogueAssassinSkill1Info () : base ("RA_Skill_1","Dagger Throw","Jump backwards and throw multiple spinning daggers", PlayerSkillType.kPlayerSkillTypeActiveSkill, 1)
    {
        setStartingUpgradePrice (750,1.13f);
        setStartingDamagePercent (50f, 8f, 1f);
        setStartingManaCost (80f, 10f, 2f);
        setStartingCooldownDuration (10.5f, -1.5f, -0.5f);

    }

}
