/*
 * Fires one water bullet per call, chosen by bulletNum, and checks hits at two fixed points along
 * its path after short delays. The points are computed when the shot is fired, so monsters are
 * tested against those spots, not against the moving effect; one in range of both checks is
 * damaged twice.
 */
using UnityEngine;

public class HydraPetSkill1 : PetPlayerSkill {

	public GameObject waterBulletVFXPrefab;
	public GameObject waterBulletHitVFXPrefab;

	protected override void Awake () {
		
		base.Awake ();

	}

	override public void activateSkill () {

		base.activateSkill ();

	}

	public void shootWaterBullet(int bulletNum) {

		float rot = this.skillOwnerPetPlayer.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;

		float angleDiff = 0;

		// Bullet 1 veers 20 degrees (PI/9) to one side, bullet 3 the same to the other side, any
		// other number flies straight.
		if (bulletNum == 1) {
		
			angleDiff = -Mathf.PI / 9f;
		
		}

		if (bulletNum == 3) {

			angleDiff = Mathf.PI / 9f;

		}

		Vector3 casterLoc = this.skillOwnerPetPlayer.getLocationFromPhysicsBodyCenter ();

		float atkOffset = 1f;

		if (bulletNum == 2)
			atkOffset = 1.6f;

		if (bulletNum == 3)
			atkOffset = 1.2f;

		// The spawn point uses the unturned facing rot; only the bullet's rotation and the hit
		// points use the veered angle.
		Vector3 atkLoc = new Vector3 (casterLoc.x + Mathf.Sin (rot) * atkOffset, 0f, casterLoc.z + Mathf.Cos (rot) * atkOffset);

		atkLoc.y = this.gameScene.getGroundHeightFromLocation (atkLoc) + 0.75f;

		GameObject waterBullet = (GameObject)GameObject.Instantiate (this.waterBulletVFXPrefab);
		waterBullet.transform.position = atkLoc;
		waterBullet.transform.rotation = Quaternion.Euler (0, Mathf.Rad2Deg * (rot + angleDiff), 0);


		//CHECK IF BULLET HAS HIT ENEMIES AFTER A DELAY

		float newRot = rot + angleDiff;

		float midAtkOffset = atkOffset + 0.2f;

		float endAtkOffset = atkOffset + 1.2f;

		// For bullet 2: spawn 1.6 ahead, mid check 1.8 further along the veered line, end check
		// 2.8 further.
		Vector3 midAtkLoc = new Vector3 (atkLoc.x + Mathf.Sin (newRot) * midAtkOffset, 0f, atkLoc.z + Mathf.Cos (newRot) * midAtkOffset);

		Vector3 endAtkLoc = new Vector3 (atkLoc.x + Mathf.Sin (newRot) * endAtkOffset, 0f, atkLoc.z + Mathf.Cos (newRot) * endAtkOffset);

	base.StartCoroutine(Extensions.DelayWithDurationAndCallback(0.1f, () => {

			// A narrow 0.75 check at 0.1 s, then a 2.5 radius burst at 0.25 s.
			this.checkIfWaterBallHitEnemiesFromLoc(midAtkLoc, 0.75f);

		}));

		base.StartCoroutine(Extensions.DelayWithDurationAndCallback(0.25f, () => {

			this.checkIfWaterBallHitEnemiesFromLoc(endAtkLoc, 2.5f);

		}));

	}

	private void checkIfWaterBallHitEnemiesFromLoc(Vector3 atkLoc, float range) {

		foreach (Monster mon in this.gameScene.enemyTeam.ToArray()) {

			if (Extensions.ReturnXZLengthFromVectors (atkLoc, mon.getLocationFromPhysicsBodyCenter ()) < range && !mon.isImmuneToDamage) {

				this.waterBulletHitEnemy (mon);

			}

		}

	}

	private void waterBulletHitEnemy(Monster mon) {

		GameObject waterBulletCollide = (GameObject)GameObject.Instantiate (this.waterBulletHitVFXPrefab);
		waterBulletCollide.transform.position = mon.getLocationFromPhysicsBodyCenter ();

		bool success = mon.sufferDamageFromGamePlayer (this.skillOwnerPetPlayer, this.damage);

		if (success) {
		
			mon.activateKnockBack (GamePlayerKnockBackType.kKnockBackTypeStrong, 0.2f);

		}

	}

}
