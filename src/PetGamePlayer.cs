/*
 * Drives an allied pet that follows the main player when no non-trap enemies remain and otherwise
 * hunts the nearest enemy, using skills, a melee attack and ring-sampled repositioning.
 * FixedUpdate is the decision loop: it reads the gating predicates (isAllowedToAttack,
 * isAllowedToRun, isAllowedToActivateSkill), picks a destination with
 * searchAndMoveToAvailableLocationNearTargetPlayer, and steps toward it with
 * runTowardsTargetPlayer while isPathfinding is set. Update counts down the attack cooldown and
 * applies target refreshes deferred during an attack. The petPlayerState and attackingState
 * setters keep animator flags in step and ignore writes once the pet is dead.
 * spawnGamePlayerAtLocation must run before the pet acts, since it enables movement and starts the
 * once-per-second target search.
 */
using UnityEngine;

public class PetGamePlayer : GamePlayer {

	public PetPlayerState _petPlayerState;

	public bool isAllowedToMove;
	public bool isAllowedToRotate;
	public bool isPathfinding;
	public Vector3 manualTargetLocation;

	public PetPlayerAttackState _attackingState;
	
	protected float rangeRequiredForAttack;
	protected float attackCooldownDuration;
	protected float attackCooldownTimer;

	protected bool updateTargetPlayerWhenPossible;
	[System.NonSerialized]
	public bool[] queueSkillForActivation = new bool[4];
	public PetPlayerSkill[] playerActiveSkills;

	[System.NonSerialized]
	public GameObject activeGroundRingVFX;
	[System.NonSerialized]
	public PetCharacterProfile petProfile;

	/// <summary>
	/// XZ radius around the main player inside which a following pet stops and idles, and the ring
	/// distance used when searching for a spot near the player.
	/// </summary>
	private float petMaxIdleDistanceFromPlayer = 2.0f;

	/// <summary>
	/// Default stats are placeholders that setPetProfile overwrites. Preview instances skip the
	/// state and cooldown setup. The cooldown timer starts equal to the duration so the first
	/// attack is not delayed. Speed is rolled per instance in the range 3.5 to 4.0.
	/// </summary>
	protected override void Awake() {
		base.Awake ();
		maxHealth = 1000;
		health = 100;
		attackDamage = 10;

		if(!isInPreviewMode) {
			isPathfinding = false;
			manualTargetLocation = new Vector3(0, 0, 0);
			petPlayerState = PetPlayerState.kPetPlayerStatePreparingToSpawn;
			attackCooldownDuration = 0.5f;
			attackCooldownTimer = attackCooldownDuration;
		}
		movementSpeed = Extensions.GetRandomFloatBetween(3.5f, 4.0f);
	}
	
	protected override void Start () {
		base.Start ();
		if(isInPreviewMode) {
			petPlayerState = PetPlayerState.kPetPlayerStateIdle;
			return;
		}
	}

	/// <summary>
	/// The two listeners are subscribed here and removed in OnDisable, so a disabled or destroyed
	/// pet stops receiving damage and death events.
	/// </summary>
	void OnEnable() {
		GamePlayerEventManager.Instance.gamePlayerDamageSufferedEvents += gamePlayerSufferedDmgEventListenerFunc;
		GamePlayerEventManager.Instance.gamePlayerDeathEvents += gamePlayerDiedEventListenerFunc;
	}
	
	void OnDisable() {
		// Disabling the object, as deathAnimationFinished does, also removes the ground ring
		// effect through this path.
		if(activeGroundRingVFX != null) {
			Destroy (activeGroundRingVFX);
		}
		GamePlayerEventManager.Instance.gamePlayerDamageSufferedEvents -= gamePlayerSufferedDmgEventListenerFunc;
		GamePlayerEventManager.Instance.gamePlayerDeathEvents -= gamePlayerDiedEventListenerFunc;
	}

	protected virtual void gamePlayerSufferedDmgEventListenerFunc(object sender, System.EventArgs ea) {
	}

	protected virtual void gamePlayerDiedEventListenerFunc(object sender, System.EventArgs ea) {

	}

	/// <summary>
	/// maxHealth is copied from the profile's health, so the pet always starts at full health.
	/// </summary>
	public void setPetProfile(PetCharacterProfile profile) {
		petProfile = profile;
		health = petProfile.health;
		maxHealth = health;
		attackDamage = profile.attack;
	}

