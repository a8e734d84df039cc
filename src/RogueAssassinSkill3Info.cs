/*
 * Defines the Void Jumper active skill, locked until level 7, with an upgrade price that starts at
 * 1250 and grows by 14% per level.
 */
using UnityEngine;
using System;

[System.Serializable]
public class RogueAssassinSkill3Info : PlayerSkillInformation
{
    public RogueAssassinSkill3Info () : base ("RA_Skill_3","Void Jumper","Jump inbetween dimensions and slash your enemies in a flash.", PlayerSkillType.kPlayerSkillTypeActiveSkill, 7)
    {
        setStartingUpgradePrice (1250,1.14f);
        setStartingDamagePercent (60f, 8f, 1f);
        setStartingManaCost (250f, 10f, 2f);
        setStartingCooldownDuration (18.2f, -1.5f, -0.5f);
    }
}
