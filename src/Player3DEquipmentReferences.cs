/*
 * Collects weapon, wing and aura prefabs linked in the inspector and finds them by exact
 * GameObject name. Awake merges the three class weapon arrays into one private list, so weapon
 * lookup works only after Awake has run. Each lookup returns the first match, or logs a message
 * and returns null when there is none.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player3DEquipmentReferences : MonoBehaviour {

	[Header("Swordsman Weapon Prefabs")]
	public GameObject[] swordsmanWeapons;
	
	[Header("Rogue Assassin Weapon Prefabs")]
	public GameObject[] rogueAssassinWeapons;
	
	[Header("Flying Mage Weapon Prefabs")]
	public GameObject[] flyingMageWeapons;
	
	/// <summary>
	/// This list is filled only in Awake, in the order swordsman, rogue assassin, then flying mage,
	/// so when two prefabs share a name the one from the earlier array wins.
	/// </summary>
	List<GameObject> allWeapons = new List<GameObject>();
	
	[Header("Character Wings Prefabs")]
	public List<GameObject> allWings = new List<GameObject>();
	
	[Header("Player Aura Prefabs")]
	public List<GameObject> allAuras = new List<GameObject>();
	
	void Awake() {
		foreach (GameObject g in swordsmanWeapons) {
			allWeapons.Add(g);
		}
		
		foreach (GameObject g in rogueAssassinWeapons) {
			allWeapons.Add(g);
		}
		
		foreach (GameObject g in flyingMageWeapons) {
			allWeapons.Add(g);
		}

	}
	
	void Start () {
	
	}
	
	// Get the weapon prefab with the filename of the game item
	public GameObject getWeaponPrefabWithGameItemFileName(string weaponFileName) {
		
		foreach (GameObject g in allWeapons) {
			if (g.name.Equals(weaponFileName)) {
				Debug.Log("Found weapon " + weaponFileName);
				return g;
			}
		}
		
		Debug.Log("Weapon " + weaponFileName + " was not found in the references dictionary. Make sure to link it up in the inspector");
		return null;
	}
	
	/// <summary>
	/// Runs the same lookup as Character3DWingsReferences but reads this component's own allWings
	/// list.
	/// </summary>
	public GameObject getWings3DModelWithGameItemFileName(string fileName) {
		
		foreach (GameObject g in allWings) {
			if (g.name.Equals(fileName)) {
				Debug.Log("Found wings " + fileName);
				return g;
			}
		}
		
		Debug.Log("Wings " + fileName + " was not found in the references. Make sure to link it up in the inspector");
		return null;
	}
	
	/// <summary>
	/// Applies the same name-matching lookup to allAuras.
	/// </summary>
	public GameObject getAura3DModelWithGameItemFileName(string fileName) {
		foreach (GameObject g in allAuras) {
			if (g.name.Equals(fileName)) {
				Debug.Log("Found aura " + fileName);
				return g;
			}
		}
		
		Debug.Log("Aura " + fileName + " was not found in the references. Make sure to link it up in the inspector");
		return null;
	}
	
}
