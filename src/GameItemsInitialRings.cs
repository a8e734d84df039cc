/*
 * Builds the five rings of the Ring equipment type (value 6, so slot 7) and adds them to
 * allCreatedGameItems in creation order, Novice to Infernal. Every ring lists Damage as its first
 * fusion attribute. Each gets a rarity-color bonus, read from the item's own rarity through
 * getItemRarityFromStarRating, and a specific-items bonus, and all but Novice also get a named-set
 * bonus. The first four rings name the necklace of their own tier as partner, and those necklaces
 * name them back.
 */
using UnityEngine;

using System.Xml.Serialization;


//=====
//=====
public class GameItemsInitialRings : GameItemsDatabase
{
	//-------------
	//-------------
	public GameItemsInitialRings() : base()
	{
		//-------------
		//-------------
		GameItemEquipmentType itemType = GameItemEquipmentType.kGameItemEquipmentTypeRing;
		//-------------
		//-------------
		GameItem newGameItem_1 = new GameItem("Novice Ring", "GameItemsAtlas-01_127");
		newGameItem_1.setItemEquipmentPropertiesWithEquipmentType(itemType, 2, 3, "Novice");
		// Both of Novice Ring's bonuses give Damage; its second fusion attribute is HP.
		newGameItem_1.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamage, 10.0f);
		newGameItem_1.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 20.0f);
		newGameItem_1.addItemSetBonusWithSetRarityColor(newGameItem_1.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeDamage, 12.0f);
		newGameItem_1.addItemSetBonusWithSetSpecificItems(new string[] { "Novice Necklace" }, PlayerAttributeType.kPlayerAttributeTypeDamage, 8.0f);
		GameItem newGameItem_2 = new GameItem("Great Ring", "GameItemsAtlas-01_129");
		newGameItem_2.setItemEquipmentPropertiesWithEquipmentType(itemType, 3, 12, "Great");
		newGameItem_2.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamage, 28.0f);
		// Great and Chaos are the only rings with no HP fusion attribute; Great's second attribute
		// is CriticalChance.
		newGameItem_2.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 0.6f);
		newGameItem_2.addItemSetBonusWithSetName("Great", 5, PlayerAttributeType.kPlayerAttributeTypeDamage, 50.0f);
		newGameItem_2.addItemSetBonusWithSetRarityColor(newGameItem_2.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeDamage, 40.0f);
		newGameItem_2.addItemSetBonusWithSetSpecificItems(new string[] { "Great Necklace" }, PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 0.8f);
		GameItem newGameItem_3 = new GameItem("Epic Ring", "GameItemsAtlas-01_143");
		newGameItem_3.setItemEquipmentPropertiesWithEquipmentType(itemType, 4, 18, "Epic");
		newGameItem_3.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamage, 100.0f);
		newGameItem_3.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 250.0f);
		newGameItem_3.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 0.9f);
		// Epic and Chaos pass 6 as the named-set number, where Great and Infernal pass 5.
		newGameItem_3.addItemSetBonusWithSetName("Epic", 6, PlayerAttributeType.kPlayerAttributeTypeDamage, 300.0f);
		newGameItem_3.addItemSetBonusWithSetRarityColor(newGameItem_3.getItemRarityFromStarRating(), 5, PlayerAttributeType.kPlayerAttributeTypeHP, 350.0f);
		newGameItem_3.addItemSetBonusWithSetSpecificItems(new string[] { "Epic Necklace" }, PlayerAttributeType.kPlayerAttributeTypeDodgeChance, 1.2f);
		GameItem newGameItem_4 = new GameItem("Chaos Ring", "GameItemsAtlas-01_144");
		// Chaos takes (4, 16) against Epic's (4, 18), the same pair as Chaos Helmet.
		newGameItem_4.setItemEquipmentPropertiesWithEquipmentType(itemType, 4, 16, "Chaos");
		newGameItem_4.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamage, 100.0f);
		newGameItem_4.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 1.0f);
		newGameItem_4.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate, 5.0f);
		newGameItem_4.addItemSetBonusWithSetName("Chaos", 6, PlayerAttributeType.kPlayerAttributeTypeDamage, 190.0f);
		newGameItem_4.addItemSetBonusWithSetRarityColor(newGameItem_4.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeDamage, 80.0f);
		// Chaos Ring's partner bonus is CriticalDamageRate 4.0, the same value as Chaos Necklace's
		// CriticalDamageRate fusion attribute.
		newGameItem_4.addItemSetBonusWithSetSpecificItems(new string[] { "Chaos Necklace" }, PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate, 4.0f);
		GameItem newGameItem_5 = new GameItem("Infernal Ring", "GameItemsAtlas-01_142");
		// Infernal takes (5, 26), the same numbers as Infernal Necklace.
		newGameItem_5.setItemEquipmentPropertiesWithEquipmentType(itemType, 5, 26, "Infernal");
		newGameItem_5.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamage, 210.0f);
		newGameItem_5.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 600.0f);
		// Infernal is the only ring with ReviveChance, given as 2.0.
		newGameItem_5.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeReviveChance, 2.0f);
		newGameItem_5.addItemSetBonusWithSetName("Infernal", 5, PlayerAttributeType.kPlayerAttributeTypeDamage, 400.0f);
		newGameItem_5.addItemSetBonusWithSetRarityColor(newGameItem_5.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeHP, 650.0f);
		// Infernal names Infernal Armour instead of Infernal Necklace, so the ring-and-necklace
		// pairing stops at Chaos.
		newGameItem_5.addItemSetBonusWithSetSpecificItems(new string[] { "Infernal Armour" }, PlayerAttributeType.kPlayerAttributeTypeMP, 350.0f);
		// Items are added in creation order, so the list index follows Novice, Great, Epic, Chaos,
		// Infernal.
		allCreatedGameItems.Add(newGameItem_1);
		allCreatedGameItems.Add(newGameItem_2);
		allCreatedGameItems.Add(newGameItem_3);
		allCreatedGameItems.Add(newGameItem_4);
		allCreatedGameItems.Add(newGameItem_5);
	}
}
