using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A trap that acts as a monster: it picks a target, chooses among its registered attacks, drives
/// animator parameters for attacks, knockbacks and death, and takes damage with random variance,
/// criticals, defence and dodge. The two state properties below hold its behaviour, and their
/// setters have side effects on the animator, on rotation and on the chosen attack.
/// </summary>
public class BattleTrapMonster : BattleTrap {

	public MonsterState _monsterState;
	public bool isAllowedToRotate;
	public MonsterStrength monsterStrength;
	private MonsterAttackState _attackingState;
	/// <summary>
	/// Number of the attack that findNextAvailableAttack chose, which activateAttack passes to the
	/// animator. A value of 0 means no attack is chosen, and cancelAttack resets it to 0.
	/// </summary>
	private int targetAttackNumber;
	protected float attackCooldownDuration;
	/// <summary>
	/// Reset to 0 by activateAttackCooldown.
	/// </summary>
	protected float attackCooldownTimer;
	/// <summary>
	/// Set by updateTargetPlayer when a retarget is requested while the monster is attacking.
	/// </summary>
	protected bool updateTargetPlayerWhenPossible;
	protected float reduceDamageByPercent;

	public int monsterLevel = 1;
	/// <summary>
	/// Filled by createMonsterAttack. findNextAvailableAttack picks at random among the entries
	/// whose attackIsAvailable is true.
	/// </summary>
	protected List<GamePlayerMonsterAttack> monsterAttacks = new List<GamePlayerMonsterAttack>();

	/// <summary>
	/// The attack currently chosen. activateAttackCooldown starts its cooldown and then clears this
	/// field.
	/// </summary>
	public GamePlayerMonsterAttack targetAttack;

	// Use this for initialization
	protected override void Awake () {
		base.Awake ();
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start ();
	}

	public void createMonsterAttack(int dmg, float atkRange, float startDelay, float cooldownDur, int atkNum)
	{
		GamePlayerMonsterAttack mA = new GamePlayerMonsterAttack (dmg, atkRange, startDelay, cooldownDur, atkNum);
		monsterAttacks.Add (mA);
	}

	/// <summary>
	/// Compounds a per-level growth factor onto the base damage, then applies the stage's damage
	/// rate and truncates to int. Each step i from 1 to monsterLevel-1 multiplies by a factor
	/// lerped from 1.28 toward 1.035 by i/maxLvl, so early levels grow faster than late ones.
	/// Example with maxLvl 50, base 100 and level 3: 100 × 1.2751 × 1.2702 ≈ 161.96 before the
	/// stage rate. At level 1 the loop does not run.
	/// </summary>
	public int calculateAttackDamageForCurrentLvlFromOriginalDamage(float origDmg)
	{
		// Because i < monsterLevel ≤ maxLvl, the lerp fraction stays below 1 even when the monster
		// outlevels the player cap.
		int maxLvl = Mathf.Max (Global.playerMaxLevel, monsterLevel);
		float newDamage = origDmg;

			float lvlOneRatio = 1.28f;
			float lvlFiftyRatio = 1.035f;
		for (int i = 1; i < monsterLevel; i++) {
			float lvlsCurrentRatio = Mathf.Lerp (lvlOneRatio, lvlFiftyRatio, (float)i / (float)maxLvl);
			newDamage *= lvlsCurrentRatio;
		}

		// The explicit cast requires gameScene to be a GameStageScene. Any other scene type throws
		// InvalidCastException here.
		GameStageScene gameStageScene = (GameStageScene)gameScene;
		newDamage *= gameStageScene.calculateMonsterDamageIncreaseRateFromGameStage ();

		return (int)newDamage;
	}

	public MonsterState monsterState 
	{
		get
		{
			return _monsterState;
		}
		
		set
		{
			// Once dead, every later state change is ignored, so Dead is final.
			if(gamePlayerIsDead)	{
				return;
			}
			
			_monsterState = value;

			if (_monsterState == MonsterState.kMonsterStateIdle) {
				animController.SetBool("IsIdle", true);
			} else {

				animController.SetBool("IsIdle", false);
			}

			// Running re-enables rotation, cancels any chosen attack and puts attackingState back
			// to NotAttacking. Within this class it is the only assignment that leaves the
			// CoolingDown attack state.
			if (_monsterState == MonsterState.kMonsterStateRunning) {
				animController.SetBool("IsSleeping", true);
				isAllowedToRotate = true;

				cancelAttack();

				attackingState = MonsterAttackState.kMonsterAttackStateNotAttacking;

			} else {
				animController.SetBool("IsSleeping", false);
			}

			if (_monsterState == MonsterState.kMonsterStateIsAttacking) {


			}

			// A knockback clears the chosen attack number and the animator's attack parameter.
			if (_monsterState == MonsterState.kMonsterStateKnockBackFromAttack) {

				cancelAttack();
			}
			
			// Setting gamePlayerIsDead here makes both state setters ignore every later write.
			if(_monsterState == MonsterState.kMonsterStateDead)	{
				gamePlayerIsDead = true;
				isAllowedToRotate = false;
				animController.SetBool("IsDead", true);
				
			} else {

			}
		}
	}

