/*
 * Finds a pet prefab whose PetGamePlayer playerName, not its GameObject name, equals the given
 * name, logging a message and returning null when none matches.
 */
using UnityEngine;
using System.Collections.Generic;
public class PetCharacterPrefabReferences : MonoBehaviour {
	public List<GameObject> allPets;
	// Use this for initialization
	void Start () {
	
	}
	
	public GameObject getPrefabForPetName(string petName) {
		foreach (GameObject pet in allPets) {
			// Every entry in allPets must carry a PetGamePlayer component, because its playerName
			// is read directly.
			PetGamePlayer pgPlayer = pet.GetComponent<PetGamePlayer>();
			if (petName.Equals(pgPlayer.playerName)) {
				return pet;
			}
		}
		
		Debug.Log("Could not find pet prefab " + petName);
		return null;
	}
}
