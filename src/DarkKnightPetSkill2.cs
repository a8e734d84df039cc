/*
 * Two attack hooks for a combo skill, each spawning an effect and hitting every enemy inside a
 * circle ahead of the pet for half the skill's damage. The spin hook uses a wide circle and light
 * knockback; the uppercut hook adds a slash trail and an unblockable fall knockback. A monster
 * caught by both hooks takes both halves.
 */
using UnityEngine;

public class DarkKnightPetSkill2 : PetPlayerSkill {

	public GameObject spinAtkVFX;
	public GameObject attackHitVFX;

	protected override void Awake () {
		
		base.Awake ();

	}

	override public void prepareSkillForActivation () {

		base.prepareSkillForActivation ();

		this.skillOwnerPetPlayer.isAllowedToRotate = true;

	}

	public void Skill2_ActivateAttackSpinVFX() {
		
		float radian = Mathf.Deg2Rad * this.transform.rotation.eulerAngles.y;

		float offZ = 0.5f;

		// Forward on XZ is (sin yaw, cos yaw), so at yaw 90 the effect sits 0.5 along +X, at the
		// ground height under the owner's body center.
		Vector3 spawnLoc = new Vector3 (this.transform.position.x + Mathf.Sin (radian) * offZ, this.gameScene.getGroundHeightFromLocation(this.skillOwnerPetPlayer.getLocationFromPhysicsBodyCenter ()), this.transform.position.z + Mathf.Cos (radian) * offZ);

		GameObject vfx = (GameObject)GameObject.Instantiate (this.spinAtkVFX);
		vfx.transform.position = spawnLoc;
		vfx.transform.rotation = Quaternion.Euler (0, this.transform.rotation.eulerAngles.y, 0);

		//ALSO CHECK IF IT HIT ENEMIES

		offZ = 1f;

		float range = 2.8f;

		// Hit circle centered 1 unit ahead with radius 2.8, measured to each monster's transform
		// position rather than its body center.
		spawnLoc = new Vector3 (this.transform.position.x + Mathf.Sin (radian) * offZ, 0f, this.transform.position.z + Mathf.Cos (radian) * offZ);

		foreach (Monster mon in this.gameScene.enemyTeam.ToArray()) {
		
			if (Extensions.ReturnXZLengthFromVectors (spawnLoc, mon.transform.position) < range) {

				GameObject skillHitVFX = (GameObject)GameObject.Instantiate (this.attackHitVFX);
				skillHitVFX.transform.position = mon.getLocationFromPhysicsBodyCenter ();

				bool success = mon.sufferDamageFromGamePlayer (this.skillOwnerPetPlayer, this.damage / 2);

				if (success) {

					mon.activateKnockBack (GamePlayerKnockBackType.kKnockBackTypeDefault, 0.2f);

				}

			}

		}
			
	}

	public void Skill2_ActivateAttackUppercutVFX() {

		SlashTrailVFXGenerator vfxGenerator = this.GetComponent<SlashTrailVFXGenerator> ();
		vfxGenerator.activateSlashTrailVFXFromPresetNum (2);

		float radian = Mathf.Deg2Rad * this.transform.rotation.eulerAngles.y;

		float offZ = 1.8f;

		// Circle 1.8 ahead with radius 2; its Y of 0 does not matter because the test uses XZ
		// distance only.
		Vector3 spawnLoc = new Vector3 (this.transform.position.x + Mathf.Sin (radian) * offZ, 0f, this.transform.position.z + Mathf.Cos (radian) * offZ);

		//ALSO CHECK IF IT HIT ENEMIES

		float range = 2f;

		foreach (Monster mon in this.gameScene.enemyTeam.ToArray()) {

			if (Extensions.ReturnXZLengthFromVectors (spawnLoc, mon.transform.position) < range) {

				GameObject skillHitVFX = (GameObject)GameObject.Instantiate (this.attackHitVFX);
				skillHitVFX.transform.position = mon.getLocationFromPhysicsBodyCenter ();
				
				bool success = mon.sufferDamageFromGamePlayer (this.skillOwnerPetPlayer, this.damage / 2);

				if (success) {

					mon.activateUnblockableKnockBack (GamePlayerKnockBackType.kKnockBackTypeFall, 1.2f);

				}

			}

		}

	}

}
