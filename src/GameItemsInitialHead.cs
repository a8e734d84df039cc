/*
 * Builds the six helmets of the Head equipment type (value 2, so slot 3) and adds them to
 * allCreatedGameItems. Each one goes through the same steps as the other equipment lists:
 * equipment properties, then fusion attributes, then set bonuses. The color bonus uses the rarity
 * that getItemRarityFromStarRating reads back from the item itself. Novice has no named-set bonus,
 * and from Epic on every helmet carries HP, MP and Defence as fusion attributes.
 */
using UnityEngine;

using System.Xml.Serialization;


//=====
//=====
public class GameItemsInitialHead : GameItemsDatabase
{
	//-------------
	//-------------
	public GameItemsInitialHead() : base()
	{
		//-------------
		//-------------
		GameItemEquipmentType itemType = GameItemEquipmentType.kGameItemEquipmentTypeHead;
		//-------------
		//-------------
		GameItem newGameItem_1 = new GameItem("Novice Helmet", "GameItemsAtlas-01_0");
		// Novice Helmet's two numbers (2, 2) differ from Novice Boots' (2, 3), so items of one
		// tier need not share them.
		newGameItem_1.setItemEquipmentPropertiesWithEquipmentType(itemType, 2, 2, "Novice");
		newGameItem_1.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 25.0f);
		newGameItem_1.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDefence, 7.0f);
		newGameItem_1.addItemSetBonusWithSetRarityColor(newGameItem_1.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeHP, 30.0f);
		// Novice Helmet pairs with Novice Arm Bandages and adds Damage, the only Damage bonus
		// among the helmets.
		newGameItem_1.addItemSetBonusWithSetSpecificItems(new string[] { "Novice Arm Bandages" }, PlayerAttributeType.kPlayerAttributeTypeDamage, 6.0f);
		GameItem newGameItem_2 = new GameItem("Great Helmet", "GameItemsAtlas-01_2");
		newGameItem_2.setItemEquipmentPropertiesWithEquipmentType(itemType, 3, 11, "Great");
		newGameItem_2.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 95.0f);
		newGameItem_2.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDefence, 12.0f);
		newGameItem_2.addItemSetBonusWithSetName("Great", 3, PlayerAttributeType.kPlayerAttributeTypeHP, 100.0f);
		newGameItem_2.addItemSetBonusWithSetRarityColor(newGameItem_2.getItemRarityFromStarRating(), 5, PlayerAttributeType.kPlayerAttributeTypeDefence, 15.0f);
		// Great Helmet names Great Armour while Great Boots names Great Bracers, so pieces of one
		// tier pair with different partners.
		newGameItem_2.addItemSetBonusWithSetSpecificItems(new string[] { "Great Armour" }, PlayerAttributeType.kPlayerAttributeTypeHP, 60.0f);
		GameItem newGameItem_3 = new GameItem("Epic Helmet", "GameItemsAtlas-01_16");
		newGameItem_3.setItemEquipmentPropertiesWithEquipmentType(itemType, 4, 16, "Epic");
		newGameItem_3.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 320.0f);
		newGameItem_3.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeMP, 110.0f);
		newGameItem_3.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDefence, 32.0f);
		newGameItem_3.addItemSetBonusWithSetName("Epic", 4, PlayerAttributeType.kPlayerAttributeTypeDefence, 40.0f);
		newGameItem_3.addItemSetBonusWithSetRarityColor(newGameItem_3.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeHP, 300.0f);
		// The Epic and Chaos helmets both give Defence 30 for their armour partner and share the
		// numbers (4, 16).
		newGameItem_3.addItemSetBonusWithSetSpecificItems(new string[] { "Epic Armour" }, PlayerAttributeType.kPlayerAttributeTypeDefence, 30.0f);
		GameItem newGameItem_4 = new GameItem("Chaos Helmet", "GameItemsAtlas-01_17");
		newGameItem_4.setItemEquipmentPropertiesWithEquipmentType(itemType, 4, 16, "Chaos");
		newGameItem_4.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 290.0f);
		newGameItem_4.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeMP, 150.0f);
		newGameItem_4.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDefence, 40.0f);
		newGameItem_4.addItemSetBonusWithSetName("Chaos", 4, PlayerAttributeType.kPlayerAttributeTypeDefence, 45.0f);
		// Chaos is the only helmet whose rarity-color bonus is CriticalChance rather than HP or
		// Defence.
		newGameItem_4.addItemSetBonusWithSetRarityColor(newGameItem_4.getItemRarityFromStarRating(), 4, PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 1.0f);
		newGameItem_4.addItemSetBonusWithSetSpecificItems(new string[] { "Chaos Armour" }, PlayerAttributeType.kPlayerAttributeTypeDefence, 30.0f);
		GameItem newGameItem_5 = new GameItem("Champion's Helmet", "GameItemsAtlas-01_14");
		newGameItem_5.setItemEquipmentPropertiesWithEquipmentType(itemType, 5, 22, "Champion");
		newGameItem_5.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 760.0f);
		newGameItem_5.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeMP, 450.0f);
		newGameItem_5.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDefence, 90.0f);
		newGameItem_5.addItemSetBonusWithSetName("Champion", 4, PlayerAttributeType.kPlayerAttributeTypeDefence, 90.0f);
		newGameItem_5.addItemSetBonusWithSetRarityColor(newGameItem_5.getItemRarityFromStarRating(), 5, PlayerAttributeType.kPlayerAttributeTypeHP, 800.0f);
		// Champion's Helmet is the partner named by Champion's Boots; its own partner is
		// Champion's Armour.
		newGameItem_5.addItemSetBonusWithSetSpecificItems(new string[] { "Champion's Armour" }, PlayerAttributeType.kPlayerAttributeTypeMP, 400.0f);
		// Infernal has the highest second number of the helmets, 25 against Champion's 22. It has
		// lower HP and Defence than Champion but more MP.
		GameItem newGameItem_6 = new GameItem("Infernal Helmet", "GameItemsAtlas-01_15");
		newGameItem_6.setItemEquipmentPropertiesWithEquipmentType(itemType, 5, 25, "Infernal");
		newGameItem_6.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeHP, 730.0f);
		newGameItem_6.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeMP, 540.0f);
		newGameItem_6.addItemFusionAttributeWithAttributeType(PlayerAttributeType.kPlayerAttributeTypeDefence, 85.0f);
		newGameItem_6.addItemSetBonusWithSetName("Infernal", 4, PlayerAttributeType.kPlayerAttributeTypeDefence, 110.0f);
		newGameItem_6.addItemSetBonusWithSetRarityColor(newGameItem_6.getItemRarityFromStarRating(), 5, PlayerAttributeType.kPlayerAttributeTypeHP, 700.0f);
		// Infernal Armour is also the partner named by Infernal Necklace and Infernal Ring; here
		// it adds HPRegen.
		newGameItem_6.addItemSetBonusWithSetSpecificItems(new string[] { "Infernal Armour" }, PlayerAttributeType.kPlayerAttributeTypeHPRegen, 4.0f);
		// Items are added as 1, 5, 2, 3, 4, 6, so Champion's Helmet comes second in
		// allCreatedGameItems and Infernal Helmet last.
		allCreatedGameItems.Add(newGameItem_1);
		allCreatedGameItems.Add(newGameItem_5);
		allCreatedGameItems.Add(newGameItem_2);
		allCreatedGameItems.Add(newGameItem_3);
		allCreatedGameItems.Add(newGameItem_4);
		allCreatedGameItems.Add(newGameItem_6);
	}
}
