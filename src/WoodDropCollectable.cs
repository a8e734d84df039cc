/*
 * A wood drop that, on Start, raises its optional floor collision plane to just above the ground
 * under it. When its text is set, it places a green GUI text box and an anchor half a unit behind
 * the drop and half a unit above the ground. On pickup it sends a collected message, adds world
 * text at that anchor, and then runs the base pickup.
 */
using UnityEngine;

public class WoodDropCollectable : InGameDropCollectable
{
	public GameObject				floorCollisionPlane = null;

	void Start()
	{
		// This throws if no object has the GameSceneManager tag or if that object lacks a
		// GameStageScene component.
		GameStageScene gameScene = (GameObject.FindGameObjectWithTag("GameSceneManager")).GetComponent<GameStageScene>();
		
		if (floorCollisionPlane != null)
		{
			// The plane keeps its x and z and is placed 0.1 above the ground height at that spot.
			floorCollisionPlane.transform.position = new Vector3(floorCollisionPlane.transform.position.x,
			                                                     gameScene.getGroundHeightFromLocation(floorCollisionPlane.transform.position) + 0.1f,
			                                                     floorCollisionPlane.transform.position.z);
		}
	}
	
	public override void setDropCollectableText(string str, GameStageScene gameScene)
	{
		if (hasGUITextDisplay == true)
		{
			// Create gui text box
			activeTextBox = Instantiate(guiTextBox) as GameObject;
			activeTextBox.transform.SetParent(gameScene.inGameLayer.gameSceneGUIElementsHolder.transform, false);


			// As first sibling, the box draws beneath later GUI elements.
			activeTextBox.transform.SetAsFirstSibling();

			// Get X, Z values from Y rotation (conversion to rads) and magnitude of vector for mageOffset
			float radRotationY = (transform.rotation.eulerAngles.y + 180) * Mathf.Deg2Rad;
			float msgOffsetMag = 0.5f;

			// At a Y rotation of 90 degrees the angle is 270: sin gives -1 and cos gives 0, so the
			// anchor shifts 0.5 toward negative x.
			textBoxWorldLoc = new Vector3(transform.position.x + Mathf.Sin(radRotationY) * msgOffsetMag,
			                                          gameScene.getGroundHeightFromLocation(transform.position) + 0.5f,
			                                          transform.position.z + Mathf.Cos(radRotationY) * msgOffsetMag);

           
			if (activeTextBox != null)
			{
				activeTextBox.GetComponent<GameSceneGUITextBox>().setGUITextBoxText(str, GameSceneTextBoxTextType.kGameSceneTextBoxTypeGreenGameItem);
			}
		}

		// The pickup method reaches the scene through targetPlayer, so it is set even when no text
		// box is made.
		targetPlayer = gameScene.player;
	}
	
	public override void activateCollectablePickupVFX()
	{
        PixelCrushers.MessageSystem.SendMessage(this, "Collected", "Wood");

        //Add world text for this object
        targetPlayer.gameScene.inGameLayer.addTextInGameSceneWorld(textBoxWorldLoc, "Collected Wood", GameSceneWorldTextType.kGameSceneWorldTextTypeDefault);
        
		// The base pickup runs last, after the world text has been added.
		base.activateCollectablePickupVFX();
	}
}
