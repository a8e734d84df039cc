/*
 * Relays a difficulty button index to the world map GUI, casting the index straight to a
 * GameDifficultyMode value.
 */
using UnityEngine;

public class WorldMapDifficultyDropdown : MonoBehaviour {

	public Sprite normalModeSpr;
	public Sprite hardModeSpr;
	public Sprite expertModeSpr;
	public WorldMapGUIScript worldMapGUI;

	// Use this for initialization
	void Start () {
	
	}

	public void modeBtnPressed(int btnNum){
		Debug.Log ("Difficulty mode button was pressed: " + btnNum);

		worldMapGUI.difficultyModeChange((GameDifficultyMode)btnNum);
	}

}
