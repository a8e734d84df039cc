/*
 * Defines the Quick Dash special skill from level 1 with damage, mana and cooldown values; its
 * description shows the current damage percent.
 */
using UnityEngine;

using System;

[System.Serializable]
public class PlayerDashSkillInfo : PlayerSkillInformation
{
    public PlayerDashSkillInfo () : base ("QuickDashSkillArtwork","Quick Dash","Quickly dash away to avoid enemy attacks.", PlayerSkillType.kPlayerSkillTypeSpecialSkill, 1)
    {
        setStartingDamagePercent (10f, 8f, 1f);
        setStartingUpgradePrice (750,1.13f);
        setStartingManaCost (20f,10f,2f);
        // Both rates are negative, and the cooldownDuration getter reports any result below zero
        // as 0.
        setStartingCooldownDuration (4f, -1.5f, -1.2f);
    }

    public override string getSpecialEffectsDescriptionString()
    {
        return "Deal " + damagePercent.GetDecimalStyleStringFromFloat () + "% damage to enemies while dashing if you have " + Global.premiumUserTitle + ".";
    }
}
