/*
 * Drives a player character through a five-step attack combo. Each frame, Update polls attack
 * input and advances the combo counter and the animator integer. While attacking, it also applies
 * slower movement and eased rotation, each only when the matching allow flag is on.
 * activateAttackVisualEffects spawns each step's objects and gives every one a hit callback that
 * routes into attackComboDidHitEnemyWithAttackNumber. That method scales damage, applies
 * knockback, spawns hit effects and shakes the camera. Hits are also found by a distance test in
 * checkIfHitEnemyWithComboAttackNumber and by a throttled bounds test in checkIfRayCollided, which
 * dereferences activeRay and so needs a ray to have been spawned first.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlyingMage : MainPlayerCharacter {

	public GameObject hitVFX;
	public GameObject atkProjectile;
	public GameObject kickVFX;
	public GameObject gravityBall;
	public GameObject energyRay;
	public GameObject skyShot;

	private List<GameObject> activeProjectiles = new List<GameObject>();
	/// <summary>
	/// Latest energy ray from step 2 or 5; read by checkIfRayCollided and by the delayed
	/// unparenting in step 5.
	/// </summary>
	private GameObject activeRay;

	/// <summary>
	/// Seconds accumulated since the last ray check; when it reaches intervalReq, that call resets
	/// it and runs the check.
	/// </summary>
	private float timer;
	private float intervalReq = 0.1f;

	/// <summary>
	/// Fraction passed to Quaternion.Slerp each frame while rotating during an attack: 0.02
	/// normally, 0.1 after allowMuchRotateWhileAttack.
	/// </summary>
	private float rotLerp = 0.02f;

	/// <summary>
	/// Set from int arguments, where any value above zero means true.
	/// </summary>
	private bool moveWhileAtk;
	private bool rotateWhileAtk;

	protected override void Start ()
	{
		base.Start ();

		// After step 5, activateStandardAttackCombo wraps the counter back to step 1.
		attackComboHitCount = 5;
		movementSpeed = 6.0f;

		// The weapon is drawn at start unless the character is in preview mode without
		// weaponAlwaysInHand.
		if (!isInPreviewMode || weaponAlwaysInHand){
			unsheathWeapon();
		}
	}

	public void toggleWeaponSheath(){
		
		if (weaponSheathed){
			unsheathWeapon();
		}else{
			sheathWeapon();
		}
	}

	public override void activateAttackVisualEffects(int atkNumber){

		Vector3 selfLoc = this.getLocationFromPhysicsBodyCenter ();

		//throw projectile
		if (atkNumber == 1){
			
			// Yaw in radians; sin feeds x and cos feeds z, so yaw 0 points along +z.
			float angleInRad = (this.transform.rotation.eulerAngles.y) * Mathf.Deg2Rad;

			// Fires a fan of three projectiles: straight ahead, 25 degrees to one side and 25 to
			// the other.
			for (int projIter = 0 ; projIter < 3 ; projIter += 1) {
				
				float angleOffsetInRad = 0;
				if (projIter == 1){
					angleOffsetInRad = -(25*Mathf.Deg2Rad);
				}
				if (projIter == 2){
					angleOffsetInRad = (25*Mathf.Deg2Rad);
				}
				
				//calculate projectile path
				float startDis = 1.2f;
				// Spawn point sits 1.2 units from the body centre along the fan direction; with
				// yaw 0 and a +25 degree offset that is x+0.51, z+1.09.
				Vector3 startLoc = new Vector3(selfLoc.x+(Mathf.Sin(angleInRad+angleOffsetInRad)*startDis), selfLoc.y, selfLoc.z+(Mathf.Cos(angleInRad+angleOffsetInRad)*startDis));
				startLoc.y = gameScene.getGroundHeightFromLocation (startLoc) + 1.5f;
				
				//calculate direction to fire
				float angleToFaceOpponent = 57.2957795f * Mathf.Atan2 (selfLoc.x-startLoc.x,  selfLoc.z-startLoc.z);
				angleToFaceOpponent += 180; //reverse direction
				
				GameObject proj = GameObject.Instantiate (atkProjectile);
				proj.transform.position = startLoc;
				proj.transform.rotation = Quaternion.Euler (new Vector3 (0, angleToFaceOpponent, 0));
				
				//register callback function
				BattleDamageTriggerProjectile bScript = proj.GetComponent<BattleDamageTriggerProjectile>();
				bScript.callbackOnHit = (GamePlayer hitPlayer) => {this.attackComboDidHitEnemyWithAttackNumber(hitPlayer, 1);};
				
			}
		}

		if (atkNumber == 2){
			
			activeRay = null;
			activeRay = GameObject.Instantiate (energyRay);
			placeObjectInFront(activeRay, 0.6f, true, 1.6f);
					
			//register callback function
			BattleDamageTriggerObject bScript = activeRay.GetComponent<BattleDamageTriggerObject>();
			bScript.activeTime = 0.4f;
			bScript.callbackOnHit = (GamePlayer hitPlayer) => {this.attackComboDidHitEnemyWithAttackNumber(hitPlayer, 2);};
		}

		if (atkNumber == 3){
			// Four sky shots at 2.1, 4.15, 6.2 and 8.25 units ahead, spawned 0.1 s apart. startDis
			// is declared inside the loop, so each closure keeps its own distance.
			for (int objIter = 0 ; objIter < 4 ; objIter += 1) {
				float startDis = 2.1f + (objIter*2.05f);
				StartCoroutine (Extensions.DelayWithDurationAndCallback (objIter*0.1f, () => {
					
					// Facing is read when the delayed callback runs, but selfLoc is the centre
					// captured when the attack started.
					float angleInRad = (this.transform.rotation.eulerAngles.y) * Mathf.Deg2Rad;
					Vector3 gameObjLoc = new Vector3(selfLoc.x+(Mathf.Sin(angleInRad)*startDis), selfLoc.y, selfLoc.z+(Mathf.Cos(angleInRad)*startDis));
					gameObjLoc.y = gameScene.getGroundHeightFromLocation (gameObjLoc);
										
					GameObject gObj = GameObject.Instantiate (skyShot);
					gObj.transform.position = gameObjLoc;
					
					BattleDamageTriggerObject bScript = gObj.GetComponent<BattleDamageTriggerObject>();
					bScript.callbackOnHit = (GamePlayer hitPlayer) => {this.attackComboDidHitEnemyWithAttackNumber(hitPlayer, 3);};
				}));
			}
		}

		if (atkNumber == 4){

			GameObject kick = GameObject.Instantiate (gravityBall);
			placeObjectInFront(kick, 3f, true, 1.2f);

			BattleDamageTriggerObject bScript = kick.GetComponent<BattleDamageTriggerObject>();
			bScript.callbackOnHit = (GamePlayer hitPlayer) => {this.attackComboDidHitEnemyWithAttackNumber(hitPlayer, 4);};
		}

		if (atkNumber == 5){

			// A larger ray, parented to the character so it follows it for 0.4 s, then detached in
			// place.
			activeRay = null;
			activeRay = GameObject.Instantiate (energyRay);
			placeObjectInFront(activeRay, 0.5f, true, 1.7f);
			activeRay.transform.SetParent (this.transform, true);
					
			//register callback function
			BattleDamageTriggerObject bScript = activeRay.GetComponent<BattleDamageTriggerObject>();
			bScript.activeTime = 0.5f;
			bScript.callbackOnHit = (GamePlayer hitPlayer) => {this.attackComboDidHitEnemyWithAttackNumber(hitPlayer, 5);};

			// This step's sound comes from attackAnimationStateEntered instead of the ray's own
			// PlayAudio component.
			PlayAudio pAudio = activeRay.GetComponent<PlayAudio>();
			pAudio.enabled = false;

			float scaleAmt = 1.5f;
			// Only x and y grow by 1.5; z keeps its length.
			activeRay.transform.localScale = new Vector3(activeRay.transform.localScale.x*scaleAmt, activeRay.transform.localScale.y*scaleAmt, activeRay.transform.localScale.z);

			StartCoroutine (Extensions.DelayWithDurationAndCallback (0.4f, () => {
				// The ray may already be destroyed by the time the delay ends.
				if (activeRay != null){
					activeRay.transform.SetParent (null, true);
				}
			}));

			//push backwards
			StartCoroutine( physicsCharacterController.MoveCharacterOverTime(getLocationFromPhysicsBodyCenter(), (getLocationFromPhysicsBodyCenter() + (this.transform.forward*-2.0f)), 0.35f));
		}
	}

	public override void attackAnimationStateEntered(int atkNumber){
		base.attackAnimationStateEntered (atkNumber);

		if (atkNumber == 5){
			AudioController.Play ("FM_Atk_5");
		}
	}

	private void attackComboDidHitEnemyWithAttackNumber (GamePlayer gPlyr, int atkNumber){

		// An immune target gets no damage, knockback, hit effect or camera shake.
		if (gPlyr.isImmuneToDamage){
			return;
		}

		//lower damage
		int pDamage = this.attackDamage;
		if (atkNumber == 2 || atkNumber == 5){
			pDamage = (int)(pDamage / 3.0f);
		}
		if (atkNumber == 3){
			pDamage = (int)(pDamage / 2.0f);
		}
		if (atkNumber == 4){
			pDamage = (int)(pDamage / 2.5f);
		}

		// Knockback depends on this result, but the hit effect and camera shake below run either
		// way.
		bool kode = gPlyr.sufferDamageFromGamePlayer(this, pDamage);

		//dont update knockback if player should not suffer damage
		if (kode){
			if (atkNumber == 1){
				gPlyr.activateKnockBack (GamePlayerKnockBackType.kKnockBackTypeDefault, 0.5f);
			}
			if (atkNumber == 2){
				gPlyr.activateKnockBack (GamePlayerKnockBackType.kKnockBackTypeDefault, 0.5f);
			}
			if (atkNumber == 3){
				gPlyr.activateKnockBack (GamePlayerKnockBackType.kKnockBackTypeDefault, 0.5f);
			}
			if (atkNumber == 4){
				// Step 4 passes 0.0 where every other step passes 0.5.
				gPlyr.activateKnockBack (GamePlayerKnockBackType.kKnockBackTypeDefault, 0.0f);
			}
			if (atkNumber == 5){
				gPlyr.activateKnockBack (GamePlayerKnockBackType.kKnockBackTypeDefault, 0.5f);
			}
		}

		//apply hit vfx on gameplayer position
		GameObject vfx = GameObject.Instantiate (hitVFX);
		vfx.transform.position = gPlyr.getLocationFromPhysicsBodyCenter();

		//shake camera
		gameScene.playerCamera.activateAttackHitShake ();
	}

	public void checkIfRayCollided(){

		// Throttles ray checks to roughly every intervalReq seconds, plus one frame.
		if (timer >= intervalReq){
			timer = 0;
		}else{
			timer += Time.deltaTime;
			return;
		}

		Collider rayCollider = activeRay.GetComponent<Collider>();

		// Iterates an array copy of the enemy team rather than the live collection.
		Monster[] monstersInLevel = gameScene.enemyTeam.ToArray();
		for (int i = 0 ; i < monstersInLevel.Length; i++){
			Monster monsterObj = monstersInLevel[i];

			Bounds monsterObjBounds = monsterObj.physicsCharacterController.bounds;
			if (rayCollider.bounds.Intersects(monsterObjBounds)){
				// Before the final combo step the hit counts as step 2, otherwise as step 5; both
				// divide damage by 3.
				this.attackComboDidHitEnemyWithAttackNumber(monsterObj, this.attackComboHitNumber < 5 ? 2 : 5);
			}
		}

		//check break platform
		AttackableObject[] attObjectsInLevel = gameScene.stageAttackableObjects.ToArray();
		for (int i = 0 ; i < attObjectsInLevel.Length; i++){
			AttackableObject attObj = attObjectsInLevel[i];
			
			Collider attObjCollider = attObj.GetComponent<Collider>();
			
			Bounds monsterObjBounds = attObjCollider.bounds;
			if (rayCollider.bounds.Intersects(monsterObjBounds)){
				// Stage objects take the full attackDamage, unscaled.
				attObj.sufferDamageFromGamePlayer (this, this.attackDamage);
			}
		}
	}

	public override void checkIfHitEnemyWithComboAttackNumber(int atkNumber){

		//to estimate the attack range for all combo
		float angleInRad = (Mathf.Deg2Rad * this.transform.rotation.eulerAngles.y);
		float detectionRadius = 1.3f;
		float detectionMargin = 1.75f;
		if (atkNumber == 4){
			detectionRadius = 1.0f;
			detectionMargin = 2.25f;
		}

		Vector3 monsterDetectionLoc = new Vector3(this.transform.position.x+(Mathf.Sin(angleInRad)*detectionRadius), 0, this.transform.position.z+(Mathf.Cos(angleInRad)*detectionRadius));

		Monster[] monstersInLevel = gameScene.enemyTeam.ToArray();
		for (int i = 0 ; i < monstersInLevel.Length; i++){

			Monster monsterObj = monstersInLevel[i];

			float length = Extensions.ReturnXZLengthFromVectors (monsterDetectionLoc, monsterObj.transform.position);
			if (length < detectionMargin){
				this.attackComboDidHitEnemyWithAttackNumber(monsterObj, atkNumber);
			}
		}

		//check break platform
		AttackableObject[] attObjectsInLevel = gameScene.stageAttackableObjects.ToArray();
		for (int i = 0 ; i < attObjectsInLevel.Length; i++){
			AttackableObject attObj = attObjectsInLevel[i];

			float length = Extensions.ReturnXZLengthFromVectors (monsterDetectionLoc, attObj.transform.position);
			if (length < detectionMargin){
				attObj.sufferDamageFromGamePlayer(this, attackDamage);
			}
		}
	}
	
	public override void cancelAttackCombo(){
		base.cancelAttackCombo ();

		// Root motion is switched on for combo steps in activateStandardAttackCombo and off again
		// here.
		if (animController.applyRootMotion){
			animController.applyRootMotion = false;
		}
	}

	protected override void activateStandardAttackCombo(){
		// The base call runs even when the player is dead, because the dead check comes after it.
		base.activateStandardAttackCombo ();

		//dont allow attack if player is dead
		if (gamePlayerIsDead){
			return;
		}

		//activate root motion
		if (!animController.applyRootMotion){
			animController.applyRootMotion = true;
		}

		// Pending idle-return or combo-cancel invokes would otherwise end the new step early.
		if (this.IsInvoking("activateReturnToIdle")){
			this.CancelInvoke("activateReturnToIdle");
		}
		if (this.IsInvoking("cancelAttackComboContinuation")){
			this.CancelInvoke("cancelAttackComboContinuation");
		}

		// With 5 steps the counter runs 1 through 5, then resets to 0 and increments to 1.
		if (attackComboHitNumber >= attackComboHitCount){
			attackComboHitNumber = 0;
		}

		attackComboHitNumber += 1;

		//update player setting
		configurePlayerBeforeComboAttack ();

		//set player to attacking mode
		currentPlayerState = PlayerState.kPlayerStateAttacking;

		//update animator
		animController.SetInteger("AttackComboAnim",attackComboHitNumber);

		//unsheath weapon
		if (attackComboHitNumber > 1){
			if (weaponSheathed){
				unsheathWeapon();
			}
		}
	}

	public void allowMoveWhileAttack(int b){
		moveWhileAtk = b > 0;
	}

	public void allowRotateWhileAttack(int b){
		rotateWhileAtk = b > 0;
		// Resets the lerp to the slow value; allowMuchRotateWhileAttack relies on calling this
		// first and then overriding it.
		rotLerp = 0.02f;
	}
	
	public void allowMuchRotateWhileAttack(int b){
		allowRotateWhileAttack (b);
		rotLerp = 0.1f;
	}

	protected override void Update (){
		
		//update attack input
		if (isAllowedToAttack()){
			activateStandardAttackCombo();
		}

		if (currentPlayerState == PlayerState.kPlayerStateAttacking){

			//get cc stick input
			Vector3 movementVector = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), 0, CnControls.CnInputManager.GetAxis("Vertical"));

			if (moveWhileAtk){
	
				if (movementVector.x != 0 || movementVector.z != 0){
					
					//reduce movement speed
					float movementSpd = this.movementSpeed/1.5f;
					
					//apply input to movement vector
					movementVector = movementVector.normalized*Time.deltaTime*movementSpd;
					
					//apply movement through character controller
					physicsCharacterController.Move (movementVector);
				}
			}
		
			if (rotateWhileAtk){
			
				if (movementVector.x != 0 || movementVector.z != 0){
					
					//smoothly rotate character towards new direction
					float testLerp = rotLerp;
					// Atan2 gives -180 to 180 degrees, and the added 360 plus wrap maps this to
					// the range above 0 up to 360; an input of (-1, 0) gives 270.
					float xyAngleForActual = (57.2957795f*Mathf.Atan2(movementVector.x, movementVector.z)) + 360; 
					if (xyAngleForActual > 360){
						xyAngleForActual -= 360;
					}
					
					// (0, sin(θ/2), 0, cos(θ/2)) is a rotation of θ about the y axis.
					float sinYaw = Mathf.Sin(0.5f*(Mathf.Deg2Rad*xyAngleForActual));
					float cosYaw = Mathf.Cos(0.5f*(Mathf.Deg2Rad*xyAngleForActual));
					
					Quaternion orGet = this.transform.rotation;
					Quaternion newOrGet = new Quaternion(0, sinYaw, 0, cosYaw);
					
					// A fixed fraction per frame, so the turn speed depends on frame rate; 0.02
					// covers 2% of the remaining angle each frame.
					this.transform.rotation = Quaternion.Slerp(orGet, newOrGet, testLerp);
				}
			}
		}

		//execute base func
		base.Update ();
	}
}
