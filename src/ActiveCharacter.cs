/*
 * Gives static access to the active character: every method fetches the current
 * CharacterInformation from GameAccountManager and forwards to the matching method on it, so
 * callers never hold the character object themselves. The lookup is repeated on every call, so
 * each call acts on whichever character is active at that moment. Only the property add/subtract
 * and player XP methods call saveCharacterInformation afterwards; the setters, item attribute and
 * fusion XP methods change the info without saving here, and the rest only read.
 */
using UnityEngine;

public static class ActiveCharacter {
	public static CharacterInformation getActiveCharacterInformation() {//returns the current character info from GameAccountManager
		return GameAccountManager.GetActiveCharacterInformation();
	}

	/// <summary>
	/// Saves straight after adding, so one call both changes and persists the property.
	/// </summary>
	public static void addToCharacterInformationProperty (CharacterInformationProperty property, int amount) {//adds a certain amount to the active character information specified property
		CharacterInformation info = ActiveCharacter.getActiveCharacterInformation();
		info.addToCharacterInformationProperty(property, amount);
		info.saveCharacterInformation();
	}
	
	/// <summary>
	/// The save runs whether or not the subtraction succeeded, so a false result still writes the
	/// info back; the bool only reports the outcome.
	/// </summary>
	public static bool subtractFromCharacterInformationPropertyWithResult (CharacterInformationProperty property, int amount) {//subtracts amount from active character info's specified property. returns a bool if the amount is enough to cover for the subtraction
		CharacterInformation info = ActiveCharacter.getActiveCharacterInformation();
		bool result = info.subtractFromCharacterInformationPropertyWithResult(property, amount);
		info.saveCharacterInformation();
		
		return result;
	}

	//set and get methods for player's combat stats
	public static void setPlayerBaseAttribute (PlayerAttributeType attrType, float value, float startUpgIncreasePercent, float endUpgIncreasePercent) {
		CharacterInformation info = getActiveCharacterInformation();
			
		info.setPlayerBaseAttribute(attrType, value, startUpgIncreasePercent, endUpgIncreasePercent);
	}
	
	/// <summary>
	/// Sets the bonus value that getPlayerBonusCombatStat reads back.
	/// </summary>
	public static void setPlayerBonusCombatStat (PlayerAttributeType combatStat, float value) {
		CharacterInformation info = getActiveCharacterInformation();
		
		info.setPlayerBonusAttribute(combatStat, value);
	}

	public static float getPlayerBaseCombatStat (PlayerAttributeType combatStat) {
		CharacterInformation info = getActiveCharacterInformation();
		
		return info.getPlayerBaseAttributeValue(combatStat);
	}
	
	public static float getPlayerBonusCombatStat (PlayerAttributeType combatStat) {
		CharacterInformation info = getActiveCharacterInformation();
		
		return info.getPlayerBonusAttributeValue(combatStat);
	}

	/// <summary>
	/// The total is computed by the info's own getPlayerTotalAttributeValue, not by adding the base
	/// and bonus getters here.
	/// </summary>
	public static float getPlayerTotalAttributeValue (PlayerAttributeType combatStat) {
		CharacterInformation info = getActiveCharacterInformation();
		
		return info.getPlayerTotalAttributeValue(combatStat);
	}

	//item related methods
	public static int getPriceForPurchasingInventoryCapacityAmount (int amount) {
		CharacterInformation info = getActiveCharacterInformation();
		
		return info.getPriceForPurchasingInventoryCapacityAmount(amount);
	}
	
	/// <summary>
	/// Pairs with removeItemAttributesFromPlayerForGameItem below, which takes the same GameItem's
	/// attributes off again; neither call saves.
	/// </summary>
	public static void addItemAttributesToPlayerForGameItem (GameItem gameItem) {
		CharacterInformation info = getActiveCharacterInformation();
		
		info.addItemAttributesToPlayerForGameItem(gameItem);
	}
	
	public static void removeItemAttributesFromPlayerForGameItem (GameItem gameItem) {
		CharacterInformation info = getActiveCharacterInformation();
		
		info.removeItemAttributesFromPlayerForGameItem (gameItem);
	}

	public static bool isGameItemIDEquipped (string itemID) {
		CharacterInformation info = getActiveCharacterInformation();
		
		return info.isGameItemIDEquipped(itemID);
	}

	public static int getIdenticalNumberOfItemsInInventoryArray (InventoryArrayType inventoryBitmask, string itemName) {
		CharacterInformation info = getActiveCharacterInformation();
		return info.getIdenticalNumberOfItemsInInventoryArray(inventoryBitmask, itemName);
	}

	public static bool isInventoryFull() {
		CharacterInformation info = getActiveCharacterInformation();
		return info.isInventoryFull();
	}

	/// <summary>
	/// The forwarded method is isGameItemIDInPlayerInventory, so this takes an item ID, while the
	/// count method above takes itemName.
	/// </summary>
	public static bool isGameItemInPlayerInventory (InventoryArrayType inventoryBitmask, string itemID) {
		CharacterInformation info = getActiveCharacterInformation();
		
		return info.isGameItemIDInPlayerInventory(inventoryBitmask, itemID);
	}

	/// <summary>
	/// The save runs after the XP is added, so the new XP is written by this call.
	/// </summary>
	public static bool addPlayerXPWithResult (int XPAmount) {
		CharacterInformation info = getActiveCharacterInformation();
		bool result = info.addPlayerXPWithResult(XPAmount);
		info.saveCharacterInformation();

		return result;
	}

	/// <summary>
	/// Fusion XP goes to the item with ID toItemID; unlike addPlayerXPWithResult there is no result
	/// and no save here.
	/// </summary>
	public static void addItemFusionXP (int XPAmount, string toItemID) {
		CharacterInformation info = getActiveCharacterInformation();
		
		info.addItemFusionXP(XPAmount, toItemID);
	}

	public static GameItem searchInventoryArray (InventoryArrayType inventoryBitmask, string forItemID) {
		CharacterInformation info = getActiveCharacterInformation();
		return info.searchInventoryArray (inventoryBitmask, forItemID);
	}

	/// <summary>
	/// Stage completion is looked up by stage ID and difficulty mode together, so the same stage on
	/// two difficulties gives separate results.
	/// </summary>
	public static bool hasPlayerCompletedGameStage (string stageID, GameDifficultyMode stageDifficultyMode) {
		CharacterInformation info = getActiveCharacterInformation();
		return info.hasPlayerCompletedGameStage(stageID, stageDifficultyMode);
	}

	public static GameStageInfo getCompletedGameStageWithID (string stageID, GameDifficultyMode stageDifficultyMode) {
		CharacterInformation info = getActiveCharacterInformation();
		return info.getCompletedGameStageWithID(stageID, stageDifficultyMode);
	}

	public static GameVictoryRating getGameStageClearRatingScore (string stageID, GameDifficultyMode stageDifficultyMode) {
		CharacterInformation info = getActiveCharacterInformation();
		return info.getGameStageClearRatingScore(stageID, stageDifficultyMode);
	}

	/// <summary>
	/// Takes only a difficulty mode, so the last completed stage number is kept per difficulty.
	/// </summary>
	public static int getLastCompletedGameStageNumber (GameDifficultyMode stageDifficultyMode) {
		CharacterInformation info = getActiveCharacterInformation();
		return info.getLastCompletedGameStageNumber(stageDifficultyMode);
	}
}
