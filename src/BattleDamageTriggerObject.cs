using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timed damage zone. After an optional delay it is active for activeTime and hits targets in
/// targetGroup, either by XZ distance or by trigger collider. It is destroyed after aliveTime when
/// removeOnFinish is set.
/// </summary>
public class BattleDamageTriggerObject : MonoBehaviour {
	
	// Indicate whether the gameObject targets monsters or other players
	public GamePlayerTargetGroup targetGroup;
	private LayerMask collideWithLayers;
	
	// The explosion prefab
	public GameObject hitVFX;
	
	public float delayBeforeActive = 0.0f;
	
	// Automatically activates the hit vfx when striking targets
	public bool autoActivateHitVFX = true;
	
	// The lifespan of the gameobject. Object is destroyed after this amount of time
	public float aliveTime = 1.0f;
	
	// Indicate whether the trigger is active. Trigger is only active for activeTime, afterwhich the gameobject remains alive
	// but this will be set to false. 
	[System.NonSerialized]
	public bool objIsActive;
	
	// The amount of time the trigger will be active before setting active to false
	public float activeTime = 1.0f;
	
	// Hide during the delay before activation
	public bool hideDuringDelay = true;
	
	// The strike range. Determines the range to recognise the gameobject having contact with
	// other game objects
	public float strikeRange = 1.0f;
	
	// How much time before the game player can be attacked again
	public float strikeInterval;
	
	// Should this trigger remove itself when "aliveTime" runs out
	public bool removeOnFinish = true;
	
	// Should this trigger object remove itself once a target has been hit.
	// If this is the case, the gameobject will be removed completely after the removeOnHitDelay
	public bool removeOnHit = true;
	
	// The amount of time before the game object is removed after being hit
	public float removeOnHitDelay = 0.0f;
	
	// Alternative to strike range, the gameobject can use its collider to determine if it has hit the target
	public bool useColliderForHitDetection;
	
	// The list of game players that the object has hit. This stops repeat hits in the same trigger frame
	private List<GamePlayer> gamePlayersHitByObject = new List<GamePlayer>();
	
	// The time that the trigger object has been active for
	float activeTimer = 0.0f;
	
	// The alive timer. The time since the trigger was instantiated
	float aliveTimer = 0.0f;
	
	// Hooks
	public System.Action<GamePlayer> callbackOnHit;
	
	protected Vector3 startPosition = Vector3.zero;
	protected Vector3 startRotation = Vector3.zero;
	protected Vector3 startScale = new Vector3(1.0f, 1.0f, 1.0f);
	
	// Reference to the main game scene
	protected MainGameScene gameScene;
	
	protected virtual void Awake() {
		// Without an object tagged "GameSceneManager", gameScene stays null and distance-based
		// detection in Update will throw.
		GameObject gSceneManager = GameObject.FindGameObjectWithTag("GameSceneManager");
		if (gSceneManager != null) {
			gameScene = gSceneManager.GetComponent<MainGameScene>();
		}
		
		if (useColliderForHitDetection) {
			Collider gObjCollider = GetComponent<Collider>();
			if (gObjCollider != null) {
				// OnTriggerStay only fires for trigger colliders, so the collider is forced into
				// trigger mode.
				gObjCollider.isTrigger = true;
			}
		}
		
		if (targetGroup == GamePlayerTargetGroup.kTargetMonsters) {
			// Layer bits are ORed into the mask, e.g. layer 9 adds 1<<9 = 512. A missing layer
			// name gives -1, and the shift then sets an unintended bit.
			collideWithLayers = collideWithLayers | 1 << LayerMask.NameToLayer("COL_MONSTERS")
				| 1 << LayerMask.NameToLayer("COL_ATTACKABLE_GAMEOBJECT");
		}
		
		if (targetGroup == GamePlayerTargetGroup.kTargetHeroes) {
			collideWithLayers = collideWithLayers | 1 << LayerMask.NameToLayer("COL_MAINPLAYER") | 1 << LayerMask.NameToLayer("COL_PETS");
		}
		
		if (targetGroup == GamePlayerTargetGroup.kTargetAllPlayers) {
			collideWithLayers = 1 << LayerMask.NameToLayer("COL_MONSTERS") | 1 << LayerMask.NameToLayer("COL_MAINPLAYER") 
				| 1 << LayerMask.NameToLayer("COL_PETS") | 1 << LayerMask.NameToLayer("COL_ATTACKABLE_GAMEOBJECT");
		}
	}
	
	protected virtual void Start () {
		
		// The initial transform is captured here so activation can restore it after it was scaled
		// to zero to hide during the delay.
		startPosition = transform.localPosition;
		startRotation = transform.localRotation.eulerAngles;
		startScale = transform.localScale;
		
		if (delayBeforeActive > 0.0f) {
			if (hideDuringDelay) {
				transform.localScale = Vector3.zero;
			}
			StartCoroutine(Extensions.DelayWithDurationAndCallback(delayBeforeActive, () => {
				activateTriggerObject();
			} ));
		} else {
			activateTriggerObject();
		}
	}

