/*
 * Drives a five-hit dual-wield combo for the rogue player and the rotating slash projectile its
 * fifth hit throws. Update starts combo steps when attacking is allowed and, each frame, checks
 * every live projectile against every enemy. Animation callbacks draw preset slash trails, play
 * sounds, lunge the character forward and test melee hits in a circle ahead of it. Projectiles are
 * created in activateAttackVisualEffects and kept in activeProjectiles until Unity destroys them,
 * at which point Update drops them. findMonsterToAutoTarget picks the enemy nearest a point ahead
 * of the character.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensionMethods;

public class RogueAssassin : MainPlayerCharacter
{
    public GameObject slashHitVFX;

	public GameObject rotatingSlashVFX;
	public GameObject atkChargeUpVFX;

	List<GameObject> activeProjectiles = new List<GameObject>();

	protected override void Awake ()
	{
		Debug.Log ("Rogue assassin awake");

		// duel weilding
		hasDuelWieldWeapons = true;
		weaponAlwaysInHand = true;

		// The two flags above are set before this call, so they are already in place while base
		// Awake runs.
		base.Awake ();

		// Set after base.Awake so it overrides any value the base gives it; the combo then runs 1
		// to 5.
		attackComboHitCount = 5;
	}

	protected override void Start ()
	{
		base.Start ();
	}

	public void toggleWeaponSheath()
	{
		if (weaponSheathed) {
			unsheathWeapon ();
		} else {
			sheathWeapon ();
		}
	}

	public override void activateAttackVisualEffects(int atkNumber)
	{
		// differences in charcter slash trail
		if (atkNumber <= 5) {
			// Every step from 1 to 5 maps to the preset trail of the same number on the attached
			// SlashTrailVFXGenerator.
			SlashTrailVFXGenerator trailGen = GetComponent<SlashTrailVFXGenerator> ();
			trailGen.activateSlashTrailVFXFromPresetNum (atkNumber);
		}

		// combo 5 visual effect: projectile
		if (atkNumber == 5) {
			float atkProjectileDis = 8f;
			float atkOffsetDis = 0.8f;

			float atkProjectileDur = 1.20f;

			float ang = transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
			Vector3 loc = getLocationFromPhysicsBodyCenter ();
			// The spawn point sits 0.8 ahead of the body centre. Its height of 1.0 is only a first
			// value, replaced below by the ground height there plus 0.92.
			Vector3 startLoc = new Vector3 (loc.x + Mathf.Sin (ang) * atkOffsetDis, 1.0f, loc.z + Mathf.Cos (ang) * atkOffsetDis);
			startLoc.y = gameScene.getGroundHeightFromLocation (startLoc) + 0.92f;

			// After a 0.2 s delay the projectile is spawned facing the character's yaw and sent 8
			// units over 1.2 s. Adding it to activeProjectiles is what lets Update apply its
			// damage.
			StartCoroutine (Extensions.DelayWithDurationAndCallback(0.20f, ()=>{
				GameObject rotatingAtk = (GameObject)GameObject.Instantiate(rotatingSlashVFX);
				rotatingAtk.transform.position = startLoc;
				rotatingAtk.transform.rotation = Quaternion.Euler(new Vector3(0f, ang * Mathf.Rad2Deg, 0f));
		
				// move at dest point
				rotatingAtk.GetComponent<ProjectileShooter> ().shootProjectile (atkProjectileDis, atkProjectileDur);

				// track active projectiles
				activeProjectiles.Add(rotatingAtk);
			}));
		}

		// sound effect
		string soundEffectName = "RA_ComboAtk_" + atkNumber;
		AudioController.Play (soundEffectName);
	}

	void attackComboDidHitEnemyWithAttackNumber(Monster mon, int atkNumber)
	{
		// if oponent is immuned, skip
		if (mon.isImmuneToDamage) {
			return;
		}

		bool didSufferDamage = mon.sufferDamageFromGamePlayer(this, attackDamage);
		if (didSufferDamage) {
			mon.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeDefault, 0.5f);
		}

		// check for hit VFX
		Vector3 soundLoc = mon.getLocationFromPhysicsBodyCenter();

		GameObject atkHitVFX = (GameObject)GameObject.Instantiate (slashHitVFX);
		atkHitVFX.transform.position = mon.getLocationFromPhysicsBodyCenter ();

		gameScene.playerCamera.activateAttackHitShake ();
	}

	public override void checkIfHitEnemyWithComboAttackNumber(int atkNumber)
	{
		float ang = Mathf.Deg2Rad * transform.rotation.eulerAngles.y;

		float attackOffsetDistance = 1.2f;
		float targetAttackWithinRange = 1.75f;

		// Step 5 pushes the circle centre from 1.2 to 1.4 ahead; the radius stays 1.75.
		if (atkNumber == 5) {
			attackOffsetDistance = 1.4f;
			targetAttackWithinRange = 1.75f;
		}

		Vector3 attackStartLocation = new Vector3 (transform.position.x + Mathf.Sin(ang) * attackOffsetDistance, 0f , transform.position.z + Mathf.Cos(ang) * attackOffsetDistance);

		//check if there are monsters within distance
		foreach (Monster m in gameScene.enemyTeam.ToArray()) {
			if (attackStartLocation.ReturnXZLengthFromVectors (m.transform.position) < targetAttackWithinRange) {
				attackComboDidHitEnemyWithAttackNumber(m, atkNumber);
			}
		}

		//check breakable objects
		foreach (AttackableObject attackObj in gameScene.stageAttackableObjects.ToArray()) {
			if (attackStartLocation.ReturnXZLengthFromVectors(attackObj.transform.position) < targetAttackWithinRange) {
				attackObj.sufferDamageFromGamePlayer(this, attackDamage);
			}
		}
	}

	protected override void activateStandardAttackCombo()
	{
		base.activateStandardAttackCombo (); // pass to super if we're using this code anywhere for anything

		if (gamePlayerIsDead) {
			return;
		}

		if (IsInvoking ("activateReturnToIdle")) {
			CancelInvoke ("activateReturnToIdle");
		}

		if (IsInvoking ("cancelAttackComboContinuation")) {
			CancelInvoke ("cancelAttackComboContinuation");
		}

		// Wraps against attackComboHitCount, so with 5 the steps run 1 to 5 and a call after step
		// 5 restarts at 1.
		if (attackComboHitNumber >= attackComboHitCount) {
			attackComboHitNumber = 0;
		}

		attackComboHitNumber++;

		configurePlayerBeforeComboAttack ();

		currentPlayerState = PlayerState.kPlayerStateAttacking;
		animController.SetInteger ("AttackComboAnim", attackComboHitNumber);

		if ((attackComboHitNumber > 1) && weaponSheathed) {
			unsheathWeapon ();
		}
	}

	public void activateComboAtk1Movement(int strikeNum)
	{
		Vector3 loc = getLocationFromPhysicsBodyCenter();
		float ang = transform.rotation.eulerAngles.y * Mathf.Deg2Rad;

		float moveAmountDis = 0.75f;
		float atkMoveDur = 0.06f;

		// special for first attack to allow targeting 'across diagonals'
		if (strikeNum == 1 && targetPlayer != null) {
			float targetDis = (Vector3.Distance (loc, targetPlayer.getLocationFromPhysicsBodyCenter()));
			if (targetDis > 2.5f) {
				// Strike 1 at a target more than 2.5 away lunges across the gap between the two
				// bodies instead. At 4.0 apart with radii 0.5 and 0.5 it moves 3.0, and never less
				// than 0.75.
				moveAmountDis = Mathf.Max (moveAmountDis, (targetDis - physicsBodyRadius - targetPlayer.physicsBodyRadius));
			}
		}

		// second attack: stays more to one location
		if (strikeNum == 2) {
			moveAmountDis = 0.7f;
		}

		// The end point lies along the facing direction at the same height, and
		// MoveCharacterOverTime carries the controller there over 0.06 s.
		Vector3 endLoc = new Vector3 (loc.x + Mathf.Sin (ang) * moveAmountDis, loc.y, loc.z + Mathf.Cos (ang) * moveAmountDis);

		StartCoroutine (Extensions.MoveCharacterOverTime (physicsCharacterController, loc, endLoc, atkMoveDur));
	}

	// check for monster auto target any time the character is not moving
	public override Monster findMonsterToAutoTarget()
	{
		// DUMB AUTO TARGET - project hitbox and find monster within...
		Monster retMonsterTarget = null;

		float ang = Mathf.Deg2Rad * transform.rotation.eulerAngles.y;

		// The probe circle, radius 2.5 centred 2.0 ahead, reaches further than the melee circles.
		// The monster nearest its centre wins, and null means none is in range.
		float attackOffsetDistance = 2.0f;
		float targetAttackWithinRange = 2.5f;

		Vector3 attackStartLocation = new Vector3 (transform.position.x + Mathf.Sin(ang) * attackOffsetDistance, 0f , transform.position.z + Mathf.Cos(ang) * attackOffsetDistance);

		//check if there are monsters within distance
		foreach (Monster m in gameScene.enemyTeam) {
			if (attackStartLocation.ReturnXZLengthFromVectors (m.transform.position) < targetAttackWithinRange) {

				// dumb check
				if (!retMonsterTarget) {
					retMonsterTarget = m;
				} else if (attackStartLocation.ReturnXZLengthFromVectors (m.transform.position) < attackStartLocation.ReturnXZLengthFromVectors (retMonsterTarget.transform.position)) {
					retMonsterTarget = m;
				}
			}
		}

		return retMonsterTarget;
	}

    protected override void Update ()
	{
		if (isAllowedToAttack ()) {
			activateStandardAttackCombo ();
		}

		// update active 'rotating slash' projectiles
		foreach (GameObject proj in activeProjectiles.ToArray()) {
			// A destroyed projectile compares equal to null through Unity's overloaded operator.
			// It can be removed mid-loop because the loop walks a copy.
			if (proj != null) {
				// check if hit character
				ProjectileShooter projShooter = proj.GetComponent<ProjectileShooter> ();
				foreach (Monster mon in gameScene.enemyTeam.ToArray()) {
					// check if projectile did collide
					if (projShooter.checkIfCollidedWithGamePlayer (mon)) {
	
						// test damage
						bool didHitMonster = mon.sufferDamageFromGamePlayer (this, attackDamage);
						// Only monsters that actually took damage are recorded on the projectile,
						// while the impact effect fires on every reported collision.
						if (didHitMonster) {
							projShooter.addGamePlayerHitByProjectile (mon);
							mon.activateKnockBack (GamePlayerKnockBackType.kKnockBackTypeDefault, 0.5f);
						}

						projShooter.activateProjectileImpactOnGamePlayer (mon);
					}
				}
			} else {
				// remove item from list
				activeProjectiles.Remove(proj);
			}
		}
			
		// Sound FX
		if (currentPlayerState == PlayerState.kPlayerStateRunning) {
			AudioController.Play ("PlayerRunningFootsteps");
		}

		base.Update ();
	}
}
