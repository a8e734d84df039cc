/*
 * Fires two crossing slash waves and, in Update, damages enemies near each wave's "Wrapper" child
 * until that child disappears. Each wave carries its own SlashWaveScript hit record, so a monster
 * can be struck once by each wave, at most twice per cast.
 */
using UnityEngine;
using System.Collections.Generic;

public class DarkKnightPetSkill3 : PetPlayerSkill {

	public GameObject slashWaveVFX;
	public GameObject slashWaveHitVFX;

	/// <summary>
	/// Filled by Skill3_ActivateDualSlashWaveVFX; Update drops entries that are destroyed or have
	/// lost their Wrapper.
	/// </summary>
	List<GameObject> activeSlashWaves = new List<GameObject>();

	protected override void Awake () {
		
		base.Awake ();

	}

	override public void prepareSkillForActivation () {
		
		base.prepareSkillForActivation ();

		this.skillOwnerPetPlayer.isAllowedToRotate = true;

	}

	public void Skill3_ActivateDualSlashWaveVFX() {
		
		for (int i = 0; i < 2; i++) {
		
			float angle = 50;

			// First wave rolls +50 degrees and the second -50, giving mirrored diagonal cuts from
			// the same point.
			if (i == 1) {
			
				angle = -50;

			}

			GameObject tempSlashWaveVFX = (GameObject)GameObject.Instantiate (this.slashWaveVFX);
			tempSlashWaveVFX.transform.position = new Vector3 (this.transform.position.x, this.gameScene.getGroundHeightFromLocation (this.skillOwnerPetPlayer.getLocationFromPhysicsBodyCenter ()) + 0.8f, this.transform.position.z);
			tempSlashWaveVFX.transform.rotation = Quaternion.Euler (0, this.transform.rotation.eulerAngles.y, 0);

			Transform slashWaveWrapper = tempSlashWaveVFX.transform.Find ("Wrapper");
			slashWaveWrapper.localRotation = Quaternion.Euler (0, 0, angle);

			this.activeSlashWaves.Add (tempSlashWaveVFX);

		}

	}

	protected override void Update () {
		
		base.Update ();

		// Iterates a copy because entries are removed from activeSlashWaves inside the loop, which
		// a foreach over the List itself would reject.
		GameObject[] slashWaveArray = this.activeSlashWaves.ToArray ();

		foreach (GameObject activeSlashWaveVFX in slashWaveArray) {

			if (activeSlashWaveVFX != null) {

				Transform slashWaveWrapper = activeSlashWaveVFX.transform.Find ("Wrapper");

				if (slashWaveWrapper == null) {

					this.activeSlashWaves.Remove (activeSlashWaveVFX);

				} else {

					SlashWaveScript slashWaveScript = activeSlashWaveVFX.GetComponent<SlashWaveScript> ();

					foreach (Monster mon in this.gameScene.enemyTeam.ToArray()) {

						// Wider reach than the single wave: XZ distance under 2.5, with a heavier
						// 0.5 knockback on a successful hit.
						if (Extensions.ReturnXZLengthFromVectors (slashWaveWrapper.position, mon.getLocationFromPhysicsBodyCenter ()) < 2.5f && !slashWaveScript.gamePlayerWasHitBySlash (mon) && !mon.isImmuneToDamage) {

							slashWaveScript.addGamePlayerHitBySlash (mon);

							this.gameScene.playerCamera.activateAttackHitShake();

							GameObject slashVFXHit = (GameObject)GameObject.Instantiate (this.slashWaveHitVFX);
							slashVFXHit.transform.position = mon.getLocationFromPhysicsBodyCenter ();

							bool success = mon.sufferDamageFromGamePlayer (this.skillOwnerPetPlayer, this.damage);

							if (success) {

								mon.activateKnockBack (GamePlayerKnockBackType.kKnockBackTypeDefault, 0.5f);

							}

						}

					}

				}

			} else {

				this.activeSlashWaves.Remove (activeSlashWaveVFX);
			
			}

		}

	}

}
