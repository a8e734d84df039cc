/*
 * Sets up fixed configuration for four active and six passive player skills. Each is a
 * serializable subclass of PlayerSkillInformation. Its parameterless constructor passes an
 * identifier, display name, description, skill type and a number to the base constructor, then
 * sets numeric values through base setters. Active skills set upgrade price, damage percent, mana
 * cost and cooldown. Passive skills register one special effect and an upgrade price, and override
 * getSpecialEffectsDescriptionString to build their UI text from the first special effect's
 * totalAttributeValue.
 */
using System;
using UnityEngine;

//Active Skills
[System.Serializable]
public class FlyingMageSkill1Info:PlayerSkillInformation {

    /// <summary>
    /// The description text is passed to the base class as written; the "(10 + skill level)" and
    /// hit count in it are not computed anywhere in this constructor.
    /// </summary>
    public FlyingMageSkill1Info():base("FM_Skill_1","Energy Spheres",
        "Summon 3 energy spheres that circle around you for (10 + skill level) seconds, or until it lands 5 hits on an enemy.",
        PlayerSkillType.kPlayerSkillTypeActiveSkill,1) {

        // These setters run after the base constructor has finished, so each call applies on top
        // of whatever the base set up from the constructor arguments.
        setStartingUpgradePrice(750, 1.13f);
        setStartingDamagePercent(40, 5, 1);
        setStartingManaCost(100, 10, 2);
        // The cooldown setter takes a positive first figure and two negative ones here, as in each
        // active skill in this file; damage and mana setters take only positive figures.
        setStartingCooldownDuration(6, -1.5f, -0.5f);
    }
}

[System.Serializable]
public class FlyingMageSkill2Info:PlayerSkillInformation {

    public FlyingMageSkill2Info():base("FM_Skill_3","Death Rays",
      "Cast two incredibly powerful energy beams, one from each hand",
      PlayerSkillType.kPlayerSkillTypeActiveSkill,2) {

        setStartingUpgradePrice(1250, 1.14f);
        setStartingDamagePercent(42, 7, 1);
        setStartingManaCost(175, 10, 2);
        setStartingCooldownDuration(14.2f, -1.5f, -0.5f);
    }
}

[System.Serializable]
public class FlyingMageSkill3Info:PlayerSkillInformation {

    public FlyingMageSkill3Info():base("FM_Skill_2","Ice Blizzard",
      "Summon ice shards from the ground in all directions",
      PlayerSkillType.kPlayerSkillTypeActiveSkill,7) {

        setStartingUpgradePrice(900, 1.13f);
        setStartingDamagePercent(110, 8, 1);
        setStartingManaCost(280, 10, 2);
        setStartingCooldownDuration(9, -1.5f, -0.5f);
    }
}

[System.Serializable]
public class FlyingMageSkill4Info:PlayerSkillInformation {

    public FlyingMageSkill4Info():base("FM_Skill_4","Static Storm",
      "Unleash a deadly dangerous storm of (3 x Skill Lvl) lightning bolts on your surrounding enemies.  " +
      "*Tap to increase duration and damage rate*",
      PlayerSkillType.kPlayerSkillTypeActiveSkill,12) {

        setStartingUpgradePrice(2500, 1.14f);
        setStartingDamagePercent(70, 8, 1);
        setStartingManaCost(450, 10, 2);
        setStartingCooldownDuration(25, -1f, -0.2f);
    }
}

//Passive Skills
[System.Serializable]
public class PassiveSkill1Info:PlayerSkillInformation {

    public PassiveSkill1Info():base("XPBonusSkillIcon","XP Bonus",
        "Your character gains more XP from regular gameplay (Doesn't include quests or auto-battle).",
        PlayerSkillType.kPlayerSkillTypePassiveSkill,2) {

        // This is the only special effect added here, so it is the entry the description override
        // reads at index 0.
        addSpecialEffectWithProperties(PlayerSkillSpecialEffectType.kPlayerSkillSpecialEffectXPBonus,5,10,2);
        setStartingUpgradePrice(500, 1.13f);
    }

    /// <summary>
    /// Rebuilt on each call from the effect's current total value, so the text follows the skill's
    /// present state rather than a cached string.
    /// </summary>
    public override string getSpecialEffectsDescriptionString () {
        // Indexing directly means this throws if skillSpecialEffects is empty when the description
        // is requested.
        PlayerSkillSpecialEffectInfo effectInfo = skillSpecialEffects[0];
        // The value is formatted with GetDecimalStyleStringFromFloat and given a percent sign with
        // no scaling, so the stored total is shown as the percentage figure itself.
        return "+"+Extensions.GetDecimalStyleStringFromFloat(effectInfo.specialEffectAttribute.totalAttributeValue)+"% XP bonus from regular gameplay.";
    }
}

[System.Serializable]
public class PassiveSkill2Info:PlayerSkillInformation {

