/*
 * Spawns a water slash effect ahead of the pet and at once damages every non-immune enemy inside a
 * circle in front of it, knocking them into a fall and leaving an enlarged ground blood spatter
 * plus a blood effect at each monster hit.
 */
using UnityEngine;

public class HydraPetSkill2 : PetPlayerSkill {

	public GameObject waterSlashVFXPrefab;
	public GameObject hitVFX;
	public GameObject bloodVFX;

	protected override void Awake () {
		
		base.Awake ();

	}

	override public void activateSkill () {

		base.activateSkill ();

	}

	public void activateWaterSlashVFX() {

		float radian = this.skillOwnerPetPlayer.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;

		Vector3 casterLoc = this.skillOwnerPetPlayer.getLocationFromPhysicsBodyCenter ();

		float offZ = 1.2f;

		// Effect sits 1.2 ahead of the owner's body center, dropped to ground height.
		Vector3 spawnLoc = new Vector3 (casterLoc.x + Mathf.Sin (radian) * offZ, 0f, casterLoc.z + Mathf.Cos (radian) * offZ);

		spawnLoc.y = this.gameScene.getGroundHeightFromLocation (spawnLoc);

		GameObject waterSlash = (GameObject)GameObject.Instantiate (this.waterSlashVFXPrefab);
		waterSlash.transform.position = spawnLoc;
		waterSlash.transform.rotation = Quaternion.Euler (0, Mathf.Rad2Deg * radian, 0);


		float range = 1.8f;

		float offX = 2.5f;

		// The circle center is 1.8 ahead of this skill's transform (the value named range); its
		// radius is the value named offX, 2.5.
		Vector3 atkLoc = new Vector3 (this.transform.position.x + Mathf.Sin (radian) * range, 0f, this.transform.position.z + Mathf.Cos (radian) * range);

		foreach (Monster mon in this.gameScene.enemyTeam.ToArray()) {

			if (Extensions.ReturnXZLengthFromVectors (atkLoc, mon.getLocationFromPhysicsBodyCenter ()) < offX && !mon.isImmuneToDamage) {

				GameObject skillHitVFX = (GameObject)GameObject.Instantiate (this.hitVFX);
				skillHitVFX.transform.position = mon.getLocationFromPhysicsBodyCenter ();

				bool success = mon.sufferDamageFromGamePlayer (this.skillOwnerPetPlayer, this.damage);

				if (success) {
				
					mon.activateKnockBack (GamePlayerKnockBackType.kKnockBackTypeFall, 1.2f);

				}
					
				//Set Blood Pool
				this.activateCustomBloodVFX(mon.getLocationFromPhysicsBodyCenter());

			}

		}

	}

	private void activateCustomBloodVFX(Vector3 loc) {
		
		GameObject bloodSpatter = (GameObject)GameObject.Instantiate (this.gameScene.generalVFXPrefabRefs.groundBloodSpatterVFX);
		// Spatter is enlarged 1.5 times and set on the ground under the hit point.
		bloodSpatter.transform.localScale *= 1.5f;
		bloodSpatter.transform.position = new Vector3 (loc.x, this.gameScene.getGroundHeightFromXZLoc(loc.x, loc.z), loc.z);

		GameObject activeBlood = (GameObject)GameObject.Instantiate (this.bloodVFX);
		activeBlood.transform.position = loc;

		activeBlood.transform.localRotation = this.skillOwnerPetPlayer.transform.rotation;

	}

}
