/*
 * Hydra snake pet: a melee variant with a 2.0 attack range whose hits are tested from a point
 * ahead of it. On death it has a 50% chance to revive with a quarter of max health and doubled
 * damage attributes, and the chance is rolled again at every death. While a revive is pending the
 * pet stays in the team and no death event is raised; the death animation's end then chooses
 * between revivePet and destruction.
 */
using UnityEngine;

public class PetHydraSnake : PetGamePlayer {
	public GameObject hitVFX;
	public GameObject reviveVFX;

	private bool willRevive;
	private int reviveCount;

	protected override void Awake() {
		base.Awake ();
		attackCooldownDuration = 0.5f;
		rangeRequiredForAttack = 2.0f;
	}

	/// <summary>
	/// Preview instances are turned 180 degrees about Y, scaled to 90% and placed slightly above
	/// their parent's origin.
	/// </summary>
	protected override void Start () {
		base.Start ();
		if(isInPreviewMode) {
			transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
			transform.localScale = new Vector3(transform.localScale.x * 0.9f, transform.localScale.y * 0.9f, transform.localScale.z * 0.9f);

			transform.localPosition = new Vector3(0.0f, 0.05f, 0.0f);
			return;
		}
	}
	
	/// <summary>
	/// The state is set before gamePlayerIsDead because the state setter ignores writes once the
	/// flag is true.
	/// </summary>
	public override void killGamePlayer() {

		petPlayerState = PetPlayerState.kPetPlayerStateDead;
		
		animController.SetBool("IsDead", true);
		
		gamePlayerIsDead = true;
		isAllowedToMove = false;
		isAllowedToRotate = false;

		willRevive = Extensions.GetSuccessResultFromChanceOutOf100(50.0f);

		if(!willRevive) {
			gameScene.playerTeam.Remove(this);
			GamePlayerEventManager.Instance.gamePlayerDied(this);
		}
	}
	
	public override void deathAnimationFinished() {

		if(willRevive) {
			revivePet();
		} else {
			StartCoroutine(Extensions.DelayWithDurationAndCallback(1.0f, () => {
				Destroy (activeGroundRingVFX);
				gameObject.SetActive(false);
				Destroy(gameObject);
			}));
		}
	}

	/// <summary>
	/// The dead flag is cleared first so the state setter accepts the change. Immunity lasts one
	/// second; health and damage change at 0.5 s. Example: maxHealth 1000 revives at 250.
	/// </summary>
	private void revivePet() {

		gamePlayerIsDead = false;
		petPlayerState = PetPlayerState.kPetPlayerStateSpawning;
		attackingState = PetPlayerAttackState.kPetPlayerAttackStateNotAttacking;
		
		isAllowedToMove = false;
		isAllowedToRotate = false;
		isImmuneToDamage = true;

		StartCoroutine(Extensions.DelayWithDurationAndCallback(0.5f, () => {
			animController.SetBool("IsDead", false);
			petPlayerState = PetPlayerState.kPetPlayerStateIdle;
			isAllowedToRotate = true;
			
			fadeInGamePlayer(0.5f);
			
			health = maxHealth/4;
			//since we don't store the original profile stats separately in the profile, but in the instance
			foreach(PlayerAttribute pA in petProfile.petAttributes) {
				if(pA.attributeType == PlayerAttributeType.kPlayerAttributeTypeDamage) {
					// The profile's damage attributes are multiplied in place, so each revive
					// compounds: two revives give four times the value.
					pA.attributeValue *= 2.0f;
				}
			}
			attackDamage = petProfile.attack;
			Vector3 tLoc = getLocationFromPhysicsBodyCenter();
			tLoc.y += 0.75f;
			gameScene.inGameLayer.addTextInGameSceneWorld(tLoc, "2x Damage", GameSceneWorldTextType.kGameSceneWorldTextTypeDefault);
			tLoc.y += 0.2f;
			gameScene.inGameLayer.addTextInGameSceneWorld(tLoc, "25% Health", GameSceneWorldTextType.kGameSceneWorldTextTypeDefault);
			tLoc.y += 0.2f;

			Vector3 vfxPosition = getLocationFromPhysicsBodyCenter();
			vfxPosition.y = gameScene.getGroundHeightFromLocation(vfxPosition);
			GameObject itemp = Instantiate (reviveVFX) as GameObject;
			itemp.transform.position = vfxPosition;
		}));
		
		StartCoroutine(Extensions.DelayWithDurationAndCallback(1.0f, () => {
			isAllowedToMove = true;
			isImmuneToDamage = false;
		}));

		reviveCount++;
	}

	public override void checkIfHitTargetWithAttackNumber(int atkNumber) {

		if(!targetPlayer) {
			return;
		}

		// Hit point is 1.5 ahead along the facing; the target's transform must be within 2.0 of it
		// in XZ.
		float rotY = transform.rotation.eulerAngles.y;
		float deg = Mathf.Deg2Rad * rotY;
		float separatingDistance = 1.5f;
		float hitDistance = 2.0f;
		
		Vector3 newLoc = new Vector3(transform.position.x + Mathf.Sin(deg) * separatingDistance,
		                             0,
		                             transform.position.z + Mathf.Cos(deg) * separatingDistance);
		if(Extensions.ReturnXZLengthFromVectors(newLoc, targetPlayer.transform.position) < hitDistance) {
			attackDidHitTargetPlayer(atkNumber);
		}
	}

	public override void attackDidHitTargetPlayer (int atkNumber) {
		bool targetPlayerIsAlive = targetPlayer.sufferDamageFromGamePlayer(this, attackDamage);

		if(hitVFX != null) {
			GameObject hitVFXInstance = Instantiate (hitVFX) as GameObject;
			hitVFXInstance.transform.position = targetPlayer.getLocationFromPhysicsBodyCenter();
		}
	}
}
