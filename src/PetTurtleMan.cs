/*
 * Ranged pet that shoots a projectile and checks each frame whether a tracked projectile has come
 * within 0.75 of its target. It also feeds the main player's mana: a chance-based trickle when the
 * player damages a monster, and a full refill when this pet dies.
 */
using UnityEngine;
using System.Collections.Generic;

public class PetTurtleman : PetGamePlayer {

	public GameObject magicShotVFXPrefab;

	/// <summary>
	/// Filled by activateMagicShot; Update removes a shot once it reaches the target.
	/// </summary>
	private List<GameObject> activeMagicProjectiles = new List<GameObject>();

	protected override void Awake () {
		
		base.Awake ();

		this.attackCooldownDuration = 0.5f;
		this.rangeRequiredForAttack = 4f;

	}

	protected override void Start () {

		base.Start ();

		if (this.isInPreviewMode) {
			this.transform.localPosition = new Vector3 (0, 0.1f, 0);
			this.transform.localRotation = Quaternion.Euler (new Vector3(0, 180, 0));
		}

	}

	protected override void gamePlayerSufferedDmgEventListenerFunc(System.Object sender, System.EventArgs ea) {

		GamePlayerDamageSufferedEventArg args = (GamePlayerDamageSufferedEventArg)ea;

		if ((args.damageSuffererPlayer is Monster) && (args.damageDealerPlayer is MainPlayerCharacter)) {
		
			// 30 percent roll; success restores 0.5 to 1.5 percent of max mana, truncated and
			// capped at maxMana. With maxMana 1000 and a draw of 0.01 that is 10; below about 67
			// max mana the gain truncates to 0.
			bool roll = Extensions.GetSuccessResultFromChanceOutOf100 (30f);

			if (roll) {
			
				this.gameScene.player.mana = Mathf.Min (this.gameScene.player.mana + ((int)((float)this.gameScene.player.maxMana * Extensions.GetRandomFloatBetween(0.005f, 0.015f))), this.gameScene.player.maxMana);

			}

		}

	}

	override public void killGamePlayer() {

		base.killGamePlayer ();

		// Taken before the refill so the floating text shows the amount actually restored, 0 if
		// mana was already full.
		int diff = this.gameScene.player.maxMana - this.gameScene.player.mana;

		this.gameScene.player.mana += diff;

		Vector3 spawnLoc = this.gameScene.player.getLocationFromPhysicsBodyCenter ();

		spawnLoc.y = this.gameScene.getGroundHeightFromLocation (spawnLoc) + 0.1f;

		GameObject myParticles = (GameObject)GameObject.Instantiate (this.gameScene.generalVFXPrefabRefs.mpRecoverVFX);

		myParticles.transform.position = spawnLoc;

		myParticles.transform.SetParent(this.gameScene.player.transform, true);

		Vector3 textLoc = this.gameScene.player.getLocationFromPhysicsBodyCenter ();
		textLoc.y += 0.6f;

		this.gameScene.inGameLayer.addPlayerAttributeBuffWithStringInScene ("Replenished Mana", textLoc, new PlayerAttribute(PlayerAttributeType.kPlayerAttributeTypeMP, diff));

	}

	override public void activateAttack() {
		
		base.activateAttack ();

		this.isAllowedToRotate = true;

	}

	private void activateMagicShot () {

		int numOfBalls = 1;

		float movSpeed = 10f;
		float proScale = 1f;

		float radian = this.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;

		Vector3 casterLoc = this.getLocationFromPhysicsBodyCenter ();

		for (int i = 0; i < numOfBalls; i++) {
		
			float bonusOffset = 0;

			if (i == 1) {
			
				bonusOffset = -Mathf.PI / 7.2f;
			
			}

			if (i == 2) {
			
				bonusOffset = Mathf.PI / 7.2f;

			}

			Vector3 shootLoc = new Vector3 (casterLoc.x + Mathf.Sin (radian + bonusOffset) * 0.5f, 0f, casterLoc.z + Mathf.Cos (radian + bonusOffset) * 0.5f);

			shootLoc.y = this.gameScene.getGroundHeightFromLocation (shootLoc) + 0.9f;

			// Angle from the shot point back to the caster, plus 180 to face outward. At yaw 90
			// the shot sits 0.5 along +X, atan2(-0.5, 0) gives -90, and adding 180 gives 90.
			float targetLocAngle = Mathf.Rad2Deg * Mathf.Atan2 (casterLoc.x - shootLoc.x, casterLoc.z - shootLoc.z);

			targetLocAngle += 180;

			GameObject wind = (GameObject)GameObject.Instantiate(this.magicShotVFXPrefab);
			wind.transform.position = shootLoc;
			wind.transform.rotation = Quaternion.Euler (0, targetLocAngle, 0);

			wind.GetComponent<ProjectileShooter> ().shootProjectile (movSpeed, proScale);

			this.activeMagicProjectiles.Add (wind);

		}

	}

	protected override void Update () {
		
		base.Update ();

		if (!this.targetPlayer)
			return;

		// Iterates a copy because hits remove entries from the list during the loop.
		GameObject[] windArray = this.activeMagicProjectiles.ToArray ();

		foreach (GameObject wind in windArray) {

			if (wind != null) {

				if (Extensions.ReturnXZLengthFromVectors (wind.transform.position, this.targetPlayer.getLocationFromPhysicsBodyCenter ()) < 0.75f) {

					this.attackDidHitTargetPlayer (1);

					wind.GetComponent<ProjectileShooter> ().activateProjectileImpact ();

					this.activeMagicProjectiles.Remove (wind);

				}

			}

		}

	}

}
