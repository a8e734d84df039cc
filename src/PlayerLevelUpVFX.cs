/*
 * Keeps this effect object under the main player every frame, following the player's body centre
 * but placed at the ground height the game scene reports for that spot.
 */
using UnityEngine;

public class PlayerLevelUpVFX : MonoBehaviour {

	private MainPlayerCharacter targetPlayer;


	// Use this for initialization
	void Start () {
	
		GameObject playerGO = GameObject.FindGameObjectWithTag("Player");
		targetPlayer = playerGO.GetComponent<MainPlayerCharacter>();

	}
	
	// Update is called once per frame
	void Update () {
	
		if(targetPlayer!=null)
		{
			Vector3 playerLoc = targetPlayer.getLocationFromPhysicsBodyCenter();
			playerLoc.y = targetPlayer.gameScene.getGroundHeightFromLocation(playerLoc);

			transform.position = playerLoc;

		}

	}
}
