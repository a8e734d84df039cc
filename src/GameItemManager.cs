/*
 * Owns the game-wide item catalog. On first use it builds ten item source objects and copies their
 * allCreatedGameItems lists into allGameItemsArray in a fixed order. It then answers name lookups,
 * filtered name lists and random picks over that catalog. New item instances come from
 * generateNewItemFromItemName, which clones a catalog template and assigns it an ID using a static
 * counter. Inventory and equipped checks are passed on to the active character's
 * CharacterInformation.
 */
using System;

using UnityEngine;

using System.Xml.Serialization;

using System.Collections.Generic;

//--
// Handle GameItemManager operations
//--
public sealed class GameItemManager
{
	private static readonly GameItemManager instance = new GameItemManager();
	public List<GameItem> allGameItemsArray;
	/// <summary>
	/// Static and starting at zero; it is raised only inside generateNewItemFromItemName and is
	/// read by generateUniqueItemIDFromName.
	/// </summary>
	private static int generatedItemNumber = 0;

	static GameItemManager()
	{
	}

	private GameItemManager()
	{
		//-----
		//---------load in all the items ---------
		//-----
		allGameItemsArray = new List<GameItem>();
		GameItemsInitialWeapons gameItemsWeaponsObject = new GameItemsInitialWeapons();
		GameItemsInitialBoots gameItemsBootsObject = new GameItemsInitialBoots();
		GameItemsInitialHead gameItemsHeadObject = new GameItemsInitialHead();
		GameItemsInitialArmour gameItemsArmourObject = new GameItemsInitialArmour();
		GameItemsInitialArms gameItemsArmsObject = new GameItemsInitialArms();
		GameItemsInitialRings gameItemsRingsObject = new GameItemsInitialRings();
		GameItemsInitialNecklaces gameItemsNecklacesObject = new GameItemsInitialNecklaces();
		GameItemsInitialWings gameItemsWingsObject = new GameItemsInitialWings();
		GameItemInitialMaterials gameItemsMaterialsObject = new GameItemInitialMaterials();
		GameItemInitialGems gameItemGemsObject = new GameItemInitialGems();
		// Sources are appended in this order: weapons, boots, head, armour, arms, rings,
		// necklaces, wings, materials, gems. First-match lookups such as getGameItemWithNameFromDB
		// depend on this order when names repeat.
		foreach (GameItem gItm in gameItemsWeaponsObject.allCreatedGameItems)
		{
			allGameItemsArray.Add(gItm);
		}
		foreach (GameItem gItm in gameItemsBootsObject.allCreatedGameItems)
		{
			allGameItemsArray.Add(gItm);
		}
		foreach (GameItem gItm in gameItemsHeadObject.allCreatedGameItems)
		{
			allGameItemsArray.Add(gItm);
		}
		foreach (GameItem gItm in gameItemsArmourObject.allCreatedGameItems)
		{
			allGameItemsArray.Add(gItm);
		}
		foreach (GameItem gItm in gameItemsArmsObject.allCreatedGameItems)
		{
			allGameItemsArray.Add(gItm);
		}
		foreach (GameItem gItm in gameItemsRingsObject.allCreatedGameItems)
		{
			allGameItemsArray.Add(gItm);
		}
		foreach (GameItem gItm in gameItemsNecklacesObject.allCreatedGameItems)
		{
			allGameItemsArray.Add(gItm);
		}
		foreach (GameItem gItm in gameItemsWingsObject.allCreatedGameItems)
		{
			allGameItemsArray.Add(gItm);
		}
		foreach (GameItem gItm in gameItemsMaterialsObject.allCreatedGameItems)
		{
			allGameItemsArray.Add(gItm);
		}
		foreach (GameItem gItm in gameItemGemsObject.allCreatedGameItems)
		{
			allGameItemsArray.Add(gItm);
		}
	}

	//
	// Singleton instance
	//
	public static GameItemManager Instance
	{
		get
		{
			return instance;
		}
	}

	//
	// Get a specific game item with the specified name from the database
	//
	public GameItem getGameItemWithNameFromDB(string itemName)
	{
		foreach (GameItem gItm in allGameItemsArray)
		{
			// Exact, case-sensitive comparison that returns the first match in catalog order, or
			// null if there is none; a catalog item with a null itemName would throw here.
			if (gItm.itemName.Equals(itemName))
			{
				return gItm;
			}
		}
		return null;
	}

	//
	// Search the character's arrays for a specific game item
	//
	public GameItem searchPlayerInventoryArrays(InventoryArrayType inventoryBitmask, string itemID)
	{
		//-------
		//-------
		CharacterInformation plyrChar = GameAccountManager.GetActiveCharacterInformation();
		GameItem resultItm = plyrChar.searchInventoryArray(inventoryBitmask, itemID);
		return resultItm;
	}

	//
	// Search the player's inventory arrays for a specific named item
	//
	public GameItem searchPlayerInventoryArraysForItemName(InventoryArrayType inventoryBitmask, string itemName)
	{
		//-------
		//-------
		CharacterInformation plyrChar = ActiveCharacter.getActiveCharacterInformation();
		// Gets the character through ActiveCharacter.getActiveCharacterInformation, whereas the ID
		// search and isGameItemIDEquipped use GameAccountManager.GetActiveCharacterInformation.
		GameItem resultItm = plyrChar.searchInventoryArrayForItemName(inventoryBitmask, itemName);
		return resultItm;
	}

