/*
 * Ground Smash behaviour: places a fire effect on the ground 1.5 units in front of the pet, hits
 * everything within 2.5 units of it once with knockback, then burns enemies within 2.2 units of
 * the same spot eight more times. activeGroundFireSmashVFX holds the placed effect and both checks
 * read its position, so the effect must exist before either check runs.
 */
using UnityEngine;

public class LavaLeaperPetSkill2 : PetPlayerSkill
{
	public GameObject groundFireSmashVFX;
	private GameObject activeGroundFireSmashVFX;
	public GameObject hitVFX;

	protected override void Awake ()
	{
		base.Awake ();
	}

	public void activateGroundFireSmashVFX ()
	{
		activeGroundFireSmashVFX = (GameObject)Instantiate (groundFireSmashVFX);

		float rotationAngleValueInRadians = (transform.localRotation.eulerAngles.y) * Mathf.Deg2Rad;
		float radiusDistance = 1.5f;
		// The offset is added to the owner's local position, while the angle comes from this
		// component's own yaw; at yaw 0 the point is 1.5 units along +z.
		Vector3 activateLoc = new Vector3 (skillOwnerPetPlayer.transform.localPosition.x + (Mathf.Sin (rotationAngleValueInRadians) * radiusDistance), 0, skillOwnerPetPlayer.transform.localPosition.z + (Mathf.Cos (rotationAngleValueInRadians) * radiusDistance));

		activateLoc.y = gameScene.getGroundHeightFromLocation (activateLoc);

		activeGroundFireSmashVFX.transform.localPosition = activateLoc;

		// The smash check runs at once, before any burn tick is scheduled.
		checkIfGroundSmashAtkHitEnemy ();

		int activationCount = 8;
		for (int i = 0; i < activationCount; i++) {
			// Delays run from 0 to 3.5 seconds in 0.5 steps, giving eight ticks; the tick at delay
			// 0 follows the smash, so enemies in range can take both.
			float delay = i * 0.5f;

			StartCoroutine (Extensions.DelayWithDurationAndCallback (delay, () => {
				checkIfGroundFireAtkHitEnemy ();
			}));
		}
	}

	public void checkIfGroundFireAtkHitEnemy ()
	{
		float rangeForAtkCollisionChecking = 2.2f;
		// Each tick reads the field when it fires, so a newer cast replaces the effect and any
		// pending ticks from an earlier cast then check around the newer one.
		Vector3 atkPoint = activeGroundFireSmashVFX.transform.position;

		foreach (Monster monster in gameScene.enemyTeam.ToArray()) {
			if (Extensions.ReturnXZLengthFromVectors (atkPoint, monster.transform.position) < rangeForAtkCollisionChecking && !monster.isImmuneToDamage) {
				bool _hasPlayerHit = monster.sufferDamageFromGamePlayer (skillOwnerPetPlayer, damage);
			}
		}
	}

	public void checkIfGroundSmashAtkHitEnemy ()
	{
		float rangeForAtkCollisionChecking = 2.5f;
		Vector3 atkPoint = activeGroundFireSmashVFX.transform.position;

		foreach (Monster monster in gameScene.enemyTeam.ToArray()) {
			if (Extensions.ReturnXZLengthFromVectors (atkPoint, monster.transform.position) < rangeForAtkCollisionChecking && !monster.isImmuneToDamage) {
				bool _hasPlayerHit = monster.sufferDamageFromGamePlayer (skillOwnerPetPlayer, damage);
				monster.activateKnockBack (GamePlayerKnockBackType.kKnockBackTypeDefault, 0.25f);
				if (hitVFX != null) {
					GameObject hitVFXSpawned = (GameObject)Instantiate (hitVFX);
					hitVFXSpawned.transform.position = monster.getLocationFromPhysicsBodyCenter ();
				}
			}
		}
	}
}