    public PassiveSkill2Info():base("CoinBonusSkillIcon","Gold Bonus",
      "Your character gains more gold from regular gameplay (doesn't include quests or auto-battle).",
      PlayerSkillType.kPlayerSkillTypePassiveSkill,3) {

        // Same pattern as the XP bonus: one coin-bonus effect, read back at index 0 by the
        // override below.
        addSpecialEffectWithProperties(PlayerSkillSpecialEffectType.kPlayerSkillSpecialEffectCoinBonus,3,12,2);
        setStartingUpgradePrice(750, 1.13f);
    }

    public override string getSpecialEffectsDescriptionString () {
        PlayerSkillSpecialEffectInfo effectInfo = skillSpecialEffects[0];
        return "+"+Extensions.GetDecimalStyleStringFromFloat(effectInfo.specialEffectAttribute.totalAttributeValue)+"% gold bonus from regular gameplay.";
    }
}

[System.Serializable]
public class PassiveSkill3Info:PlayerSkillInformation {

    public PassiveSkill3Info():base("CriticalRateSkillIcon","Critical Damage",
      "Your critical attacks deal more damage to the enemy.",
      PlayerSkillType.kPlayerSkillTypePassiveSkill,5) {

        addSpecialEffectWithProperties(PlayerSkillSpecialEffectType.kPlayerSkillSpecialEffectChanceToStunOnHit,10,8,0.99f);
        setStartingUpgradePrice(750, 1.13f);
    }

    public override string getSpecialEffectsDescriptionString () {
        // The text is built from the first effect's total value, whatever effect type the
        // constructor registered.
        PlayerSkillSpecialEffectInfo effectInfo = skillSpecialEffects[0];
        return "+"+Extensions.GetDecimalStyleStringFromFloat(effectInfo.specialEffectAttribute.totalAttributeValue)+"% critical damage rate.";
    }
}

[System.Serializable]
public class PassiveSkill4Info:PlayerSkillInformation {

    public PassiveSkill4Info():base("MPRecoverSkillIcon","Mana on Hit",
      "You recover a small amount of Mana when attacking enemies.",
      PlayerSkillType.kPlayerSkillTypePassiveSkill,8) {

        addSpecialEffectWithProperties(PlayerSkillSpecialEffectType.kPlayerSkillSpecialEffectManaRecoveryPerHit,1,14,1);
        setStartingUpgradePrice(1000, 1.13f);
    }

    public override string getSpecialEffectsDescriptionString () {
        PlayerSkillSpecialEffectInfo effectInfo = skillSpecialEffects[0];
        // Unlike the percentage bonuses, the mana amount is printed as a flat number with no
        // percent sign.
        return "Recover +"+Extensions.GetDecimalStyleStringFromFloat(effectInfo.specialEffectAttribute.totalAttributeValue)
            +" Mana with each successfull attack.";
    }
}

[System.Serializable]
public class PassiveSkill5Info:PlayerSkillInformation {

    public PassiveSkill5Info():base("HPRecoverSkillIcon","Health on Hit",
      "You recover a small amount of Health when attacking enemies.",
      PlayerSkillType.kPlayerSkillTypePassiveSkill,10) {

        addSpecialEffectWithProperties(PlayerSkillSpecialEffectType.kPlayerSkillSpecialEffectHealthRecoveryPerHit,2,12,1);
        setStartingUpgradePrice(1200, 1.13f);
    }

    public override string getSpecialEffectsDescriptionString () {
        PlayerSkillSpecialEffectInfo effectInfo = skillSpecialEffects[0];
        // Like the mana text, health is shown as a flat amount per attack.
        return "Recover +"+Extensions.GetDecimalStyleStringFromFloat(effectInfo.specialEffectAttribute.totalAttributeValue)
            +" Health with each successfull attack.";
    }
}

[System.Serializable]
public class PassiveSkill6Info:PlayerSkillInformation {

    public PassiveSkill6Info():base("ReviveSkillIcon","Revive",
      "Your player has a chance to revive after death. Only once per battle.",
      PlayerSkillType.kPlayerSkillTypePassiveSkill,12) {

        addSpecialEffectWithProperties(PlayerSkillSpecialEffectType.kPlayerSkillSpecialEffectChanceToReviveAfterDeath,2,6,2.25f);
        setStartingUpgradePrice(1500, 1.13f);
    }

    public override string getSpecialEffectsDescriptionString () {
        PlayerSkillSpecialEffectInfo effectInfo = skillSpecialEffects[0];
        // The 10% health figure is fixed text and is not read from the effect; only the revive
        // chance comes from totalAttributeValue.
        return "+"+Extensions.GetDecimalStyleStringFromFloat(effectInfo.specialEffectAttribute.totalAttributeValue)+"% chance to revive player with 10% Health.";
    }
}
