/*
 * Builds the five necklaces of the Necklace equipment type (value 5, so slot 6) and adds them to
 * allCreatedGameItems. Every necklace carries MP and HP as fusion attributes, and from Epic on a
 * third attribute is added. Each gets a rarity-color bonus, read from its own rarity through
 * getItemRarityFromStarRating, and a specific-items bonus. All but Novice also get a named-set
 * bonus.
 */
using UnityEngine;

using System.Xml.Serialization;


//=====
//=====
public class GameItemsInitialNecklaces : GameItemsDatabase
{
	//-------------
	//-------------
	public GameItemsInitialNecklaces() : base()
	{
		//-------------
		//-------------
		GameItemEquipmentType itemType = GameItemEquipmentType.kGameItemEquipmentTypeNecklace;
		//-------------
		//-------------
		GameItem newGameItem_1 = new GameItem("Novice Necklace", "GameItemsAtlas-01_105");
		newGameItem_1.setItemEquipmentPropertiesWithEquipmentType(itemType, 2, 2, "Novice");
		// MP comes before HP on every necklace, the reverse of the HP-first boots and helmets.
		newGameItem_1.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeMP, 30.0f);
		newGameItem_1.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 20.0f);
		newGameItem_1.addItemSetBonusWithSetRarityColor(newGameItem_1.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeMP, 25.0f);
		// Novice Necklace and Novice Ring name each other as partners, and the same holds for the
		// Great, Epic and Chaos tiers.
		newGameItem_1.addItemSetBonusWithSetSpecificItems(new string[] { "Novice Ring" }, PlayerAttributeType.kPlayerAttributeTypeMP, 20.0f);
		GameItem newGameItem_2 = new GameItem("Great Necklace", "GameItemsAtlas-01_107");
		newGameItem_2.setItemEquipmentPropertiesWithEquipmentType(itemType, 3, 12, "Great");
		newGameItem_2.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeMP, 80.0f);
		newGameItem_2.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 70.0f);
		newGameItem_2.addItemSetBonusWithSetName("Great", 3, PlayerAttributeType.kPlayerAttributeTypeMP, 60.0f);
		newGameItem_2.addItemSetBonusWithSetRarityColor(newGameItem_2.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeMP, 70.0f);
		// Great's partner bonus is MPRegen 1.0, while its named-set and color bonuses both give
		// MP.
		newGameItem_2.addItemSetBonusWithSetSpecificItems(new string[] { "Great Ring" }, PlayerAttributeType.kPlayerAttributeTypeMPRegen, 1.0f);
		GameItem newGameItem_3 = new GameItem("Epic Necklace", "GameItemsAtlas-01_121");
		newGameItem_3.setItemEquipmentPropertiesWithEquipmentType(itemType, 4, 18, "Epic");
		newGameItem_3.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeMP, 250.0f);
		newGameItem_3.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 280.0f);
		// Epic's third attribute is MPRegen 1.2; Chaos and Infernal add CriticalDamageRate and
		// DamageReflection instead.
		newGameItem_3.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeMPRegen, 1.2f);
		newGameItem_3.addItemSetBonusWithSetName("Epic", 3, PlayerAttributeType.kPlayerAttributeTypeMP, 300.0f);
		newGameItem_3.addItemSetBonusWithSetRarityColor(newGameItem_3.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeHPRegen, 3.0f);
		newGameItem_3.addItemSetBonusWithSetSpecificItems(new string[] { "Epic Ring" }, PlayerAttributeType.kPlayerAttributeTypeHPRegen, 4.0f);
		GameItem newGameItem_4 = new GameItem("Chaos Necklace", "GameItemsAtlas-01_122");
		// Chaos's numbers (4, 17) differ from Epic's (4, 18) only in the second.
		newGameItem_4.setItemEquipmentPropertiesWithEquipmentType(itemType, 4, 17, "Chaos");
		newGameItem_4.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeMP, 260.0f);
		newGameItem_4.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 270.0f);
		newGameItem_4.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate, 4.0f);
		newGameItem_4.addItemSetBonusWithSetName("Chaos", 3, PlayerAttributeType.kPlayerAttributeTypeMP, 250.0f);
		// Chaos's color and partner bonuses both give CriticalChance, alongside its
		// CriticalDamageRate attribute.
		newGameItem_4.addItemSetBonusWithSetRarityColor(newGameItem_4.getItemRarityFromStarRating(), 5, PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 1.2f);
		newGameItem_4.addItemSetBonusWithSetSpecificItems(new string[] { "Chaos Ring" }, PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 1.5f);
		GameItem newGameItem_5 = new GameItem("Infernal Necklace", "GameItemsAtlas-01_120");
		// Infernal takes (5, 26), the same numbers as Infernal Ring.
		newGameItem_5.setItemEquipmentPropertiesWithEquipmentType(itemType, 5, 26, "Infernal");
		newGameItem_5.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeMP, 600.0f);
		newGameItem_5.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 650.0f);
		newGameItem_5.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDamageReflection, 1.5f);
		newGameItem_5.addItemSetBonusWithSetName("Infernal", 3, PlayerAttributeType.kPlayerAttributeTypeMP, 500.0f);
		newGameItem_5.addItemSetBonusWithSetRarityColor(newGameItem_5.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeMPRegen, 3.0f);
		// Infernal breaks the ring pairing and names Infernal Armour, the same partner that
		// Infernal Ring and Infernal Helmet name.
		newGameItem_5.addItemSetBonusWithSetSpecificItems(new string[] { "Infernal Armour" }, PlayerAttributeType.kPlayerAttributeTypeMPRegen, 2.5f);
		// Items are added in creation order, unlike the boots and helmets lists, so the list index
		// follows Novice, Great, Epic, Chaos, Infernal.
		allCreatedGameItems.Add(newGameItem_1);
		allCreatedGameItems.Add(newGameItem_2);
		allCreatedGameItems.Add(newGameItem_3);
		allCreatedGameItems.Add(newGameItem_4);
		allCreatedGameItems.Add(newGameItem_5);
	}
}