	public MonsterAttackState attackingState 
	{
		get
		{
			return _attackingState;
		}
		
		set
		{
			// As with monsterState, writes are ignored after death.
			if(gamePlayerIsDead)	{
				return;
			}
			
			_attackingState = value;

			if (_attackingState == MonsterAttackState.kMonsterAttackStateNotAttacking) {
				isAllowedToRotate = true;
			} else {
				isAllowedToRotate = true;
			}
			
			if(_attackingState == MonsterAttackState.kMonsterAttackStateNotAttacking ||
			   _attackingState == MonsterAttackState.kMonsterAttackStateCoolingDown)	{

				if(_attackingState == MonsterAttackState.kMonsterAttackStateNotAttacking)	
				{

				}

			}
		}
	}

	/// <summary>
	/// All of these must hold: no attack is in progress or cooling down, the monster is idle or
	/// running and not knocked back, and findNextAvailableAttack has chosen an attack with a
	/// non-zero number.
	/// </summary>
	public override bool isAllowedToAttack()
	{
		bool allowedToAttack = false;

		if (attackingState == MonsterAttackState.kMonsterAttackStateNotAttacking) {
			if(monsterState != MonsterState.kMonsterStateKnockBackFromAttack)	{

				if(monsterState == MonsterState.kMonsterStateIdle || monsterState == MonsterState.kMonsterStateRunning)
				{
					if(targetAttackNumber != 0)	{
						allowedToAttack = true;

					}
				}
			}
		}
		
		return allowedToAttack;
	}
	
	/// <summary>
	/// Returns false if the monster is already dead. It returns true when immunity or a dodge
	/// absorbs the hit, and otherwise returns whether health remains above 0. Damage is scaled by a
	/// random factor between 0.9 and 1.1, multiplied by the dealer's critical rate on a critical
	/// roll, then reduced by defence with a floor of 0. Example: 100 rolled to 105, a critical rate
	/// of 1.5 gives 157, and defence 20 leaves 137.
	/// </summary>
	public override bool sufferDamageFromGamePlayer(GamePlayer damageDealerPlayer, int damage) {


		if(gamePlayerIsDead)	{
			return false;
		}

		if (isImmuneToDamage) {
			return true;
		}

		// Cleared before the dodge roll so that activateKnockBack sees only a dodge from the
		// latest hit.
		dodgedPrevAttack = false;
		int newDamage = (int)(damage * Extensions.GetRandomFloatBetween(0.9f, 1.1f));
		
		// compute new damage with critical multiplier
		bool isCriticalHit = Extensions.GetSuccessResultFromChanceOutOf100 ((int)(damageDealerPlayer.criticalChance));
		
		if (isCriticalHit) {
			newDamage = (int)(newDamage * damageDealerPlayer.criticalDamageRate);
		}
		newDamage = Mathf.Max(newDamage - defence, 0);

		// The dodge is rolled after damage and critical are computed. A dodge discards them and
		// shows "Dodge" instead of a number.
		bool doesMonsterDodgeAttack = Extensions.GetSuccessResultFromChanceOutOf100 ((int)dodgeChance);
		
		if (doesMonsterDodgeAttack)
		{
			gameScene.inGameLayer.addTextInGameSceneWorld(getLocationFromPhysicsBodyCenter(), "Dodge", GameSceneWorldTextType.kGameSceneWorldTextTypeDamageToEnemy);
			dodgedPrevAttack = true;
			return true;
		}

		health -= newDamage;

		// Health is clamped to 0 and killGamePlayer runs before the damage text, so a killing blow
		// still shows its number and raises the damage event.
		if (health < 1) {
			health = 0;
			killGamePlayer();
		}

		activateDamageTakenEffect ();

		// determine damage text type
		if (isCriticalHit) {
			
			// critical hit
			gameScene.inGameLayer.addTextInGameSceneWorld(getLocationFromPhysicsBodyCenter(), newDamage.ToString(), GameSceneWorldTextType.kGameSceneWorldTextTypeCriticalDamageToEnemy);
			
		} else {
			
			// normal damage
			gameScene.inGameLayer.addTextInGameSceneWorld(getLocationFromPhysicsBodyCenter(), newDamage.ToString(), GameSceneWorldTextType.kGameSceneWorldTextTypeDamageToEnemy);
		}
		
		GamePlayerEventManager.Instance.gamePlayerSufferedDamage (this, damageDealerPlayer, newDamage);
		
		return (health > 0);
	}
	
