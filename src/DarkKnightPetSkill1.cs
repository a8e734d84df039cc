/*
 * Spawns one tilted slash-wave effect at the pet and, every frame while it exists, damages enemies
 * near the wave's "Wrapper" child. Skill1_ActivateSlashWaveVFX creates the wave and stores it in
 * activeSlashWaveVFX; Update reads that field, uses the wave's SlashWaveScript as a record of
 * monsters already struck, and destroys the wave once its Wrapper disappears.
 */
using UnityEngine;

public class DarkKnightPetSkill1 : PetPlayerSkill {

	public GameObject slashWaveVFXPrefab;
	public GameObject slashWaveHitVFXPrefab;

	/// <summary>
	/// Only one wave is tracked; another activation overwrites this with the newest wave.
	/// </summary>
	GameObject activeSlashWaveVFX;

	protected override void Awake () {
		
		base.Awake ();

	}

	override public void prepareSkillForActivation () {
		
		base.prepareSkillForActivation ();

		this.skillOwnerPetPlayer.isAllowedToRotate = true;

	}

	public void Skill1_ActivateSlashWaveVFX() {
		
		float angle = -30;

		this.activeSlashWaveVFX = (GameObject)GameObject.Instantiate (this.slashWaveVFXPrefab);
		// Placed at the pet's XZ, 0.8 above the ground under the owner's body center, facing the
		// pet's yaw with no pitch or roll.
		this.activeSlashWaveVFX.transform.position = new Vector3 (this.transform.position.x, this.gameScene.getGroundHeightFromLocation (this.skillOwnerPetPlayer.getLocationFromPhysicsBodyCenter ()) + 0.8f, this.transform.position.z);
		this.activeSlashWaveVFX.transform.rotation = Quaternion.Euler (0, this.transform.rotation.eulerAngles.y, 0);

		Transform slashWaveWrapper = this.activeSlashWaveVFX.transform.Find ("Wrapper");
		// Rolls the wave -30 degrees about local Z; Update measures hits from this same child's
		// world position.
		slashWaveWrapper.localRotation = Quaternion.Euler (0, 0, angle);

	}

	protected override void Update () {
		
		base.Update ();

		if (this.activeSlashWaveVFX != null) {

			Transform slashWaveWrapper = this.activeSlashWaveVFX.transform.Find ("Wrapper");

			if (slashWaveWrapper == null) {
			
				GameObject.Destroy (this.activeSlashWaveVFX);
				this.activeSlashWaveVFX = null;

			} else {

				SlashWaveScript slashWaveScript = this.activeSlashWaveVFX.GetComponent<SlashWaveScript> ();

				foreach (Monster mon in this.gameScene.enemyTeam.ToArray()) {

					// XZ distance under 1.75 from the Wrapper counts as a hit; the monster is
					// recorded before damage, so each monster is struck at most once per wave.
					if (Extensions.ReturnXZLengthFromVectors (slashWaveWrapper.position, mon.getLocationFromPhysicsBodyCenter ()) < 1.75f && !slashWaveScript.gamePlayerWasHitBySlash (mon) && !mon.isImmuneToDamage) {

						slashWaveScript.addGamePlayerHitBySlash (mon);

						this.gameScene.playerCamera.activateAttackHitShake();

						GameObject slashVFXHit = (GameObject)GameObject.Instantiate (this.slashWaveHitVFXPrefab);
						slashVFXHit.transform.position = mon.getLocationFromPhysicsBodyCenter ();

						bool success = mon.sufferDamageFromGamePlayer (this.skillOwnerPetPlayer, this.damage);

						if (success) {

							mon.activateKnockBack (GamePlayerKnockBackType.kKnockBackTypeDefault, 0.15f);

						}

					}

				}

			}

		} else {
		
			GameObject.Destroy (this.activeSlashWaveVFX);
			this.activeSlashWaveVFX = null;

		}

	}

}
