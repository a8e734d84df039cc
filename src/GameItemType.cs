/// <summary>One bit each, since item searches take a mask of several types.</summary>
public enum GameItemType
{
	kGameItemTypeEquipment = 1,
	kGameItemTypeEnchantmentGem = 2,
	kGameItemTypeMaterial = 4,
	kGameItemTypeOther = 8,
	kGameItemTypePet = 16,
}