	public override void activateKnockBack(GamePlayerKnockBackType knockBackType, float pushBackDistance) {
		
		if(gamePlayerIsDead || isImmuneToDamage)
		{
			return;
		}

		// A hit that was just dodged causes no knockback.
		if(dodgedPrevAttack)
		{
			return;
		}
		// if already knocked back from attack and attackingstate == notattacking, not allowed to knockback
		if(monsterState == MonsterState.kMonsterStateKnockBackFromAttack && attackingState == MonsterAttackState.kMonsterAttackStateNotAttacking)
		{
			return;
		}
		
		GamePlayerKnockBackType newKnockBackType = knockBackType;
		bool hasKnockbackFlag = hasKnockbackAnimationForKnockbackType (knockBackType);
		
		if (!hasKnockbackFlag)
		{
			// If no animation exists for the requested type, falls back to weaker types with lower
			// enum values. The loop stops at the first match found.
			for(int i = (int)knockBackType - 1; i >= 0; i--)
			{
				newKnockBackType = (GamePlayerKnockBackType)i;
				
				if(hasKnockbackAnimationForKnockbackType(newKnockBackType) && !hasKnockbackFlag)
				{
					hasKnockbackFlag = true;
					break;
				}
			}
			
			// If no lower type has an animation either, the monster is not knocked back at all.
			if(!hasKnockbackFlag)
			{
				return;
			}
		}
		
		string knockBackTrigger = string.Empty;
		
		if (newKnockBackType == GamePlayerKnockBackType.kKnockBackTypeDefault) {
			knockBackTrigger = "TriggerDefaultKnockback";
		}
		
		if (newKnockBackType == GamePlayerKnockBackType.kKnockBackTypeStrong) {
			knockBackTrigger = "TriggerStrongKnockback";
		}

		if (newKnockBackType == GamePlayerKnockBackType.kKnockBackTypeFall) {
			knockBackTrigger = "TriggerFallKnockback";
		}

		// These checks come after the trigger is chosen. An attack in progress, or elite strength,
		// blocks the knockback unless allowKnockBackToCancelAttack is set.
		if (attackingState == MonsterAttackState.kMonsterAttackStateIsAttacking && !allowKnockBackToCancelAttack) {
			return;
		}
		
		if(monsterStrength == MonsterStrength.kMonsterStrengthElite && !allowKnockBackToCancelAttack)
		{
			return;
		}

		// Normal monsters, or any monster when the flag is set, lose their current attack and
		// enter cooldown. Strengths other than normal and elite are knocked back without a
		// cooldown being started.
		if(monsterStrength == MonsterStrength.kMonsterStrengthNormal || allowKnockBackToCancelAttack)
		{
			cancelAttack();
			activateAttackCooldown();

		}

		// This is set after activateAttackCooldown has set Idle, so the final state is the
		// knockback, and the setter also cancels the chosen attack. The rotation below needs
		// targetPlayer to be non-null.
		monsterState = MonsterState.kMonsterStateKnockBackFromAttack;
		isAllowedToRotate = false;
		rotateToFaceLocation (targetPlayer.getLocationFromPhysicsBodyCenter ());
		animController.SetTrigger(knockBackTrigger);
		// Stored for startedKnockBackAnimation, which applies the push when the animation begins.
		knockBackPushDistance = pushBackDistance;
	}
	
	/// <summary>
	/// Forces allowKnockBackToCancelAttack on for a single activateKnockBack call and restores the
	/// earlier value afterwards. Only this knockback bypasses the attack and elite checks, while
	/// the dead, immune and dodge checks still apply.
	/// </summary>
	public override void activateUnblockableKnockBack(GamePlayerKnockBackType knockBackType, float pushBackDistance) {

		bool prevAllowKnockBackCancelStatus = allowKnockBackToCancelAttack;

		if (!allowKnockBackToCancelAttack) {
			allowKnockBackToCancelAttack = true;
		}

		activateKnockBack (knockBackType, pushBackDistance);

		allowKnockBackToCancelAttack = prevAllowKnockBackCancelStatus;
	}
	
