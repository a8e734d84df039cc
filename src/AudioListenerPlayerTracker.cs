/*
 * Keeps this object on the main player every frame, placing it at the player's physics-body centre
 * and copying the player's rotation only when that option is on.
 */
using UnityEngine;

public class AudioListenerPlayerTracker : MonoBehaviour {
	
	private MainPlayerCharacter targetPlayer;
	
	public bool trackPlayerLocation = true;
	public bool trackPlayerOrientation = false;
	
	// Use this for initialization
	void Start () {
		if (MainGameScene.mainGameSceneInstance != null) {
			targetPlayer = MainGameScene.mainGameSceneInstance.player;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if (targetPlayer != null) {
			if (trackPlayerLocation) {
				transform.position = targetPlayer.getLocationFromPhysicsBodyCenter();
			}
			if (trackPlayerOrientation) {
				transform.rotation = targetPlayer.transform.rotation;
			}
		} else {
			// The player may not exist yet at Start, so the lookup is retried every frame until it
			// succeeds.
			if (MainGameScene.mainGameSceneInstance != null) {
				targetPlayer = MainGameScene.mainGameSceneInstance.player;
			}
		}
		
	}
}
