/*
 * Runs one enemy in the game scene: it spawns on a timed sequence, chases a target player, finds a
 * free spot around that player, plays a chosen attack through the animator, cools down and picks
 * another. The monsterState and attackingState setters are the hub, since each assignment also
 * updates animator flags, the isAllowedToMove and isAllowedToRotate gates, and collisions.
 * FixedUpdate makes the movement and attack decisions. Update advances timers, picks a new attack
 * once targetAttackNumber is back to 0 and applies deferred retargets. Movement is either
 * automatic, straight at targetPlayer, or manual, toward manualTargetLocation.
 */
using System.Collections.Generic;
using UnityEngine;
using PixelCrushers;
using PixelCrushers.DialogueSystem;

public class Monster : GamePlayer
{
    /// <summary>
    /// Backing store for the monsterState property; writing the field directly skips the property's
    /// animator, movement and collision side effects.
    /// </summary>
    [System.NonSerialized]
    public MonsterState _monsterState;
    
    /// <summary>
    /// Movement gate read by FixedUpdate, isAllowedToAttack and isAllowedToRun; the state setters,
    /// spawn callbacks and knockback handlers toggle it.
    /// </summary>
    [System.NonSerialized]
    public bool isAllowedToMove;
    
    [System.NonSerialized]
    public bool isAllowedToRotate;
    
    [System.NonSerialized]
    public MonsterStrength monsterStrength;
    
    [System.NonSerialized]
    public MonsterAttackState _attackingState;
    
    /// <summary>
    /// Number of the chosen attack, sent to the animator's ActivateAttackNumber parameter. 0 means
    /// none is chosen, which blocks isAllowedToAttack and makes Update call findNextAvailableAttack
    /// while not attacking.
    /// </summary>
    [System.NonSerialized]
    public int targetAttackNumber;
    
    public bool monsterIsBoss { get; set; }
    
	public bool monsterIsBattleTrap { get; set; }

    [System.NonSerialized]
    public int monsterVersion = 1;

    [System.NonSerialized]
    public int monsterLevel = 1;

    /// <summary>
    /// True while chasing targetPlayer directly; false while heading to manualTargetLocation, until
    /// runTowardsTargetPlayer switches it back on arrival within 1.1 body radii.
    /// </summary>
    public bool moveInAutomaticMode { get; set;}

    public Vector3 manualTargetLocation { get; set;}

    /// <summary>
    /// Reach of the chosen attack, copied in findNextAvailableAttack. isInRangeForAttack compares
    /// against it and searchAndMoveToAvailableAttackLocation uses it as the outer ring radius; at 0
    /// nothing ever counts as in range.
    /// </summary>
    protected float rangeRequiredForAttack = 0f;

    protected float attackCooldownDuration = 0f;

    /// <summary>
    /// Counts up from 0 after activateAttackCooldown; when it reaches attackCooldownDuration,
    /// Update sets attackingState back to NotAttacking. A timer equal to the duration means no
    /// cooldown is pending.
    /// </summary>
    protected float attackCooldownTimer = 0f;
    
    /// <summary>
    /// Set when the periodic retarget fires during an attack, so Update performs the retarget once
    /// the attacking state ends instead of mid-attack.
    /// </summary>
    protected bool updateTargetPlayerWhenPossible = false;

    /// <summary>
    /// Percent of damage removed after defence in sufferDamageFromGamePlayer; a value of 25 would
    /// turn 100 damage into 75.
    /// </summary>
    protected float reduceDamageByPercent = 0;

    /// <summary>
    /// Seconds that must pass after spawning before isAllowedToAttack can return true; set to 0.5–1
    /// s when spawning finishes and counted down by Update.
    /// </summary>
    protected float activatingAttackingDelay = 0f;


    /// <summary>
    /// Attacks registered through createMonsterAttack; findNextAvailableAttack picks among the
    /// available ones and Update passes frame time to each of them.
    /// </summary>
    protected List<GamePlayerMonsterAttack> monsterAttacks = new List<GamePlayerMonsterAttack>();

    /// <summary>
    /// Attack last picked by findNextAvailableAttack; activateAttackCooldown calls
    /// startAttackCooldown on it and then clears it, so each pick is cooled down at most once.
    /// </summary>
    public GamePlayerMonsterAttack targetAttack;


    /// <summary>
    /// Sets base stats before spawning. The GameObject is deactivated at once, so it stays hidden
    /// and Unity defers Start until spawnGamePlayerAtLocation activates it. Preview instances skip
    /// the target, movement and state setup.
    /// </summary>
    protected override void Awake() {
        base.Awake();

        gameObject.SetActive(false);

        if (!isInPreviewMode) {
            if (gameScene != null) {
                targetPlayer = gameScene.player;
            }

            moveInAutomaticMode = true;

            manualTargetLocation = new Vector3(0f,0f,0f);

            isAllowedToMove = true;
            isAllowedToRotate = true;

            monsterState = MonsterState.kMonsterStatePreparingToSpawn;

            monsterStrength = MonsterStrength.kMonsterStrengthNormal;
        }

        monsterIsBoss = false;
        monsterIsBattleTrap = false;

        // Set base HP below
        maxHealth = Extensions.GetRandomIntBetween(400, 500);
        // Random level-1 base of 400–500 that setMonsterLevelAndVersion later scales by level and
        // stage.
        health = maxHealth;

        // Base attack speed
        attackCooldownDuration = Extensions.GetRandomFloatBetween(2.0f, 2.25f);
        // Timer starts full, so no cooldown is pending before the first attack.
        attackCooldownTimer = attackCooldownDuration;


        // Base movement speed
        movementSpeed = 3.0f;
        
        // Attacks:
        targetAttackNumber = 0;
    }

    // Use this for initialization
    protected override void Start ()
    {
        // Start only runs once the object is active, which spawnGamePlayerAtLocation makes it, so
        // the spawn sound plays at the spawn position.
        base.Start();

        AudioController.Play("Default_Spawn", transform.position);
    }

