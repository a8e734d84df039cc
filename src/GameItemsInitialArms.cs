/*
 * Defines the six starting arm pieces from Novice to Infernal, in the same pattern as the armour
 * file. Each piece gets equipment properties with a tier string, fusion attributes, then set
 * bonuses by set name, by the item's own rarity and by named items. Every piece has Damage and HP
 * fusion attributes, and the four higher tiers add one more. GameItemManager copies this list into
 * its catalog after armour and before rings.
 */
using UnityEngine;

using System.Xml.Serialization;


//=====
//=====
public class GameItemsInitialArms : GameItemsDatabase
{
	//-------------
	//-------------
	public GameItemsInitialArms() : base()
	{
		//-------------
		//-------------
		GameItemEquipmentType itemType = GameItemEquipmentType.kGameItemEquipmentTypeArms;
		//-------------
		//-------------
		GameItem newGameItem_1 = new GameItem("Novice Arm Bandages", "GameItemsAtlas-01_53");
		// Novice Arm Bandages has no set-name bonus, only a rarity bonus and a bonus tied to
		// Novice Helmet.
		newGameItem_1.setItemEquipmentPropertiesWithEquipmentType(itemType, 2, 2, "Novice");
		newGameItem_1.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamage, 13.0f);
		newGameItem_1.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 40.0f);
		// The rarity passed is whatever getItemRarityFromStarRating reports for this item, so it
		// follows the item's own settings rather than a fixed value.
		newGameItem_1.addItemSetBonusWithSetRarityColor(newGameItem_1.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeHP, 25.0f);
		newGameItem_1.addItemSetBonusWithSetSpecificItems(new string[] { "Novice Helmet" }, PlayerAttributeType.kPlayerAttributeTypeDamage, 7.0f);
		GameItem newGameItem_2 = new GameItem("Great Bracers", "GameItemsAtlas-01_56");
		newGameItem_2.setItemEquipmentPropertiesWithEquipmentType(itemType, 3, 12, "Great");
		newGameItem_2.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamage, 30.0f);
		newGameItem_2.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 102.0f);
		newGameItem_2.addItemSetBonusWithSetName("Great", 5, PlayerAttributeType.kPlayerAttributeTypeDamage, 80.0f);
		newGameItem_2.addItemSetBonusWithSetRarityColor(newGameItem_2.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeHP, 160.0f);
		// Great Bracers and Great Armour each name the other in a specific-item bonus, so both
		// strings must stay in step with the constructor calls.
		newGameItem_2.addItemSetBonusWithSetSpecificItems(new string[] { "Great Armour" }, PlayerAttributeType.kPlayerAttributeTypeDefence, 13.0f);
		GameItem newGameItem_3 = new GameItem("Epic Bracers", "GameItemsAtlas-01_69");
		newGameItem_3.setItemEquipmentPropertiesWithEquipmentType(itemType, 4, 18, "Epic");
		newGameItem_3.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamage, 108.0f);
		newGameItem_3.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 350.0f);
		newGameItem_3.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeMPRegen, 1.2f);
		newGameItem_3.addItemSetBonusWithSetName("Epic", 4, PlayerAttributeType.kPlayerAttributeTypeHP, 450.0f);
		newGameItem_3.addItemSetBonusWithSetRarityColor(newGameItem_3.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeDamage, 60.0f);
		newGameItem_3.addItemSetBonusWithSetSpecificItems(new string[] { "Epic Boots" }, PlayerAttributeType.kPlayerAttributeTypeDodgeChance, 1.0f);
		GameItem newGameItem_4 = new GameItem("Chaos Bracers", "GameItemsAtlas-01_70");
		newGameItem_4.setItemEquipmentPropertiesWithEquipmentType(itemType, 4, 17, "Chaos");
		newGameItem_4.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamage, 105.0f);
		newGameItem_4.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 310.0f);
		newGameItem_4.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 0.8f);
		// Chaos Bracers ties its named-item bonus to Chaos Armour, but Chaos Armour names Chaos
		// Helmet and Chaos Boots rather than these bracers, so the link runs one way.
		newGameItem_4.addItemSetBonusWithSetName("Chaos", 3, PlayerAttributeType.kPlayerAttributeTypeDamage, 100.0f);
		newGameItem_4.addItemSetBonusWithSetRarityColor(newGameItem_4.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 1.0f);
		newGameItem_4.addItemSetBonusWithSetSpecificItems(new string[] { "Chaos Armour" }, PlayerAttributeType.kPlayerAttributeTypeHP, 250.0f);
		GameItem newGameItem_5 = new GameItem("Champion's Bracers", "GameItemsAtlas-01_67");
		newGameItem_5.setItemEquipmentPropertiesWithEquipmentType(itemType, 5, 24, "Champion");
		newGameItem_5.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamage, 210.0f);
		newGameItem_5.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 630.0f);
		newGameItem_5.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeMPRegen, 1.8f);
		newGameItem_5.addItemSetBonusWithSetName("Champion", 3, PlayerAttributeType.kPlayerAttributeTypeDamage, 200.0f);
		newGameItem_5.addItemSetBonusWithSetRarityColor(newGameItem_5.getItemRarityFromStarRating(), 6, PlayerAttributeType.kPlayerAttributeTypeHP, 900.0f);
		// Names Champion's Armour, which in turn lists these bracers together with Champion's
		// Helmet in one array.
		newGameItem_5.addItemSetBonusWithSetSpecificItems(new string[] { "Champion's Armour" }, PlayerAttributeType.kPlayerAttributeTypeDefence, 45.0f);
		GameItem newGameItem_6 = new GameItem("Infernal Bracers", "GameItemsAtlas-01_68");
		newGameItem_6.setItemEquipmentPropertiesWithEquipmentType(itemType, 5, 26, "Infernal");
		newGameItem_6.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamage, 203.0f);
		newGameItem_6.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 610.0f);
		// DamageReflection appears only on the Infernal piece in this file, both as a fusion
		// attribute and in its named-item bonus.
		newGameItem_6.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamageReflection, 1.0f);
		newGameItem_6.addItemSetBonusWithSetName("Infernal", 4, PlayerAttributeType.kPlayerAttributeTypeDamage, 350.0f);
		newGameItem_6.addItemSetBonusWithSetRarityColor(newGameItem_6.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeHP, 700.0f);
		// This is the only two-name array in this file, listing Infernal Blade and Infernal Armour
		// by exact name; matching of a multi-name list is decided inside
		// addItemSetBonusWithSetSpecificItems.
		newGameItem_6.addItemSetBonusWithSetSpecificItems(new string[] { "Infernal Blade", "Infernal Armour" }, PlayerAttributeType.kPlayerAttributeTypeDamageReflection, 2.5f);
		// Added as 1, 5, 2, 3, 4, 6, so Champion's Bracers comes before Great Bracers in the
		// catalog and in every name list GameItemManager builds.
		allCreatedGameItems.Add(newGameItem_1);
		allCreatedGameItems.Add(newGameItem_5);
		allCreatedGameItems.Add(newGameItem_2);
		allCreatedGameItems.Add(newGameItem_3);
		allCreatedGameItems.Add(newGameItem_4);
		allCreatedGameItems.Add(newGameItem_6);
	}
}