	public override void startedKnockBackAnimation() {

		if(gamePlayerIsDead)	{
			return;
		}
		
		// Pushes the monster back over 0.125 seconds, using the distance stored by the last
		// activateKnockBack.
		pushBackGamePlayerFromKnockBackWithDistanceAndDuration (knockBackPushDistance, 0.125f);
	}
	
	public override void finishedKnockBackAnimation() {

		if(gamePlayerIsDead)	{
			return;
		}
		
		// Only a monster still in the knockback state returns to idle. Any other state set in the
		// meantime is left alone.
		if(monsterState == MonsterState.kMonsterStateKnockBackFromAttack)
		{
			isAllowedToRotate = true;
			monsterState = MonsterState.kMonsterStateIdle;
		}
	}
	
	public override void killGamePlayer() {
		
		base.killGamePlayer ();
		
		monsterState = MonsterState.kMonsterStateDead;
	}

	public virtual void checkIfHitTargetWithAttackNumber(int atkNumber)
	{

	}

	/// <summary>
	/// Deals attackDamage, which findNextAvailableAttack scaled for the chosen attack, to the
	/// current target, so targetPlayer must be set.
	/// </summary>
	public virtual void attackDidHitTargetPlayer(int atkNumber) {

		bool isTargetPlayerAlive = targetPlayer.sufferDamageFromGamePlayer (this, attackDamage);
		
		if (!isTargetPlayerAlive) {

		}
	}

	/// <summary>
	/// Starts the chosen attack by passing targetAttackNumber to the animator, and does nothing
	/// when dead or inactive. Rotation stays locked until the attack ends.
	/// </summary>
	public virtual void activateAttack()
	{
		if(gamePlayerIsDead || monsterState == MonsterState.kMonsterStateInactive)
		{
			return;
		}

		monsterState = MonsterState.kMonsterStateIsAttacking;
		attackingState = MonsterAttackState.kMonsterAttackStateIsAttacking;
		animController.SetInteger("ActivateAttackNumber", targetAttackNumber);
		isAllowedToRotate = false;
	}

	/// <summary>
	/// Writing 0 to both the animator parameter and targetAttackNumber keeps isAllowedToAttack
	/// false until findNextAvailableAttack chooses again.
	/// </summary>
	public void cancelAttack()
	{
		animController.SetInteger ("ActivateAttackNumber", 0);
		targetAttackNumber = 0;
	}

	//from animation completion
	public override void attackAnimationCompleted(AnimatorStateInfo info, int atkNumber)  {

		if(gamePlayerIsDead || monsterState == MonsterState.kMonsterStateInactive)	{
			return;
		}

		// When the animation ends, the attack is cleared and the cooldown starts, leaving
		// attackingState in CoolingDown.
		cancelAttack();
		activateAttackCooldown ();
	}

	public void activateAttackCooldown()
	{
		if(targetAttack != null)
		{
			targetAttack.startAttackCooldown();

			targetAttack = null;

		}
		// The monster stands idle, but isAllowedToAttack stays false while attackingState is
		// CoolingDown.
		monsterState = MonsterState.kMonsterStateIdle;
		attackingState = MonsterAttackState.kMonsterAttackStateCoolingDown;
		attackCooldownTimer = 0f;
	}

	/// <summary>
	/// Returns true when an available attack was chosen and its number, range and scaled damage
	/// were loaded. Returns false and clears the attack number when none is available, or when the
	/// monster is dead or inactive.
	/// </summary>
	public virtual bool findNextAvailableAttack()
	{
		if (gamePlayerIsDead || monsterState == MonsterState.kMonsterStateInactive) {
			return false;
		}

		bool noAttackIsAvailable = true;
		List<GamePlayerMonsterAttack> availableAttacks = new List<GamePlayerMonsterAttack> ();

		foreach (GamePlayerMonsterAttack gpAtk in monsterAttacks) {
			if(gpAtk.attackIsAvailable)
			{
				availableAttacks.Add(gpAtk);
			}
		}

		if (availableAttacks.Count > 0) {
			GamePlayerMonsterAttack randAvailAtk = availableAttacks[Extensions.GetRandomIntBetween(0, availableAttacks.Count - 1)];
			targetAttackNumber = randAvailAtk.attackNumber;
			strikeRange = randAvailAtk.attackRangeRequired;

			attackDamage = calculateAttackDamageForCurrentLvlFromOriginalDamage(randAvailAtk.attackDamage);
			targetAttack = randAvailAtk;
		} else {
			noAttackIsAvailable = false;
			targetAttackNumber = 0;
		}

		return noAttackIsAvailable;
	}