	public override void spawnGamePlayerAtLocation(float spawnLocX, float spawnLocZ) {

		if(isInPreviewMode) {
			return;
		}

		// Spawn timeline: at 0 s the pet is placed, immune, and cannot move or turn while it fades
		// in; at 0.5 s it can turn, becomes vulnerable, gains its HUD and ring effect; at 1.0 s it
		// goes idle and may move.
		gameObject.SetActive(true);

		// The ground height at the spawn XZ is added to the current Y rather than replacing it.
		transform.position = new Vector3(spawnLocX,
										 transform.position.y + gameScene.getGroundHeightFromXZLoc(spawnLocX, spawnLocZ),
		                                 spawnLocZ);

		addPhysicsBodyToScene();

		petPlayerState = PetPlayerState.kPetPlayerStateSpawning;
		attackingState = PetPlayerAttackState.kPetPlayerAttackStateNotAttacking;
		transform.localRotation = gameScene.player.transform.localRotation;

		isAllowedToMove = false;
		isAllowedToRotate = false;
		isImmuneToDamage = true;
		
		fadeInGamePlayer(0.5f);
		
		StartCoroutine(Extensions.DelayWithDurationAndCallback(0.5f, () => {
			isAllowedToRotate = true;
			isImmuneToDamage = false;
			
			if(gameScene.inGameLayer != null) {
				gameScene.inGameLayer.addPetPlayerInfoHUD(this);
			}
			
			// The ring sits 0.1 above the ground at the spawn point; activateAttack and
			// runTowardsTargetPlayer move it along afterward.
			activeGroundRingVFX = Instantiate (gameScene.generalVFXPrefabRefs.petGroundRingVFX) as GameObject;
			activeGroundRingVFX.transform.position = new Vector3(transform.position.x, 
			                                                     (gameScene.getGroundHeightFromXZLoc(spawnLocX, spawnLocZ) + 0.1f),
			                                                     transform.position.z);
		}));
		
		StartCoroutine(Extensions.DelayWithDurationAndCallback(1.0f, () => {
			petPlayerState = PetPlayerState.kPetPlayerStateIdle;
			isAllowedToMove = true;
		}));
		
		attackCooldownTimer = attackCooldownDuration;
		
		// Target search first runs one second after spawn and repeats every second;
		// updateTargetPlayer postpones itself while the pet is mid-attack.
		InvokeRepeating("updateTargetPlayer", 1.0f, 1.0f);
	}

	public PetPlayerState petPlayerState {
		get {
			return _petPlayerState;
		}
		
		set {
			
			// Writes are ignored once gamePlayerIsDead is set, so callers that need the Dead or a
			// revived state must order the flag change around this assignment.
			if(gamePlayerIsDead) {
				return;
			}
			_petPlayerState = value;

			if(_petPlayerState == PetPlayerState.kPetPlayerStateIdle) {

				animController.SetBool("IsIdle", true);
			} else {
				animController.SetBool("IsIdle", false);
			}

			if(_petPlayerState == PetPlayerState.kPetPlayerStateRunning) {
				
				animController.SetBool("IsRunning", true);
			} else {
				animController.SetBool("IsRunning", false);
			}

			// Going inactive ends any running skill and clears the attack state, leaving the pet
			// idle-animated with no pending attack.
			if(_petPlayerState == PetPlayerState.kPetPlayerStateInactive) {
				foreach(PetPlayerSkill skill in playerActiveSkills) {
					if(skill.skillIsActive) {
						skill.finishSkillActivation();
					}
				}
				animController.SetBool("IsIdle", true);
				attackingState = PetPlayerAttackState.kPetPlayerAttackStateNotAttacking;
			}
		}
	}
	
	public PetPlayerAttackState attackingState {
		get {
			return _attackingState;
		}
		
		set {
			if(gamePlayerIsDead) {
				return;
			}
			_attackingState = value;
		}
	}
	
