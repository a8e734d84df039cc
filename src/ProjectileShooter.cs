/*
 * Moves a projectile, either through an automatic timed shot set in the inspector or through
 * shootProjectile, and handles impact effects and hit checks. An automatic shot starts from the
 * pose captured in Start, waits shootDelay, then lerps over shootDuration to a point shootDistance
 * away along the yaw, plus endOffset. projectileIsActive controls whether impacts do anything. The
 * player check measures distance on the XZ plane against strikeRange and skips players still in
 * the hit list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ProjectileShooter : MonoBehaviour {
	
	public Transform projectile;
	public GameObject projectileImpactVFX;
	[System.NonSerialized]
	public bool projectileIsActive = false;
	/// <summary>
	/// Seconds a hit player stays in the hit list. At zero or less, the player is never removed.
	/// </summary>
	public float strikeInterval;
	
	
	[Header("Auto Shoot Options (Only Apply if ShootOnStart checked)")]
	public bool shootOnStart;
	public float shootDelay;
	public float shootDuration;
	public float shootDistance;
	public float angleTilt;					
	public Vector3 endOffset;
	public bool removeOnFinish = true;
	public bool removeOnImpact = true;
	public float strikeRange = 1.0f;
	public bool hideDuringDelay = true;
	
	/// <summary>
	/// These defaults stay in use if autoShootProjectile runs without Start having captured the
	/// pose.
	/// </summary>
	private Vector3 startPosition = Vector3.zero;
	private Vector3 startRotation = Vector3.zero;
	private Vector3 startScale = new Vector3(1,1,1);
	
	private List<GamePlayer> gamePlayersHitByProjectile = new List<GamePlayer>();

	// Use this for initialization
	void Awake () {
		if(!projectile) {
			// Falls back to this object's own transform when no separate projectile is assigned.
			projectile = transform;
		}
	}

	void Start() {
		if(shootOnStart) {
			startPosition = projectile.localPosition;
			startRotation = projectile.localRotation.eulerAngles;
			// The tilt is added to z. The direction below uses only y, so the tilt changes the
			// look but not the path.
			startRotation.z += angleTilt;
			startScale = projectile.localScale;
			autoShootProjectile();
		}
	}
	
	public void autoShootProjectile() {
		if(shootDelay > 0.0f) {
			if(hideDuringDelay) {
				// Scale zero hides the projectile during the wait; animateObjTransform restores
				// startScale when it begins.
				projectile.localScale = Vector3.zero;
			}
			StartCoroutine(Extensions.DelayWithDurationAndCallback(shootDelay,() => {
				StartCoroutine(animateObjTransform());
			}));
		} else { 
			projectile.localPosition = startPosition;
			projectile.localRotation = Quaternion.Euler(startRotation);
			projectile.localScale = startScale;
			StartCoroutine(animateObjTransform());
		}
	}
	
	public void shootProjectile(float distance, float duration) {
		
		// Direction comes from the yaw: 0° moves along +z and 90° along +x. Example: yaw 90 and
		// distance 5 move local x by 5 and leave z unchanged.
		float angleInRadians = transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
		Vector3 endLoc = new Vector3(transform.localPosition.x + Mathf.Sin(angleInRadians) * distance,
                    					transform.localPosition.y,
                    					transform.localPosition.z + Mathf.Cos(angleInRadians) * distance);
		StartCoroutine(transform.MoveTransformToLocWithDur(endLoc, duration));
		projectileIsActive = true;
		
		if(removeOnFinish) {
			// Destroyed once the move's duration has passed.
			StartCoroutine(Extensions.DelayWithDurationAndCallback(duration,() => {
				Destroy(gameObject);
			}));
		}
				
	}
	
	public void activateProjectileImpact() {
		if(projectileIsActive) {
			if(projectileImpactVFX) {
				GameObject projectileImpactClone = (GameObject)Instantiate(projectileImpactVFX);
				// The impact effect appears at the projectile's world position; the game-player
				// variant below uses the player's body center instead.
				projectileImpactClone.transform.position = projectile.position;
			}
			
			if(removeOnImpact) {
				Destroy (gameObject);
			}
		}	
	} 
	
	public void activateProjectileImpactOnGamePlayer(GamePlayer gPlayer) {
		if(projectileIsActive) {
			if(projectileImpactVFX) {
				GameObject projectileImpactClone = (GameObject)Instantiate(projectileImpactVFX);
				projectileImpactClone.transform.position = gPlayer.getLocationFromPhysicsBodyCenter();
			}
			
			if(removeOnImpact) {
				Destroy (gameObject);
			}
		}	
	} 
	
	IEnumerator animateObjTransform() {
		projectileIsActive = true;
		projectile.localPosition = startPosition;
		projectile.localRotation = Quaternion.Euler(startRotation);
		projectile.localScale = startScale;
		
		float angleInRadians = startRotation.y * Mathf.Deg2Rad;
		Vector3 shootLoc = new Vector3(startPosition.x + Mathf.Sin(angleInRadians) * shootDistance,
                    					startPosition.y,
                    					startPosition.z + Mathf.Cos(angleInRadians) * shootDistance);
		shootLoc += endOffset;
		float t = 0.0f;
        // Each frame t grows by the frame time divided by shootDuration. Example: with
        // shootDuration 0.5 at 60 fps, t grows by about 0.033 per frame, so the move takes about
        // 30 frames. The last step may push t past 1, but Vector3.Lerp clamps it, so the
        // projectile ends exactly at shootLoc.
        while (t <= 1.0f) {
            t += Time.deltaTime / shootDuration;
            float lerpRate = (t);
            projectile.localPosition = Vector3.Lerp(startPosition, shootLoc, lerpRate);
            yield return null;
        }
		projectileIsActive = false;
		if(removeOnFinish) {
			Destroy(gameObject);
		}
	}
	
	public bool gamePlayerWasHitByProjectile(GamePlayer gPlayer) {
		return gamePlayersHitByProjectile.Contains(gPlayer);
	}
	
	public void addGamePlayerHitByProjectile(GamePlayer gPlayer) {
		gamePlayersHitByProjectile.Add(gPlayer);
		//Start coroutine to delete
		if(strikeInterval > 0) {
			// Removes the player after strikeInterval, so it can be hit again.
			StartCoroutine(Extensions.DelayWithDurationAndCallback(strikeInterval,() => {
				gamePlayersHitByProjectile.Remove(gPlayer);
			}));
		}
	}
	
	public bool checkIfCollidedWithGamePlayer(GamePlayer gPlayer) {
		// Only the horizontal distance counts, so a height difference does not prevent a hit. A
		// player still in the hit list never counts as collided.
		if(projectile.transform.position.ReturnXZLengthFromVectors( gPlayer.getLocationFromPhysicsBodyCenter() ) < strikeRange && !gamePlayerWasHitByProjectile(gPlayer)) {
			return true;
		}		
		return false;
	}			
	
	public bool checkIfCollidedWithTransform(Transform tran) {
		// This check keeps no hit list, so it reports true on every call while the transform is in
		// range.
		if(projectile.transform.position.ReturnXZLengthFromVectors( tran.position ) < strikeRange) {
			return true;
		}		
		return false;
	}
}
