/*
 * Base for dropped collectables. setDropCollectableText spawns a screen label anchored behind the
 * drop. Update pins that label and collects the drop once pickupDelay runs out and the player is
 * within collectRange. It destroys the drop when removeAfterDuration reaches zero.
 */
using UnityEngine;

public class InGameDropCollectable : MonoBehaviour {
	public float collectRange = 1.2f;
	public float removeAfterDuration = 5f;
	private float pickupDelay = 0.8f;
	public bool hasGUITextDisplay = true;
	public bool allowedToBeCollected = true;
	
	public GameObject guiTextBox;
	[System.NonSerialized]
	public GameObject activeTextBox;
	[System.NonSerialized]
	public Vector3 textBoxWorldLoc;
	[System.NonSerialized]
	public MainPlayerCharacter targetPlayer;

	// Use this for initialization
	void Start () {
	}

	public virtual void setDropCollectableText (string str, GameStageScene gameScene) {
		if(hasGUITextDisplay) {
			activeTextBox = Instantiate(guiTextBox) as GameObject;
			
			activeTextBox.transform.SetParent(gameScene.inGameLayer.gameSceneGUIElementsHolder.transform, false);
			activeTextBox.transform.SetAsFirstSibling();//set the gui to the back
			// Yaw plus 180 puts the label 1 unit behind the drop's facing: at yaw 0 the angle is
			// 180 degrees (sin 0, cos -1), so the label sits at z - 1.
			float angle = (transform.rotation.eulerAngles.y + 180f) * Mathf.Deg2Rad;
			float dist = 1f;
			textBoxWorldLoc = new Vector3(transform.position.x + Mathf.Sin(angle) * dist, 
			                              gameScene.getGroundHeightFromLocation(transform.position) + 0.5f, 
			                              transform.position.z + Mathf.Cos(angle) * dist);
		}
		targetPlayer = gameScene.player;
	}

	public virtual void activateCollectablePickupVFX() {
		// Zeroing the timer lets the removal branch in the same Update destroy the drop and its
		// label.
		removeAfterDuration = 0;
	}

	// Update is called once per frame
	protected virtual void Update () {
		// With no text box, as when hasGUITextDisplay is false, Update returns here and none of
		// the pickup or removal below runs.
		if(gameObject == null || activeTextBox == null || !allowedToBeCollected)
			return;
		
		Vector2 textBoxGUIPt = Camera.main.WorldToScreenPoint(textBoxWorldLoc);
		activeTextBox.transform.position = new Vector2(textBoxGUIPt.x, textBoxGUIPt.y);
		
		if(pickupDelay > 0) {
			pickupDelay -= Time.deltaTime;
		} else {
			if(!targetPlayer.gamePlayerIsDead) {
				// Distance is measured on XZ to the label's anchor point, not to the drop itself.
				if(targetPlayer.getLocationFromPhysicsBodyCenter().ReturnXZLengthFromVectors(textBoxWorldLoc) < collectRange) {
					activateCollectablePickupVFX();
				}
			}
		}

		if(removeAfterDuration > 0) {
			removeAfterDuration -= Time.deltaTime;
		} else {
			if(activeTextBox != null) {
				Destroy(activeTextBox);
			}

			Destroy(gameObject);
		}
	}
}