	/// <summary>
	/// A basic attack needs movement enabled, no attack in progress or cooling down, an Idle or
	/// Running state, and no active path; a cooling-down pet therefore cannot attack until Update
	/// clears the cooldown.
	/// </summary>
	public override bool isAllowedToAttack() {

		bool allowedAttack = false;
		
		if(isAllowedToMove) {
			if(attackingState == PetPlayerAttackState.kPetPlayerAttackStateNotAttacking &&
			   petPlayerState != PetPlayerState.kPetPlayerStateKnockBackFromAttack) {
				if(petPlayerState == PetPlayerState.kPetPlayerStateIdle ||
				   petPlayerState == PetPlayerState.kPetPlayerStateRunning) {
					if(!isPathfinding) {
						allowedAttack = true;
					}
				}
			}
		}
		
		return allowedAttack;
	}

	/// <summary>
	/// Unlike the attack check, running is still allowed while the attack cools down; only an
	/// attack in progress blocks it.
	/// </summary>
	public override bool isAllowedToRun() {
		
		bool alllowedMove = false;
		
		if(isAllowedToMove) {
			if(petPlayerState == PetPlayerState.kPetPlayerStateIdle ||
			   petPlayerState == PetPlayerState.kPetPlayerStateRunning) {
				if(attackingState != PetPlayerAttackState.kPetPlayerAttackStateIsAttacking) {
					alllowedMove = true;
				}
			}
		}
		
		return alllowedMove;
	}

	public override bool isAllowedToActivateSkill() {

		bool allowedSkillActivation = false;

		if(isAllowedToMove) {
			if(petPlayerState == PetPlayerState.kPetPlayerStateIdle ||
			   petPlayerState == PetPlayerState.kPetPlayerStateRunning) {
				if(attackingState != PetPlayerAttackState.kPetPlayerAttackStateIsAttacking) {
					allowedSkillActivation = true;
				}
			}
		}

		return allowedSkillActivation;
	}

	/// <summary>
	/// skillNum is 1-based: skill 2 uses index 1 and fires the animator trigger "TriggerSkill2".
	/// Starting a skill clears its queue slot and cancels pathfinding.
	/// </summary>
	protected virtual void activatePlayerSkillNumber(int skillNum) {

		if(!isAllowedToActivateSkill()) {
			return;
		}
		queueSkillForActivation[skillNum - 1] = false;
		isPathfinding = false;
		
		PetPlayerSkill skillToActivate = playerActiveSkills[skillNum - 1];
		skillToActivate.activateSkill ();
		
		animController.SetTrigger("TriggerSkill" + skillNum);
	}

	public override void playerSkillAnimationFinishedForSkillNumber(int skillNum) {

		// The finish notice is forwarded only while the state is UsingSkill and skillNum is within
		// the skill array.
		if(petPlayerState == PetPlayerState.kPetPlayerStateUsingSkill && playerActiveSkills.Length >= skillNum) {

			PetPlayerSkill skillFinished = playerActiveSkills[skillNum - 1];
			skillFinished.playerAnimationFinished();
		}
	}
	
	/// <summary>
	/// Return value means "still alive": false when already dead, true while immune, otherwise
	/// health above zero. Example: 10 damage scaled by 0.9 to 1.1 and truncated gives 9 to 11; a
	/// crit multiplies that by the dealer's criticalDamageRate.
	/// </summary>
	public override bool sufferDamageFromGamePlayer(GamePlayer damageDealerPlayer, int damage) {
		if(gamePlayerIsDead) {
			return false;
		}
		
		if(isImmuneToDamage) {
			return true;
		}
		
		int totalDamage = (int)(damage * Extensions.GetRandomFloatBetween(0.9f, 1.1f));
		bool attackIsCrit = Extensions.GetSuccessResultFromChanceOutOf100((int)damageDealerPlayer.criticalChance);
		if(attackIsCrit) {
			totalDamage = (int)(totalDamage * damageDealerPlayer.criticalDamageRate);
		}
		
		health -= totalDamage;
		
		// Any result below 1 is clamped to 0 before the kill runs.
		if(health < 1) {
			health = 0;
			killGamePlayer();
		}
		
		activateDamageTakenEffect();

		gameScene.inGameLayer.addTextInGameSceneWorld(getLocationFromPhysicsBodyCenter(), totalDamage.ToString (), GameSceneWorldTextType.kGameSceneWorldTextTypeDamageToPlayer);
		
		return health > 0; //if we are o hp, then return false...
	}
	
