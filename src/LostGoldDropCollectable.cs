/*
 * A gold drop that shows a GUI text box when its text is set, and puts a world anchor half a unit
 * behind the drop and half a unit above the ground. On pickup it sends a collected message, spawns
 * a coin burst on the ground at that anchor, adds world text, plays a sound, and then runs the
 * base pickup.
 */
using UnityEngine;

public class LostGoldDropCollectable : InGameDropCollectable
{
	public GameObject coinPickupVFX = null;

	public override void setDropCollectableText(string str, GameStageScene gameScene)
	{
		if (hasGUITextDisplay == true)
		{
			// Create gui text box
			activeTextBox = Instantiate(guiTextBox) as GameObject;
			activeTextBox.transform.SetParent(gameScene.inGameLayer.gameSceneGUIElementsHolder.transform, false);
			
			
			// The text box moves to the front of its sibling list, so later GUI elements draw over
			// it.
			activeTextBox.transform.SetAsFirstSibling();
			
			// Get X, Z values from Y rotation (conversion to rads) and magnitude of vector for mageOffset
			float radRotationY = (transform.rotation.eulerAngles.y + 180) * Mathf.Deg2Rad;
			// With a Y rotation of 0 the angle is 180 degrees: sin gives 0 and cos gives -1, so
			// the anchor sits 0.5 behind the drop on z.
			float msgOffsetMag = 0.5f;
			
			textBoxWorldLoc = new Vector3(transform.position.x + Mathf.Sin(radRotationY) * msgOffsetMag,
			                              gameScene.getGroundHeightFromLocation(transform.position) + 0.5f,
			                              transform.position.z + Mathf.Cos(radRotationY) * msgOffsetMag);
			
			
			if (activeTextBox != null)
			{
				activeTextBox.GetComponent<GameSceneGUITextBox>().setGUITextBoxText(str, GameSceneTextBoxTextType.kGameSceneTextBoxTypeGoldCoins);
			}
		}
		
		// targetPlayer is set even without a text box; the pickup method needs it to reach the
		// scene.
		targetPlayer = gameScene.player;
	}
	
	public override void activateCollectablePickupVFX()
	{
        PixelCrushers.MessageSystem.SendMessage(this, "Collected", "Lost Gold");

        // The burst uses textBoxWorldLoc, which setDropCollectableText sets only when
        // hasGUITextDisplay was true.
        GameObject collectableBurst = Instantiate(coinPickupVFX);
		
		// Is it on a different height?
		collectableBurst.transform.position = new Vector3(textBoxWorldLoc.x,
		                                                  targetPlayer.gameScene.getGroundHeightFromLocation(textBoxWorldLoc),	
		                                                  textBoxWorldLoc.z);
		
		//Add world text for this object
		targetPlayer.gameScene.inGameLayer.addTextInGameSceneWorld(textBoxWorldLoc, "Collected Lost Gold", GameSceneWorldTextType.kGameSceneWorldTextTypeDefault);

        AudioController.Play("CoinPickupSound", this.transform.position);

		// The base pickup runs only after the burst, text and sound are set up.
		base.activateCollectablePickupVFX();
	}
}
