/*
 * Detects whether the main player is within triggerRadius on the XZ plane, polling only once every
 * updateInterval seconds. Update calls targetEnteredTriggerArea only when the result changes, and
 * subclasses can override that callback. resetTrigger makes the next poll treat the player as
 * outside.
 */
using UnityEngine;

public class GameObjectTrigger : MonoBehaviour {

	public float triggerRadius = 1f;
	protected GameObject targetPlayer;
	protected bool targetInTriggerArea;
	
	public float updateInterval;
	protected float timer;

	public bool useColliderForTrigger;
	
	private LayerMask collideWithLayers;

	// Use this for initialization
	protected virtual void Start () {

		collideWithLayers = collideWithLayers | (1 << LayerMask.NameToLayer("COL_MAINPLAYER"));

		// Falls back to the scene's main player only when no target was set before Start.
		if (targetPlayer == null && MainGameScene.mainGameSceneInstance != null) {
			targetPlayer = MainGameScene.mainGameSceneInstance.player.gameObject;
		}
	}

	public void resetTrigger()
	{
		targetInTriggerArea = false;
	}

	// callback
	public virtual void targetEnteredTriggerArea(bool entered) {

		targetInTriggerArea = entered;
	}

	public bool checkIfPlayerInTrigger()
	{
		if (Extensions.ReturnXZLengthFromVectors (transform.position, targetPlayer.transform.position) < triggerRadius) {
			return true;
		}

		return false;
	}

	protected virtual void Update () {

		if (timer < updateInterval) {
			
			timer += Time.deltaTime;
			return;
			
		} else {
			
			timer = 0f;

			// With useColliderForTrigger set, this distance polling is skipped.
			if (targetPlayer != null && !useColliderForTrigger) {
				if(targetInTriggerArea)
				{
					if(!checkIfPlayerInTrigger())
					{
						targetEnteredTriggerArea(false);
					}

				} else {

					if(checkIfPlayerInTrigger())
					{
						targetEnteredTriggerArea(true);
					}
				}
			}
		}
	}
}