	/// <summary>
	/// Picks the enemy nearest, in the XZ plane, to a point one unit along the monster's facing
	/// direction; for a yaw of 90 degrees that point is at x + 1. Ties keep the earlier player, and
	/// an empty group gives null.
	/// </summary>
	GamePlayer findEnemyPlayerToTarget()
	{
		GamePlayer availPlayer = null;

		float angle = Mathf.Deg2Rad * transform.rotation.eulerAngles.y;
		float backPosDist = 1f;
		Vector3 behindPos = new Vector3(transform.position.x + Mathf.Sin(angle) * backPosDist, 0f, transform.position.z + Mathf.Cos(angle) * backPosDist);
		
		List<GamePlayer> enemyTeam = gameScene.getAllGamePlayersByGroup (targetGroup);
		
		foreach(GamePlayer targetPl in enemyTeam)
		{
			if (availPlayer == null) {
				availPlayer = targetPl;
			} else {

				
				float prevTargetDist = Extensions.ReturnXZLengthFromVectors(behindPos, availPlayer.transform.position);
				float targetDist = Extensions.ReturnXZLengthFromVectors(behindPos, targetPl.transform.position);

				if(targetDist < prevTargetDist)
				{
					availPlayer = targetPl;
				}
			}
		}

		return availPlayer;
	}

	public virtual void updateTargetPlayer()
	{
		if(gamePlayerIsDead || monsterState == MonsterState.kMonsterStateInactive)
		{
			return;
		}

		// don't update target player if currently attacking
		if (monsterState == MonsterState.kMonsterStateIsAttacking) {

			// The request is recorded instead of switching target in the middle of an attack.
			updateTargetPlayerWhenPossible = true;
			return;
		}

		// target the nearest enemy player
		targetPlayer = findEnemyPlayerToTarget ();
	}

	/// <summary>
	/// Measures from the point on the target's physics radius nearest the monster, so larger
	/// targets are reached sooner. Example: a target at the origin with radius 0.5 and a monster at
	/// (3, 0, 0) give an edge point of (0.5, 0, 0) and a distance of 2.5, which is in range only if
	/// strikeRange exceeds 2.5. Returns false when there is no target.
	/// </summary>
	public bool isInRangeForAttack()
	{
		if (!targetPlayer) {
			return false;
		}

		float playerRadius = targetPlayer.physicsBodyRadius;

		Vector3 playerPos = targetPlayer.getLocationFromPhysicsBodyCenter ();
		Vector3 monsterPos = getLocationFromPhysicsBodyCenter ();

		// Heights are zeroed so the direction and the edge point lie in the horizontal plane.
		playerPos.y = 0f;
		monsterPos.y = 0f;

		Vector3 directionTowardsPlayer = monsterPos - playerPos;
		directionTowardsPlayer = directionTowardsPlayer.normalized;
		Vector3 playerAttackRadiusPos = playerPos + directionTowardsPlayer * playerRadius;
		float distFromPlayerOutRadius = Extensions.ReturnXZLengthFromVectors(playerAttackRadiusPos, monsterPos);

		if (distFromPlayerOutRadius < strikeRange) {
			return true;
		}
		
		return false;
	}

	protected override void Update () {

		// Knocked-back, inactive and dead monsters skip the whole update, base.Update included,
		// and so does a monster with no target.
		if(monsterState == MonsterState.kMonsterStateKnockBackFromAttack || monsterState == MonsterState.kMonsterStateInactive || monsterState == MonsterState.kMonsterStateDead) {
			return;
		}

		if (!targetPlayer) {
			return;
		}

		if (isAllowedToRotate) {

			// Turns gradually toward the target each frame with a lerp factor of 0.12.
			rotateWithLerpToFaceLocation(0.12f, targetPlayer.getLocationFromPhysicsBodyCenter());
		}
		
		if(isInRangeForAttack())
		{
			if(isAllowedToAttack())
			{
				// Snaps to face the target before attacking, so the attack is aimed even if the
				// gradual turn has not finished.
				rotateToFaceLocation(targetPlayer.getLocationFromPhysicsBodyCenter());
				activateAttack ();
			} else {

				// A monster in range that cannot attack while cooling down or ready is held in
				// idle. The state is written only when it differs, so the setter's animator calls
				// are not repeated.
				if (attackingState == MonsterAttackState.kMonsterAttackStateCoolingDown || attackingState == MonsterAttackState.kMonsterAttackStateNotAttacking) {

					if (monsterState != MonsterState.kMonsterStateIdle) {
						monsterState = MonsterState.kMonsterStateIdle;
					}
				}
			}

		}
		
		base.Update ();
	}
}
