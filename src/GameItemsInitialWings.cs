/// <summary>
/// Builds the wing part of the item catalog when constructed. It creates twelve GameItem objects in
/// sequence. Each one gets a display name, an atlas entry, a 3D model file name and the wings
/// equipment type with two integers. Each then gets its fusion attributes, and only the first item
/// also gets set bonuses. Once all are configured, they are appended to the inherited
/// allCreatedGameItems list in the same order they were created.
/// </summary>
public class GameItemsInitialWings : GameItemsDatabase
{
	public GameItemsInitialWings()
	{
		GameItemEquipmentType gameItemEquipmentType;
		// All twelve items take this single equipment type through
		// setItemEquipmentPropertiesWithEquipmentType.
		gameItemEquipmentType = GameItemEquipmentType.kGameItemEquipmentTypeWings;
		// The atlas suffixes do not follow list order. For example, the second item uses
		// WingIconsAtlas_8 and the eighth uses WingIconsAtlas_1.
		GameItem gameItem = new GameItem("Vultures Wings", "WingIconsAtlas_0");
		// The model name is set apart from the display name and often differs from it. Flame
		// Wings, for instance, loads FireWings.
		gameItem.equipment3DModelFileName = "VultureWings";
		// Across this list the first integer ranges from 2 to 5 and the second from 4 to 21.
		gameItem.setItemEquipmentPropertiesWithEquipmentType(gameItemEquipmentType, 2, 4);
		gameItem.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 35f);
		gameItem.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamage, 20f);
		// Vultures Wings is the only item with set bonuses. This call reads the rarity from the
		// item itself and comes after setItemEquipmentPropertiesWithEquipmentType, so whatever
		// that call sets is already in place. The 4 is passed along with a Defence bonus of 12.
		gameItem.addItemSetBonusWithSetRarityColor(gameItem.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeDefence, 12f);
		// This second bonus names its partner item by a display string in a one-element array and
		// grants 150 HP. It depends on that string matching the other item's name exactly as
		// written.
		gameItem.addItemSetBonusWithSetSpecificItems(new string[1] { "Novice Rags" }, PlayerAttributeType.kPlayerAttributeTypeHP, 150f);
		// From here on, each item gets two to four fusion attributes and no set bonus. The values
		// mix large flat amounts, such as 760 HP, with small fractional ones, such as 0.75
		// critical chance.
		GameItem gameItem2 = new GameItem("Flame Wings", "WingIconsAtlas_8");
		gameItem2.equipment3DModelFileName = "FireWings";
		gameItem2.setItemEquipmentPropertiesWithEquipmentType(gameItemEquipmentType, 2, 9);
		gameItem2.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamage, 30f);
		gameItem2.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 0.75f);
		GameItem gameItem3 = new GameItem("Ethereal Wings", "WingIconsAtlas_5");
		gameItem3.equipment3DModelFileName = "BlueLightWings";
		gameItem3.setItemEquipmentPropertiesWithEquipmentType(gameItemEquipmentType, 3, 12);
		gameItem3.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeMP, 85f);
		gameItem3.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeMPRegen, 1.2f);
		GameItem gameItem4 = new GameItem("Force Mecha Wings", "WingIconsAtlas_4");
		gameItem4.equipment3DModelFileName = "HoneycombWings";
		// Force Mecha Wings has the largest second integer in the list, at 21.
		gameItem4.setItemEquipmentPropertiesWithEquipmentType(gameItemEquipmentType, 4, 21);
		gameItem4.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDefence, 80f);
		gameItem4.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDodgeChance, 1.4f);
		gameItem4.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamageReflection, 3.5f);
		GameItem gameItem5 = new GameItem("Arcane Fairy Wings", "WingIconsAtlas_7");
		gameItem5.equipment3DModelFileName = "PurpleWings";
		gameItem5.setItemEquipmentPropertiesWithEquipmentType(gameItemEquipmentType, 4, 18);
		gameItem5.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamage, 140f);
		gameItem5.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHPRecoverOnHit, 12f);
		gameItem5.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate, 8f);
		GameItem gameItem6 = new GameItem("Void Wings", "WingIconsAtlas_2");
		gameItem6.equipment3DModelFileName = "TentacleWings";
		gameItem6.setItemEquipmentPropertiesWithEquipmentType(gameItemEquipmentType, 3, 15);
		gameItem6.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 1.5f);
		gameItem6.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate, 7.5f);
		GameItem gameItem7 = new GameItem("Vulture King's Wings", "WingIconsAtlas_11");
		gameItem7.equipment3DModelFileName = "BlueFeatherWings";
		gameItem7.setItemEquipmentPropertiesWithEquipmentType(gameItemEquipmentType, 4, 15);
		gameItem7.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamage, 155f);
		gameItem7.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 1.4f);
		gameItem7.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeMPRecoverOnHit, 9.5f);
		// The last five items all use the pair 5 and 15, so they differ only in their model, icon
		// and fusion attributes.
		GameItem gameItem8 = new GameItem("Sun God Wings", "WingIconsAtlas_1");
		gameItem8.equipment3DModelFileName = "ChampionWings";
		gameItem8.setItemEquipmentPropertiesWithEquipmentType(gameItemEquipmentType, 5, 15);
		gameItem8.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 760f);
		gameItem8.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeMP, 300f);
		gameItem8.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamage, 180f);
		gameItem8.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeReviveChance, 2.5f);
		GameItem gameItem9 = new GameItem("Life Wings", "WingIconsAtlas_3");
		gameItem9.equipment3DModelFileName = "GreenWings";
		gameItem9.setItemEquipmentPropertiesWithEquipmentType(gameItemEquipmentType, 5, 15);
		gameItem9.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 800f);
		gameItem9.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDefence, 80f);
		gameItem9.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHPRegen, 2.5f);
		gameItem9.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHPRecoverOnHit, 20f);
		// Holy Wings is the only item with a first integer of 5 that has three fusion attributes
		// rather than four.
		GameItem gameItem10 = new GameItem("Holy Wings", "WingIconsAtlas_9");
		gameItem10.equipment3DModelFileName = "AngelWings";
		gameItem10.setItemEquipmentPropertiesWithEquipmentType(gameItemEquipmentType, 5, 15);
		gameItem10.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 400f);
		gameItem10.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamage, 125f);
		gameItem10.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDefence, 28f);
		GameItem gameItem11 = new GameItem("Dark Demon Wings", "WingIconsAtlas_6");
		gameItem11.equipment3DModelFileName = "DarkDragonWingsV2";
		gameItem11.setItemEquipmentPropertiesWithEquipmentType(gameItemEquipmentType, 5, 15);
		gameItem11.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamage, 320f);
		gameItem11.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 2f);
		gameItem11.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeMPRecoverOnHit, 25f);
		gameItem11.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamageReflection, 5f);
		GameItem gameItem12 = new GameItem("Vampire Hunter Wings", "WingIconsAtlas_10");
		gameItem12.equipment3DModelFileName = "DragonWingsV2";
		gameItem12.setItemEquipmentPropertiesWithEquipmentType(gameItemEquipmentType, 5, 15);
		gameItem12.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamage, 310f);
		gameItem12.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHPRegen, 2.2f);
		gameItem12.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHPRecoverOnHit, 20f);
		gameItem12.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeReviveChance, 2.5f);
		// No item is added until every item has been configured. The twelve entries are appended
		// in creation order, from Vultures Wings to Vampire Hunter Wings.
		allCreatedGameItems.Add(gameItem);
		allCreatedGameItems.Add(gameItem2);
		allCreatedGameItems.Add(gameItem3);
		allCreatedGameItems.Add(gameItem4);
		allCreatedGameItems.Add(gameItem5);
		allCreatedGameItems.Add(gameItem6);
		allCreatedGameItems.Add(gameItem7);
		allCreatedGameItems.Add(gameItem8);
		allCreatedGameItems.Add(gameItem9);
		allCreatedGameItems.Add(gameItem10);
		allCreatedGameItems.Add(gameItem11);
		allCreatedGameItems.Add(gameItem12);
	}
}