	public string generateUniqueItemIDFromName(string itmName)
	{
		// Example: "Great Armour" with the counter at 3 gives "Great Armour_3" followed by the
		// Extensions.RandomString() suffix. The counter is not raised here, so direct calls reuse
		// its current value.
		string genID = itmName + "_" + GameItemManager.generatedItemNumber.ToString() + Extensions.RandomString();
		return genID;
	}

	//
	// Generate a new item based on the specifie item name
	//
	public GameItem generateNewItemFromItemName(string itemName)
	{
		GameItem newItem = null;
		foreach (GameItem gItm in allGameItemsArray)
		{
			// The loop does not stop at a match, so with duplicate names the last match is
			// returned and the counter rises once per match; with no match the method returns
			// null.
			if (gItm.itemName.Equals(itemName))
			{
				GameItemManager.generatedItemNumber++;
				// The ID below is written to the object returned by Extensions.SerializedClone,
				// not to the catalog template gItm.
				newItem = Extensions.SerializedClone(gItm);
				// Material-type items get a fixed ID built from their name, so a material named
				// "Lucky Clover" gets "Lucky Clover_ID" on every copy; every other type gets the
				// counter-plus-random ID.
				if (gItm.itemType != GameItemType.kGameItemTypeMaterial)
				{
					newItem.itemID = generateUniqueItemIDFromName(itemName);
				} else
				{
					newItem.itemID = newItem.itemName + "_ID";
				}
			}
		}
		return newItem;
	}

	//
	// Get all the item names with the specified parameters
	//
	public string[] getAllGameItemNamesWithParams(GameItemType gItemTypeBitmask, int starRatingRangeMin, int starRatingRangeMax)
	{
		List<string> resultArray = new List<string>();
		foreach (GameItem gItm in allGameItemsArray)
		{
			// The star range is inclusive at both ends, and GameItemType is treated as flags. An
			// item matches if its type shares any bit with the mask, so a combined mask matches
			// several types; with no match the result is an empty array.
			if (gItm.itemStarRating >= starRatingRangeMin &&
			    gItm.itemStarRating <= starRatingRangeMax &&
			    (gItemTypeBitmask & gItm.itemType) != 0)
			{
				resultArray.Add(gItm.itemName);
			}
		}
		return resultArray.ToArray();
	}

	//
	// Get a random item name with the specified parameters
	//
	public string getRandomGameItemNameWithParams(GameItemType gItemTypeBitmask, int starRatingRangeMin, int starRatingRangeMax)
	{
		List<string> resultArray = new List<string>();
		foreach (GameItem gItm in allGameItemsArray)
		{
			if (gItm.itemStarRating >= starRatingRangeMin &&
			    gItm.itemStarRating <= starRatingRangeMax &&
			    (gItemTypeBitmask & gItm.itemType) != 0)
			{
				resultArray.Add(gItm.itemName);
			}
		}
		// Passes the last valid index as the upper bound. If no item matched, the list is empty
		// and the indexing below throws ArgumentOutOfRangeException whatever index comes back.
		int randomNameIndex = Extensions.GetRandomIntBetween(0, resultArray.Count-1);
		return resultArray[randomNameIndex];
	}

	//
	// Get a random item name with the specified parameters
	//
	public string getRandomGameItemNamesForPlayerClassWithParams(GamePlayerClassType pClass, GameItemType gItemTypeBitmask, int starRatingRangeMin, int starRatingRangeMax)
	{
		List<string> resultArray = new List<string>();
		foreach (GameItem gItm in allGameItemsArray)
		{
			// An item whose uniqueToPlayerClassType is the zero value is open to every class;
			// otherwise it must equal pClass before the star and type tests apply.
			if ((int)gItm.uniqueToPlayerClassType == 0 || gItm.uniqueToPlayerClassType == pClass)
			{
				if (gItm.itemStarRating >= starRatingRangeMin &&
				    gItm.itemStarRating <= starRatingRangeMax &&
				    (gItemTypeBitmask & gItm.itemType) != 0)
				{
					resultArray.Add(gItm.itemName);
				}
			}
		}
		int randomNameIndex = Extensions.GetRandomIntBetween(0, resultArray.Count-1);
		return resultArray[randomNameIndex];
	}

	//
	// Get a random game item name with the start rating value
	//
	public string getRandomGameItemNameWithStarRating(int starRating)
	{
		List<string> resultArray = new List<string>();
		foreach (GameItem gItm in allGameItemsArray)
		{
			if (gItm.itemStarRating == starRating)
			{
				resultArray.Add(gItm.itemName);
			}
		}
		int randomNameIndex = Extensions.GetRandomIntBetween(0, resultArray.Count-1);
		return resultArray[randomNameIndex];
	}

	//
	// Get a random game item name with the start rating value
	//
	public string getRandomEquipmentItemNameWithStarRating(int starRating)
	{
		List<string> resultArray = new List<string>();
		foreach (GameItem gItm in allGameItemsArray)
		{
			// Unlike the bitmask filters above, this requires itemType to equal
			// kGameItemTypeEquipment exactly, so a type with extra flag bits set would not match.
			if (gItm.itemStarRating == starRating && gItm.itemType == GameItemType.kGameItemTypeEquipment)
			{
				resultArray.Add(gItm.itemName);
			}
		}
		int randomNameIndex = Extensions.GetRandomIntBetween(0, resultArray.Count-1);
		return resultArray[randomNameIndex];
	}

	//
	// Check if the specified item ID is currently equipped (worn) by the player
	//
	public bool isGameItemIDEquipped(string itemID)
	{
		//-------
		//-------
		CharacterInformation plyrChar = GameAccountManager.GetActiveCharacterInformation();
		bool itemEquipped = plyrChar.isGameItemIDEquipped(itemID);
		return itemEquipped;
	}
}
