/// <summary>0 to 7 are the eight equipment slots (slot number = value + 1, weapon in slot 1); Relic and Both have no slot.</summary>
public enum GameItemEquipmentType
{
	kGameItemEquipmentTypeWeapon = 0,
	kGameItemEquipmentTypeArmour = 1,
	kGameItemEquipmentTypeHead = 2,
	kGameItemEquipmentTypeArms = 3,
	kGameItemEquipmentTypeLegs = 4,
	kGameItemEquipmentTypeNecklace = 5,
	kGameItemEquipmentTypeRing = 6,
	kGameItemEquipmentTypeWings = 7,
	kGameItemEquipmentTypeRelic = 8,
	kGameItemEquipmentTypeBoth = 9,
}
