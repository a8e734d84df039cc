/*
 * A boss variant of Monster with six times the base maximum health, a timed spawn sequence, a
 * knockback that only unblockable hits can cause, and a rage mode entered below a quarter of its
 * health. spawnGamePlayerAtLocation places it on the ground, fades it in and keeps it immune and
 * still for 1.6 seconds before enabling it and adding its HP bar. Each frame, Update checks health
 * to trigger activateBossRageMode, keeps the rage aura at the boss's feet and then runs the base
 * update. killGamePlayer broadcasts a Killed message and removes the aura.
 */
using System;
using UnityEngine;

public class MonsterBoss : Monster {

	protected GameObject activeBossRageAuraVFX;

	[System.NonSerialized] public bool isInRageMode = false;

	#region Init
	protected override void Awake () {
		base.Awake();

		// Scales whatever maxHealth the base Awake left; e.g. 500 becomes 3000.
		maxHealth = (int)(maxHealth * 6.0f);

		health = maxHealth;

		monsterIsBoss = true;
	}

	protected override void Start () {
		base.Start();
	}
    #endregion

    public override void playRunSound() 
    {
        AudioController.Play("DefaultBoss_Run", gameObject.transform.position);
    }

    #region State Management
    public override void spawnGamePlayerAtLocation(float spawnLocX, float spawnLocZ) {
		gameObject.SetActive(true);
		// The height is the current y plus the ground height at the spawn XZ position.
		transform.position = new Vector3(spawnLocX, transform.position.y + gameScene.getGroundHeightFromXZLoc(spawnLocX, spawnLocZ), spawnLocZ);

		addPhysicsBodyToScene();

		monsterState = MonsterState.kMonsterStateSpawning;
		attackingState = MonsterAttackState.kMonsterAttackStateNotAttacking;
		enablePhysicsCollisionsWithMainPlayer(false);
		// targetPlayer is used here, so a target must already be set when the boss spawns.
		rotateToFaceLocation(targetPlayer.getLocationFromPhysicsBodyCenter());
		isAllowedToMove = false;
		isAllowedToRotate = false;
		isImmuneToDamage = true;

		fadeInGamePlayer(0.5f);

		// For 1.6 seconds the boss cannot move, rotate or take damage. After that it is marked
		// ready, given a random attack delay of 0.25 to 1 second, and gets its HP bar.
		StartCoroutine(Extensions.DelayWithDurationAndCallback(1.6f, () => {
			monsterState = MonsterState.kMonsterStateIdle;
			enablePhysicsCollisionsWithMainPlayer(true);

			isAllowedToMove = true;
			isAllowedToRotate = true;
			isImmuneToDamage = false;

			gamePlayerIsReady = true;

			activatingAttackingDelay = Extensions.GetRandomFloatBetween(0.25f, 1.0f);

			gameScene.inGameLayer.addMonsterHPBarForMonster(this);
		}));

		attackCooldownTimer = attackCooldownDuration;

		gameScene.activateMonsterBossSpawnVFXAtLocation(transform.position);
	}
	#endregion


	#region Components
	public override void killGamePlayer() {
		base.killGamePlayer();

		Debug.Log("Killed boss was called");
		// Sends a Killed message with the Boss parameter through the PixelCrushers message system.
		PixelCrushers.MessageSystem.SendMessage(this, "Killed", "Boss");

        if (activeBossRageAuraVFX != null)
        {
            Destroy(activeBossRageAuraVFX);
            Debug.Log("Destroying boss rage VFX");
        }
    }

	public override void deathAnimationFinished() {
		// The corpse stays for 15 seconds, then fades over 2 seconds, and is deactivated and
		// destroyed 3 seconds after the fade starts, 18 seconds after the death animation ends.
		StartCoroutine(Extensions.DelayWithDurationAndCallback(15f, () => {
			fadeOutGamePlayer(2.0f);
			StartCoroutine(Extensions.DelayWithDurationAndCallback(3.0f, () => {
				gameObject.SetActive(false);
				Destroy(gameObject);
			}));
		}));
	}


	public override void playDeathSound() {
	}


	/// <summary>
	/// Ordinary knockback is ignored; only activateUnblockableKnockBack can push the boss.
	/// </summary>
	public override void activateKnockBack(GamePlayerKnockBackType knockBackType, float pushBackDistance) {
		//Boss has impenetrable knockback
	}

