/*
 * Defines the six starting armour pieces, one for each tier from Novice to Infernal. Each GameItem
 * first gets equipment properties with a tier string, then fusion attributes, then set bonuses
 * keyed three ways. The keys are a set name with a number, the item's own rarity with a number,
 * and a list of specific item names. GameItemManager copies allCreatedGameItems into its catalog
 * after weapons, boots and head items.
 */
using UnityEngine;

using System.Xml.Serialization;


//=====
//=====
public class GameItemsInitialArmour : GameItemsDatabase
{
	//-------------
	//-------------
	public GameItemsInitialArmour() : base()
	{
		//-------------
		//-------------
		GameItemEquipmentType itemType = GameItemEquipmentType.kGameItemEquipmentTypeArmour;
		//-------------
		//-------------
		GameItem newGameItem_1 = new GameItem("Novice Rags", "GameItemsAtlas-01_25");
		// The tier string equals one of the seven set names created in EquipmentSetDatabase, which
		// compares names with case-sensitive Equals, so keep the spelling identical.
		newGameItem_1.setItemEquipmentPropertiesWithEquipmentType(itemType, 2, 3, "Novice");
		newGameItem_1.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 30.0f);
		newGameItem_1.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDefence, 9.0f);
		// The rarity passed is whatever getItemRarityFromStarRating reports for this item, not a
		// hard-coded value. Novice Rags is the only armour here without an
		// addItemSetBonusWithSetName call.
		newGameItem_1.addItemSetBonusWithSetRarityColor(newGameItem_1.getItemRarityFromStarRating(), 6, PlayerAttributeType.kPlayerAttributeTypeHP, 50.0f);
		newGameItem_1.addItemSetBonusWithSetSpecificItems(new string[] { "Novice Boots" }, PlayerAttributeType.kPlayerAttributeTypeDefence, 5.0f);
		GameItem newGameItem_2 = new GameItem("Great Armour", "GameItemsAtlas-01_27");
		newGameItem_2.setItemEquipmentPropertiesWithEquipmentType(itemType, 3, 11, "Great");
		newGameItem_2.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 110.0f);
		newGameItem_2.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDefence, 13.0f);
		newGameItem_2.addItemSetBonusWithSetName("Great", 4, PlayerAttributeType.kPlayerAttributeTypeDefence, 12.0f);
		newGameItem_2.addItemSetBonusWithSetRarityColor(newGameItem_2.getItemRarityFromStarRating(), 6, PlayerAttributeType.kPlayerAttributeTypeHP, 80.0f);
		// Specific-item bonuses name other items by exact text, such as Great Bracers from the
		// arms file, so renaming an item in its constructor means updating every array that
		// mentions it.
		newGameItem_2.addItemSetBonusWithSetSpecificItems(new string[] { "Great Bracers" }, PlayerAttributeType.kPlayerAttributeTypeDefence, 10.0f);
		GameItem newGameItem_3 = new GameItem("Epic Armour", "GameItemsAtlas-01_41");
		newGameItem_3.setItemEquipmentPropertiesWithEquipmentType(itemType, 4, 17, "Epic");
		newGameItem_3.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 350.0f);
		newGameItem_3.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeMP, 120.0f);
		newGameItem_3.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDefence, 35.0f);
		newGameItem_3.addItemSetBonusWithSetName("Epic", 5, PlayerAttributeType.kPlayerAttributeTypeHP, 500.0f);
		newGameItem_3.addItemSetBonusWithSetRarityColor(newGameItem_3.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeDamage, 150.0f);
		// This array holds two names, Epic Ring and Epic Necklace; how a multi-name list is
		// matched is decided inside addItemSetBonusWithSetSpecificItems.
		newGameItem_3.addItemSetBonusWithSetSpecificItems(new string[] { "Epic Ring", "Epic Necklace" }, PlayerAttributeType.kPlayerAttributeTypeHPRegen, 6.0f);
		newGameItem_3.addItemSetBonusWithSetSpecificItems(new string[] { "Epic Helmet" }, PlayerAttributeType.kPlayerAttributeTypeDefence, 35.0f);
		GameItem newGameItem_4 = new GameItem("Chaos Armour", "GameItemsAtlas-01_42");
		newGameItem_4.setItemEquipmentPropertiesWithEquipmentType(itemType, 4, 16, "Chaos");
		newGameItem_4.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 310.0f);
		newGameItem_4.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeMP, 160.0f);
		newGameItem_4.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDefence, 45.0f);
		// Chaos Armour adds its rarity bonus before its set-name bonus, the reverse of the other
		// tiers.
		newGameItem_4.addItemSetBonusWithSetRarityColor(newGameItem_4.getItemRarityFromStarRating(), 5, PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 1.2f);
		newGameItem_4.addItemSetBonusWithSetName("Chaos", 6, PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate, 5.0f);
		newGameItem_4.addItemSetBonusWithSetSpecificItems(new string[] { "Chaos Helmet" }, PlayerAttributeType.kPlayerAttributeTypeDefence, 30.0f);
		newGameItem_4.addItemSetBonusWithSetSpecificItems(new string[] { "Chaos Boots" }, PlayerAttributeType.kPlayerAttributeTypeMP, 200.0f);
		GameItem newGameItem_5 = new GameItem("Champion's Armour", "GameItemsAtlas-01_39");
		newGameItem_5.setItemEquipmentPropertiesWithEquipmentType(itemType, 5, 21, "Champion");
		newGameItem_5.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 800.0f);
		newGameItem_5.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeMP, 500.0f);
		newGameItem_5.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDefence, 98.0f);
		newGameItem_5.addItemSetBonusWithSetName("Champion", 6, PlayerAttributeType.kPlayerAttributeTypeHP, 1500.0f);
		newGameItem_5.addItemSetBonusWithSetRarityColor(newGameItem_5.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeDefence, 80.0f);
		// Champion's Armour and Champion's Bracers each name the other, as do Great Armour and
		// Great Bracers.
		newGameItem_5.addItemSetBonusWithSetSpecificItems(new string[] { "Champion's Bracers", "Champion's Helmet" }, PlayerAttributeType.kPlayerAttributeTypeMP, 500.0f);
		GameItem newGameItem_6 = new GameItem("Infernal Armour", "GameItemsAtlas-01_40");
		newGameItem_6.setItemEquipmentPropertiesWithEquipmentType(itemType, 5, 26, "Infernal");
		newGameItem_6.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 750.0f);
		newGameItem_6.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeMP, 580.0f);
		newGameItem_6.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDefence, 89.0f);
		newGameItem_6.addItemSetBonusWithSetName("Infernal", 5, PlayerAttributeType.kPlayerAttributeTypeDefence, 120.0f);
		newGameItem_6.addItemSetBonusWithSetRarityColor(newGameItem_6.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeHP, 750.0f);
		// Infernal Armour carries three separate single-name bonuses, each tied to a different
		// item and attribute.
		newGameItem_6.addItemSetBonusWithSetSpecificItems(new string[] { "Infernal Ring" }, PlayerAttributeType.kPlayerAttributeTypeMP, 350.0f);
		newGameItem_6.addItemSetBonusWithSetSpecificItems(new string[] { "Infernal Helmet" }, PlayerAttributeType.kPlayerAttributeTypeHPRegen, 4.0f);
		newGameItem_6.addItemSetBonusWithSetSpecificItems(new string[] { "Infernal Necklace" }, PlayerAttributeType.kPlayerAttributeTypeMPRegen, 2.5f);
		// Added as 1, 5, 2, 3, 4, 6, so Champion's Armour comes before Great Armour in
		// GameItemManager's catalog and in every name list it builds from it.
		allCreatedGameItems.Add(newGameItem_1);
		allCreatedGameItems.Add(newGameItem_5);
		allCreatedGameItems.Add(newGameItem_2);
		allCreatedGameItems.Add(newGameItem_3);
		allCreatedGameItems.Add(newGameItem_4);
		allCreatedGameItems.Add(newGameItem_6);
	}
}
