/*
 * Maps a player class type to either its gameplay prefab or its preview prefab, both assigned in
 * the inspector; the two lookup methods follow the same pattern over four paired fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterPrefabReferences : MonoBehaviour {
	public GameObject ninjaCharacterPrefab;
	public GameObject ninjaCharacterPreviewPrefab;
	public GameObject mageCharacterPrefab;
	public GameObject mageCharacterPreviewPrefab;
	public GameObject necromancerCharacterPrefab;
	public GameObject necromancerCharacterPreviewPrefab;
	public GameObject rogueAssassinCharacterPrefab;
	public GameObject rogueAssassinCharacterPreviewPrefab;

	void Awake() {
		
	}

	/// <summary>
	/// Each matching branch overwrites gObj, so a class type not tested below, or a field left
	/// unassigned, yields null, and callers must handle that.
	/// </summary>
	public GameObject getPrefabForGamePlayerClassType(GamePlayerClassType gc) {
		
		GameObject gObj = null;
		
		// BladeMaster maps to the fields named ninja.
		if (gc == GamePlayerClassType.kPlayerClassBladeMaster) {
			gObj = ninjaCharacterPrefab;
		}
		
		if (gc == GamePlayerClassType.kPlayerClassMage) {
			gObj = mageCharacterPrefab;
		}
		
		if (gc == GamePlayerClassType.kPlayerClassNecromancer) {
			gObj = necromancerCharacterPrefab;
		}
		
		if (gc == GamePlayerClassType.kPlayerClassRogueAssassin) {
			gObj = rogueAssassinCharacterPrefab;
		}
		
		return gObj;
	}
	
	/// <summary>
	/// Uses the same class-to-field mapping as getPrefabForGamePlayerClassType but returns the
	/// preview prefabs, so keep the two methods in step when adding a class.
	/// </summary>
	public GameObject getPreviewPrefabForGamePlayerClassType(GamePlayerClassType gc) {
		
		GameObject gObj = null;
		
		if (gc == GamePlayerClassType.kPlayerClassBladeMaster) {
			gObj = ninjaCharacterPreviewPrefab;
		}
		
		if (gc == GamePlayerClassType.kPlayerClassMage) {
			gObj = mageCharacterPreviewPrefab;
		}
		
		if (gc == GamePlayerClassType.kPlayerClassNecromancer) {
			gObj = necromancerCharacterPreviewPrefab;
		}
		
		if (gc == GamePlayerClassType.kPlayerClassRogueAssassin) {
			gObj = rogueAssassinCharacterPreviewPrefab;
		}

		return gObj;
	}
}
