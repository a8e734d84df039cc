/*
 * Savage Bite behaviour: each hit check damages enemies within 1.2 units of a point 1.5 units in
 * front of the pet for a fifth of the skill damage, adding a small knockback, a hit effect and two
 * blood effects. Unlike the base class, the pet may keep turning while the skill runs, so the
 * point used by later checks moves with its facing.
 */
using UnityEngine;

public class WolfPetSkill1 : PetPlayerSkill
{
	public GameObject hitVFXPrefab;
	public GameObject bloodVFX;

	protected override void Awake ()
	{
		base.Awake ();
	}

	public override void prepareSkillForActivation ()
	{
		base.prepareSkillForActivation ();
		skillOwnerPetPlayer.isAllowedToRotate = true;
	}

	public void Skill1_CheckIfHitEnemy ()
	{
		float rotationAngleValueInRadians = (skillOwnerPetPlayer.transform.rotation.eulerAngles.y) * Mathf.Deg2Rad;
		float radiusDistance = 1.5f;
		float rangeForAtkCollisionChecking = 1.2f;
		// At yaw 0 the point is 1.5 units along +z from the pet, with y set to 0.
		Vector3 atkPoint = new Vector3 (skillOwnerPetPlayer.transform.position.x + (Mathf.Sin (rotationAngleValueInRadians) * radiusDistance), 0, skillOwnerPetPlayer.transform.position.z + (Mathf.Cos (rotationAngleValueInRadians) * radiusDistance));

		foreach (Monster monster in gameScene.enemyTeam.ToArray()) {
			if (Extensions.ReturnXZLengthFromVectors (atkPoint, monster.transform.position) < rangeForAtkCollisionChecking && !monster.isImmuneToDamage) {
				// Integer division: damage 100 gives 20 per hit, and damage below 5 gives 0.
				bool _hasPlayerHit = monster.sufferDamageFromGamePlayer (skillOwnerPetPlayer, damage / 5);
				monster.activateKnockBack (GamePlayerKnockBackType.kKnockBackTypeDefault, 0.1f);
				GameObject hitVFXPrefabInstance = (GameObject)Instantiate (hitVFXPrefab);
				hitVFXPrefabInstance.transform.position = monster.getLocationFromPhysicsBodyCenter ();
				activateCustomBloodVFX (monster.getLocationFromPhysicsBodyCenter ());
			}
		}
	}

	void activateCustomBloodVFX (Vector3 loc)
	{
		GameObject gameBloodVFXInstance = (GameObject)Instantiate (gameScene.generalVFXPrefabRefs.groundBloodSpatterVFX);
		// Enlarges the scene's ground spatter by half again and places it on the ground under the
		// hit; the second effect takes the pet's facing.
		gameBloodVFXInstance.transform.localScale *= 1.5f;
		gameBloodVFXInstance.transform.position = new Vector3 (loc.x, gameScene.getGroundHeightFromXZLoc (loc.x, loc.z), loc.z);
		GameObject bloodVFXInstance = (GameObject)Instantiate (bloodVFX);
		bloodVFXInstance.transform.position = loc;
		bloodVFXInstance.transform.localRotation = skillOwnerPetPlayer.transform.rotation;
	}
}
