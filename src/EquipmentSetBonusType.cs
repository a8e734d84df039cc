/// <summary>NameSet (checked in CharacterInformation) is ItemNameSet (given to items) under another name.</summary>
public enum EquipmentSetBonusType
{
	kEquipmentSetBonusTypeItemNameSet,
	kEquipmentSetBonusTypeItemColorSet,
	kEquipmentSetBonusTypeSpecificItemSet,
	kEquipmentSetBonusTypeNameSet = kEquipmentSetBonusTypeItemNameSet,
}