	/// <summary>
	/// Uses the same early checks and animation fallback as ordinary knockback, but always cancels
	/// the current attack, starts the cooldown and faces the target, with no strength check.
	/// </summary>
	public override void activateUnblockableKnockBack(GamePlayerKnockBackType knockBackType, float pushBackDistance) {
		if(gamePlayerIsDead || isImmuneToDamage) { return; }

		if(dodgedPrevAttack) { return; }

		if(monsterState == MonsterState.kMonsterStateKnockBackFromAttack && attackingState == MonsterAttackState.kMonsterAttackStateNotAttacking) {
			//Character already in knockback. Do not allow cancel of knockback state by another knockback
			return;
		}

		GamePlayerKnockBackType usableKnockBackType = knockBackType;
		bool hasAnimation = hasKnockbackAnimationForKnockbackType(knockBackType);
		if(!hasAnimation) { //Check if another animation can be used instead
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

		//Boss is always hit by unblockable
		cancelAttack();

		activateAttackCooldown();

		monsterState = MonsterState.kMonsterStateKnockBackFromAttack;
		isAllowedToMove = false;
		isAllowedToRotate = false;

		rotateToFaceLocation(targetPlayer.getLocationFromPhysicsBodyCenter());

		//Player new state
		animController.SetTrigger(triggerName);

		knockBackPushDistance = pushBackDistance;
	}

	public void activateHeavyBloodVFXOnTarget() {
		//Main Character Blood Spatter
		Vector3 targetPos = targetPlayer.getLocationFromPhysicsBodyCenter();

		// A ground splat 1.5 times its normal scale is placed at ground height under the target,
		// and a heavy spatter at the target's body center, turned to the boss's facing.
		GameObject groundBloodSplatter = Instantiate(gameScene.generalVFXPrefabRefs.groundBloodSpatterVFX);
		groundBloodSplatter.transform.localScale *= 1.5f;
		groundBloodSplatter.transform.position = new Vector3(targetPos.x, gameScene.getGroundHeightFromXZLoc(targetPos.x, targetPos.z), targetPos.z);

		GameObject bloodSpillVFX = Instantiate(gameScene.generalVFXPrefabRefs.gamePlayerHeavyBloodSpatterVFX);
		bloodSpillVFX.transform.position = targetPos;
		bloodSpillVFX.transform.localRotation = transform.rotation;
	}

	public void activateBossRageMode() {
		// When the aura prefab is missing, the method returns before isInRageMode is set, so
		// Update calls it again on every frame. Otherwise it runs once.
		if(gameScene.generalVFXPrefabRefs.bossRageAuraVFX == null) {
			Debug.Log("Boss rage VFX has not been linked in inspector. Cannot enter rage mode");
			return;
		}
		isInRageMode = true;

		Vector3 charPos = getLocationFromPhysicsBodyCenter();
		charPos.y = gameScene.getGroundHeightFromLocation(charPos) + 0.1f;

		activeBossRageAuraVFX = Instantiate(gameScene.generalVFXPrefabRefs.bossRageAuraVFX);
		activeBossRageAuraVFX.transform.position = charPos;

        // Movement speed is doubled and the animator's AnimSpeed is set to 1.25. The RAGE MODE
        // text appears 2.3 units above the ground, 2.2 units over the aura.
        movementSpeed *= 2.0f;
        animController.SetFloat("AnimSpeed", 1.25f);
        charPos.y += 2.2f;
		gameScene.inGameLayer.addTextInGameSceneWorld(charPos, "RAGE MODE", GameSceneWorldTextType.kGameSceneWorldTextTypeBossRageMode);


		//Find and set boss hpbar to buffed
		foreach(GameObject inGameUIHPBarElement in gameScene.inGameLayer.bossMonsterHPBars) {
			EnemyHPBarScript monsterHPBar = inGameUIHPBarElement.GetComponent<EnemyHPBarScript>();
			// The HP bar is matched by uniqueID, so only this boss's bar glows.
			if(monsterHPBar.targetMonster.uniqueID.Equals(uniqueID)) {
				monsterHPBar.activateBossRageModeGlow(true);
			}
		}
	}


	protected override void Update() {
		// Uses integer division; e.g. with maxHealth 3000 the threshold is 750, so rage starts
		// once health drops to 749.
		if(health < (maxHealth / 4) && isInRageMode == false && gamePlayerIsDead == false) {
			activateBossRageMode();
		}

		if(isInRageMode && activeBossRageAuraVFX != null && gamePlayerIsDead == false) {
			Vector3 charPos = getLocationFromPhysicsBodyCenter();
			// The aura follows the boss at 0.05 units above the ground after being spawned at 0.1.
			charPos.y = gameScene.getGroundHeightFromLocation(charPos) + 0.05f;
			activeBossRageAuraVFX.transform.position = charPos;
		}

		// The base Update runs after the rage checks.
		base.Update();
	}
	#endregion
}