	void activateTriggerObject() {
		objIsActive = true;
		
		transform.localPosition = startPosition;
		transform.localRotation = Quaternion.Euler(startRotation);
		transform.localScale = startScale;
	}
	
	public virtual void activateHitOnPlayer(GamePlayer gPlayer) {
		
		// Immune or dead targets are skipped and not recorded, so they can be hit once they become
		// vulnerable.
		if (gPlayer.isImmuneToDamage || gPlayer.gamePlayerIsDead) {
			return;
		}
		
		// Recorded before the callback runs, so a callback that re-enters cannot hit the same
		// target twice.
		addGamePlayerHit(gPlayer);
		
		if (callbackOnHit != null) {
			callbackOnHit(gPlayer);
		}
		
		if (hitVFX != null && autoActivateHitVFX) {
			activateHitVFX();
		}
		
		if (removeOnHit) {
			// Deactivating at once prevents more hits during removeOnHitDelay.
			objIsActive = false;
			Destroy(this.gameObject, removeOnHitDelay);
		}
	}
	
	// This method spawns the hit object at this location
	public virtual void activateHitVFX() {
		// An inactive object spawns no hit effect.
		if (!objIsActive) { return; }
		
		if (hitVFX) 
		{
			GameObject instantiatedObj = (GameObject)Instantiate(hitVFX);
			instantiatedObj.transform.position = transform.position;
		}
	}
	
	void OnTriggerStay(Collider other) {
		if (!objIsActive) { return; }
		
		// Tests the other object's layer bit against the mask, e.g. layer 9 matches when bit 512
		// is set.
		if ((collideWithLayers.value & (1 << other.gameObject.layer)) != 0) {
			GamePlayer gamePlayer = other.GetComponent<GamePlayer>();
			if (gamePlayer != null && !wasGamePlayerHit(gamePlayer)) {
				activateHitOnPlayer(gamePlayer);
			}
		}
	}
	
	public bool wasGamePlayerHit(GamePlayer gPlayer) {
		return gamePlayersHitByObject.Contains(gPlayer);
	}
	
	public void addGamePlayerHit(GamePlayer gPlayer) {
		gamePlayersHitByObject.Add(gPlayer);
		// With strikeInterval zero or less a target is hit at most once in this object's life;
		// otherwise it becomes hittable again after the interval.
		if (strikeInterval > 0.0f) {
			StartCoroutine(Extensions.DelayWithDurationAndCallback(strikeInterval, () => {
				gamePlayersHitByObject.Remove(gPlayer);
			} ));
		}
	}
	
	// Check if a gameplayer has been struck by this hit object
	public bool checkIfCollidedWithGamePlayer(GamePlayer gPlayer) {
		Vector3 gObjPos = transform.position;
		// Distance is measured on the XZ plane only, so height differences are ignored.
		if (Extensions.ReturnXZLengthFromVectors(gObjPos, gPlayer.getLocationFromPhysicsBodyCenter()) < strikeRange && !wasGamePlayerHit(gPlayer)) {
			return true;
		}
		return false;
	}
	
	// Check if a transform is within strike range of this hit object
	public bool checkIfCollidedWithTransform(Transform tran) {
		
		if (Extensions.ReturnXZLengthFromVectors(this.transform.position, tran.position) < strikeRange) {
			return true;
		}
		
		return false;
	}
	
	void Update() {
		
		if (objIsActive) {
			
			// Check if going to rely on trigger collisions
			if (!useColliderForHitDetection) {
				
				if (targetGroup == GamePlayerTargetGroup.kTargetMonsters || targetGroup == GamePlayerTargetGroup.kTargetAllPlayers) {
					// Copied to an array because a hit may remove a monster from the team during
					// the loop.
					Monster[] monsters = gameScene.enemyTeam.ToArray();
					foreach (Monster m in monsters) {
						if (checkIfCollidedWithGamePlayer(m)) {
							activateHitOnPlayer(m);
						}
					}
					
					GamePlayer[] sAttrackables = gameScene.stageAttackableObjects.ToArray();
					foreach (GamePlayer attackable in sAttrackables) {
						
						if (checkIfCollidedWithGamePlayer(attackable)) {
							activateHitOnPlayer(attackable);
						}
					}
					
				}
				
				if (targetGroup == GamePlayerTargetGroup.kTargetHeroes || targetGroup == GamePlayerTargetGroup.kTargetAllPlayers) {
					
					GamePlayer[] players = gameScene.playerTeam.ToArray();
					
					foreach (GamePlayer p in players) {
						
						if (checkIfCollidedWithGamePlayer(p)) {
							activateHitOnPlayer(p);
						}
					}
					
				}
				
			}
			
			activeTimer += Time.deltaTime;
			// Active time counts from activation, while aliveTime counts from spawn, including the
			// delay.
			if (activeTimer >= activeTime) {
				objIsActive = false;
			}
		}
		
		aliveTimer += Time.deltaTime;
		if (aliveTimer >= aliveTime) {
			if (removeOnFinish) {
				// Destroy is only deferred, so this line runs every frame until the object is
				// gone.
				if (gameObject != null) {
					Destroy(this.gameObject);
				}
			}
		}
	}
	
}
