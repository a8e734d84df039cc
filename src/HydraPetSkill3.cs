/*
 * Drives a sweeping water ray. activateSkill stores two points 2 units from the caster at 45
 * degrees either side of its facing; FixedUpdate turns the pet toward startLoc until
 * activateWaterRay starts the ray, then slowly toward endLoc so the beam sweeps the arc. Hits are
 * checked on a 0.1 s interval, and the ray ends after 2 s or when the owner dies, with
 * finishWaterRay ending the skill.
 */
using UnityEngine;

public class HydraPetSkill3 : PetPlayerSkill {

	public GameObject waterRayVFXPrefab;
	public GameObject hitVFXPrefab;

	private GameObject activeWaterRay;

	private Vector3 startLoc;
	private Vector3 endLoc;

	private bool rayIsActive;

	private float timer = 0;

	float intervalReq = 0.1f;

	protected override void Awake () {

		base.Awake ();

	}

	override public void activateSkill () {

		base.activateSkill ();

		float startAngle = (this.skillOwnerPetPlayer.transform.rotation.eulerAngles.y + 45f) * Mathf.Deg2Rad;
		float endAngle = (this.skillOwnerPetPlayer.transform.rotation.eulerAngles.y - 45f) * Mathf.Deg2Rad;

		float offZ = 2f;

		Vector3 casterLoc = this.skillOwnerPetPlayer.getLocationFromPhysicsBodyCenter ();

		this.startLoc = new Vector3 (casterLoc.x + Mathf.Sin (startAngle) * offZ, 0f, casterLoc.z + Mathf.Cos (startAngle) * offZ);
		this.endLoc = new Vector3 (casterLoc.x + Mathf.Sin (endAngle) * offZ, 0f, casterLoc.z + Mathf.Cos (endAngle) * offZ);

	}

	/// <summary>
	/// Empty override, so the base reaction to the animation ending does not run; the skill ends
	/// through finishWaterRay.
	/// </summary>
	override public void playerAnimationFinished() {


	}

	public void activateWaterRay() {
	
		float radian = this.skillOwnerPetPlayer.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;

		float offZ = 1.8f;

		Vector3 casterLoc = this.skillOwnerPetPlayer.getLocationFromPhysicsBodyCenter ();

		Vector3 spawnLoc = new Vector3 (casterLoc.x + Mathf.Sin (radian) * offZ, 0f, casterLoc.z + Mathf.Cos (radian) * offZ);

		spawnLoc.y = this.gameScene.getGroundHeightFromLocation (spawnLoc) + 0.75f;

		this.activeWaterRay = (GameObject)GameObject.Instantiate (this.waterRayVFXPrefab);
		this.activeWaterRay.transform.position = spawnLoc;
		// Parenting while keeping world position makes the ray turn with the pet as it rotates
		// toward endLoc.
		this.activeWaterRay.transform.SetParent (this.skillOwnerPetPlayer.transform, true);
		this.activeWaterRay.transform.localRotation = Quaternion.Euler (0, 0, 0);

		this.rayIsActive = true;

		base.StartCoroutine(Extensions.DelayWithDurationAndCallback(2f, () => {

			this.finishWaterRay();

		}));

	}

	private void finishWaterRay() {
	
		GameObject.Destroy (this.activeWaterRay);
		this.rayIsActive = false;

		this.finishSkillActivation ();

	}

	private void atkHitEnemy(Monster mon) {

		GameObject atkHitVFX = (GameObject)GameObject.Instantiate (this.hitVFXPrefab);
		atkHitVFX.transform.position = mon.getLocationFromPhysicsBodyCenter ();

		bool success = mon.sufferDamageFromGamePlayer (this.skillOwnerPetPlayer, this.damage);

		if (success) {

			mon.activateKnockBack (GamePlayerKnockBackType.kKnockBackTypeDefault, 0.1f);

		}

	}

	public void checkIfRayCollided() {
	
		// Adds Time.deltaTime, the fixed step when called from FixedUpdate, and tests only on the
		// call after the total reaches 0.1, then resets; a monster staying in the beam is hit
		// again on each test.
		if (timer >= intervalReq) {

			timer = 0;

		} else {

			timer += Time.deltaTime;

			return;

		}

		Collider rayCollider = this.activeWaterRay.GetComponentInChildren<Collider> ();

		foreach (Monster mon in this.gameScene.enemyTeam.ToArray()) {

			// Collider bounds are axis-aligned world boxes, so this overlap is coarser than the
			// ray's real shape.
			if (rayCollider.bounds.Intersects (mon.physicsCharacterController.bounds)) {

				this.atkHitEnemy (mon);

			}

		}

	}

	private void FixedUpdate() {
	
		if (this.skillIsActive) {

			if (this.rayIsActive) {

				if (this.skillOwnerPetPlayer.gamePlayerIsDead) {

					this.finishWaterRay ();

					return;

				}

				this.skillOwnerPetPlayer.rotateWithLerpToFaceLocation (0.02f, this.endLoc);

				this.checkIfRayCollided ();

			} else {

				this.skillOwnerPetPlayer.rotateWithLerpToFaceLocation (0.15f, this.startLoc);
			
			}



		}

	}

}
