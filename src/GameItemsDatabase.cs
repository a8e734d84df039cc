/*
 * Holds the allCreatedGameItems list that subclass constructors fill and GameItemManager copies
 * from.
 */
using UnityEngine;

using System.Xml.Serialization;

using System.Collections.Generic;

//--
// Handle GameItemsDatabase operations
//--
public class GameItemsDatabase
{
	public List<GameItem> allCreatedGameItems = new List<GameItem>();

	public GameItemsDatabase()
	{
	}
}
