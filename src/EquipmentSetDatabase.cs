/*
 * Keeps one shared list of named equipment sets, each holding an aura prefab name and a
 * de-duplicated list of member item names. The list starts with seven sets.
 * addItemNameToEquipmentSet looks a set up by exact name through getEquipmentSetName and appends a
 * new set first if none matches, so items can be registered for sets that were never predefined.
 */
using System;

using UnityEngine;

using System.Xml.Serialization;

using System.Collections.Generic;

//--
// Handle EquipmentSetDatabase operations
//--
public class EquipmentSetDatabase
{
	/// <summary>
	/// Created once, when the type is first used; the empty static constructor keeps C# from
	/// running this initializer before that first access.
	/// </summary>
	private static readonly EquipmentSetDatabase instance = new EquipmentSetDatabase();
	public List<EquipmentSet> allEquipmentSetsArray;

	static EquipmentSetDatabase()
	{
	}

	private EquipmentSetDatabase()
	{
		//-----
		//---------load in all the items ---------
		//-----
		allEquipmentSetsArray = new List<EquipmentSet>();
		// getEquipmentSetName compares names with string Equals, which is case-sensitive, so any
		// name that differs from these in spelling or case finds or creates a different set.
		EquipmentSet noviceEquipmentSet = new EquipmentSet("Novice");
		EquipmentSet sturdyEquipmentSet = new EquipmentSet("Sturdy");
		EquipmentSet greatEquipmentSet = new EquipmentSet("Great");
		EquipmentSet epicEquipmentSet = new EquipmentSet("Epic");
		EquipmentSet chaosEquipmentSet = new EquipmentSet("Chaos");
		EquipmentSet championEquipmentSet = new EquipmentSet("Champion");
		EquipmentSet infernalEquipmentSet = new EquipmentSet("Infernal");
		noviceEquipmentSet.setAura3DPrefabFileName = "AuraLightCircle";
		sturdyEquipmentSet.setAura3DPrefabFileName = "GreenAura";
		greatEquipmentSet.setAura3DPrefabFileName = "AuraBlue";
		epicEquipmentSet.setAura3DPrefabFileName = "EpicPurpleAura";
		chaosEquipmentSet.setAura3DPrefabFileName = "AuraSwords";
		championEquipmentSet.setAura3DPrefabFileName = "AuraBlueMarkings";
		infernalEquipmentSet.setAura3DPrefabFileName = "EvilEyeAura";
		allEquipmentSetsArray.Add(noviceEquipmentSet);
		allEquipmentSetsArray.Add(sturdyEquipmentSet);
		allEquipmentSetsArray.Add(greatEquipmentSet);
		allEquipmentSetsArray.Add(epicEquipmentSet);
		allEquipmentSetsArray.Add(chaosEquipmentSet);
		allEquipmentSetsArray.Add(championEquipmentSet);
		allEquipmentSetsArray.Add(infernalEquipmentSet);
	}

	//
	// Singleton instance
	//
	public static EquipmentSetDatabase Instance
	{
		get
		{
			return instance;
		}
	}

	public EquipmentSet getEquipmentSetName(string setName)
	{
		foreach (EquipmentSet eqSet in allEquipmentSetsArray)
		{
			// Equals is called on the argument, so a null setName throws NullReferenceException,
			// while a set whose own setName is null never matches.
			if (setName.Equals(eqSet.setName))
			{
				return eqSet;
			}
		}
		return null;
	}

	public void addItemNameToEquipmentSet(string itmName, string setName)
	{
		//-------
		EquipmentSet setObj = getEquipmentSetName(setName);
		if (setObj == null)
		{
			// A set created here keeps the defaults: seven items required and an empty aura prefab
			// name.
			setObj = new EquipmentSet(setName);
			allEquipmentSetsArray.Add(setObj);
		}
		setObj.addItemNameToSet(itmName);
	}
}

//--
// Handle EquipmentSet operations
//--
public class EquipmentSet
{
	public string setName;
	public int itemsRequiredToCompleteSet = 7;
	public string setAura3DPrefabFileName = string.Empty;
	public List<string> equipmentSetItemNames;

	public EquipmentSet(string sName)
	{
		setName = sName;
		equipmentSetItemNames = new List<string>();
	}

	public void addItemNameToSet(string itemName)
	{
		if (!(equipmentSetItemNames.Contains(itemName)))
		{
			equipmentSetItemNames.Add(itemName);
		}
	}

	/// <summary>
	/// Skips names already present, including repeats inside itemNames itself, so {"A","A"} adds A
	/// once; a null array throws.
	/// </summary>
	public void addItemNamesToSet(string[] itemNames)
	{
		foreach (string itmName in itemNames)
		{
			if (!(equipmentSetItemNames.Contains(itmName)))
			{
				equipmentSetItemNames.Add(itmName);
			}
		}
	}
}