    /// <summary>
    /// Spawn sequence in three stages. At once the monster appears, faces its target and is immune,
    /// with no movement or rotation. After 0.5 s it may rotate, can take damage and gets an HP bar.
    /// After 1 s it is Idle, collides with the main player, may move and gets its random attack
    /// delay. FixedUpdate and Update do nothing while the state is Spawning. targetPlayer must
    /// already be set, as Awake does from gameScene.player.
    /// </summary>
    public override void spawnGamePlayerAtLocation(float spawnLocX, float spawnLocZ) {
        if (isInPreviewMode) {
            return;
        }

        gameObject.SetActive(true);

        // Adds the ground height at the spawn XZ to the object's current y, so the y it had before
        // spawning acts as a height offset above the ground.
        transform.position = new Vector3(spawnLocX, transform.position.y 
                                         + gameScene.getGroundHeightFromXZLoc(spawnLocX, spawnLocZ), spawnLocZ);

        addPhysicsBodyToScene();

        monsterState = MonsterState.kMonsterStateSpawning;
        
        attackingState = MonsterAttackState.kMonsterAttackStateNotAttacking;

        // Collisions with the main player stay off until the 1 s callback turns them back on.
        enablePhysicsCollisionsWithMainPlayer(false);

        rotateToFaceLocation(targetPlayer.getLocationFromPhysicsBodyCenter());

        isAllowedToMove = false;
        isAllowedToRotate = false;

        isImmuneToDamage = true;

        fadeInGamePlayer(0.5f);
        StartCoroutine(Extensions.DelayWithDurationAndCallback(0.5f, delegate() {
            isAllowedToRotate = true;
            isImmuneToDamage = false;

            gameScene.inGameLayer.addMonsterHPBarForMonster(this);
        }));
        StartCoroutine(Extensions.DelayWithDurationAndCallback(1f, delegate() {
            monsterState = MonsterState.kMonsterStateIdle;

            enablePhysicsCollisionsWithMainPlayer(true);

            isAllowedToMove = true;

            gamePlayerIsReady = true;

            activatingAttackingDelay = Extensions.GetRandomFloatBetween(0.5f, 1f);
        }));

        // Leaves no attack cooldown pending when the monster goes live.
        attackCooldownTimer = attackCooldownDuration;

        gameScene.activateMonsterSpawnVFXAtLocation(transform.position);

        // Retargets to the nearest playerTeam member every second, starting 1 s after spawn;
        // updateTargetPlayer returns early for dead or inactive monsters.
        InvokeRepeating("updateTargetPlayer", 1f, 1f);
    }

    /// <summary>
    /// The Dead state is assigned after base.killGamePlayer. Its setter disables movement, rotation
    /// and collisions and plays the death animation, unless gamePlayerIsDead is already true, in
    /// which case the setter ignores the assignment.
    /// </summary>
    public override void killGamePlayer() {
        base.killGamePlayer();

        PixelCrushers.MessageSystem.SendMessage(this, "Killed", "Monster");

        monsterState = MonsterState.kMonsterStateDead;

        gameScene.inGameLayer.removeMonsterHPBarForMonster(this);

        playDeathSound();
    }

    public override void playDeathSound() {
        AudioController.Play("Default_Death", transform.position);
    }

    /// <summary>
    /// Must run after Awake and after the attacks are registered. It scales the current maxHealth,
    /// so each call compounds on the last, and it picks the first attack from monsterAttacks, which
    /// createMonsterAttack must have filled.
    /// </summary>
    public virtual void setMonsterLevelAndVersion(int lvl, int vrsn) {
        monsterLevel = lvl;
        monsterVersion = vrsn;

        // Calculate stats base on monster level
        maxHealth = calculateStatForCurrentLvlWithOriginalValue(maxHealth);
        health = maxHealth;  

        findNextAvailableAttack();
    }

    /// <summary>
    /// Compounds origVal by a per-level growth rate that slides linearly from 1.35 toward 1.05 as
    /// i/monsterMaxLevel rises, then applies the stage multiplier and truncates. Example with a
    /// level cap of 10 and origVal 400 at level 3: i=1 gives 1.32 and 528, i=2 gives 1.29 and about
    /// 681, then the stage rate applies. At level 1 the loop is skipped and only the stage rate
    /// applies.
    /// </summary>
    public int calculateStatForCurrentLvlWithOriginalValue(float origVal) {
        // Taking the max keeps i/monsterMaxLevel below 1, even for monsters above the player level
        // cap, so every rate stays between 1.05 and 1.35.
        int monsterMaxLevel = Mathf.Max(Global.playerMaxLevel, monsterLevel);

        float newStat = origVal;
        float growthRateAtStart = 1.35f;
        float growthRateAtEnd = 1.05f;

        for (int i = 1; i < monsterLevel; i++) {
            float growthRate = Mathf.Lerp(growthRateAtStart, growthRateAtEnd, ((float)i/(float)monsterMaxLevel));
            newStat *= growthRate;
        }

        // Direct cast: gameScene must be a GameStageScene here, or the cast throws
        // InvalidCastException.
        GameStageScene gameStageScene = (GameStageScene)gameScene;
        newStat *= gameStageScene.calculateMonsterStatIncreaseRateFromGameStage();


        // Truncates rather than rounds: 681.9 becomes 681.
        return (int)newStat;
    }

    /// <summary>
    /// Same scheme as calculateStatForCurrentLvlWithOriginalValue, with gentler rates (1.28 sliding
    /// to 1.035) and the stage's damage multiplier. With a level cap of 10, damage 50 at level 2 is
    /// 50 × 1.2555 ≈ 62.8 before the stage rate.
    /// </summary>
    public int calculateAttackDamageForCurrentLvlFromOriginalDamage(float origDmg) {
        int monsterMaxLevel = Mathf.Max(Global.playerMaxLevel, monsterLevel);
        
        float newDamage = origDmg;
        float growthRateAtStart = 1.28f;
        float growthRateAtEnd = 1.035f;
        
        for (int i = 1; i < monsterLevel; i++) {
            float growthRate = Mathf.Lerp(growthRateAtStart, growthRateAtEnd, ((float)i/(float)monsterMaxLevel));
            newDamage *= growthRate;
        }

        GameStageScene gameStageScene = (GameStageScene)gameScene;
        newDamage *= gameStageScene.calculateMonsterDamageIncreaseRateFromGameStage();

        return (int)newDamage;
    }

