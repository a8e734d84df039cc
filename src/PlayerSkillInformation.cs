/*
 * Holds a player skill's serializable data: identity, lock state, unlock and upgrade prices,
 * optional damage, mana and cooldown attributes, and a list of special effects. Subclass
 * constructors call the base constructor, then the setStarting methods and the add-effect methods
 * to fill in values. levelUpSkill later raises the price and advances each set attribute and every
 * effect by one level. The damage, mana and cooldown getters return 0 when the matching attribute
 * was never set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class PlayerSkillInformation
{
    /// <summary>
    /// Built from the name by the constructor, e.g. "Longevity" gives "Longevity_ID".
    /// </summary>
    public string skillID;
    public string skillName;
    public string skillDescription;
    public string artworkFileName;

    public int skillUpgradePrice;
    public int skillUnlockPrice;
    public int skillLevel;
    public int levelRequiredToUnlockSkill;
    public float skillUpgradePriceIncreaseRate;

    public PlayerAttribute damagePercentAttribute;
    public PlayerAttribute manaCostAttribute;
    public PlayerAttribute cooldownDurationAttribute;

    public bool skillIsLocked;

    /// <summary>
    /// Special effects in the order they were added; subclasses read them back by index.
    /// </summary>
    public List <PlayerSkillSpecialEffectInfo> skillSpecialEffects = new List <PlayerSkillSpecialEffectInfo>();

    public PlayerSkillInformation (string artFile, string skillNme, string skillDesc, PlayerSkillType skillTpe, int reqUnlockLvl)
    {
        skillID = skillNme + "_ID";
        artworkFileName = artFile;
        skillName = skillNme;
        skillDescription = skillDesc;
        skillType = skillTpe;
        skillLevel = 1;
        levelRequiredToUnlockSkill = reqUnlockLvl;

        // A skill starts locked only when its required level is above 1; level 1 skills start
        // unlocked.
        skillIsLocked = false;
        if (levelRequiredToUnlockSkill > 1) {
            skillIsLocked = true;
        }
    }

    public PlayerSkillType skillType
    {
        get;
        private set;
    }

    public float damagePercent
    {
        get
        {
            if (damagePercentAttribute != null) {
                return damagePercentAttribute.totalAttributeValue;
            }
		
            return 0;
        }
    }

    public float cooldownDuration
    {
        get
        {
            if (cooldownDurationAttribute != null) {
                float cd = cooldownDurationAttribute.totalAttributeValue;
                // Upgrade rates can be negative, so a cooldown that would go below zero is
                // reported as 0.
                if (cd < 0) {
                    cd = 0;
                }
                return cd;
            }
		
            return 0;
        }
    }

    public float manaCost
    {
        get
        {
            if (manaCostAttribute != null) {
                return manaCostAttribute.totalAttributeValue;
            }
		
            return 0;
        }
    }

    public void setStartingUpgradePrice (int price, float increaseRate)
    {
        skillUpgradePrice = price;
        skillUpgradePriceIncreaseRate = increaseRate;

        // The unlock price is set only at level 1 and uses integer division, e.g. 750 / 20 = 37.
        if (skillLevel == 1) {
            skillUnlockPrice = price / 20;
        }
    }

    public void setStartingDamagePercent (float startingDP, float sIncreaseRate, float eIncreaseRate)
    {
        // Creates the attribute only on the first call; a later call keeps the existing starting
        // value and only applies the new upgrade rates.
        if (damagePercentAttribute == null)
            damagePercentAttribute = new PlayerAttribute (PlayerAttributeType.kPlayerAttributeTypeDamage, startingDP);
	
        damagePercentAttribute.setUpgradeRateWithOptions (sIncreaseRate, eIncreaseRate, true, Global.playerMaxLevel);
    }

    public void setStartingManaCost (float startingManaCost, float sIncRate, float eIncRate)
    {
        if (manaCostAttribute == null)
            manaCostAttribute = new PlayerAttribute (PlayerAttributeType.kPlayerAttributeNone, startingManaCost);
	
        manaCostAttribute.setUpgradeRateWithOptions (sIncRate, eIncRate, true, Global.playerMaxLevel);
    }

    public void setStartingCooldownDuration (float startingCooldownDuration, float sIncRate, float eIncRate)
    {
        if (cooldownDurationAttribute == null)
            cooldownDurationAttribute = new PlayerAttribute (PlayerAttributeType.kPlayerAttributeNone, startingCooldownDuration);
	
        cooldownDurationAttribute.setUpgradeRateWithOptions (sIncRate, eIncRate, true, Global.playerMaxLevel);
    }

    public virtual string getDamageDescriptionString ()
    {
        // Expects setStartingDamagePercent to have run, since it reads the attribute directly.
        string baseString = (damagePercentAttribute.totalAttributeValue).GetDecimalStyleStringFromFloat ();
        string extraDesc = string.Empty;

        return baseString + "% " + extraDesc;
    }

    public void addSpecialEffect (PlayerSkillSpecialEffectInfo sEffect)
    {
        skillSpecialEffects.Add (sEffect);
    }

    public void addSpecialEffectWithProperties(PlayerSkillSpecialEffectType specialEffectType, float value , float sIncRate, float eIncRate , float maxLimitValue )
    {
        PlayerSkillSpecialEffectInfo newSpecialEffectInfo = new PlayerSkillSpecialEffectInfo (specialEffectType, value, sIncRate, eIncRate);
        // Setting the limit through the property also marks the effect as limited when the value
        // is above 0.
        newSpecialEffectInfo.specialEffectMaxLimitValue = maxLimitValue;

        addSpecialEffect (newSpecialEffectInfo);

    }

    public void addSpecialEffectWithProperties(PlayerSkillSpecialEffectType specialEffectType, float value , float sIncRate, float eIncRate )
    {
        PlayerSkillSpecialEffectInfo newSpecialEffectInfo = new PlayerSkillSpecialEffectInfo (specialEffectType, value, sIncRate, eIncRate);

        addSpecialEffect (newSpecialEffectInfo);

    }

    /// <summary>
    /// The base versions return "none"; subclasses override them to describe their own effects.
    /// </summary>
    public virtual string getSpecialEffectsDescriptionStringForNextLevel()
    {
        return "none";
    }

    public virtual string getSpecialEffectsDescriptionString()
    {
        return "none";
    }

    public void levelUpSkill()
    {
        skillLevel++;

        // Multiplies and then truncates, so 750 at rate 1.13 becomes 847, then 957 at the next
        // level.
        skillUpgradePrice = (int)((float)skillUpgradePrice * skillUpgradePriceIncreaseRate);

        if (damagePercentAttribute != null) {
            damagePercentAttribute.levelUpAttribute ();
        }

        if (manaCostAttribute != null) {
            manaCostAttribute.levelUpAttribute ();
        }

        if (cooldownDurationAttribute != null) {
            cooldownDurationAttribute.levelUpAttribute ();
        }

        // Every special effect is levelled once per skill level-up.
        foreach (PlayerSkillSpecialEffectInfo sEffect in skillSpecialEffects) {
            sEffect.levelUpSpecialEffect ();
        }

    }

}
