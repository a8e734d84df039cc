using UnityEngine;

// class name 'PlayerAttribute' is serializable
[System.Serializable]
public class PlayerAttribute {
	public PlayerAttributeType attributeType;
	private float _attributeValue;
	public bool attributeHasReachedMaxLimit;
	public float bonusAttributeValue;

	/* starts here - attribute values are represented in the form of percentages */
	public bool attributeValueIsPercentageValue;

	/* ends here */

	public float attributeMaxLimitValue = 999999; //by default, attribute can have a maximum value of 999999


	public float upgradeIncreaseRate = 1.0f; //upgrade increase rate (%)
	public float startingIncreaseRate = 1.0f; //upgrade increase rate (%)
	public float endIncreaseRate = 1.0f; //upgrade increase rate (%)

	/* starts here - upgrade increase rate calculation */

	private bool increaseRateIsCompound = true;


	/* ends here */

	public int attributeLevel = 1;
	public int attributeMaxLevel = 50;


	public float originalAttributeValue { get; private set; }

	public PlayerAttribute(PlayerAttributeType attrType, float attrValue)
	{
		attributeType = attrType;
		// Assigned through the property so a starting value above attributeMaxLimitValue is
		// clamped before it is saved as the original.
		attributeValue = attrValue;

		// Linear level-ups add a fixed share of this value each time, so it must hold the clamped
		// starting value.
		originalAttributeValue = attributeValue;

		// These types are shown with a percent sign; HPRegen, MPRegen and the on-hit recovery
		// types are not in this list, so they get decimals but no percent sign.
		if(attrType == PlayerAttributeType.kPlayerAttributeTypeCriticalChance || attrType == PlayerAttributeType.kPlayerAttributeTypeDodgeChance ||
		   attrType == PlayerAttributeType.kPlayerAttributeTypeXPBonus || attrType == PlayerAttributeType.kPlayerAttributeTypeGoldBonus ||
			attrType == PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate || attrType == PlayerAttributeType.kPlayerAttributeTypeReviveChance ||
		   attrType == PlayerAttributeType.kPlayerAttributeTypeDamageReflection)
		{
			attributeValueIsPercentageValue = true;
		}
	}

	//--------//
	// BASIC ATTRIBUTES (e.g, HP, ), and Derived Attributes (i.e, Damage, Defence, Crit Chance, etc)
	//--------//
	public float attributeValue {
		get {
			return _attributeValue;
		}
		set {
			// Every write goes through this clamp, so the flag always reflects the last
			// assignment; a later lower value clears it again.
			_attributeValue = value;

			//if attribute value has overflowed the max value
			if(_attributeValue > attributeMaxLimitValue) {
				//the max value allowed for this attribute
				_attributeValue = attributeMaxLimitValue;

				attributeHasReachedMaxLimit = true;
			}
			else {
				attributeHasReachedMaxLimit = false;
			}
		}
	}


	//default upgrade of this attribute takes from 1st level to max level using a 1.0f % increase rate per level
	public void levelUpAttribute() {
		// At attributeMaxLevel this does nothing, so extra calls are harmless.
		if(attributeLevel < attributeMaxLevel) {
			attributeLevel++;


			/* starts here - upgrade increase rate calc with chosen rate style (linear or compounded) */

			if(increaseRateIsCompound) {
				// Compound growth multiplies by a rate interpolated for the new level. With start
				// 1%, end 5% and max level 50, reaching level 25 gives Lerp(1.01, 1.05, 0.5) =
				// 1.03, so a value of 100 becomes 103.
				upgradeIncreaseRate = getAttributeIncreaseRateForLevel(attributeLevel);
				attributeValue = attributeValue*upgradeIncreaseRate;
			}
			else {
				// Linear growth adds originalAttributeValue times the current rate's percentage.
				// upgradeIncreaseRate holds a multiplier such as 1.01 here, so the 1.0 is taken
				// off and each level adds only the small share of the original value.
				attributeValue += originalAttributeValue*(upgradeIncreaseRate - 1.0f);
			}

			/* ends here */

		}
	}

	//the total value of the attribute including bonuses (e.g, through skills, equipments, etc)
	public float totalAttributeValue {
		get {
			// bonusAttributeValue is added after the clamp, so the total can go above
			// attributeMaxLimitValue.
			return attributeValue + bonusAttributeValue;
		}
	}

	/// <summary>
	/// Percents come in as whole numbers and are stored as multipliers: startPercent 2 becomes
	/// 1.02.
	/// </summary>
	public void setUpgradeRateWithOptions(float startPercent, float endPercent, bool isCompound, int attrMaxLvl) {
		startingIncreaseRate = (1.0f + startPercent/100);
		upgradeIncreaseRate = startingIncreaseRate;
		endIncreaseRate = (1.0f + endPercent/100);

		increaseRateIsCompound = isCompound;

		attributeMaxLevel = attrMaxLvl;

	}

