/// <summary>Bit mask of the stores CharacterInformation searches: bag, materials, equipped slots, or all of them. The inventory items are what is not equipped: the bag and the materials.</summary>
public enum InventoryArrayType
{
	kInventoryArrayInventoryBagItems = 1,
	kInventoryArrayMaterialItems = 2,
	kInventoryArrayEquippedItems = 4,
	kInventoryArrayAllArrays = 8,
	kInventoryArrayInventoryItems = kInventoryArrayInventoryBagItems | kInventoryArrayMaterialItems,
	kInventoryArrayCurrentInventory = kInventoryArrayInventoryBagItems | kInventoryArrayEquippedItems,
	kInventoryArrayEquipmentSlots = kInventoryArrayCurrentInventory,
	kInventoryArrayAllItems = kInventoryArrayAllArrays,
}
