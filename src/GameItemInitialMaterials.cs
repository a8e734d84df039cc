/*
 * Builds the eleven starting currency and crafting items as plain GameItem objects and lists them
 * for GameItemManager, which merges them after the equipment sources and before the gems. Each
 * item gets a GameItemType with an integer through setItemPropertiesWithItemType, then a
 * description. GameItemManager filters items by a type bitmask and gives copies of
 * kGameItemTypeMaterial items a shared name-based ID instead of a unique one.
 */
using UnityEngine;

using System.Xml.Serialization;


//=====
//=====
public class GameItemInitialMaterials : GameItemsDatabase
{
	//-------------
	//-------------
	public GameItemInitialMaterials() : base()
	{
		//-------------
		//-------------
		GameItemType itemType = GameItemType.kGameItemTypeMaterial;
		// Gold, Crystals and Combat Points pass kGameItemTypeOther, while Skip Scroll and every
		// item after it pass kGameItemTypeMaterial, so a material-only filter in GameItemManager
		// will not pick up these three.
		GameItem newGameItem_1 = new GameItem("Gold", "GameItemsAtlas-01_176");
		newGameItem_1.setItemPropertiesWithItemType(GameItemType.kGameItemTypeOther, 3);
		newGameItem_1.itemDescription = "Regular gold that can be used to buy things in the game.";
		GameItem newGameItem_2 = new GameItem("Crystals", "GameItemsAtlas-01_152");
		newGameItem_2.setItemPropertiesWithItemType(GameItemType.kGameItemTypeOther, 4);
		newGameItem_2.itemDescription = "Crystals can be used buy special things in the game.";
		GameItem newGameItem_3 = new GameItem("Combat Points", "CP");
		newGameItem_3.setItemPropertiesWithItemType(GameItemType.kGameItemTypeOther, 2);
		newGameItem_3.itemDescription = "Combat Points (CP) are consumed from engaging in gameplay";
		// Names kGameItemTypeMaterial directly instead of using the local itemType, which holds
		// the same value.
		GameItem newGameItem_4 = new GameItem("Skip Scroll", "GameItemsAtlas-01_170");
		newGameItem_4.setItemPropertiesWithItemType(GameItemType.kGameItemTypeMaterial, 5);
		newGameItem_4.itemDescription = "A special scroll that can be used to quickly skip through games.";
		GameItem newGameItem_5 = new GameItem("Dragon's Tooth", "DragonTooth");
		newGameItem_5.setItemPropertiesWithItemType(itemType, 5);
		newGameItem_5.itemDescription = "Novice boots descripton...";
		GameItem newGameItem_6 = new GameItem("Lucky Clover", "LuckyClover");
		newGameItem_6.setItemPropertiesWithItemType(itemType, 4);
		newGameItem_6.itemDescription = "Description...";
		GameItem newGameItem_7 = new GameItem("Phoenix Feather", "PhoenixFeather");
		newGameItem_7.setItemPropertiesWithItemType(itemType, 3);
		newGameItem_7.itemDescription = "Description...";
		GameItem newGameItem_8 = new GameItem("Icy Feather", "IcyFeather");
		newGameItem_8.setItemPropertiesWithItemType(itemType, 2);
		newGameItem_8.itemDescription = "Description...";
		GameItem newGameItem_9 = new GameItem("Pet Food", "GameItemsAtlas-01_187");
		newGameItem_9.setItemPropertiesWithItemType(itemType, 2);
		newGameItem_9.itemDescription = "Pet food used to upgrade pets.";
		GameItem newGameItem_10 = new GameItem("Pet Evolution Stone", "GameItemsAtlas-01_104");
		newGameItem_10.setItemPropertiesWithItemType(itemType, 3);
		newGameItem_10.itemDescription = "Special stones that can be used to evolve pets.";
		GameItem newGameItem_11 = new GameItem("Pet Spiritstone", "GameItemsAtlas-01_98");
		newGameItem_11.setItemPropertiesWithItemType(itemType, 5);
		newGameItem_11.itemDescription = "Very rare stones that can be used to synthesize pets.";
		// The order of these calls sets the order in GameItemManager's catalog, which decides the
		// first match when a name is repeated.
		allCreatedGameItems.Add(newGameItem_1);
		allCreatedGameItems.Add(newGameItem_2);
		allCreatedGameItems.Add(newGameItem_3);
		allCreatedGameItems.Add(newGameItem_4);
		allCreatedGameItems.Add(newGameItem_5);
		allCreatedGameItems.Add(newGameItem_6);
		allCreatedGameItems.Add(newGameItem_7);
		allCreatedGameItems.Add(newGameItem_8);
		allCreatedGameItems.Add(newGameItem_9);
		allCreatedGameItems.Add(newGameItem_10);
		allCreatedGameItems.Add(newGameItem_11);
	}
}
