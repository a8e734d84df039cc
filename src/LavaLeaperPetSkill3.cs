/*
 * Fire Vortex behaviour: drops a vortex effect on the ground under the pet's current target, turns
 * the pet toward it, then checks fifty times at 0.1-second steps for enemies within 3.5 units of
 * the effect, damaging and knocking back each one found.
 */
using UnityEngine;

public class LavaLeaperPetSkill3 : PetPlayerSkill
{
	public GameObject fireVortexVFXPrefab;
	private GameObject activeFireVortexVFX;
	public GameObject hitVFX;

	protected override void Awake ()
	{
		base.Awake ();
	}

	public void activateFireVortex ()
	{
		// Without a target nothing is spawned and no ticks are scheduled.
		if (!skillOwnerPetPlayer.targetPlayer) {
			return;
		}
		activeFireVortexVFX = (GameObject)Instantiate (fireVortexVFXPrefab);
		Vector3 activateLoc = skillOwnerPetPlayer.targetPlayer.getLocationFromPhysicsBodyCenter ();
		activateLoc.y = gameScene.getGroundHeightFromLocation (activateLoc);
		activeFireVortexVFX.transform.position = activateLoc;

		skillOwnerPetPlayer.rotateToFaceLocation (activateLoc);

		int activationCount = 50;
		for (int i = 0; i < activationCount; i++) {
			// Delays run from 0 to 4.9 seconds, so an enemy that stays in range can be hit up to
			// 50 times.
			float delay = i * 0.1f;

			StartCoroutine (Extensions.DelayWithDurationAndCallback (delay, () => {
				checkIfFireVortexHitEnemy ();
			}));
		}
	}

	void checkIfFireVortexHitEnemy ()
	{
		float rangeForAtkCollisionChecking = 3.5f;
		// The field is read on each tick, so a later cast moves all still-pending ticks to the
		// newer vortex.
		Vector3 atkPoint = activeFireVortexVFX.transform.position;

		foreach (Monster monster in gameScene.enemyTeam.ToArray()) {
			if (Extensions.ReturnXZLengthFromVectors (atkPoint, monster.transform.position) < rangeForAtkCollisionChecking && !monster.isImmuneToDamage) {
				bool _hasPlayerHit = monster.sufferDamageFromGamePlayer (skillOwnerPetPlayer, damage);
				monster.activateKnockBack (GamePlayerKnockBackType.kKnockBackTypeDefault, 0.0f);
				if (hitVFX != null) {
					GameObject hitVFXSpawned = (GameObject)Instantiate (hitVFX);
					hitVFXSpawned.transform.position = monster.getLocationFromPhysicsBodyCenter ();
				}
			}
		}
	}
}
