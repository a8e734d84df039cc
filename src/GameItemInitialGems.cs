/*
 * Defines the eight starting gems as GameItemGem entries and lists them in allCreatedGameItems,
 * which GameItemManager merges into its catalog after every other source. Each gem is tied to a
 * sprite name, a GameItemGemSlotType and one PlayerAttributeType, and is given a float and an int
 * argument.
 */
using UnityEngine;

using System.Xml.Serialization;


//=====
//=====
public class GameItemInitialGems : GameItemsDatabase
{
	//-------------
	//-------------
	public GameItemInitialGems() : base()
	{
		//-------------
		//-------------
		GameItemGem newGameItem_1 = new GameItemGem("Gem of Life", "GemAtlas_2", GameItemGemSlotType.kGameItemGemSlotTypeOctagon, PlayerAttributeType.kPlayerAttributeTypeHP, 25.0f, 2);
		// Slot shapes follow the attribute here: Octagon for HP, Damage and MP; Triangle for
		// CriticalChance and Defence; Baguette for the two regen attributes; Pear only for
		// DodgeChance.
		GameItemGem newGameItem_2 = new GameItemGem("Gem of Strength", "GemAtlas_1", GameItemGemSlotType.kGameItemGemSlotTypeOctagon, PlayerAttributeType.kPlayerAttributeTypeDamage, 16.0f, 5);
		GameItemGem newGameItem_3 = new GameItemGem("Gem of Fortune", "GemAtlas_15", GameItemGemSlotType.kGameItemGemSlotTypeTriangle, PlayerAttributeType.kPlayerAttributeTypeCriticalChance, 1.0f, 3);
		GameItemGem newGameItem_4 = new GameItemGem("Gem of Regeneration", "GemAtlas_32", GameItemGemSlotType.kGameItemGemSlotTypeBaguette, PlayerAttributeType.kPlayerAttributeTypeHPRegen, 1.4f, 2);
		GameItemGem newGameItem_5 = new GameItemGem("Gem of Energy", "GemAtlas_3", GameItemGemSlotType.kGameItemGemSlotTypeOctagon, PlayerAttributeType.kPlayerAttributeTypeMP, 10.0f, 3);
		GameItemGem newGameItem_6 = new GameItemGem("Gem of Evasion", "GemAtlas_25", GameItemGemSlotType.kGameItemGemSlotTypePear, PlayerAttributeType.kPlayerAttributeTypeDodgeChance, 1.1f, 5); 
		GameItemGem newGameItem_7 = new GameItemGem("Gem of Defence", "GemAtlas_13", GameItemGemSlotType.kGameItemGemSlotTypeTriangle, PlayerAttributeType.kPlayerAttributeTypeDefence, 2.0f, 5);
		GameItemGem newGameItem_8 = new GameItemGem("Gem of Recovery", "GemAtlas_33", GameItemGemSlotType.kGameItemGemSlotTypeBaguette, PlayerAttributeType.kPlayerAttributeTypeMPRegen, 1.2f, 3);
		// GameItemGem objects go into a List<GameItem>, so the manager stores and searches them by
		// itemName like any other item.
		allCreatedGameItems.Add(newGameItem_1);
		allCreatedGameItems.Add(newGameItem_2);
		allCreatedGameItems.Add(newGameItem_3);
		allCreatedGameItems.Add(newGameItem_4);
		allCreatedGameItems.Add(newGameItem_5);
		allCreatedGameItems.Add(newGameItem_6);
		allCreatedGameItems.Add(newGameItem_7);
		allCreatedGameItems.Add(newGameItem_8);
	}
}
