/*
 * Drives a four-hit sword combo for the ninja player. Update starts a combo step whenever
 * attacking is allowed, and the step number picks the animation. Animation callbacks then draw
 * slash trails, play sounds and test for hits in a circle ahead of the character. Hits damage
 * monsters and breakable stage objects, spawn hit effects and shake the camera. The slash trail
 * helper is built in Start, so trail effects rely on Start having run.
 */
using UnityEngine;
using ExtensionMethods;

public class NinjaCharacter : MainPlayerCharacter
{
	SlashTrailEffect slashTrailMaker;

	public GameObject slashHitVFX;

	protected override void Start ()
	{
		base.Start ();

		slashTrailMaker = new SlashTrailEffect (transform);
		slashTrailMaker. slashTrailType = SlashTrailEffectType.kSlashTrailEffectTypeNinjaCharacterTrail;
	}

	/// <summary>
	/// Each combo step overrides the default trail placement, angles, size and duration. Size is
	/// then scaled by verticalMod, so step 1 draws at 1.4 × 1.12 = 1.568.
	/// </summary>
	public override void activateAttackVisualEffects(int atkNumber)
	{
		float zOffset = 0.08f;
		Vector3 targetLoc = new Vector3 (0f, 0.03f, zOffset); 
		float dur = 0.18f;
		float tiltAngle = 54f;
		float verticalAngle = 0f;
		float size = 1.4f;

		float verticalMod = 1.12f;
		float distanceMod = 1.0f;

		if (atkNumber == 2) {
			targetLoc = new Vector3 (-0f, 0.02f, zOffset); 
			tiltAngle = -170f;
			verticalAngle = -25f;

			size = 1.65f;
		}

		if (atkNumber == 3) {
			targetLoc = new Vector3 (0f, 0.02f, zOffset); 
			tiltAngle = 120f;
			verticalAngle = 0;

			size = 1.4f;
		}

		if (atkNumber == 4) {
			zOffset = 0.01f;
			dur = 0.22f;
			targetLoc = new Vector3 (0f, 0.02f, zOffset); 
			tiltAngle = -180f;
			verticalAngle = 45f;

			size = 1.6f;
		}

		size *= verticalMod;
		targetLoc = new Vector3 (targetLoc.x, targetLoc.y, targetLoc.z * distanceMod);

		if (isCurrentlyInAttackAnimation ()) {
			if (atkNumber < 4) {
				slashTrailMaker.activateGlobalSlashTrailWithParams (targetLoc, dur, tiltAngle, verticalAngle, size);
			} else {
				// create multiple effects for 'aura shine;' start each one in time delay
				float timerOffset = 0f;
				// Step 4 schedules six trails 0.05 s apart, and the callbacks share the captured
				// targetLoc, dur and verticalAngle, so each one builds on the last. The first
				// draws with dur 0.20 and vertical angle 45, the second with 0.18 and -60, and the
				// third with 0.16 and -165.
				for (int i = 0; i < 6; i++) {
					float pauseDur = i * 0.050f;
					StartCoroutine (Extensions.DelayWithDurationAndCallback(pauseDur, ()=>{
						targetLoc.y += 0.002f;
						dur -= 0.020f;
						slashTrailMaker.activateSlashTrailWithParams(targetLoc, dur, tiltAngle+timerOffset, verticalAngle, size);
						verticalAngle -= 105f;
					}));
				}
			}
		}

		// Step 4 plays no sound here; its sound plays when its animation state is entered.
		if (atkNumber < 4) {
			string soundEffectName = "BM_ComboAtk_" + atkNumber;
			AudioController.Play (soundEffectName);
		}
	}

	void attackComboDidHitEnemyWithAttackNumber(Monster mon, int atkNumber)
	{
		// if oponent is immuned, skip
		if (mon.isImmuneToDamage) {
			return;
		}

		// Knockback only follows damage that landed, but the hit effect and camera shake play for
		// any non-immune monster in range.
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

		float attackOffsetDistance = 1.3f;
		float targetAttackWithinRange = 1.75f;

		// Step 4 tests a wider circle, radius 2.25 centred 1.0 ahead, instead of radius 1.75
		// centred 1.3 ahead.
		if (atkNumber == 4) {
			attackOffsetDistance = 1.0f;
			targetAttackWithinRange = 2.25f;
		}

		// The circle centre lies along the facing direction at ground level. Both loops below walk
		// copies of their lists, so entries removed while damage is handled do not break the
		// enumeration.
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

	public override void attackAnimationStateEntered(int atkNumber)
	{
		base.attackAnimationStateEntered (atkNumber);

		if (atkNumber == 4) {
			AudioController.Play ("BM_ComboAtk_4");
		}
	}

	protected override void activateStandardAttackCombo()
	{
		base.activateStandardAttackCombo (); // pass to super if we're using this code anywhere for anything

		if (gamePlayerIsDead) {
			return;
		}

		// ninja character doesn't have the E_1 attack, or as many combos; modify combo counts here
		if (IsInvoking ("activateReturnToIdle")) {
			CancelInvoke ("activateReturnToIdle");
		}

		if (IsInvoking ("cancelAttackComboContinuation")) {
			CancelInvoke ("cancelAttackComboContinuation");
		}

		// sword combos
		if (attackComboHitNumber >= 4) {
			// Wraps the step count so the combo runs 1 to 4: after step 4, the next call sets it
			// to 0 and then to 1.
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


    protected override void Update ()
	{
		if (isAllowedToAttack ()) {
			activateStandardAttackCombo ();
		}
			
		if (currentPlayerState == PlayerState.kPlayerStateRunning) {
			AudioController.Play ("PlayerRunningFootsteps");
		}

		base.Update ();
	}
}
