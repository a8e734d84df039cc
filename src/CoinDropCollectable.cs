/*
 * Coin drop. Start lifts the optional floor collision plane to 0.1 above the scene's ground
 * height. The drop text is shown as a gold-coin text box. Pickup spawns a VFX on the ground under
 * the text location, adds a "+amount" world text, plays a sound, then runs the base pickup.
 */
using UnityEngine;

public class CoinDropCollectable : InGameDropCollectable {

	public GameObject coinPickupVFX;
	public GameObject floorCollisionPlane;

	// Use this for initialization
	void Start () {

		GameStageScene gameScene = GameObject.FindGameObjectWithTag("GameSceneManager").GetComponent<GameStageScene>();

		if(floorCollisionPlane != null) {
			// Keeps only x and z and replaces height, so the plane sits just above the terrain
			// where the drop landed.
			floorCollisionPlane.transform.position = new Vector3(floorCollisionPlane.transform.position.x,
			                                                     gameScene.getGroundHeightFromLocation(floorCollisionPlane.transform.position) + 0.1f, 
			                                                     floorCollisionPlane.transform.position.z);

		}

	}

	override public void setDropCollectableText(string str, GameStageScene gameScene) {

		base.setDropCollectableText(str, gameScene);
		if(activeTextBox != null) {
			activeTextBox.GetComponent<GameSceneGUITextBox>().setGUITextBoxText(str, GameSceneTextBoxTextType.kGameSceneTextBoxTypeGoldCoins);
		}


	}

	override public void activateCollectablePickupVFX() {

		GameObject vfx = (GameObject)Instantiate(coinPickupVFX);
		vfx.transform.position = new Vector3(textBoxWorldLoc.x, targetPlayer.gameScene.getGroundHeightFromLocation(textBoxWorldLoc), textBoxWorldLoc.z);

		// The amount is read back from the text box, so the world text matches the value that was
		// displayed.
		string coinAmountText = activeTextBox.GetComponent<GameSceneGUITextBox>().goldCoinsTxt.text;
		targetPlayer.gameScene.inGameLayer.addTextInGameSceneWorld(textBoxWorldLoc, "+"+coinAmountText, GameSceneWorldTextType.kGameSceneWorldTextTypeCollectedCoins);

		AudioController.Play("CoinPickupSound", transform.position, null);

		base.activateCollectablePickupVFX();


	}

}
