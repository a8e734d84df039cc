/*
 * A stationary enemy that picks a target from a chosen player group and fires randomly chosen
 * attacks from a fixed spot. Awake starts it inactive with rolled health and cooldown. Start
 * records its spawn transform, registers it with the scene when it can be attacked, and schedules
 * initTrapStats, which sets its level from the stage number and wakes it unless it waits for a
 * player to come near. Each frame, Update pins it to its start position, waits out a start delay,
 * then switches it awake or asleep through setTrapAwake, checks attack range, advances the
 * cooldown and ticks every attack's timer. The state property setters keep animator flags in step
 * with each state change.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterBattleTrap : Monster {

	private LayerMask collideWithLayers;

	[Header("Sleep Settings")]
	[SerializeField] public float sleepTimeBeforeActive = 0;
	[SerializeField] public bool hideDuringSleep = false;
	/// <summary>
	/// When true, initTrapStats leaves the trap asleep. Update then wakes it once a targeted player
	/// comes within proximityAwakenRange, and puts it back to sleep when none is within
	/// proximitySleepRange.
	/// </summary>
	[SerializeField] public bool sleepUntilProximityAwaken = false;
	/// <summary>
	/// Set only through setTrapAwake; Update branches on it every frame.
	/// </summary>
	[System.NonSerialized] public bool trapIsAwake = false;

	[Header("Remove Settings")]
	[SerializeField] public bool removeOnHit = false;
	[SerializeField] public float removeOnHitAfterDelay = 0;

	/// <summary>
	/// Only takes effect when canBeAttacked is true, because Start adds the HP bar and
	/// killGamePlayer removes it inside that branch.
	/// </summary>
	public bool showHPBar;
	/// <summary>
	/// When true the trap turns toward targetPlayer on waking, on knockback and before each attack,
	/// and also turns smoothly every frame while rotation is allowed.
	/// </summary>
	public bool autoTrackTarget;

	public GameObject hitVFX;

	/// <summary>
	/// Located in Start through the object tagged GameSceneManager when it is not already assigned.
	/// </summary>
	protected MainGameScene gameScene;

	/// <summary>
	/// Applied in findNextAvailableAttack after level scaling; e.g. a level-scaled damage of 40
	/// with a multiplier of 1.5 gives attackDamage 60.
	/// </summary>
	[SerializeField] public float damageMultiplier = 1.0f;

	[Header("Targets")]
	[SerializeField] public GamePlayerTargetGroup targetGroup = GamePlayerTargetGroup.kTargetHeroes;

	[Header("Combat Settings")]
	[SerializeField] public bool canBeAttacked = true;
	[SerializeField] public bool activateHitVFXOnTarget = true;
	/// <summary>
	/// Both ranges are XZ distances from each player's physics body center to the trap's position.
	/// With the defaults of 1 and 3, a player standing 2 units away keeps an awake trap awake but
	/// cannot wake a sleeping one.
	/// </summary>
	[SerializeField] public float proximityAwakenRange = 1;
	[SerializeField] public float proximitySleepRange = 3;

	List<GamePlayer> gamePlayersHitByObject = new List<GamePlayer>();

	/// <summary>
	/// Captured in Start. Update and FixedUpdate snap the trap back to this position every frame,
	/// and setTrapAwake restores the full transform from these three values.
	/// </summary>
	protected Vector3 startPosition = Vector3.zero;
	protected Vector3 startRotation = Vector3.zero;
	protected Vector3 startScale = new Vector3(1.0f, 1.0f, 1.0f);
	/// <summary>
	/// Seconds that Update waits, after handling rotation, before any wake, sleep or attack logic
	/// runs; it is reduced by Time.deltaTime each frame.
	/// </summary>
	private float startDelay = 2.0f;


	#region Init
	protected override void Awake () {
		base.Awake();

		gameObject.SetActive(true);

		monsterState = MonsterState.kMonsterStateInactive; //Set trap state as inactive to cause delay on activation

		monsterIsBattleTrap = true;

		// Health is rolled between 100 and 200, and the attack cooldown between 2.0 and 2.25
		// seconds; movement speed is zero.
		maxHealth = Extensions.GetRandomIntBetween(100, 200);
		health = maxHealth;

		attackCooldownDuration = Extensions.GetRandomFloatBetween(2.0f, 2.25f);
		// Starting the timer at the full duration keeps the cooldown block in Update idle, so no
		// cooldown is pending.
		attackCooldownTimer = attackCooldownDuration;

		movementSpeed = 0.0f;

		// Zero means no attack is selected: isAllowedToAttack refuses, and Update keeps calling
		// findNextAvailableAttack until one is chosen.
		targetAttackNumber = 0;
	}

	protected override void Start () {
		if(gameScene == null) {
			GameObject gameSceneManager = GameObject.FindGameObjectWithTag("GameSceneManager");
			if(gameSceneManager != null) {
				gameScene = gameSceneManager.GetComponent<MainGameScene>();
			}
		}

		addPhysicsBodyToScene();

		// This is the transform that FixedUpdate and Update enforce and that setTrapAwake
		// restores.
		startPosition = transform.position;
		startRotation = transform.localRotation.eulerAngles;
		startScale = transform.localScale;

		if(canBeAttacked) {
			gameScene.enemyTeam.Add(this);
			gameScene.monsterBattleTraps.Add(this);

			if(showHPBar == true) {
				gameScene.inGameLayer.addMonsterHPBarForMonster(this);
			}
		}

		// Stats are applied 0.1 seconds later through initTrapStats rather than here. If the scene
		// is not a GameStageScene, that method returns early and never wakes the trap.
		Invoke("initTrapStats", 0.1f);

		// Picks a target again every second, starting after one second. While the trap is
		// attacking, updateTargetPlayer only flags the refresh for Update to carry out later.
		InvokeRepeating("updateTargetPlayer", 1, 1);
	}

	public void initTrapStats() { //Invoked for scene init fail
		GameStageScene gameStageScene = gameScene as GameStageScene;
		if(!gameStageScene) {
			return;
		}
		int stageLevel = gameStageScene.gameStageInfo.stageNumber;
		// The level comes from the stage number, and the current monsterVersion is kept.
		setMonsterLevelAndVersion(stageLevel, monsterVersion);

		if(sleepUntilProximityAwaken == false) {
			setTrapAwake(true);
		}
	}

	/// <summary>
	/// Waking restores the recorded transform, which undoes a zero-scale hide, then sets Idle,
	/// refreshes the target, clears the cooldown and picks an attack. Sleeping can shrink the trap
	/// to zero scale, then sets Inactive, and the monsterState setter cancels any attack in
	/// progress.
	/// </summary>
	public void setTrapAwake(bool awake) {
		trapIsAwake = awake;
		isAllowedToRotate = awake;

		if(awake) {
			transform.position = startPosition; //Show on awake incase hidden
			transform.localRotation = Quaternion.Euler(startRotation);
			transform.localScale = startScale;

			monsterState = MonsterState.kMonsterStateIdle;

			// The state is already Idle here, so updateTargetPlayer picks a new target at once and
			// the rotation below uses it.
			updateTargetPlayer();

			if(autoTrackTarget) {
				rotateToFaceLocation(targetPlayer.getLocationFromPhysicsBodyCenter());
			}

			// With the timer equal to the duration, no cooldown is pending, so the trap can attack
			// as soon as it is in range.
			attackCooldownTimer = attackCooldownDuration;
			findNextAvailableAttack();
		}
		else {
			if(hideDuringSleep) {
				transform.localScale = Vector3.zero;
			}

			monsterState = MonsterState.kMonsterStateInactive;
		}
	}

	public override void addPhysicsBodyToScene() {
		physicsCharacterController = gameObject.AddComponent<CharacterController>();
		physicsCharacterController.slopeLimit = 45.0f;
		physicsCharacterController.stepOffset = 0.0f;

		physicsBodyRadius = 0.4f;
		physicsBodyHeight = 1.25f;
		physicsBodyCenter = new Vector3(0.0f, 0.5f, 0.0f);

		// World-space body sizes are divided by lossyScale to get local controller values; e.g.
		// with a lossyScale x of 2, the 0.4 radius is set as 0.2.
		physicsCharacterController.radius = physicsBodyRadius / transform.lossyScale.x;
		physicsCharacterController.skinWidth = 0.01f;
		physicsCharacterController.center = new Vector3(physicsBodyCenter.x / transform.lossyScale.x, physicsBodyCenter.y / transform.lossyScale.y, physicsBodyCenter.z / transform.lossyScale.z);
		physicsCharacterController.height = physicsBodyHeight / transform.lossyScale.y;

		enablePhysicsCollisionsWithMainPlayer(false);
		enablePhysicsCollisionsWithMonsters(false);
	}
	#endregion


	#region State Management
	/// <summary>
	/// The first assignment of Dead sets gamePlayerIsDead, and after that the check at the top
	/// ignores every later assignment. Entering Inactive plays the sleeping animation, cancels any
	/// attack and resets attackingState to NotAttacking. Entering knockback also cancels the
	/// attack.
	/// </summary>
	public override MonsterState monsterState {
		get { return _monsterState; }
		set {
			if(gamePlayerIsDead) { return; }

			_monsterState = value;

			if(_monsterState == MonsterState.kMonsterStateIdle) {
				animController.SetBool("IsIdle", true);
			}
			else {
				animController.SetBool("IsIdle", false);
			}

			if(_monsterState == MonsterState.kMonsterStateInactive) {
				animController.SetBool("IsSleeping", true);
				isAllowedToRotate = true;
				cancelAttack();
				attackingState = MonsterAttackState.kMonsterAttackStateNotAttacking;
			}
			else {
				animController.SetBool("IsSleeping", false);
			}

			if(_monsterState == MonsterState.kMonsterStateIsAttacking) {

			}
			if(_monsterState == MonsterState.kMonsterStateKnockBackFromAttack) {
				cancelAttack();
			}

			if(_monsterState == MonsterState.kMonsterStateDead) {
				gamePlayerIsDead = true;
				isAllowedToRotate = false;

				animController.SetBool("IsDead", true);
			}
			else {

			}
		}
	}

	public override MonsterAttackState attackingState {
		get { return _attackingState; }
		set {
			// Stores the value and leaves rotation allowed in every attacking state; the
			// assignment is ignored after death.
			if(gamePlayerIsDead) { return; }

			_attackingState = value;


			if(_attackingState == MonsterAttackState.kMonsterAttackStateActiveDamage) {
				isAllowedToRotate = true;
			}
			else {
				isAllowedToRotate = true;
			}

			if(_attackingState == MonsterAttackState.kMonsterAttackStateNotAttacking || _attackingState == MonsterAttackState.kMonsterAttackStateCoolingDown) {
				if(_attackingState == MonsterAttackState.kMonsterAttackStateNotAttacking) {
				}
			}
		}
	}
	#endregion


	#region Components
	public override bool isAllowedToAttack() {
		bool allowedToAttack = false;

		//Attack is not possible if some other attack is currently in progress or attack is on cooldown
		if(attackingState == MonsterAttackState.kMonsterAttackStateNotAttacking && monsterState != MonsterState.kMonsterStateKnockBackFromAttack) {
			if(monsterState == MonsterState.kMonsterStateIdle || monsterState == MonsterState.kMonsterStateRunning) {
				// A targetAttackNumber of 0 means findNextAvailableAttack found nothing available,
				// so no attack can start.
				if(targetAttackNumber != 0) {
					allowedToAttack = true;
				}
			}
		}

		return allowedToAttack;
	}


	//Monster NPC is damaged by a player. Returns True if monster is still alive else returns False.
	public override bool sufferDamageFromGamePlayer(GamePlayer damageDealerPlayer, int damage) {
		// Returns false when the trap is dead or cannot be attacked. Returns true, meaning still
		// alive, while it is immune or after a dodge, and no damage is applied in those cases.
		if(gamePlayerIsDead) { return false; }
		if(isImmuneToDamage) { return true; }

		// Cleared on every hit that gets this far, so activateKnockBack skips knockback only for a
		// hit that was just dodged.
		dodgedPrevAttack = false;

		if(!canBeAttacked) {
			return false;
		}

		//Calculate Final Damage
		int calculatedFinalDamage = (int)(damage * Extensions.GetRandomFloatBetween(0.9f, 1.1f));
		bool critPrevAttack = Extensions.GetSuccessResultFromChanceOutOf100((int)damageDealerPlayer.criticalChance);
		if(critPrevAttack) {
			calculatedFinalDamage = (int)(calculatedFinalDamage * damageDealerPlayer.criticalDamageRate);
		}
		calculatedFinalDamage = Mathf.Max(calculatedFinalDamage - defence, 0);



		//Perform dodge
		if(Extensions.GetSuccessResultFromChanceOutOf100((int)dodgeChance)) { //Dodged Attack
			gameScene.inGameLayer.addTextInGameSceneWorld(getLocationFromPhysicsBodyCenter(), "Dodge", GameSceneWorldTextType.kGameSceneWorldTextTypeDamageToEnemy);
			dodgedPrevAttack = true;
			return true;
		}



		health -= calculatedFinalDamage;
		// Health is clamped at 0, and killGamePlayer runs before the damage text and event, so a
		// killing blow still shows its number and still reports the damage.
		if(health < 1) {
			health = 0;

			killGamePlayer();
		}

		activateDamageTakenEffect();
		if(critPrevAttack) {
			gameScene.inGameLayer.addTextInGameSceneWorld(getLocationFromPhysicsBodyCenter(), calculatedFinalDamage.ToString(), GameSceneWorldTextType.kGameSceneWorldTextTypeCriticalDamageToEnemy);
		}
		else {
			gameScene.inGameLayer.addTextInGameSceneWorld(getLocationFromPhysicsBodyCenter(), calculatedFinalDamage.ToString(), GameSceneWorldTextType.kGameSceneWorldTextTypeDamageToEnemy);
		}

		GamePlayerEventManager.Instance.gamePlayerSufferedDamage(this, damageDealerPlayer, calculatedFinalDamage);

		return health > 0; //Health is zero, player is dead
	}


	public override void activateKnockBack(GamePlayerKnockBackType knockBackType, float pushBackDistance) {
		// Knockback is skipped when the trap is dead or immune, after a dodge, or when it is
		// already in knockback and not attacking.
		if(gamePlayerIsDead || isImmuneToDamage) { return; }

		if(dodgedPrevAttack) { return; }

		if(monsterState == MonsterState.kMonsterStateKnockBackFromAttack && attackingState == MonsterAttackState.kMonsterAttackStateNotAttacking) {
			//Character already in knockback. Do not allow cancel of knockback state by another knockback
			return;
		}

		GamePlayerKnockBackType usableKnockBackType = knockBackType;
		bool hasAnimation = hasKnockbackAnimationForKnockbackType(knockBackType);
		// If the requested type has no animation, lower enum values are tried in descending order
		// and the first one with an animation is used; if none has one, no knockback happens.
		if(!hasAnimation) { //Check if another animation can be used instead
			// Falls back through lower knockback types and stops at the first one found.
			for(int i = ((int)knockBackType - 1); i >= 0; i -= 1) {
				usableKnockBackType = (GamePlayerKnockBackType)i;
				if(hasKnockbackAnimationForKnockbackType(usableKnockBackType) && !hasAnimation) { //Found animation
					hasAnimation = true;
					break;
				}
			}
			if(!hasAnimation) {
				return; //Neither strong nor default knockback animation was found
			}
		}

		// triggerName stays empty if the chosen type is none of the three types named below.
		string triggerName = string.Empty;
		if(usableKnockBackType == GamePlayerKnockBackType.kKnockBackTypeDefault) {
			triggerName = "TriggerDefaultKnockback";
		}
		if(usableKnockBackType == GamePlayerKnockBackType.kKnockBackTypeStrong) {
			triggerName = "TriggerStrongKnockback";
		}
		if(usableKnockBackType == GamePlayerKnockBackType.kKnockBackTypeFall) {
			triggerName = "TriggerFallKnockback";
		}

		// An attack in its active damage phase, or an elite monster, is not interrupted unless
		// allowKnockBackToCancelAttack is set.
		if(attackingState == MonsterAttackState.kMonsterAttackStateActiveDamage && allowKnockBackToCancelAttack == false) {
			return;
		}

		//Check if boss or elite
		if(monsterStrength == MonsterStrength.kMonsterStrengthElite && allowKnockBackToCancelAttack == false) {
			return;
		}

		// Normal-strength monsters, and any monster allowed to be interrupted, also start the
		// attack cooldown here. For the others, the knockback state set below still cancels the
		// attack through the setter, but no cooldown starts.
		if(monsterStrength == MonsterStrength.kMonsterStrengthNormal || allowKnockBackToCancelAttack == true) {
			cancelAttack();

			activateAttackCooldown();
		}

		monsterState = MonsterState.kMonsterStateKnockBackFromAttack;
		isAllowedToMove = false;
		isAllowedToRotate = false;

		if(autoTrackTarget) {
			rotateToFaceLocation(targetPlayer.getLocationFromPhysicsBodyCenter());
		}

		//Player new state
		animController.SetTrigger(triggerName);

		// Stored for startedKnockBackAnimation, which applies the push when the animation begins.
		knockBackPushDistance = pushBackDistance;
	}


	public override void startedKnockBackAnimation() {
		if(gamePlayerIsDead) { return; }

		//Character Pushback from Knock Back
		pushBackGamePlayerFromKnockBackWithDistanceAndDuration(knockBackPushDistance, 0.125f);
	}


	//This method sets off all required events for a gamplayer if they was die. Gamplayers can also just be deleted without calling this method, like in the sandbox.
	public override void killGamePlayer() {
		base.killGamePlayer();

		// The setter also sets gamePlayerIsDead, which blocks later state changes, damage,
		// retargeting and attack selection.
		monsterState = MonsterState.kMonsterStateDead;

		GameStageScene gameStageScene = gameScene as GameStageScene;
		// Rewards are only managed inside a GameStageScene; the cast gives null elsewhere.
		if(gameStageScene != null) {
			gameStageScene.manageRewardsForKillingMonster(this);
		}

		// Undoes the registration made in Start under the same canBeAttacked condition.
		if(canBeAttacked) {
			gameScene.enemyTeam.Remove(this);
			gameScene.monsterBattleTraps.Remove(this);

			if(showHPBar == true) {
				gameScene.inGameLayer.removeMonsterHPBarForMonster(this);
			}
		}
	}

	public override void playDeathSound() {
	}

	public override void deathAnimationFinished() {
		// The object fades out over 1 second and is deactivated and destroyed after 1.5 seconds,
		// so the fade finishes first.
		fadeOutGamePlayer(1.0f);
		StartCoroutine(Extensions.DelayWithDurationAndCallback(1.5f, () => {
			gameObject.SetActive(false);
			Destroy(gameObject);
		}));
	}
	#endregion


	#region Functionality
	/// <summary>
	/// Picks at random among the attacks whose attackIsAvailable is set, and copies that attack's
	/// number, range and level-scaled damage times damageMultiplier. When none is available it
	/// clears targetAttackNumber to 0 and returns false.
	/// </summary>
	public override bool findNextAvailableAttack() {
		if(gamePlayerIsDead) { return false; }

		bool foundAttack = true;

		//Get Available Attacks
		List<GamePlayerMonsterAttack> availableAttacks = new List<GamePlayerMonsterAttack>();
		foreach(GamePlayerMonsterAttack monsterAttack in monsterAttacks) {
			if(monsterAttack.attackIsAvailable == true) {
				availableAttacks.Add(monsterAttack);
			}
		}

		//Randomisation of Combos
		if(availableAttacks.Count > 0) {
			GamePlayerMonsterAttack randomlySelectedAttack = availableAttacks[Extensions.GetRandomIntBetween(0, (availableAttacks.Count - 1))];
			targetAttackNumber = randomlySelectedAttack.attackNumber;
			rangeRequiredForAttack = randomlySelectedAttack.attackRangeRequired;
			attackDamage = (int)(calculateAttackDamageForCurrentLvlFromOriginalDamage(randomlySelectedAttack.attackDamage) * damageMultiplier);
			targetAttack = randomlySelectedAttack;
		}
		else { //No attacks are available
			foundAttack = false;
			targetAttackNumber = 0;
		}

		return foundAttack;
	}

	/// <summary>
	/// Distances are measured on the XZ plane from a point 1 unit ahead of the trap's facing, not
	/// from the trap itself; e.g. a yaw of 90 degrees puts that point at x+1, z+0. Ties keep the
	/// player found first, and an empty group returns null.
	/// </summary>
	private GamePlayer findEnemyPlayerToTarget() {
		//Default get closet enemy player
		GamePlayer enemyToTarget = null;

		float charRotYRadians = Mathf.Deg2Rad * transform.rotation.eulerAngles.y;
		float frontDistanceTo = 1f;
		Vector3 frontPos = new Vector3(transform.position.x + (Mathf.Sin(charRotYRadians) * frontDistanceTo), 0, transform.position.z + (Mathf.Cos(charRotYRadians) * frontDistanceTo));

		List<GamePlayer> allGamePlayers = gameScene.getAllGamePlayersByGroup(targetGroup);
		foreach(GamePlayer gamePlayer in allGamePlayers) {
			if(enemyToTarget == null) { //First Player Candidate
				enemyToTarget = gamePlayer;
			}
			else if(Extensions.ReturnXZLengthFromVectors(frontPos, gamePlayer.transform.position) < Extensions.ReturnXZLengthFromVectors(frontPos, enemyToTarget.transform.position)) { //Player is closeyt to any character
				enemyToTarget = gamePlayer;
			}
		}

		return enemyToTarget;
	}

	public override void updateTargetPlayer() {
		if(gamePlayerIsDead) { return; }

		if(monsterState == MonsterState.kMonsterStateIsAttacking) { //If Character is attacking, perform update only when activity is complete.
			updateTargetPlayerWhenPossible = true;
		}
		else {
			// Requests deferred during an attack are carried out by Update once the trap leaves
			// the attacking state.
			targetPlayer = findEnemyPlayerToTarget();
		}
	}


	/// <summary>
	/// The base FixedUpdate is not called; the position lock is the only work done here.
	/// </summary>
	protected override void FixedUpdate() {
		//Keep trap stationary to prevent movement
		if(startPosition != transform.position) {
			transform.position = startPosition;
		}
	}

	protected override void Update() {
		//Keep trap stationary to prevent movement
		if(startPosition != transform.position) {
			transform.position = startPosition;
		}

		if(monsterState == MonsterState.kMonsterStateDead) {
			return;
		}

		// Nothing below runs without a target or a scene, so a trap whose group has no players
		// does not even count down its start delay.
		if(!targetPlayer || !gameScene) {
			return;
		}

		// Rotation comes before the start delay, so the trap can turn toward its target while it
		// is still waiting.
		if(isAllowedToRotate == true && autoTrackTarget) {
			rotateWithLerpToFaceLocation(0.12f, targetPlayer.getLocationFromPhysicsBodyCenter());
		}


		//Sleep Start Delay
		if(startDelay > 0) {
			startDelay -= Time.deltaTime;
			return;
		}


		if(trapIsAwake) {
			//Player interaction
			List<GamePlayer> allTargetedGamePlayers = gameScene.getAllGamePlayersByGroup(targetGroup);

			// In range and allowed, it attacks. In range but blocked while cooling down or not
			// attacking, it is forced to Idle. Out of range and free, it chooses its attack again.
			if(isInRangeForAttack() == true) {
				if(isAllowedToAttack() == true) { //Can attack
					if(autoTrackTarget) {
						rotateToFaceLocation(targetPlayer.getLocationFromPhysicsBodyCenter());
					}

					activateAttack();
				}
				else if(attackingState == MonsterAttackState.kMonsterAttackStateCoolingDown || attackingState == MonsterAttackState.kMonsterAttackStateNotAttacking) { //If on CD, return to idle state
					if(monsterState != MonsterState.kMonsterStateIdle) {
						monsterState = MonsterState.kMonsterStateIdle;
					}
				}
			}
			else { //If unable to attack, check for next possible attack
				if(isAllowedToAttack()) { //Check if modifying attack when not in use
					findNextAvailableAttack();
				}
			}


			//Restfulness
			if(sleepUntilProximityAwaken) {
				// The trap goes back to sleep only when no targeted player is within
				// proximitySleepRange.
				bool hasPlayerInRange = false;
				foreach(GamePlayer player in allTargetedGamePlayers) {
					if(Extensions.ReturnXZLengthFromVectors(player.getLocationFromPhysicsBodyCenter(), transform.position) <= proximitySleepRange) {
						hasPlayerInRange = true;
					}
				}

				if(hasPlayerInRange == false) {
					setTrapAwake(false);
				}
			}
		}
		else {
			if(sleepUntilProximityAwaken) {
				//Player interaction
				List<GamePlayer> allTargetedGamePlayers = gameScene.getAllGamePlayersByGroup(targetGroup);

				// A sleeping trap wakes as soon as any targeted player is within
				// proximityAwakenRange; setTrapAwake may run once for each such player in the same
				// frame.
				foreach(GamePlayer player in allTargetedGamePlayers) {
					if(Extensions.ReturnXZLengthFromVectors(player.getLocationFromPhysicsBodyCenter(), transform.position) <= proximityAwakenRange) {
						setTrapAwake(true);
					}
				}
			}
		}


		//Trigger attack and check if Attack CD is passed
		if(attackCooldownTimer < attackCooldownDuration) {
			// The timer counts only after something sets it below the duration. When it reaches
			// the duration, attackingState returns to NotAttacking so isAllowedToAttack can pass
			// again.
			attackCooldownTimer += Time.deltaTime;
			if(attackCooldownTimer >= attackCooldownDuration) {
				attackingState = MonsterAttackState.kMonsterAttackStateNotAttacking;
			}
		}

		//Checks if attack is valid after set up
		if(attackingState == MonsterAttackState.kMonsterAttackStateNotAttacking && targetAttackNumber == 0) {
			findNextAvailableAttack();
		}

		//Check if target player should be updated
		if(updateTargetPlayerWhenPossible == true && gamePlayerIsDead == false && monsterState != MonsterState.kMonsterStateIsAttacking) {
			updateTargetPlayerWhenPossible = false;
			updateTargetPlayer();
		}

		//Monster attack timing
		foreach(GamePlayerMonsterAttack attack in monsterAttacks) {
			attack.updateWithDT(Time.deltaTime);
		}
	}
	#endregion
}
