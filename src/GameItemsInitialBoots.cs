/*
 * Builds the five boots of the Legs equipment type (value 4, so slot 5) and adds them to
 * allCreatedGameItems. Each GameItem gets its equipment properties first, then fusion attributes,
 * then set bonuses. Every boot gets a rarity-color bonus and a specific-items bonus, and all but
 * Novice also get a named-set bonus. The rarity for the color bonus is read back from the same
 * item through getItemRarityFromStarRating, after its equipment properties are set.
 */
using UnityEngine;

using System.Xml.Serialization;


//=====
//=====
public class GameItemsInitialBoots : GameItemsDatabase
{
	//-------------
	//-------------
	public GameItemsInitialBoots() : base()
	{
		//-------------
		//-------------
		GameItemEquipmentType itemType = GameItemEquipmentType.kGameItemEquipmentTypeLegs;
		//-------------
		//-------------
		GameItem newGameItem_1 = new GameItem("Novice Boots", "GameItemsAtlas-01_71");
		// Novice is the only boot with no addItemSetBonusWithSetName call, so its set bonuses come
		// only from rarity color and from one partner item.
		newGameItem_1.setItemEquipmentPropertiesWithEquipmentType(itemType, 2, 3, "Novice");
		newGameItem_1.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 25.0f);
		newGameItem_1.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDefence, 8.0f);
		newGameItem_1.addItemSetBonusWithSetRarityColor(newGameItem_1.getItemRarityFromStarRating(), 5, PlayerAttributeType.kPlayerAttributeTypeDefence, 8.0f);
		// Partner items are named by the display name passed to the GameItem constructor, so
		// "Novice Rags" must stay spelled as that item's name.
		newGameItem_1.addItemSetBonusWithSetSpecificItems(new string[] { "Novice Rags" }, PlayerAttributeType.kPlayerAttributeTypeDefence, 5.0f);
		GameItem newGameItem_2 = new GameItem("Great Boots", "GameItemsAtlas-01_73");
		newGameItem_2.setItemEquipmentPropertiesWithEquipmentType(itemType, 3, 10, "Great");
		newGameItem_2.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 85.0f);
		newGameItem_2.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDefence, 10.0f);
		newGameItem_2.addItemSetBonusWithSetName("Great", 4, PlayerAttributeType.kPlayerAttributeTypeHP, 90.0f);
		newGameItem_2.addItemSetBonusWithSetRarityColor(newGameItem_2.getItemRarityFromStarRating(), 5, PlayerAttributeType.kPlayerAttributeTypeDefence, 12.0f);
		// Great Boots pairs with Great Bracers and gives Damage, although its own fusion
		// attributes are HP and Defence.
		newGameItem_2.addItemSetBonusWithSetSpecificItems(new string[] { "Great Bracers" }, PlayerAttributeType.kPlayerAttributeTypeDamage, 15.0f);
		GameItem newGameItem_3 = new GameItem("Epic Boots", "GameItemsAtlas-01_87");
		newGameItem_3.setItemEquipmentPropertiesWithEquipmentType(itemType, 4, 17, "Epic");
		newGameItem_3.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 300.0f);
		newGameItem_3.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDefence, 30.0f);
		newGameItem_3.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDodgeChance, 0.9f);
		newGameItem_3.addItemSetBonusWithSetName("Epic", 5, PlayerAttributeType.kPlayerAttributeTypeHP, 400.0f);
		newGameItem_3.addItemSetBonusWithSetRarityColor(newGameItem_3.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeDefence, 40.0f);
		newGameItem_3.addItemSetBonusWithSetSpecificItems(new string[] { "Epic Bracers" }, PlayerAttributeType.kPlayerAttributeTypeDodgeChance, 1.0f);
		// Chaos Boots takes the same two numbers as Epic Boots (4, 17); the two boots differ only
		// in their attributes and bonuses.
		GameItem newGameItem_4 = new GameItem("Chaos Boots", "GameItemsAtlas-01_88");
		newGameItem_4.setItemEquipmentPropertiesWithEquipmentType(itemType, 4, 17, "Chaos");
		newGameItem_4.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 280.0f);
		newGameItem_4.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDefence, 38.0f);
		newGameItem_4.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 0.8f);
		newGameItem_4.addItemSetBonusWithSetName("Chaos", 5, PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate, 4.0f);
		newGameItem_4.addItemSetBonusWithSetRarityColor(newGameItem_4.getItemRarityFromStarRating(), 3, PlayerAttributeType.kPlayerAttributeTypeHP, 250.0f);
		// Chaos pairs with Chaos Armour, which Chaos Helmet also names, rather than with bracers
		// as Great and Epic do.
		newGameItem_4.addItemSetBonusWithSetSpecificItems(new string[] { "Chaos Armour" }, PlayerAttributeType.kPlayerAttributeTypeMP, 200.0f);
		GameItem newGameItem_5 = new GameItem("Champion's Boots", "GameItemsAtlas-01_85");
		newGameItem_5.setItemEquipmentPropertiesWithEquipmentType(itemType, 5, 23, "Champion");
		newGameItem_5.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 720.0f);
		newGameItem_5.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDefence, 85.0f);
		newGameItem_5.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDodgeChance, 1.5f);
		newGameItem_5.addItemSetBonusWithSetName("Champion", 5, PlayerAttributeType.kPlayerAttributeTypeHP, 1200.0f);
		newGameItem_5.addItemSetBonusWithSetRarityColor(newGameItem_5.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeDefence, 70.0f);
		// Champion's Helmet is one of the head items, and it names Champion's Armour as its own
		// partner, so this pairing runs one way.
		newGameItem_5.addItemSetBonusWithSetSpecificItems(new string[] { "Champion's Helmet" }, PlayerAttributeType.kPlayerAttributeTypeDodgeChance, 1.5f);
		// Items are added as 1, 5, 2, 3, 4, so Champion's Boots comes second in
		// allCreatedGameItems and Chaos Boots last; code that walks the list by index sees that
		// order.
		allCreatedGameItems.Add(newGameItem_1);
		allCreatedGameItems.Add(newGameItem_5);
		allCreatedGameItems.Add(newGameItem_2);
		allCreatedGameItems.Add(newGameItem_3);
		allCreatedGameItems.Add(newGameItem_4);
	}
}