	/// <summary>
	/// Removing the pet from playerTeam takes it out of the overlap checks that other team members
	/// make in canStandAtLocation.
	/// </summary>
	public override void killGamePlayer() {
		base.killGamePlayer();

		petPlayerState = PetPlayerState.kPetPlayerStateDead;

		animController.SetBool("IsDead", true);

		gamePlayerIsDead = true;
		isAllowedToMove = false;
		isAllowedToRotate = false;

		gameScene.playerTeam.Remove(this);
	}
	
	/// <summary>
	/// Destruction waits one second after the death animation ends; disabling first also triggers
	/// OnDisable's unsubscribe.
	/// </summary>
	public override void deathAnimationFinished() {
		StartCoroutine(Extensions.DelayWithDurationAndCallback(1.0f, () => {
			Destroy (activeGroundRingVFX);
			gameObject.SetActive(false);
			Destroy(gameObject);
		}));
	}

	public virtual void checkIfHitTargetWithAttackNumber(int atkNumber) {
	}
	
	public virtual void attackDidHitTargetPlayer(int atkNumber) {
		bool targetPlayerIsAlive = targetPlayer.sufferDamageFromGamePlayer(this, attackDamage);
	}

	/// <summary>
	/// Rotation stays locked until activateAttackCooldown runs when the attack animation completes
	/// or exits.
	/// </summary>
	public virtual void activateAttack() {
		if(gamePlayerIsDead || petPlayerState == PetPlayerState.kPetPlayerStateInactive) {
			return;
		}
		
		petPlayerState = PetPlayerState.kPetPlayerStateIsAttacking;
		attackingState = PetPlayerAttackState.kPetPlayerAttackStateIsAttacking;

		animController.SetTrigger("TriggerDefaultAttack");
		
		isAllowedToRotate = false;
		
		
		if(activeGroundRingVFX != null) {
			Vector3 pLocation = getLocationFromPhysicsBodyCenter();
			activeGroundRingVFX.transform.position = new Vector3(pLocation.x, 
			                                                     (gameScene.getGroundHeightFromLocation(pLocation) + 0.1f),
			                                                     pLocation.z);
		}
	}

	/// <summary>
	/// Completion and exit both call the cooldown only while still in IsAttacking, so whichever
	/// arrives second finds the state already Idle and does nothing.
	/// </summary>
	public override void attackAnimationCompleted(AnimatorStateInfo info, int atkNumber) {
		if(gamePlayerIsDead || petPlayerState == PetPlayerState.kPetPlayerStateInactive) {
			return;
		}
		if(petPlayerState == PetPlayerState.kPetPlayerStateIsAttacking) {
			activateAttackCooldown();
		}
	}
	
	public override void attackAnimationExited(int atkNumber) {
		if(gamePlayerIsDead || petPlayerState == PetPlayerState.kPetPlayerStateInactive) {
			return;
		}
		if(petPlayerState == PetPlayerState.kPetPlayerStateIsAttacking) {
			activateAttackCooldown();
		}
	}
	
	/// <summary>
	/// Resetting the timer to 0 makes Update count back up to attackCooldownDuration, then clear
	/// the CoolingDown state.
	/// </summary>
	public void activateAttackCooldown() {
		petPlayerState = PetPlayerState.kPetPlayerStateIdle;
		attackingState = PetPlayerAttackState.kPetPlayerAttackStateCoolingDown;
		
		isAllowedToRotate = true;
		isAllowedToMove = true;

		attackCooldownTimer = 0.0f;
	}

