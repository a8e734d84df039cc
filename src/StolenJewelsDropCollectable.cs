using UnityEngine;

public class StolenJewelsDropCollectable : InGameDropCollectable
{
	/// <summary>
	/// Text is placed as in the other drops, styled as an orange item.
	/// </summary>
	public override void setDropCollectableText(string str, GameStageScene gameScene)
	{
		if (hasGUITextDisplay == true)
		{
			// Create gui text box
			activeTextBox = Instantiate(guiTextBox) as GameObject;
			activeTextBox.transform.SetParent(gameScene.inGameLayer.gameSceneGUIElementsHolder.transform, false);
			
			
			activeTextBox.transform.SetAsFirstSibling();
			
			// Get X, Z values from Y rotation (conversion to rads) and magnitude of vector for mageOffset
			float radRotationY = (transform.rotation.eulerAngles.y + 180) * Mathf.Deg2Rad;
			float msgOffsetMag = 0.5f;
			
			// 0.5 units behind the drop's facing direction and 0.5 above the ground. For yaw 0
			// that is z − 0.5.
			textBoxWorldLoc = new Vector3(transform.position.x + Mathf.Sin(radRotationY) * msgOffsetMag,
			                              gameScene.getGroundHeightFromLocation(transform.position) + 0.5f,
			                              transform.position.z + Mathf.Cos(radRotationY) * msgOffsetMag);
			
			
			if (activeTextBox != null)
			{
				activeTextBox.GetComponent<GameSceneGUITextBox>().setGUITextBoxText(str, GameSceneTextBoxTextType.kGameSceneTextBoxTypeOrangeGameItem);
			}
		}
		
		// Set even without a text box, because the pickup code reaches the scene through
		// targetPlayer.
		targetPlayer = gameScene.player;
	}
	
	public override void activateCollectablePickupVFX()
	{
        PixelCrushers.MessageSystem.SendMessage(this, "Collected", "Jewel");

		// Reads activeTextBox only when hasGUITextDisplay was true when the text was set.
		string itemName = activeTextBox != null ? activeTextBox.GetComponent<GameSceneGUITextBox>().blueGameItemTxt.text : null;

		//Add world text for this object
		targetPlayer.gameScene.inGameLayer.addTextInGameSceneWorld(textBoxWorldLoc, "Collected Jewels", GameSceneWorldTextType.kGameSceneWorldTextTypeDefault);

		base.activateCollectablePickupVFX();
	}
}
