/*
 * Defines the Blade Vortex active skill, locked until level 12; its cooldown rates, -1 and -0.2,
 * are smaller in size than the -1.5 and -0.5 of Rogue Assassin skills 1 to 3.
 */
using UnityEngine;
using System;

[System.Serializable]
public class RogueAssassinSkill4Info : PlayerSkillInformation
{
    public RogueAssassinSkill4Info () : base ("RA_Skill_4","Blade Vortex","Unleash a blade vortex that pulls in all nearby enemies and shreds them to pieces. *Tap to increase slashes*", PlayerSkillType.kPlayerSkillTypeActiveSkill, 12)
    {
        setStartingUpgradePrice (2500,1.14f);
        setStartingDamagePercent (80f, 8f, 1f);
        setStartingManaCost (380f, 10f, 2f);
        setStartingCooldownDuration (25f, -1f, -0.2f);
    }
}