	public float getAttributeIncreaseRateForLevel(int lvl) {

		// The level is divided by attributeMaxLevel, so level 1 of 50 gives t = 0.02 and the rate
		// never equals startingIncreaseRate exactly. A max level of 0 divides by zero.
		float increase = Mathf.Lerp(startingIncreaseRate, endIncreaseRate, (((float)lvl)/((float)attributeMaxLevel)));

		return increase;
	}


	//----------//

	public string getAttributeNameString() {
		// An attribute type with no matching branch returns an empty name.
		string attrName = string.Empty;

		if(attributeType == PlayerAttributeType.kPlayerAttributeTypeHP) {
			attrName = "Health";
		}

		if(attributeType == PlayerAttributeType.kPlayerAttributeTypeMP) {
			attrName = "Mana";
		}

		if(attributeType == PlayerAttributeType.kPlayerAttributeTypeDamage) {
			attrName = "Damage";
		}

		if(attributeType == PlayerAttributeType.kPlayerAttributeTypeDefence) {
			attrName = "Defence";
		}

		if(attributeType == PlayerAttributeType.kPlayerAttributeTypeCriticalChance) {
			attrName = "Critical Chance";
		}

		if(attributeType == PlayerAttributeType.kPlayerAttributeTypeDodgeChance) {
			attrName = "Dodge Chance";
		}

		if(attributeType == PlayerAttributeType.kPlayerAttributeTypeAgility) {
			attrName = "Agility";
		}

		if(attributeType == PlayerAttributeType.kPlayerAttributeTypeHPRegen) {
			attrName = "HP Regeneration";
		}

		if(attributeType == PlayerAttributeType.kPlayerAttributeTypeMPRegen) {
			attrName = "MP Regeneration";
		}

		if(attributeType == PlayerAttributeType.kPlayerAttributeTypeXPBonus) {
			attrName = "XP Bonus";
		}

		if(attributeType == PlayerAttributeType.kPlayerAttributeTypeGoldBonus) {
			attrName = "Gold Bonus";
		}

		if(attributeType == PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate) {
			attrName = "Critical Damage";
		}

		if(attributeType == PlayerAttributeType.kPlayerAttributeTypeMPRecoverOnHit) {
			attrName = "Mana on Hit";
		}

		if(attributeType == PlayerAttributeType.kPlayerAttributeTypeHPRecoverOnHit) {
			attrName = "Health on Hit";
		}

		if(attributeType == PlayerAttributeType.kPlayerAttributeTypeReviveChance) {
			attrName = "Revive Chance";
		}

		if(attributeType == PlayerAttributeType.kPlayerAttributeTypeDamageReflection) {
			attrName = "Damage Reflection Chance";
		}

		return attrName;
	}

	public string getAttributeValueString() {
		return getAttributeStringFromValue(attributeValue);
	}

	public string getAttributeStringFromValue(float value) {
		// The default form rounds to a whole number and adds thousands separators, for example
		// 1234.6 shows as "1,235".
		string valueString = string.Format("{0:n0}", value);

		bool allowDecimalPoints = false;

		// Whole numbers never show a decimal point, even for the listed types: 5.0 shows as "5".
		if(Mathf.Abs(value - (int)value) > float.Epsilon) {
			if(attributeType == PlayerAttributeType.kPlayerAttributeTypeDodgeChance ||
					attributeType == PlayerAttributeType.kPlayerAttributeTypeCriticalChance ||
					attributeType == PlayerAttributeType.kPlayerAttributeTypeHPRegen ||
					attributeType == PlayerAttributeType.kPlayerAttributeTypeMPRegen ||
					attributeType == PlayerAttributeType.kPlayerAttributeTypeXPBonus ||
					attributeType == PlayerAttributeType.kPlayerAttributeTypeGoldBonus ||
					attributeType == PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate ||
					attributeType == PlayerAttributeType.kPlayerAttributeTypeMPRecoverOnHit ||
					attributeType == PlayerAttributeType.kPlayerAttributeTypeHPRecoverOnHit ||
					attributeType == PlayerAttributeType.kPlayerAttributeTypeReviveChance ||
					attributeType == PlayerAttributeType.kPlayerAttributeTypeDamageReflection)
			{
				allowDecimalPoints = true;
			}
		}

		if(allowDecimalPoints) {
			if(attributeValueIsPercentageValue) {
				// One decimal place: 12.34 shows as "12.3%".
				valueString = string.Format("{0:n1}%", value);
			}
			else {
				valueString = string.Format("{0:n1}", value);
			}
		}
		else if(attributeValueIsPercentageValue) {
			// Percentage types without decimals still get the sign: 12 shows as "12%".
			valueString += "%";
		}

		return valueString;
	}

}
