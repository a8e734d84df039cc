/*
 * Wraps one special effect of a skill: its type, a value attribute that upgrades per level, an
 * optional duration attribute, and an optional cap stored on the value attribute.
 * levelUpSpecialEffect advances the value and, if it was set, the duration.
 */
using UnityEngine;

[System.Serializable]
public class PlayerSkillSpecialEffectInfo
{
    public PlayerSkillSpecialEffectType specialEffectType;

    public PlayerAttribute specialEffectAttribute;
    public PlayerAttribute specialEffectDurationAttribute;

    public bool hasSpecialEffectMaxLimitValue;

    public PlayerSkillSpecialEffectInfo(PlayerSkillSpecialEffectType sEffectType, float effctValue, float startIncRate, float endIncRate)
    {
        specialEffectType = sEffectType;

        specialEffectAttribute = new PlayerAttribute (PlayerAttributeType.kPlayerAttributeNone, effctValue);
        specialEffectAttribute.setUpgradeRateWithOptions (startIncRate, endIncRate, true, Global.playerMaxLevel);
    }

    public void setSpecialEffectDuration(float dur, float startIncRate, float endIncRate)
    {
        // Only the first call creates the duration attribute; later calls reapply rates to it.
        if (specialEffectDurationAttribute == null)
            specialEffectDurationAttribute = new PlayerAttribute (PlayerAttributeType.kPlayerAttributeNone, dur);

        specialEffectDurationAttribute.setUpgradeRateWithOptions (startIncRate, endIncRate, true, Global.playerMaxLevel);
    }
		
    public float specialEffectMaxLimitValue{
        get{
            return specialEffectAttribute.attributeMaxLimitValue;
        }
        set{
            specialEffectAttribute.attributeMaxLimitValue = value;

            // A value of 0 or below stores the limit but leaves the flag unchanged.
            if (specialEffectAttribute.attributeMaxLimitValue > 0) {
                hasSpecialEffectMaxLimitValue = true;
            }

        }
    }

    public void levelUpSpecialEffect()
    {
        if (specialEffectAttribute != null) {
            specialEffectAttribute.levelUpAttribute ();
        }

        // Effects without a duration skip this step.
        if (specialEffectDurationAttribute != null) {
            specialEffectDurationAttribute.levelUpAttribute ();
        }


    }

}
