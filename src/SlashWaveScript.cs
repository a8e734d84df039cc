/*
 * Records which game players one slash has already hit, so a caller can test a player before
 * recording it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlashWaveScript : MonoBehaviour {

	[System.NonSerialized]
	public List<GamePlayer> gamePlayersHitBySlash = new List<GamePlayer>();

	// Use this for initialization
	void Start () {
	}

	public bool gamePlayerWasHitBySlash(GamePlayer gPlayer){

		if (gamePlayersHitBySlash.Contains (gPlayer)) {
			return true;
		} else {
			return false;
		}
	}

	public void addGamePlayerHitBySlash(GamePlayer gPlayer){
		// Duplicates are not filtered here, so callers test first.
		gamePlayersHitBySlash.Add (gPlayer);
	}

	// Update is called once per frame
	void Update () {
	
	}
	
}
