/*
 * Paw Stomp behaviour: spawns a blast effect on the ground just in front of the pet and, in the
 * same call, hits every enemy within 3.5 units of that point with full skill damage, an
 * unblockable knockdown and a hit effect.
 */
using UnityEngine;

public class WolfPetSkill2 : PetPlayerSkill
{
	public GameObject blastVFXPrefab;
	public GameObject hitVFXPrefab;

	protected override void Awake ()
	{
		base.Awake ();
	}

	public void Skill2_ActivateSkillVFX ()
	{ 
		float rotationAngleValueInRadians = (skillOwnerPetPlayer.transform.rotation.eulerAngles.y) * Mathf.Deg2Rad;
		// The 0.05 offset puts the blast almost exactly under the pet; at yaw 90 it is 0.05 along
		// +x.
		float radiusDistance = 0.05f;
		float rangeForAtkCollisionChecking = 3.5f;
		Vector3 atkPoint = new Vector3 (skillOwnerPetPlayer.transform.position.x + (Mathf.Sin (rotationAngleValueInRadians) * radiusDistance), 0, skillOwnerPetPlayer.transform.position.z + (Mathf.Cos (rotationAngleValueInRadians) * radiusDistance));

		// The XZ point is already fixed, so only y changes here.
		atkPoint.y = gameScene.getGroundHeightFromLocation (atkPoint);

		GameObject blastVFXInstance = (GameObject)Instantiate (blastVFXPrefab);
		blastVFXInstance.transform.position = atkPoint;

		foreach (Monster monster in gameScene.enemyTeam.ToArray()) {
			if (Extensions.ReturnXZLengthFromVectors (atkPoint, monster.transform.position) < rangeForAtkCollisionChecking && !monster.isImmuneToDamage) {
				bool _hasPlayerHit = monster.sufferDamageFromGamePlayer (skillOwnerPetPlayer, damage);
				monster.activateUnblockableKnockBack (GamePlayerKnockBackType.kKnockBackTypeFall, 1.0f);
				GameObject hitVFXPrefabInstance = (GameObject)Instantiate (hitVFXPrefab);
				hitVFXPrefabInstance.transform.position = monster.getLocationFromPhysicsBodyCenter ();
			}
		}
	}
}
