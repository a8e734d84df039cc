/*
 * Fiery Fist behaviour for a pet: spawns a spinning-fist effect on the fist transform and, on each
 * hit check, damages enemies near either the fist or a point in front of the body. None of its
 * methods are called from within this class, so activateFistSpinVFX, checkIfAtkHitEnemy and the
 * private finishFistSpinAtk must be triggered from outside at the right moments. The skill ends
 * through finishFistSpinAtk rather than when the player animation finishes.
 */
using UnityEngine;

public class LavaLeaperPetSkill1 : PetPlayerSkill
{
	public GameObject fistSpinAtkVFX;
	public GameObject hitVFX;
	public Transform fistTransform;

	protected override void Awake ()
	{
		base.Awake ();
	}

	/// <summary>
	/// Left empty so the base class does not end the skill when the animation finishes;
	/// finishFistSpinAtk does that instead.
	/// </summary>
	public override void playerAnimationFinished ()
	{

	}

	void finishFistSpinAtk ()
	{
		finishSkillActivation ();
	}

	public void activateFistSpinVFX ()
	{
		GameObject fistSpinAtkVFXInstance = (GameObject)Instantiate (fistSpinAtkVFX);
		fistSpinAtkVFXInstance.transform.SetParent (fistTransform, false);
		fistSpinAtkVFXInstance.transform.localPosition = Vector3.zero;
		// The -90 degree yaw turns the effect relative to the fist's own axes.
		fistSpinAtkVFXInstance.transform.localRotation = Quaternion.Euler (0, -90, 0);
	}

	public void checkIfAtkHitEnemy ()
	{
		float rotationAngleValueInRadians = (transform.localRotation.eulerAngles.y) * Mathf.Deg2Rad;
		float radiusDistance = 0.25f;
		float rangeForAtkCollisionChecking = 2f;

		// The fist point sits 0.25 units ahead of the fist along this component's yaw, with y set
		// to 0; at yaw 90 it is the fist's x plus 0.25, same z.
		Vector3 atkPoint = new Vector3 (fistTransform.position.x + (Mathf.Sin (rotationAngleValueInRadians) * radiusDistance), 0, fistTransform.position.z + (Mathf.Cos (rotationAngleValueInRadians) * radiusDistance));

		foreach (Monster monster in gameScene.enemyTeam.ToArray()) {
			bool _hasPlayerHit = false;
			if (Extensions.ReturnXZLengthFromVectors (atkPoint, monster.transform.position) < rangeForAtkCollisionChecking && !monster.isImmuneToDamage) {
				attackHitEnemy (monster);
				_hasPlayerHit = true;
			}

			// A monster the fist check missed gets a second check 1.5 units in front of the body,
			// so each monster takes at most one hit per call.
			if (!_hasPlayerHit) {
				float bodyRadiusDistance = 1.5f;
				Vector3 bodyAtkPoint = new Vector3 (transform.position.x + (Mathf.Sin (rotationAngleValueInRadians) * bodyRadiusDistance), 0, transform.position.z + (Mathf.Cos (rotationAngleValueInRadians) * bodyRadiusDistance));
				if (Extensions.ReturnXZLengthFromVectors (bodyAtkPoint, monster.transform.position) < rangeForAtkCollisionChecking && !monster.isImmuneToDamage) {
					attackHitEnemy (monster);
				}
			}
		}
	}

	void attackHitEnemy (Monster mon)
	{
		bool _hasPlayerHit = mon.sufferDamageFromGamePlayer (skillOwnerPetPlayer, damage);
		mon.activateKnockBack (GamePlayerKnockBackType.kKnockBackTypeDefault, 0.25f);
		if (hitVFX != null) {
			GameObject hitVFXSpawned = (GameObject)Instantiate (hitVFX);
			hitVFXSpawned.transform.position = mon.getLocationFromPhysicsBodyCenter ();
		}
	}
}
