/*
 * Holds wing prefabs linked in the inspector and returns the first one whose GameObject name
 * exactly matches the given file name; if none does, it logs a message and returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class Character3DWingsReferences : MonoBehaviour {
	[Header("Character Wings Prefabs")]
	public List<GameObject> allWings = new List<GameObject>();
	
	void Awake() {
	}
	
	public GameObject getWings3DModelWithGameItemFileName(string fileName) {
		
		foreach (GameObject wing in allWings) {
			if (wing.name.Equals(fileName)) {
				Debug.Log("Found wings " + fileName);
				return wing;
			}
		}
		
		Debug.Log("Wings " + fileName + " was not found in the references. Make sure to link it up in the inspector");
		return null;
	}
	
}