    /// <summary>
    /// False when there is no target or the target is dead.
    /// </summary>
    public bool isTargetPlayerAttackable() {
        bool result = true;

        if(targetPlayer != null) {
            if (targetPlayer.gamePlayerIsDead) {
                result = false;
            }
        } else {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Every accepted assignment rewrites the IsIdle and IsRunning animator flags from the new
    /// state, then applies extra effects for knockback, Dead and Inactive. Once gamePlayerIsDead is
    /// true all assignments are ignored, so Dead is final.
    /// </summary>
    public virtual MonsterState monsterState { 
        get {
            return _monsterState;
        } 
        set {
            if (gamePlayerIsDead) {
                return;
            }

            _monsterState = value;

            if(_monsterState == MonsterState.kMonsterStateIdle) {
                animController.SetBool("IsIdle", true);
            } else {
                animController.SetBool("IsIdle", false);
            }
            
            if(_monsterState == MonsterState.kMonsterStateRunning) {
                animController.SetBool("IsRunning", true);
            } else {
                animController.SetBool("IsRunning", false);
            }

            // Entering knockback clears the chosen attack number, both on the animator and in
            // targetAttackNumber.
            if(_monsterState == MonsterState.kMonsterStateKnockBackFromAttack) {
                cancelAttack();
            }

            // Setting gamePlayerIsDead here makes this the last state change the setter accepts.
            if(_monsterState == MonsterState.kMonsterStateDead) {
                gamePlayerIsDead = true;
                
                isAllowedToMove = false;
                isAllowedToRotate = false;

                enablePhysicsCollisionsWithMonsters(false);
                enablePhysicsCollisionsWithMainPlayer(false);

                animController.SetBool("IsDead", true);
            }
            
            // Runs after the IsIdle write above, so an Inactive monster shows its idle pose. It
            // may still turn but cannot move, and its attack is cleared.
            if (_monsterState == MonsterState.kMonsterStateInactive) {
                isAllowedToMove = false;
                isAllowedToRotate = true;

                animController.SetBool("IsIdle", true);
                cancelAttack();

                attackingState = MonsterAttackState.kMonsterAttackStateNotAttacking;
            }
        }
    }



    /// <summary>
    /// Besides storing the value, sets the movement gates and collisions. While attacking, the
    /// monster stands still, may rotate, collides with the main player and passes through other
    /// monsters. Any other value frees both movement and rotation. Assignments are ignored once
    /// dead.
    /// </summary>
    public virtual MonsterAttackState attackingState { 
        get {
            return _attackingState;
        } 
        set {
            if (gamePlayerIsDead) {
                return;
            }

            _attackingState = value;
            
            if(_attackingState == MonsterAttackState.kMonsterAttackStateIsAttacking) {
                isAllowedToMove = false;
                isAllowedToRotate = true;

                enablePhysicsCollisionsWithMainPlayer(true);
                enablePhysicsCollisionsWithMonsters(false);
            } else {
                isAllowedToRotate = true;
                isAllowedToMove = true;
            }
            
            // Only NotAttacking turns main-player collisions back on here; CoolingDown leaves them
            // as they were.
            if(_attackingState == MonsterAttackState.kMonsterAttackStateNotAttacking 
               || _attackingState == MonsterAttackState.kMonsterAttackStateCoolingDown) {
                
                if(_attackingState == MonsterAttackState.kMonsterAttackStateNotAttacking) {
                    enablePhysicsCollisionsWithMainPlayer(true);
                }
            }
        }
    }

    /// <summary>
    /// Returns false when already dead, true when immune or on a dodge, and otherwise whether
    /// health stays above 0. Example: 100 damage with variance 1.0, a 1.5 critical, defence 20 and
    /// a 10% reduction gives 150, then 130, then 117 health lost.
    /// </summary>
    public override bool sufferDamageFromGamePlayer(GamePlayer damageDealerPlayer, int damage) {
        if (gamePlayerIsDead) {
            return false;
        }
        // If is immune to damage, cannot receive damage
        if (isImmuneToDamage) {
            // Immune hits, as during the first 0.5 s of spawning, deal no damage but report the
            // monster as still alive.
            return true;
        }

        // Reset dodging flag
        dodgedPrevAttack = false;
        
        // Vary attack damage via random variability
        int calcDamage = (int)(damage * Extensions.GetRandomFloatBetween(0.9f, 1.1f));

        // Determine and find critical damage if so
        bool isCriticalHit = Extensions.GetSuccessResultFromChanceOutOf100((int)damageDealerPlayer.criticalChance);
        // criticalChance is truncated to a whole percent before the roll.
        if (isCriticalHit) {
            calcDamage = (int)(calcDamage * damageDealerPlayer.criticalDamageRate);
        }
        
        // Decrease attack damage by defence
        calcDamage = Mathf.Max(calcDamage - defence, 0);

        // Attempt to dodge/avoid damage
        if (Extensions.GetSuccessResultFromChanceOutOf100((int)dodgeChance)) {
            // The dodge roll comes after damage is computed, so a dodge discards that damage.
            // dodgedPrevAttack stays true until the next hit and makes activateKnockBack return
            // early in the meantime.
            gameScene.inGameLayer.addTextInGameSceneWorld(getLocationFromPhysicsBodyCenter(), "Dodge", GameSceneWorldTextType.kGameSceneWorldTextTypeDamageToEnemy);

            dodgedPrevAttack = true;

            return true;
        }

        // Reduce damage by 'percentage-based reduction'
        calcDamage -= (int)(calcDamage * (reduceDamageByPercent/100f));

        // Subtract health by damage taken
        health -= calcDamage;

        // Check if health is depleted, and if true, report the monster as killed
        if (health < 1) {
            // Health is clamped to 0, but the rest of the method still runs, so the killing hit
            // still shows its number and fires the damage event.
            health = 0;

            gameScene.monsterWasKilled(this);
        }

        // Run damage-taken visual effects
        activateDamageTakenEffect();
        
        // Run VFX in-game scene for monster that is damaged
        if (isCriticalHit) {
            gameScene.inGameLayer.addTextInGameSceneWorld(getLocationFromPhysicsBodyCenter(),
                                                          calcDamage.ToString(), GameSceneWorldTextType.kGameSceneWorldTextTypeCriticalDamageToEnemy);
        } else { 
            gameScene.inGameLayer.addTextInGameSceneWorld(getLocationFromPhysicsBodyCenter(),
                                                          calcDamage.ToString(), GameSceneWorldTextType.kGameSceneWorldTextTypeDamageToEnemy); 
        }

        GamePlayerEventManager.Instance.gamePlayerSufferedDamage(this, damageDealerPlayer, calcDamage);

        return (health > 0);
    }

    public virtual void PlayKnockBackSound() {
        AudioController.Play("Default_KnockBack", transform.position);
    }

    /// <summary>
    /// Ignored when dead, immune or flagged as having dodged. If the animator has no clip for the
    /// requested type, lower enum values are tried down to 0 and the first one found is used; if
    /// none is found, the knockback is dropped. Attacking or Elite monsters are only affected when
    /// allowKnockBackToCancelAttack is set.
    /// </summary>
    public override void activateKnockBack(GamePlayerKnockBackType knockBackType, float pushBackDistance) {
        if (gamePlayerIsDead) {
            return;
        }

        if (isImmuneToDamage) {
            return;
        }

        // Must not be already flagged as 'dodging'
        if (dodgedPrevAttack) {
            return;
        }

        // While already knocked back, a new knockback is accepted only if the monster is attacking
        // or cooling down.
        if (monsterState == MonsterState.kMonsterStateKnockBackFromAttack) {
            if (attackingState == MonsterAttackState.kMonsterAttackStateNotAttacking) {
                return;
            }
        }

        GamePlayerKnockBackType updatedKnockBackType = knockBackType;
        bool hasKnockbackAnimationType = hasKnockbackAnimationForKnockbackType(knockBackType);
        if (!hasKnockbackAnimationType) {
            // Searches downward from the value just below the requested one, so a request never
            // moves to a higher-numbered type.
            for (int i = ((int)knockBackType) - 1; i >= 0; i--) {
                updatedKnockBackType = (GamePlayerKnockBackType)i;

                if (hasKnockbackAnimationForKnockbackType(updatedKnockBackType)) {
                    if (!hasKnockbackAnimationType) {
                        hasKnockbackAnimationType = true;
                    }
                    break;
                }
            }

            if (!hasKnockbackAnimationType) {
                return;
            }
        }

        string triggerName = string.Empty;
        if (updatedKnockBackType == GamePlayerKnockBackType.kKnockBackTypeDefault) {
            triggerName = "TriggerDefaultKnockback";
        } 
        
        if (updatedKnockBackType == GamePlayerKnockBackType.kKnockBackTypeStrong) {
            triggerName = "TriggerStrongKnockback";
        }
        
        if (updatedKnockBackType == GamePlayerKnockBackType.kKnockBackTypeFall) {
            triggerName = "TriggerFallKnockback";
        }


        // If an attack is in progress, check if 'allowed to be stunned/knocked back' via property
        if(attackingState == MonsterAttackState.kMonsterAttackStateIsAttacking) {
            if (!allowKnockBackToCancelAttack) {
                return;
            }
        }

        // Elite-type monsters resist knockback unless it is allowed
        if (monsterStrength == MonsterStrength.kMonsterStrengthElite) {
            // Unlike the check above, this one applies even when the Elite monster is not
            // attacking.
            if (!allowKnockBackToCancelAttack) {
                return;
            }
        }

        // Cancel attack if strength is normal or it's allowed to cancel attack
        if (monsterStrength == MonsterStrength.kMonsterStrengthNormal || allowKnockBackToCancelAttack) {
            // Other strengths that pass the earlier checks are knocked back without losing their
            // attack or starting a cooldown.
            cancelAttack();
            activateAttackCooldown();
        }

        // activateAttackCooldown set Idle just above; this assignment replaces it with the
        // knockback state.
        monsterState = MonsterState.kMonsterStateKnockBackFromAttack;

        isAllowedToMove = false;
        isAllowedToRotate = false;

        // 'Look' at player
        rotateToFaceLocation(targetPlayer.getLocationFromPhysicsBodyCenter());

        // Begin knockback
        animController.SetTrigger(triggerName);

        // Stored for startedKnockBackAnimation, which pushes the monster back by this distance
        // over 0.125 s.
        knockBackPushDistance = pushBackDistance;
    }

    /// <summary>
    /// Turns allowKnockBackToCancelAttack on for one activateKnockBack call and then restores the
    /// previous value, so attacking and Elite monsters are knocked back too.
    /// </summary>
    public override void activateUnblockableKnockBack(GamePlayerKnockBackType knockBackType, float pushBackDistance) {
        // Allow unblockable knockback
        bool cachedAllowKnockBackCancel = allowKnockBackToCancelAttack;
        if (!allowKnockBackToCancelAttack) {
            allowKnockBackToCancelAttack = true;
        }

        activateKnockBack(knockBackType, pushBackDistance);

        // Reset to original knockback status
        allowKnockBackToCancelAttack = cachedAllowKnockBackCancel;
    }

    /// <summary>
    /// Uses the distance stored by activateKnockBack when the knockback animation starts.
    /// </summary>
    public override void startedKnockBackAnimation() {
        if (gamePlayerIsDead) {
            return;
        }
        
        // Transport the player backward from distance/speed
        pushBackGamePlayerFromKnockBackWithDistanceAndDuration(knockBackPushDistance, 0.125f);
    }

    /// <summary>
    /// Only ends a knockback if the monster is still in that state; it then returns to Idle and
    /// automatic chasing, dropping any manual destination.
    /// </summary>
    public override void finishedKnockBackAnimation() {        
        if (gamePlayerIsDead) {
            return;
        }

        if (monsterState == MonsterState.kMonsterStateKnockBackFromAttack) {
            isAllowedToMove = true;
            isAllowedToRotate = true;

            monsterState = MonsterState.kMonsterStateIdle;
            moveInAutomaticMode = true;
        }
    }
    
    /// <summary>
    /// True only when the monster may move, is neither attacking nor cooling down, is Idle or
    /// Running, chases automatically, has an attack chosen and has used up its post-spawn delay.
    /// </summary>
    public override bool isAllowedToAttack() {
        bool result = false;

        if(isAllowedToMove) {
            if(attackingState == MonsterAttackState.kMonsterAttackStateNotAttacking) {
                if (monsterState != MonsterState.kMonsterStateKnockBackFromAttack) {
                    if (monsterState == MonsterState.kMonsterStateIdle ||
                            monsterState == MonsterState.kMonsterStateRunning) {

                        if(moveInAutomaticMode && targetAttackNumber != 0) {
                            if (this.activatingAttackingDelay <= 0f) {
                                result = true;
                            }
                        }                        
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// True when moving is allowed, the state is Idle or Running, and no attack or cooldown is
    /// active.
    /// </summary>
    public override bool isAllowedToRun() {
        bool result = false;

        if(isAllowedToMove) {
            if(monsterState == MonsterState.kMonsterStateIdle
               || monsterState == MonsterState.kMonsterStateRunning) {
                
                if(attackingState == MonsterAttackState.kMonsterAttackStateNotAttacking) {
                    
                    result = true;
                }      
            }
        }

        return result;
    }

    /// <summary>
    /// Unity's object truth test turns a missing or destroyed main player into a no-op.
    /// Physics.IgnoreCollision takes the inverse flag, so enable true stops ignoring collisions.
    /// </summary>
    public void enablePhysicsCollisionsWithMainPlayer(bool enable) {
        GamePlayer playerMain = gameScene.player;
        if(!playerMain) {
            return;
        }
        Physics.IgnoreCollision(physicsCharacterController, playerMain.physicsCharacterController, !enable);
    }

    /// <summary>
    /// Moves one physics step toward the target or manual destination. The state is assigned only
    /// when it changes, because each assignment rewrites the animator flags.
    /// </summary>
    public override void runTowardsTargetPlayer() {
        if (gamePlayerIsDead) {
            return;
        }

        if (monsterState != MonsterState.kMonsterStateRunning) {
            monsterState = MonsterState.kMonsterStateRunning;
        }
        
        // Move towards target player
        if (moveInAutomaticMode) {
            // Height is zeroed before normalising, so the monster moves only horizontally, at
            // movementSpeed units per second, whatever the height difference.
            Vector3 directionToMove2 = targetPlayer.getLocationFromPhysicsBodyCenter() - 
                getLocationFromPhysicsBodyCenter();
            directionToMove2.y = 0;
            directionToMove2 = directionToMove2.normalized;
            directionToMove2 = (directionToMove2 * Time.deltaTime) * movementSpeed;
            physicsCharacterController.Move(directionToMove2);
        } else {
            Vector3 manualDirectionToMove = manualTargetLocation - this.getLocationFromPhysicsBodyCenter();
            manualDirectionToMove.y = 0;
            float magnitude = manualDirectionToMove.magnitude;
            float bodyRadiusWithinRange = physicsBodyRadius;
            // Arrival test: with a body radius of 0.5 the monster counts as arrived within 0.55.
            // It then switches to automatic mode and returns without moving or playing the run
            // sound this step.
            if (magnitude <= (bodyRadiusWithinRange * 1.1f)) {
                moveInAutomaticMode = true;
                return;
            }
            manualDirectionToMove = manualDirectionToMove.normalized;
            manualDirectionToMove = (manualDirectionToMove * Time.deltaTime) * movementSpeed;
            physicsCharacterController.Move(manualDirectionToMove);
        }

        playRunSound();
    }

    public override void stopRunningTowardsTargetPlayer() {
        monsterState = MonsterState.kMonsterStateIdle;
    }

    public virtual void playRunSound() {
        AudioController.Play("Default_Run", transform.position);
    }
    
    /// <summary>
    /// Empty in this class; nothing here checks hits by attack number.
    /// </summary>
    public virtual void checkIfHitTargetWithAttackNumber(int atkNumber) {
    }
    
    /// <summary>
    /// Deals attackDamage, the level-scaled value from the last findNextAvailableAttack, and
    /// ignores atkNumber.
    /// </summary>
    public virtual void attackDidHitTargetPlayer(int atkNumber) {
        targetPlayer.sufferDamageFromGamePlayer(this, attackDamage);
    }

    /// <summary>
    /// Starts the chosen attack by passing targetAttackNumber to the animator; refused when dead or
    /// Inactive.
    /// </summary>
    public virtual void activateAttack() {
        if (gamePlayerIsDead || monsterState == MonsterState.kMonsterStateInactive) {
            return;
        }

        monsterState = MonsterState.kMonsterStateIsAttacking;
        attackingState = MonsterAttackState.kMonsterAttackStateIsAttacking;
        
        animController.SetInteger("ActivateAttackNumber", targetAttackNumber);

        // Must come after the attackingState assignment, whose setter re-enables rotation; this
        // keeps the monster's facing fixed during the attack.
        isAllowedToRotate = false;
    }

    // Cancels attack before ending
    public virtual void cancelAttack() {
        // Resetting both to 0 makes Update pick a fresh attack once attackingState is NotAttacking
        // again.
        animController.SetInteger("ActivateAttackNumber", 0);
        targetAttackNumber = 0;
    }

    /// <summary>
    /// Normal end of an attack: clears it and starts both the shared cooldown and the per-attack
    /// cooldown.
    /// </summary>
    public override void attackAnimationCompleted(AnimatorStateInfo info, int atkNumber) {
        if (gamePlayerIsDead || monsterState == MonsterState.kMonsterStateInactive) {
            return;
        }

        // Cancel attack and start cooldown
        cancelAttack();
        activateAttackCooldown();
    }

    /// <summary>
    /// Calls startAttackCooldown on the chosen attack, returns to Idle and begins the shared
    /// cooldown by zeroing attackCooldownTimer. Update counts the timer back up and restores
    /// NotAttacking after attackCooldownDuration, which is 2–2.25 s from Awake.
    /// </summary>
    public virtual void activateAttackCooldown() {
        // 'Replenish' attack cooldown
        if (targetAttack != null) {
            targetAttack.startAttackCooldown();
            targetAttack = null;
        }

        monsterState = MonsterState.kMonsterStateIdle;
        attackingState = MonsterAttackState.kMonsterAttackStateCoolingDown;

        attackCooldownTimer = 0f;
    }


    /// <summary>
    /// Checks whether loc is a free spot to attack from, measuring distances with
    /// ReturnXZLengthFromVectors. It fails if loc is closer to the target than the two body radii
    /// minus 0.2, equally close to any other enemy's centre, or that close to the manual
    /// destination of another enemy in manual mode. Example with radii 0.5 and 0.5: the threshold
    /// is 0.8, so a spot 0.7 from the target fails.
    /// </summary>
    public bool canAttackTargetFromLocation(Vector3 loc) {
        // Checks if any enemies are blocking target from other enemy monsters, by checking their manual move locations
        float offset, disFromTargetToLoc;

        // Negative, so bodies may overlap by 0.2 before a spot counts as blocked.
        float distancePlayerRadiusToMonsterAttack = -0.2f;
        float playerBodyRadius = targetPlayer.physicsBodyRadius;
        float monsterBodyRadius = physicsBodyRadius;

        disFromTargetToLoc = Extensions.ReturnXZLengthFromVectors(loc, targetPlayer.getLocationFromPhysicsBodyCenter());
        offset = monsterBodyRadius + playerBodyRadius + distancePlayerRadiusToMonsterAttack;
        if (disFromTargetToLoc < offset) {
            return false;
        }

        // Each enemyTeam entry is treated as a Monster; the monster skips itself by uniqueID.
        foreach (Monster anotherEnemyMonster in gameScene.enemyTeam) {
            if (uniqueID.Equals(anotherEnemyMonster.uniqueID)) {
                continue;
            }

            float disFromTargetAndMonster = Extensions.ReturnXZLengthFromVectors(loc, anotherEnemyMonster.getLocationFromPhysicsBodyCenter());

            float anotherMonsterBodyRadius = anotherEnemyMonster.physicsBodyRadius;
            offset = monsterBodyRadius + anotherMonsterBodyRadius + distancePlayerRadiusToMonsterAttack;

            // Check whether target is too close to this monster
            if (disFromTargetAndMonster < offset) {
                return false;
            }

            // Check that another monster is not manually moving to target too
            if (!anotherEnemyMonster.moveInAutomaticMode) {
                // Destinations of monsters in manual mode count as occupied, so two monsters do
                // not pick the same spot.
                float disFromTargetAndAnotherMonsterManualLoc = Extensions.ReturnXZLengthFromVectors(loc, anotherEnemyMonster.manualTargetLocation);
                if (disFromTargetAndAnotherMonsterManualLoc < offset) {
                    return false;
                }
            }
        }

        return true;
    }
    
    /// <summary>
    /// Registers an attack; findNextAvailableAttack can only pick attacks added here.
    /// </summary>
    public void createMonsterAttack(int dmg, float atkRange, float startDelay, float cooldownDur, int atkNum) {
        GamePlayerMonsterAttack newMonsterAttack = new GamePlayerMonsterAttack(dmg, atkRange, startDelay, cooldownDur, atkNum);
        monsterAttacks.Add(newMonsterAttack);
    }

    /// <summary>
    /// Chooses a random attack among those whose attackIsAvailable is true and loads its number,
    /// range and level-scaled damage. With none available it sets targetAttackNumber to 0 and
    /// returns false. Update calls it each active frame while not attacking with no attack chosen,
    /// so an attack is picked as soon as one becomes available. Refused when dead or Inactive.
    /// </summary>
    public virtual bool findNextAvailableAttack() {
        if (gamePlayerIsDead || monsterState == MonsterState.kMonsterStateInactive) {
            return false;
        }

        bool result = true;

        List<GamePlayerMonsterAttack> availableAttacks = new List<GamePlayerMonsterAttack>();
        foreach (GamePlayerMonsterAttack monsterAttack in monsterAttacks)
        {
            if (monsterAttack.attackIsAvailable)
            {
                availableAttacks.Add(monsterAttack);
            }
        }

        // Select available attack
        if (availableAttacks.Count > 0)
        {
            GamePlayerMonsterAttack availAtk = availableAttacks[Extensions.GetRandomIntBetween(0, availableAttacks.Count-1)];
            targetAttackNumber = availAtk.attackNumber;
            rangeRequiredForAttack = availAtk.attackRangeRequired;
            // attackDamage is recomputed from the attack's base damage on each pick.
            attackDamage = calculateAttackDamageForCurrentLvlFromOriginalDamage(availAtk.attackDamage);

            targetAttack = availAtk;
        } else {
            result = false;
            targetAttackNumber = 0;
        }

        return result;
    }

    /// <summary>
    /// Spawns the round warning prefab at pos, scales it to size on X and Z, and sets its
    /// GameObjectTransformAnimator duration to dur.
    /// </summary>
    public void activateAtkCircleWarningMarker(float size, Vector3 pos, float dur) {
        GameObject newAtkWarnMarker = Instantiate(gameScene.generalVFXPrefabRefs.incomingAtkRoundMarker);

        newAtkWarnMarker.transform.position = pos;

        GameObjectTransformAnimator transformAnimator = newAtkWarnMarker.GetComponent<GameObjectTransformAnimator>();
        transformAnimator.duration = dur;

        newAtkWarnMarker.transform.localScale = new Vector3(size, 1, size);
    }

    /// <summary>
    /// Places the circle disFromCaster units ahead of the monster. 0.01745329 is π/180 and converts
    /// the yaw from degrees to radians. Sine gives the X offset and cosine the Z offset, so at yaw
    /// 0 the point lies along +Z and at yaw 90 along +X.
    /// </summary>
    public void activateAtkCircleWarningMarker(float size, float disFromCaster, float dur) {
        float yRotRad = 0.01745329f * transform.rotation.eulerAngles.y;
        float dis = disFromCaster;
        Vector3 pos = new Vector3(transform.position.x + (Mathf.Sin(yRotRad) * dis),
                                  0f,
                                  transform.position.z + (Mathf.Cos(yRotRad) * dis));
        // The ground height at that XZ replaces the 0 used to build pos.
        pos.y = gameScene.getGroundHeightFromLocation(pos);
        activateAtkCircleWarningMarker(size, pos, dur);
    }

    /// <summary>
    /// Centres the circle under the given player at ground level; the parameter hides the
    /// targetPlayer field.
    /// </summary>
    public void activateAtkCircleWarningMarker(float size, GamePlayer targetPlayer, float dur) {
        Vector3 pos = targetPlayer.getLocationFromPhysicsBodyCenter();
        pos.y = gameScene.getGroundHeightFromLocation(pos);
        activateAtkCircleWarningMarker(size, pos, dur);
    }

    /// <summary>
    /// Places the rect marker 1.2 units ahead, turned to the monster's yaw and scaled to width by
    /// length. DestroyWithTimer is set to dur + 0.5 s, and the fade animator's inbetweenDuration is
    /// set to dur.
    /// </summary>
    public void activateAtkRectWarningMarker(float width, float length, float dur) {
        float yRotRad = 0.01745329f * transform.rotation.eulerAngles.y;
        float dis = 1.2f;
        Vector3 pos = new Vector3(transform.position.x + (Mathf.Sin(yRotRad) * dis), 
                                  0f, 
                                  transform.position.z + (Mathf.Cos(yRotRad) * dis));
        pos.y = gameScene.getGroundHeightFromLocation(pos);

        GameObject newAtkWarnMarker = Instantiate(gameScene.generalVFXPrefabRefs.incomingAtkRectMarker);
        newAtkWarnMarker.transform.position = pos;
        newAtkWarnMarker.transform.rotation = Quaternion.Euler(new Vector3(0f, transform.rotation.eulerAngles.y, 0f));
        newAtkWarnMarker.transform.localScale = new Vector3(width, 1, length);
        
        DestroyWithTimer destroyTimer = newAtkWarnMarker.GetComponent<DestroyWithTimer>();
        destroyTimer.time = dur + 0.5f;
        
        MaterialFadeInOutAnimator fadeAnimator = newAtkWarnMarker.GetComponentInChildren<MaterialFadeInOutAnimator>();
        fadeAnimator.inbetweenDuration = dur;
    }

    /// <summary>
    /// Same placement, rotation and timing as activateAtkRectWarningMarker, but with the
    /// angle-shaped prefab.
    /// </summary>
    public void activateAtkAngleWarningMarker(float width, float length, float dur) {
        float yRotRad = 0.01745329f * transform.rotation.eulerAngles.y;
        float dis = 1.2f;
        Vector3 pos = new Vector3(transform.position.x + (Mathf.Sin(yRotRad) * dis), 
                                  0f, 
                                  transform.position.z + (Mathf.Cos(yRotRad) * dis));
        pos.y = gameScene.getGroundHeightFromLocation(pos);

        GameObject newAtkWarnMarker = Instantiate(gameScene.generalVFXPrefabRefs.incomingAtkAngleMarker);
        newAtkWarnMarker.transform.position = pos;
        newAtkWarnMarker.transform.rotation = Quaternion.Euler(new Vector3(0f, transform.rotation.eulerAngles.y, 0f));
        newAtkWarnMarker.transform.localScale = new Vector3(width, 1, length);
        
        DestroyWithTimer destroyTimer = newAtkWarnMarker.GetComponent<DestroyWithTimer>();
        destroyTimer.time = dur + 0.5f;
        
        MaterialFadeInOutAnimator fadeAnimator = newAtkWarnMarker.GetComponentInChildren<MaterialFadeInOutAnimator>();
        fadeAnimator.inbetweenDuration = dur;
    }

    /// <summary>
    /// Picks the playerTeam member nearest to a point 1 unit in front of the monster. The first
    /// member seeds the result and later ones replace it only when strictly nearer, so ties keep
    /// the earlier one; an empty playerTeam yields null.
    /// </summary>
    private GamePlayer findEnemyPlayerToTarget() {
        GamePlayer result = null;
        
        // Find nearest GamePlayer in front of this monster
        float yRotRad = 0.01745329f * transform.rotation.eulerAngles.y;
        float dis = 1f;
        Vector3 atkOrigin = new Vector3(transform.position.x + (Mathf.Sin(yRotRad) * dis), 
                                        0f, 
                                        transform.position.z + (Mathf.Cos(yRotRad) * dis));

        foreach (GamePlayer thisEnemyPlayer in gameScene.playerTeam) {
            if (result == null) {
                result = thisEnemyPlayer;
                continue;
            }
            
            // Determine nearest player using length from position
            if (Extensions.ReturnXZLengthFromVectors(atkOrigin, thisEnemyPlayer.transform.position) <
                Extensions.ReturnXZLengthFromVectors(atkOrigin, result.transform.position)) {
                result = thisEnemyPlayer;
            }
        }

        return result;
    }
    
    
    /// <summary>
    /// Called every second by InvokeRepeating; during an attack the change is deferred through
    /// updateTargetPlayerWhenPossible.
    /// </summary>
    public virtual void updateTargetPlayer() {
        if (gamePlayerIsDead || monsterState == MonsterState.kMonsterStateInactive) {
            return;
        }

        if (monsterState == MonsterState.kMonsterStateIsAttacking) {
            updateTargetPlayerWhenPossible = true;
            return;
        }

        // A null result leaves targetPlayer null, which FixedUpdate treats as nothing to do.
        targetPlayer = findEnemyPlayerToTarget();
    } 
    
    /// <summary>
    /// Measures from the monster's centre to the nearest point on the target's body circle,
    /// ignoring height. Example: target at the origin with radius 0.5 and monster at (3,0,0) gives
    /// the point (0.5,0,0) and a distance of 2.5, so a range of 2 fails and 3 passes. If both
    /// centres coincide, the direction normalises to zero and the target's centre is used.
    /// </summary>
    public bool isInRangeForAttack() {
        if (!targetPlayer) {
            return false;
        }
        
        // Identify a nearest point to the enemy player
        float playerAttackRadius = targetPlayer.physicsBodyRadius;
        Vector3 playerLocation = targetPlayer.getLocationFromPhysicsBodyCenter();
        Vector3 enemyLocation = getLocationFromPhysicsBodyCenter();
        playerLocation.y = 0;
        enemyLocation.y = 0;
        Vector3 nearestPointToEnemyPlayer = enemyLocation - playerLocation;
        nearestPointToEnemyPlayer = nearestPointToEnemyPlayer.normalized;
        nearestPointToEnemyPlayer = playerLocation + (nearestPointToEnemyPlayer * playerAttackRadius);
        
        // Identify actual distance between this enemy and the target
        float currentDistance = Extensions.ReturnXZLengthFromVectors(nearestPointToEnemyPlayer, enemyLocation);
        
        // Compare distance, if below the range identified in the animation, activate attack
        if(currentDistance < rangeRequiredForAttack) {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Looks for free attack spots on rings around the target and sets one of the nearest as the
    /// manual destination. Rings start at rangeRequiredForAttack and shrink by one monster radius
    /// each. Example: a range of 2 and both radii 0.5 gives 4 rings, at 2, 1.5, 1 and 0.5. If
    /// nothing qualifies, the monster keeps its current mode.
    /// </summary>
    public void searchAndMoveToAvailableAttackLocation() {
		if (!targetPlayer) {
			return;
		}

        float playerAttackableRadius = targetPlayer.physicsBodyRadius;
        float monsterBodyRadius = physicsBodyRadius;

        float increaseRange = (playerAttackableRadius/2.0f) + (monsterBodyRadius/2.0f);
        float distanceToCheckForAtkLocs = rangeRequiredForAttack;
        int distanceCount = 1;
        // A range small enough to make the quotient −1 or less, such as 0 with both radii 0.5,
        // gives 0 rings and no move.
        distanceCount += (int)((distanceToCheckForAtkLocs - increaseRange)/ monsterBodyRadius);

        Vector3 startLoc = getLocationFromPhysicsBodyCenter();
        Vector3 targetLoc = targetPlayer.getLocationFromPhysicsBodyCenter();
        float angle = 0f;

        // 36 slots per ring cover the densest step of 10°, so the candidate count never exceeds
        // the array.
        Vector3[] potentialDesiredAtkLocs = new Vector3[36*distanceCount]; 
        int potDesiredAtkLocCount = 0;

        for (int o = 0; o < distanceCount; o++) {
            float inc = 10f; // Angle increment
            
            // The step is chosen from the current ring radius: under 1 gives 45° (8 spots), under
            // 2 gives 30° (12), under 5 gives 20° (18), and anything else gives 10° (36).
            if (distanceToCheckForAtkLocs < 1f) {
                inc = 45f;
            } else if (distanceToCheckForAtkLocs < 2f) {
                inc = 30f;
            } else if (distanceToCheckForAtkLocs < 5f) {
                inc = 20f;
            } else if (distanceToCheckForAtkLocs < 8f) {
                inc = 10f;
            }

            for (int i = 0; i < (int)(360f/inc); i++) {
                // Sine for X and cosine for Z, as in the warning markers, so angle 0 lies on +Z
                // from the target; y stays at the target's centre height.
                Vector3 potDesiredLoc = new Vector3(targetLoc.x + (Mathf.Sin((angle) * Mathf.Deg2Rad) 
                                                                   * distanceToCheckForAtkLocs),
                                                    targetLoc.y,
                                                    targetLoc.z + (Mathf.Cos((angle) * Mathf.Deg2Rad) 
                                                                   * distanceToCheckForAtkLocs));

                // Check whether there is room for monster within target marked location
                float monsterWidth = monsterBodyRadius; 
                // The path test aims one monster radius past the spot along the approach
                // direction, so the monster's leading edge needs a clear path too.
                Vector3 actualPotDesiredLoc2 = potDesiredLoc - startLoc;
                actualPotDesiredLoc2 = actualPotDesiredLoc2.normalized;
                Vector3 actualPotDesiredLoc = new Vector3(potDesiredLoc.x + (actualPotDesiredLoc2.x * monsterWidth), 
                                                          potDesiredLoc.y, 
                                                          potDesiredLoc.z + (actualPotDesiredLoc2.z * monsterWidth));
                
                // A spot is kept only if no enemy occupies or has claimed it and a ray from the
                // current centre toward it hits no wall or barrier gate.
                if (canAttackTargetFromLocation(potDesiredLoc) && canBeMovedFromLocationToLocation(startLoc, actualPotDesiredLoc)) {
                    potentialDesiredAtkLocs[potDesiredAtkLocCount] = potDesiredLoc;
                    potDesiredAtkLocCount++;
                }

                angle += inc;

                // Keep angle between 0 and 360 degrees
                if (angle >= 360f) {
                    // With these steps each ring covers exactly 360°, so angle wraps back to 0
                    // before the next ring.
                    angle -= 360f;
                }
            }

            // The next ring is one monster radius closer to the target.
            distanceToCheckForAtkLocs = distanceToCheckForAtkLocs - monsterBodyRadius;
        }

        //sort for closest attackable location
        for (int p = 0; p < potDesiredAtkLocCount; p++)
        {
            // Selection-style sort: after pass p, slot p holds the nearest remaining spot by XZ
            // distance from the monster, so the candidates end up in ascending order.
            float estimatedNearestLocDistance = Extensions.ReturnXZLengthFromVectors(getLocationFromPhysicsBodyCenter(), potentialDesiredAtkLocs[p]);
            for (int q = p + 1; q < potDesiredAtkLocCount; q++)
            {
                float checkingLocationDistance = Extensions.ReturnXZLengthFromVectors(getLocationFromPhysicsBodyCenter(), potentialDesiredAtkLocs[q]);
                Vector3 placeHolderLoc = potentialDesiredAtkLocs[p];

                if (checkingLocationDistance < estimatedNearestLocDistance)
                {
                    potentialDesiredAtkLocs[p] = potentialDesiredAtkLocs[q];
                    potentialDesiredAtkLocs[q] = placeHolderLoc;
                    estimatedNearestLocDistance = checkingLocationDistance;
                }
            }
        }

        if (potDesiredAtkLocCount > 0) {
            // Randomly select from 10 of the next locations
            System.Random positionGen = new System.Random();
            // Picks at random among up to the 10 nearest spots; with 3 candidates the index is
            // Next() % 3, so 0–2.
            int availLocCount = Mathf.Min(10, potDesiredAtkLocCount);
            int posOfNewLoc = positionGen.Next() % availLocCount;

            // Set manual move loc
            manualTargetLocation = potentialDesiredAtkLocs[posOfNewLoc];
            // Manual mode makes FixedUpdate and runTowardsTargetPlayer head for this spot, and
            // collisions with other monsters are turned off for the trip.
            moveInAutomaticMode = false;

            enablePhysicsCollisionsWithMonsters(false);
        }
    }

    /// <summary>
    /// True when a ray from sLoc toward eLoc, limited to their distance, hits nothing on the wall
    /// or barrier-gate layers.
    /// </summary>
    private bool canBeMovedFromLocationToLocation(Vector3 sLoc, Vector3 eLoc) {
        Vector3 origin = sLoc;
        Vector3 direction = eLoc - sLoc;
        float magnitude = direction.magnitude;
        
        direction = direction.normalized;
        
        RaycastHit physicsLinecast;
        Ray rayCheck = new Ray(origin, direction);
        int raycastLayerMask = Global.COL_WALL_LAYER_MASK | Global.COL_BARRIER_GATE_MASK;
        if(Physics.Raycast(rayCheck, out physicsLinecast, magnitude, raycastLayerMask)) {
            return false;
        }
        
        return true;
    }


    /// <summary>
    /// Each physics step: skip while spawning, inactive or dead, or without a target. Otherwise
    /// turn toward the target or manual spot. Then, if moving is allowed, either attack from here,
    /// search for a free spot, keep walking to a manual spot, or run toward the target when out of
    /// range. base.FixedUpdate runs only when no early return is taken.
    /// </summary>
    protected override void FixedUpdate ()
    {
        if(monsterState == MonsterState.kMonsterStateSpawning 
            || monsterState == MonsterState.kMonsterStateInactive 
            || monsterState == MonsterState.kMonsterStateDead) {
            return;
        }

        if (!targetPlayer) {
            return;
        }

        if (isAllowedToRotate) {
            if(moveInAutomaticMode) {
                rotateWithLerpToFaceLocation(0.12f, targetPlayer.getLocationFromPhysicsBodyCenter());
            } else {
                rotateWithLerpToFaceLocation(0.12f, manualTargetLocation);
            }
        }
        
        if(isAllowedToMove) {
            if(isInRangeForAttack()) {

                //After reaching attack range, begin searching for attack location for this enemy

                if (isAllowedToAttack()) {
                    
                    // If can attack from desired target location, then attack
                    if (canAttackTargetFromLocation(getLocationFromPhysicsBodyCenter())) {
                        // Snaps to face the target so the attack starts aimed at it, since the
                        // lerped turn above may not have finished.
                        rotateToFaceLocation(targetPlayer.getLocationFromPhysicsBodyCenter());

                        activateAttack();
                    }

                    // In range, too close to target player's body to attack. 
                    // Search for best ranged attack location around target player body
                    else {
                        searchAndMoveToAvailableAttackLocation();
                    }
                }

                else {

                    // Check if monster is cooling down or has 
                    // not yet finished attack switch from 'Attacking' back to normal/idle
                    if (attackingState == MonsterAttackState.kMonsterAttackStateCoolingDown
                        || attackingState == MonsterAttackState.kMonsterAttackStateNotAttacking) {
						// Only in automatic mode: if the current spot is free the monster settles
						// to Idle; otherwise it searches again each step until a spot is found.
						if (moveInAutomaticMode) {

                            // Find new attack location every frame if units are in cooldown 
                            if (canAttackTargetFromLocation(getLocationFromPhysicsBodyCenter())) {
                                if (monsterState != MonsterState.kMonsterStateIdle) {
                                    monsterState = MonsterState.kMonsterStateIdle;
                                }
                            } else {
                                searchAndMoveToAvailableAttackLocation();
                            }
                        }
                    }

                    // A manual destination is followed even while in range and unable to attack,
                    // until runTowardsTargetPlayer switches back to automatic mode on arrival.
                    if (!moveInAutomaticMode) {
                        runTowardsTargetPlayer();
                    }
                }
            }
            else {
                // Out of range: chase the target or manual spot if the state allows running.
                if (isAllowedToRun()) {
                    runTowardsTargetPlayer();
                }
            }
        }

        base.FixedUpdate();
    }
    
    // Update is called once per frame
    protected override void Update ()
    {
        // Timers pause while dead, inactive or spawning, and whenever the scene is not in its
        // active play state.
        if (gamePlayerIsDead || monsterState == MonsterState.kMonsterStateInactive || monsterState == MonsterState.kMonsterStateSpawning) {
            return;
        }

        if (gameScene.gamePlayState == GamePlayState.kGamePlayStateActive)
        {
            // Counts the post-spawn attack delay down; it may end slightly below 0, which
            // isAllowedToAttack accepts.
            if (activatingAttackingDelay > 0f) {
                activatingAttackingDelay -= Time.deltaTime;
            }

            // Only a timer below the duration advances, so a full timer means no cooldown.
            // Example: with a duration of 2.1 s, zeroed by activateAttackCooldown, attackingState
            // returns to NotAttacking after 2.1 s of active play.
            if (attackCooldownTimer < attackCooldownDuration) {
                attackCooldownTimer += Time.deltaTime;
                if (attackCooldownTimer >= attackCooldownDuration) {
                    attackingState = MonsterAttackState.kMonsterAttackStateNotAttacking;
                }
            }

            // When no attack is chosen and the monster is not busy, tries to pick one each frame
            // until one is available.
            if (attackingState == MonsterAttackState.kMonsterAttackStateNotAttacking && targetAttackNumber == 0) {
                findNextAvailableAttack();
            }

            // Applies a retarget deferred during an attack once the monster is no longer in the
            // attacking state.
            if (updateTargetPlayerWhenPossible && !gamePlayerIsDead && monsterState != MonsterState.kMonsterStateIsAttacking) {
                updateTargetPlayerWhenPossible = false;
                updateTargetPlayer();
            }

            // Passes the frame time to every registered attack through updateWithDT on each active
            // frame, including attacks that are not currently chosen.
            foreach (GamePlayerMonsterAttack gpma in monsterAttacks)
            {
                gpma.updateWithDT(Time.deltaTime);
            }

        }

        base.Update();
    }
}
