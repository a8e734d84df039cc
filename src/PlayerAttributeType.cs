/// <summary>HP = 0 to DamageReflection = 15 index the icon names in SpriteAssetReferences; None (mana cost, cooldown, effects) is outside them.</summary>
public enum PlayerAttributeType
{
	kPlayerAttributeTypeHP = 0,
	kPlayerAttributeTypeMP = 1,
	kPlayerAttributeTypeDamage = 2,
	kPlayerAttributeTypeDefence = 3,
	kPlayerAttributeTypeCriticalChance = 4,
	kPlayerAttributeTypeDodgeChance = 5,
	kPlayerAttributeTypeAgility = 6,
	kPlayerAttributeTypeHPRegen = 7,
	kPlayerAttributeTypeMPRegen = 8,
	kPlayerAttributeTypeXPBonus = 9,
	kPlayerAttributeTypeGoldBonus = 10,
	kPlayerAttributeTypeCriticalDamageRate = 11,
	kPlayerAttributeTypeMPRecoverOnHit = 12,
	kPlayerAttributeTypeHPRecoverOnHit = 13,
	kPlayerAttributeTypeReviveChance = 14,
	kPlayerAttributeTypeDamageReflection = 15,
	kPlayerAttributeNone = 16,
}