	/// <summary>
	/// Blocked if any wall-layer collider lies on the straight segment between the two points; the
	/// ray length is the segment length, so walls past the end do not count.
	/// </summary>
	private bool canBeMovedFromLocationToLocation(Vector3 sLoc, Vector3 eLoc) {
		Vector3 origin = sLoc;
		//Shoot a raycast from the start location towards the end location.
		Vector3 direction = eLoc - sLoc;
		float magnitude = direction.magnitude;
		direction = direction.normalized;
		RaycastHit hitInfo;
		
		Ray ray = new Ray(origin, direction);
		int layerMask = Global.COL_WALL_LAYER_MASK;
		if(Physics.Raycast(ray, out hitInfo, magnitude, layerMask)) {
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Rejects a spot if it is closer in XZ than the sum of radii to any other team member or to
	/// the current target. Example: radii 0.5 and 0.5 require at least 1.0 between centers.
	/// </summary>
	public bool canStandAtLocation(Vector3 loc) {

		float ourRadius = physicsBodyRadius;
		float additionPadding = 0.0f;
		foreach(GamePlayer aliveFriendlyGamePlayer in gameScene.playerTeam) {
			if(!uniqueID.Equals(aliveFriendlyGamePlayer.uniqueID)) {
				float distance = Extensions.ReturnXZLengthFromVectors(loc, aliveFriendlyGamePlayer.getLocationFromPhysicsBodyCenter());
				float otherRadius = aliveFriendlyGamePlayer.physicsBodyRadius;
				float minDistance = ourRadius + otherRadius + additionPadding;
				
				if(distance < minDistance) {
					return false;
				}
			}
		}

		if(targetPlayer == null) {
			return true;
		}

		float targetPhysicsRadius = targetPlayer.physicsBodyRadius;
		float distance2 = Extensions.ReturnXZLengthFromVectors(loc, targetPlayer.getLocationFromPhysicsBodyCenter());
		float minDistance2 = ourRadius + targetPhysicsRadius + additionPadding;
		
		if(distance2 < minDistance2) {
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Measures from this pet's center to the nearest point on the target's circle along the line
	/// between centers. Example: centers 3.0 apart, target radius 0.5, distance 2.5; with range 2.0
	/// that is out of range. rangeRequiredForAttack stays 0 unless a subclass sets it, and then
	/// this never returns true.
	/// </summary>
	public bool isInRangeForAttack() {

		if(!targetPlayer) {
			return false;
		}
		
		float physicsBodyRadius2 = targetPlayer.physicsBodyRadius;
		Vector3 pLocation2 = targetPlayer.getLocationFromPhysicsBodyCenter();
		Vector3 pLocation = getLocationFromPhysicsBodyCenter();
		pLocation2.y = 0;
		pLocation.y = 0;
		Vector3 direction = pLocation - pLocation2;
		direction = direction.normalized;
		Vector3 pLocationOnAxis = pLocation2 + direction * physicsBodyRadius2;
		
		float distanceFromTargetPlayer = Extensions.ReturnXZLengthFromVectors(pLocationOnAxis, pLocation);

		if(distanceFromTargetPlayer < rangeRequiredForAttack) {
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Samples points on concentric rings around the target, keeps those where the pet fits and has
	/// a wall-free straight path, then picks one of the nearest. Toward the main player the outer
	/// ring uses petMaxIdleDistanceFromPlayer, otherwise the attack range.
	/// </summary>
	public void searchAndMoveToAvailableLocationNearTargetPlayer(GamePlayer targetGamePlayer) {

		if(!targetGamePlayer) {
			return;
		}

		float physicsBodyRadius2 = targetGamePlayer.physicsBodyRadius;
		float physicsMyBodyRadius = physicsBodyRadius;
		float startingRadius = physicsBodyRadius2/2.0f + physicsMyBodyRadius/2.0f;
		
		float startingDistance = rangeRequiredForAttack;
		if(targetGamePlayer.uniqueID.Equals(gameScene.player.uniqueID)) {
			startingDistance = petMaxIdleDistanceFromPlayer;
		}

		// Rings run from startingDistance inward, one own-radius apart. Example: start 2.0, both
		// radii 0.5, startingRadius 0.5, 1 + (int)(1.5 / 0.5) = 4 rings at 2.0, 1.5, 1.0 and 0.5.
		int numOfLayers = 1 + (int) ((startingDistance - startingRadius) / physicsMyBodyRadius);

		Vector3 pLocation = getLocationFromPhysicsBodyCenter();
		Vector3 pLocation2 = targetGamePlayer.getLocationFromPhysicsBodyCenter();
		
		float deg = 0.0f;
		// deltaDeg is never under 10, so a ring has at most 36 points and this array cannot
		// overflow.
		Vector3[] availableMoveToLocs = new Vector3[36 * numOfLayers];
		int amTLocCount = 0;
		
		for(int i = 0; i < numOfLayers; i++) {
			
			// Step size is chosen per ring from its current distance; for rings 2.0, 1.5, 1.0, 0.5
			// that is 20, 30, 30 and 45 degrees, giving 18, 12, 12 and 8 candidates. deg is not
			// reset between rings, so a ring can start at the angle where the previous one
			// stopped.
			float deltaDeg = 10.0f;
			if(startingDistance < 1.0f) {
				deltaDeg = 45.0f;
			} else if(startingDistance < 2.0f) {
				deltaDeg = 30.0f;
			} else if(startingDistance < 5.0f) {
				deltaDeg = 20.0f;
			} else if(startingDistance < 8.0f) {
				deltaDeg = 10.0f;
			}
			
			for(int j = 0; j < (int)(360.0f / deltaDeg); j++) {
				
				Vector3 newLocation = new Vector3(pLocation2.x + Mathf.Sin(deg * Mathf.Deg2Rad) * startingDistance,
				                                  pLocation2.y,
				                                  pLocation2.z + Mathf.Cos(deg * Mathf.Deg2Rad) * startingDistance	);
				
				float offset = physicsMyBodyRadius;
				
				// The path check runs to a point pushed one own-radius past the candidate, so a
				// wall just beyond the spot also rejects it.
				Vector3 nl = newLocation - pLocation;
				nl = nl.normalized;
				Vector3 aNewLocation = new Vector3(newLocation.x + nl.x * offset, newLocation.y, newLocation.z + nl.z * offset);
				if(canStandAtLocation(newLocation) && canBeMovedFromLocationToLocation(pLocation, aNewLocation)) {
					availableMoveToLocs[amTLocCount] = newLocation;
					amTLocCount++;
				}
				
				deg += deltaDeg;
				if(deg >= 360.0f) {
					deg -= 360.0f;
				}
			}
			
			startingDistance -= physicsMyBodyRadius;
		}

		//sort
		for(int i = 0; i < amTLocCount; i++) {
			// Selection-style sort by XZ distance from the pet, nearest first.
			float distanceFromMe = Extensions.ReturnXZLengthFromVectors(getLocationFromPhysicsBodyCenter(), availableMoveToLocs[i]);
			
			for(int j = i + 1; j < amTLocCount; j++) {
				float distanceFromMe2 = Extensions.ReturnXZLengthFromVectors(getLocationFromPhysicsBodyCenter(), availableMoveToLocs[j]);
				Vector3 temp = availableMoveToLocs[i];
				if(distanceFromMe2 < distanceFromMe) { // switch                    
					availableMoveToLocs[i] = availableMoveToLocs[j];
					availableMoveToLocs[j] = temp;
					distanceFromMe = distanceFromMe2;
				}
			}
		}

		// Picks uniformly among the up to ten nearest candidates; with no candidate,
		// manualTargetLocation and isPathfinding stay unchanged.
		if(amTLocCount > 0) {
			System.Random prng = new System.Random();
			int randNum = prng.Next()%(Mathf.Min (10, amTLocCount));
			manualTargetLocation = availableMoveToLocs[randNum];
			isPathfinding = true;
		}
	}

	/// <summary>
	/// Despite the name, this walks toward manualTargetLocation, not the target itself, and ends
	/// the path once within 1.1 own-radius in XZ. Example: radius 0.5 stops inside 0.55; at speed 4
	/// and a 0.02 s fixed step, each call moves 0.08.
	/// </summary>
	public override void runTowardsTargetPlayer() {
		if(gamePlayerIsDead) {
			return;
		}
		if(petPlayerState != PetPlayerState.kPetPlayerStateRunning) {
			petPlayerState = PetPlayerState.kPetPlayerStateRunning;
		}
		
		if(activeGroundRingVFX != null) {
			Vector3 pLocation = getLocationFromPhysicsBodyCenter();
			activeGroundRingVFX.transform.position = new Vector3(pLocation.x,
			                                                     (gameScene.getGroundHeightFromLocation(pLocation) + 0.1f),
			                                                     pLocation.z);
		}
		
		Vector3 position2 = manualTargetLocation - getLocationFromPhysicsBodyCenter();
		position2.y = 0;
		float magnitude = position2.magnitude;
		float physicsBodyRadius2 = physicsBodyRadius;
		if(magnitude <= physicsBodyRadius2*1.1f) {
			isPathfinding = false;
		} else {
			position2 = position2.normalized * Time.deltaTime * movementSpeed;
			physicsCharacterController.Move(position2);
		}
	}
	
	public override void stopRunningTowardsTargetPlayer() {
		petPlayerState = PetPlayerState.kPetPlayerStateIdle;
		isPathfinding = false;


	}

	/// <summary>
	/// Chooses the non-trap enemy closest in XZ to a point 1.0 ahead of the pet's facing, so
	/// enemies in front win ties with those behind. Returns null when only traps or no enemies
	/// remain.
	/// </summary>
	private GamePlayer findEnemyPlayerToTarget() {
		GamePlayer tempPlayerToTarget = null;
		float rotY = transform.rotation.eulerAngles.y;
		float deg = Mathf.Deg2Rad * rotY;
		float separatingDistance = 1.0f;
		Vector3 newLoc = new Vector3(transform.position.x + Mathf.Sin(deg) * separatingDistance,
		                             0,
		                             transform.position.z + Mathf.Cos(deg) * separatingDistance);
		
		foreach(Monster monster in gameScene.enemyTeam) {
			if(monster.monsterIsBattleTrap) {
				continue;
			}
			if(tempPlayerToTarget == null) {
				tempPlayerToTarget = monster;
			} else {
				float tempMonsterDistFromPlayer = Extensions.ReturnXZLengthFromVectors (newLoc, monster.transform.position);
				float targetMonsterDistFromPlayer = Extensions.ReturnXZLengthFromVectors (newLoc, tempPlayerToTarget.transform.position);
				
				if (tempMonsterDistFromPlayer < targetMonsterDistFromPlayer) {
					tempPlayerToTarget = monster;
				}
			}
		}

		return tempPlayerToTarget;
	}
	
	public virtual void updateTargetPlayer() {
		if(gamePlayerIsDead || petPlayerState == PetPlayerState.kPetPlayerStateInactive) {
			return;
		}
		// A target change during an attack is deferred through updateTargetPlayerWhenPossible and
		// applied by Update once the attack ends.
		if(petPlayerState == PetPlayerState.kPetPlayerStateIsAttacking) {
			updateTargetPlayerWhenPossible = true;
			return;
		}
		
		targetPlayer = findEnemyPlayerToTarget ();
	}
	
	/// <summary>
	/// Uses the same edge distance as isInRangeForAttack. Returns on the first skill that is off
	/// cooldown, in range and unlocked, so at most one queue slot is set per call.
	/// </summary>
	private bool checkIfCanActivateSkill() {

		if(!targetPlayer) {
			return false;
		}

		if(targetPlayer.isImmuneToDamage) {
			return false;
		}

		if(targetPlayer.gamePlayerIsDead) {
			return false;
		}

	float physicsBodyRadius2 = targetPlayer.physicsBodyRadius;
		Vector3 pLocation2 = targetPlayer.getLocationFromPhysicsBodyCenter();
		Vector3 pLocation = getLocationFromPhysicsBodyCenter();
		pLocation2.y = 0;
		pLocation.y = 0;
		Vector3 direction = pLocation - pLocation2;
		direction = direction.normalized;
		Vector3 pLocationOnAxis = pLocation2 + direction * physicsBodyRadius2;
		
		float distanceFromTargetPlayer = Extensions.ReturnXZLengthFromVectors(pLocationOnAxis, pLocation);

		foreach(PetPlayerSkill skill in playerActiveSkills) {

			if(!skill.isCoolingDown && distanceFromTargetPlayer <= skill.distanceRequiredForSkillActivation && !skill.skillInfo.skillIsLocked) {
				queueSkillForActivation[skill.skillNumber - 1] = true;
				return true;
			}
		}
		return false;
	}

	
	protected override void FixedUpdate() {

		if(gamePlayerIsDead || petPlayerState == PetPlayerState.kPetPlayerStateInactive || petPlayerState == PetPlayerState.kPetPlayerStateNotActive) {
			return;
		}
		
		// Player death switches the pet to Inactive, which ends skills through the setter; the
		// early return above then stops further decisions from the next step.
		if(gameScene.player.gamePlayerIsDead) {
			petPlayerState = PetPlayerState.kPetPlayerStateInactive;
		}
		
		if(isAllowedToRotate) {
			if(isPathfinding) {
				rotateWithLerpToFaceLocation(0.12f, manualTargetLocation);
			}
		}

		if(isAllowedToMove) {
			bool isHuntingMonsters = false;
			// When every remaining enemy is a battle trap, or none remain, the pet follows the
			// main player instead of fighting.
			int totalEnemyCount = gameScene.enemyTeam.Count;

			if(totalEnemyCount > 0) {
				int totalCountOfMonsterTraps = gameScene.monsterBattleTraps.Count;
				int totalCountOfNonTrapEnemies = totalEnemyCount - totalCountOfMonsterTraps;

				if(totalCountOfNonTrapEnemies == 0) {
					isHuntingMonsters = true;
				}
			} else {
				isHuntingMonsters = true;
			}

			if(!isHuntingMonsters) {
				if(targetPlayer == null) {
					updateTargetPlayer();
				}
			}

			

			if(isHuntingMonsters) {
				//only run towards player
				if(isAllowedToRun()) { 
					// Within the idle radius and with no path, the pet idles; otherwise it picks a
					// spot near the player if it has none and steps toward it.
					if(Extensions.ReturnXZLengthFromVectors(getLocationFromPhysicsBodyCenter(), gameScene.player.getLocationFromPhysicsBodyCenter()) <= petMaxIdleDistanceFromPlayer &&
					   !isPathfinding) {
						if(petPlayerState != PetPlayerState.kPetPlayerStateIdle) {
							petPlayerState = PetPlayerState.kPetPlayerStateIdle;
						}
					} else {
						if(!isPathfinding) {
							searchAndMoveToAvailableLocationNearTargetPlayer(gameScene.player);
						}
						runTowardsTargetPlayer();
					}
				}
			} else {
				// Priority is skill, then basic attack when in range, then approaching the target.
				bool targetIsInRangeForSkillActivation = checkIfCanActivateSkill();
				if(targetIsInRangeForSkillActivation && isAllowedToActivateSkill()) {
					for(int i = 0; i < 4; i++) {
						if(queueSkillForActivation[i]) {
							activatePlayerSkillNumber(i + 1);
						}
					}
				} else if(isInRangeForAttack()) {
					if(isAllowedToAttack()) { //default attack...
						// Attacking from a spot that overlaps a teammate or the target is avoided
						// by repositioning first.
						if(canStandAtLocation(getLocationFromPhysicsBodyCenter())) {
							rotateToFaceLocation(targetPlayer.getLocationFromPhysicsBodyCenter());
							
							activateAttack();
						} else {
							searchAndMoveToAvailableLocationNearTargetPlayer(targetPlayer);
						}
					} else {
						// During cooldown the pet idles if it fits where it stands, otherwise it
						// repositions and keeps walking any active path.
						if(attackingState == PetPlayerAttackState.kPetPlayerAttackStateCoolingDown && !isPathfinding) {
							if(canStandAtLocation(getLocationFromPhysicsBodyCenter())) {
								if(petPlayerState != PetPlayerState.kPetPlayerStateIdle) {
									petPlayerState = PetPlayerState.kPetPlayerStateIdle;
								}
							} else {
								searchAndMoveToAvailableLocationNearTargetPlayer(targetPlayer);
							}
						} 
						if(isPathfinding) {
							runTowardsTargetPlayer();
						}
					}
				} else if(isAllowedToRun()) {
					if(!isPathfinding) {
						searchAndMoveToAvailableLocationNearTargetPlayer(targetPlayer);
					}
					
					runTowardsTargetPlayer();
				}
			} 
		}
		base.FixedUpdate ();

	}
	
	protected override void Update () {
		if(gamePlayerIsDead || petPlayerState == PetPlayerState.kPetPlayerStateInactive || petPlayerState == PetPlayerState.kPetPlayerStateNotActive) {
			return;
		}
		
		// Runs in Update rather than FixedUpdate, so the 0.5 s cooldown advances by frame time.
		if(attackCooldownTimer < attackCooldownDuration) {
			//this is just in case the animation doesnt trigger properly...
			attackCooldownTimer += Time.deltaTime;
			if(attackCooldownTimer >= attackCooldownDuration) {
				attackingState = PetPlayerAttackState.kPetPlayerAttackStateNotAttacking;
				if(petPlayerState == PetPlayerState.kPetPlayerStateIsAttacking) {
					petPlayerState = PetPlayerState.kPetPlayerStateIdle;
				}
			}
		}

		if(updateTargetPlayerWhenPossible && !gamePlayerIsDead && petPlayerState != PetPlayerState.kPetPlayerStateIsAttacking) {
			updateTargetPlayerWhenPossible = false;
			updateTargetPlayer ();
		}
		
		base.Update ();
	}
}
