/*
 * Runs the player-controlled character: a state property whose setter mirrors each state into
 * animator booleans and cancels any running attack combo, plus isAllowed checks that gate
 * attacking, running, skills and play. Awake finds attachment points and calls
 * preparePlayerForScene; Start then builds equipment from the active character's saved information
 * and, outside preview mode, loads attributes from it. Animation callbacks (attack entered, exited
 * and completed, knockback started and finished, death finished) move the state machine on, and
 * Invoke plus delayed coroutines finish the timed steps. refreshPlayerEquipment rebuilds weapon,
 * wings and aura instances from saved slots, while Update fires queued skills and keeps auras on
 * the ground.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CnControls;

public class MainPlayerCharacter : GamePlayer
{
	/// <summary>
	/// Movement and action lock. It is set during the stage-entry landing, knockback, death and
	/// revive, and isAllowedToAttack, isAllowedToRun, isAllowedToActivateSkill and isAllowedToPlay
	/// all refuse while it is true.
	/// </summary>
	public Boolean shouldStopMoving = false;
    /// <summary>
    /// Every assignment re-runs the whole setter, even when the value does not change. Each state
    /// sets or clears its animator booleans, and Idle, Running and UsingSkill reset an attack combo
    /// that is in progress. For example, assigning Idle while attackComboHitNumber is 2 sets
    /// IsIdle, clears IsRunning and ReturningToIdle, and then calls cancelAttackCombo.
    /// </summary>
    public PlayerState currentPlayerState { get{return _currentPlayerState;}
        set
        {
            _currentPlayerState = value;

            if (_currentPlayerState == PlayerState.kPlayerStateIdle)
            {
                animController.SetBool("IsIdle", true);

                if (attackComboHitNumber != 0)
                {
                    cancelAttackCombo();
                }
            }
            else
            {
                animController.SetBool("IsIdle", false);
            }
            if (_currentPlayerState == PlayerState.kPlayerStateRunning)
            {
                animController.SetBool("IsRunning", true);

                if (attackComboHitNumber != 0)
                {
                    cancelAttackCombo();
                }

                // Entering Running puts the weapon away unless it is already sheathed or stays in
                // hand. sheathWeapon refuses only in the Attacking state, and the state is already
                // Running at this point.
                if(!weaponSheathed && !weaponAlwaysInHand)
                    sheathWeapon();
            }
            else
            {
                animController.SetBool("IsRunning", false);
            }

            if (_currentPlayerState == PlayerState.kPlayerStateReturningToIdlePoseAfterAnim)
            {
                animController.SetBool("ReturningToIdle", true);
            }
            else
            {
                animController.SetBool("ReturningToIdle", false);
            }


            // UsingSkill sets no animator boolean here. It only drops the combo, so the skill's
            // own animation is not mixed with combo hits.
            if (_currentPlayerState == PlayerState.kPlayerStateUsingSkill)
            {
                if (attackComboHitNumber != 0)
                {
                    cancelAttackCombo();
                }
            }

        }
    }

	/// <summary>
	/// Request flag for an attack. isAllowedToAttack needs it to be true, and both
	/// activateStandardAttackCombo and preparePlayerForScene clear it.
	/// </summary>
	public bool shouldActivateAttackCombo { get; set; }
	public Boolean weaponSheathed { get; set; }

	/// <summary>
	/// Number of leading entries in inAttackAnimationState that isCurrentlyInAttackAnimation scans.
	/// Awake sets it to 4.
	/// </summary>
	public int attackComboHitCount { get; set; }
	/// <summary>
	/// Current hit of the combo. Zero means no combo is running, and the state setter tests for it
	/// before cancelling.
	/// </summary>
	public int attackComboHitNumber { get; set; }
	/// <summary>
	/// Per-hit flags indexed by atkNumber - 1, because attack numbers from the animator start at 1.
	/// attackAnimationStateEntered sets a flag and attackAnimationExited clears it.
	/// </summary>
	private Boolean[] inAttackAnimationState;
	/// <summary>
	/// Public backing field. Writing it directly skips the animator updates and combo cancelling
	/// that the currentPlayerState setter performs.
	/// </summary>
	public PlayerState _currentPlayerState = PlayerState.kPlayerStateIdle;

    /// <summary>
    /// Resolved in Awake from the object named PrefabReferences. Every weapon, wings and aura
    /// prefab lookup by file name goes through it.
    /// </summary>
    public Player3DEquipmentReferences equipmentReferences; //These file names should be item names

    public string defaultWeaponName; //Configure this name in the player's prefab for different files

    /// <summary>
    /// Hand attachment point, found by child name in Awake. unsheathWeapon parents the weapon here.
    /// </summary>
    public Transform weaponPlaceHolder { get; set; }

	public Transform weaponSheathPlaceHolder { get; set; }

	public Transform activeWeapon { get; set; }

	public Transform activeWeaponSheath { get; set; }

	public string equippedWeaponName { get; set; }

    /// <summary>
    /// This flag is read in Awake, so it has to be set on the prefab. When it is true, the equip,
    /// sheath and unsheath methods mirror each step onto the second set of placeholders and
    /// instances.
    /// </summary>
    public bool hasDuelWieldWeapons; //Only one weapon should have mesh when not duel wielding. Only make the primary weapon item bar active (dont use the secondary weapon bar in the player Object)

	public Transform weaponPlaceHolder2 { get; set; }

	public Transform weaponSheathPlaceHolder2 { get; set; }

	public Transform activeWeapon2 { get; set; }

	public Transform activeWeaponSheath2 { get; set; }

	public Transform wingsPlaceHolder { get; set; }

	public Transform activeWings { get; set; }

	public string equippedWingsName { get; set; }

    /// <summary>
    /// Instance of the completed equipment set's aura. Its file name is kept next to it so that
    /// refreshPlayerEquipment instantiates the aura again only when the set's aura name changes.
    /// </summary>
    private Transform activeEquipmentSetAura = null;
    string activeEquipmentSetAuraName;

    /// <summary>
    /// Item auras keyed by aura file name, so there is at most one instance per file.
    /// refreshPlayerEquipment adds and removes entries to match what the inventory slots currently
    /// hold.
    /// </summary>
    private Dictionary<string, Transform> activeAuras = new Dictionary<string, Transform>();

	public Boolean weaponAlwaysInHand = false; //used for wands, guns, orbs or anything that doesnt come in and out of hand real quick

    [NonSerialized]
    public Boolean isPlayingRunningSounds;

	/// <summary>
	/// Order matters here. The combo fields are set before preparePlayerForScene, because that
	/// method assigns Idle through the setter, which reads attackComboHitNumber and uses
	/// animController.
	/// </summary>
	protected override void Awake()
	{
        base.Awake();

        Debug.Log("PlayerCharacter has awakened");

        characterInfoSave = ActiveCharacter.getActiveCharacterInformation();

        equipmentReferences = GameObject.Find("PrefabReferences").GetComponent<Player3DEquipmentReferences>();

        // A missing reference is only logged. Every later prefab lookup depends on
        // equipmentReferences.
        if (!equipmentReferences)
        {
            Debug.Log("have a problem 3d equipment references");
        }

		// Attachment points are located by child name anywhere under this transform. If a name is
		// absent, the weapon is later parented to a null placeholder, which means the scene root.
		this.weaponPlaceHolder = Extensions.SearchForChildInHeirarchy(transform, "WeaponPlaceHolder");
        weaponSheathPlaceHolder = Extensions.SearchForChildInHeirarchy(transform, "WeaponSheathPlaceHolder");

        if (this.weaponPlaceHolder != null)
        {
            Debug.Log("Found weapon place holder");
        }

        if (hasDuelWieldWeapons)
        {
            this.weaponPlaceHolder2 = Extensions.SearchForChildInHeirarchy(transform, "WeaponPlaceHolder2");
            weaponSheathPlaceHolder2 = Extensions.SearchForChildInHeirarchy(transform, "WeaponSheathPlaceHolder2");
        }

		this.wingsPlaceHolder = Extensions.SearchForChildInHeirarchy(transform, "WingsPlaceHolder");
        
        // Awake allocates this before attackComboHitCount is set, so the size does not follow that
        // count.
        inAttackAnimationState = new Boolean[10]; //wont work if weve got more than 10 hit combos

		this.attackComboHitCount = 4;
        this.attackComboHitNumber = 0;

        preparePlayerForScene ();
	}

    /// <summary>
    /// Equipment is built before the attributes. Preview-mode characters skip loading the
    /// attributes and keep the values they already have.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        refreshPlayerEquipment();

        if (!isInPreviewMode) {
            refreshInitialPlayerAttributes ();
        }
    }

    /// <summary>
    /// Safe to call again, because the scene manager is looked up by tag only while gameScene is
    /// unset. Preview mode marks the player ready at once. Otherwise this class sets
    /// gamePlayerIsReady only at the end of activateGameStageEntryLanding.
    /// </summary>
    public void preparePlayerForScene()
    {
        if (gameScene == null)
        {
            GameObject foundGameScene = GameObject.FindGameObjectWithTag("GameSceneManager");

            if (foundGameScene != null)
            {
                gameScene = foundGameScene.GetComponent<MainGameScene>();
            }
        }


        currentPlayerState = PlayerState.kPlayerStateIdle;
        currentKnockBackState = GamePlayerKnockBackType.kKnockBackTypeNone;
        shouldActivateAttackCombo = false;

        if(isInPreviewMode)
        {
            gamePlayerIsReady = true;
        }
        else
        {
            activeQuestJournalObj = GameObject.FindGameObjectWithTag("PlayerQuestJournal");

            // A journal is created from the questJournalObject prefab only when none tagged
            // PlayerQuestJournal exists yet, which keeps a single journal across repeated calls.
            if (activeQuestJournalObj == null)
            {
                activeQuestJournalObj = (GameObject)Instantiate(questJournalObject);
            }

            // Each active skill gets the same scene reference that this player uses.
            foreach (PlayerSkill skill in playerActiveSkills)
            {
                skill.gameScene = gameScene;
            }

            //Spawn player at location specified in gamescene
            Vector3 spawnLoc = new Vector3(0, 0, 0);

            // Without a tagged spawn point, the player spawns at the origin. Only x and z are
            // passed, so height is left to spawnGamePlayerAtLocation.
            GameObject sp = GameObject.FindWithTag("PlayerSpawnPoint");

            if (sp != null)
                spawnLoc = sp.transform.position;

            spawnGamePlayerAtLocation(spawnLoc.x, spawnLoc.z);
        }
    }

    /// <summary>
    /// This subscription is paired with the removal in OnDisable, so a disabled player does not
    /// keep receiving damage events from the shared manager.
    /// </summary>
    private void OnEnable()
    {
        GamePlayerEventManager.Instance.gamePlayerDamageSufferedEvents += gamePlayerSufferedDmgEventListenerFunc;
    }

    private void OnDisable()
    {
        GamePlayerEventManager.Instance.gamePlayerDamageSufferedEvents -= gamePlayerSufferedDmgEventListenerFunc;
    }

    /// <summary>
    /// Heals whenever the dealer of a damage event is any MainPlayerCharacter, not just this
    /// instance. The result is capped at the maximum: with health 95, maxHealth 100 and
    /// hpRecoverOnHit 10, health becomes 100.
    /// </summary>
    protected virtual void gamePlayerSufferedDmgEventListenerFunc(System.Object sender, EventArgs ea)
    {
        GamePlayerDamageSufferedEventArg gpEventArg = (GamePlayerDamageSufferedEventArg)ea;

        if (gpEventArg.damageDealerPlayer is MainPlayerCharacter)
        {
            health = Mathf.Min (health + hpRecoverOnHit, maxHealth);
            mana = Mathf.Min (mana + mpRecoverOnHit, maxMana);
        }
    }

    /// <summary>
    /// Timeline of the entry landing: at 0 s the meshes go transparent and shadowless, movement
    /// locks and equipment is hidden; at 0.15 s the landing trigger fires; at 0.2 s the original
    /// shaders return; at 0.4 s shadows and equipment return; at 1.2 s the player unlocks and
    /// becomes ready.
    /// </summary>
    public virtual void activateGameStageEntryLanding()
    {
		// Makes sure a weapon exists before hiding it, because hidePlayerEquipment only rescales
		// instances that already exist.
		if (activeWeapon == null)
			refreshPlayerEquipment ();

        Shader tempSh = Shader.Find("Custom/MobileDiffuseWithAlpha");
        foreach (GameObject obj in objectsWithMDiffuseShader) {

            SkinnedMeshRenderer skm = obj.GetComponent<SkinnedMeshRenderer>();
            skm.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            // Renderer.materials hands back per-renderer material instances. The shader swap
            // therefore affects only this character.
            Material[] objMaterials = skm.materials;
            foreach (Material mt in objMaterials) {
                mt.shader = tempSh;
                // White with alpha 0 makes the materials fully transparent under the swapped alpha
                // shader until the original shaders return.
                mt.color = new Color(1f, 1f, 1f, 0f);
            }

        }

        shouldStopMoving = true;
        hidePlayerEquipment(true);

        this.StartCoroutine(Extensions.DelayWithDurationAndCallback(0.15f, () => {
            animController.SetTrigger("GameStageEntryLanding");
        }));
        this.StartCoroutine(Extensions.DelayWithDurationAndCallback(0.2f, () => {

            int counter = 0;
            foreach (GameObject obj in objectsWithMDiffuseShader) {
                SkinnedMeshRenderer skm = obj.GetComponent<SkinnedMeshRenderer>();
                Material[] objMaterials = skm.materials;
                foreach (Material mt in objMaterials) {
                    // The counter runs across all objects and their materials in the same order as
                    // the first loop. originalShaders must therefore hold exactly one shader per
                    // material, in that order.
                    mt.shader = originalShaders[counter++];
                }
            }

        }));
        this.StartCoroutine(Extensions.DelayWithDurationAndCallback(0.4f, () => {
            foreach (GameObject obj in objectsWithMDiffuseShader) {
                SkinnedMeshRenderer skm = obj.GetComponent<SkinnedMeshRenderer>();
                skm.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
            hidePlayerEquipment(false);
        }));
        this.StartCoroutine(Extensions.DelayWithDurationAndCallback(1.2f, () => {
            shouldStopMoving = false;
            gamePlayerIsReady = true;
        }));
    }

    public void activateCharacterPreviewAnimation()
    {
        animController.SetTrigger("CharacterPreviewAnim");
    }

	/// <summary>
	/// Equipment reappears only after the body has finished fading in.
	/// </summary>
	public override void fadeInGamePlayer(float dur)
	{
		base.fadeInGamePlayer (dur);
		
		this.StartCoroutine(Extensions.DelayWithDurationAndCallback(dur, () => {
			hidePlayerEquipment(false);
		}));
	}

	/// <summary>
	/// Equipment is hidden once the fade-out has finished.
	/// </summary>
	public override void fadeOutGamePlayer(float dur)
	{
		base.fadeOutGamePlayer (dur);
		
		this.StartCoroutine(Extensions.DelayWithDurationAndCallback(dur, () => {
			hidePlayerEquipment(true);
		}));
	}

    /// <summary>
    /// Loads every stat from the saved character's totals and refills health and mana to their new
    /// maximums. The critical damage value is a percentage bonus on top of a base rate: 50 gives
    /// criticalDamageRate 1.5.
    /// </summary>
    public void refreshInitialPlayerAttributes()
	{
		this.maxHealth = (int)characterInfoSave.getPlayerTotalAttributeValue(PlayerAttributeType.kPlayerAttributeTypeHP);
		this.health = (int)maxHealth;

        this.maxMana = (int)characterInfoSave.getPlayerTotalAttributeValue(PlayerAttributeType.kPlayerAttributeTypeMP);
		this.mana = (int)maxMana;

		this.attackDamage = (int)characterInfoSave.getPlayerTotalAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDamage);

		this.defence = (int)characterInfoSave.getPlayerTotalAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDefence);

        this.criticalChance = (float)characterInfoSave.getPlayerTotalAttributeValue(PlayerAttributeType.kPlayerAttributeTypeCriticalChance);

        this.dodgeChance = (float)characterInfoSave.getPlayerTotalAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDodgeChance);

        this.hpRegenPerSecond = (int)characterInfoSave.getPlayerTotalAttributeValue(PlayerAttributeType.kPlayerAttributeTypeHPRegen);
        this.mpRegenPerSecond = (int)characterInfoSave.getPlayerTotalAttributeValue(PlayerAttributeType.kPlayerAttributeTypeMPRegen);
        this.xpBonus = (float)characterInfoSave.getPlayerTotalAttributeValue(PlayerAttributeType.kPlayerAttributeTypeXPBonus);
        this.goldBonus = (float)characterInfoSave.getPlayerTotalAttributeValue(PlayerAttributeType.kPlayerAttributeTypeGoldBonus);
        this.criticalDamageRate = 1.0f + (float)characterInfoSave.getPlayerTotalAttributeValue(PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate) / 100.0f;
        this.mpRecoverOnHit = (int)characterInfoSave.getPlayerTotalAttributeValue(PlayerAttributeType.kPlayerAttributeTypeMPRecoverOnHit);
        this.hpRecoverOnHit = (int)characterInfoSave.getPlayerTotalAttributeValue(PlayerAttributeType.kPlayerAttributeTypeHPRecoverOnHit);
        this.reviveChance = (float)characterInfoSave.getPlayerTotalAttributeValue(PlayerAttributeType.kPlayerAttributeTypeReviveChance);
		this.damageReflectChance = (float)characterInfoSave.getPlayerTotalAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDamageReflection);
    }

	/// <summary>
	/// The getter adds the active buff total each time it is read, while the setter stores only the
	/// base value, so buffs never build up in _xpBonus. The three properties below work the same
	/// way.
	/// </summary>
	public float xpBonus
	{
		get { return _xpBonus + getTotalBuffsValueForAttr(PlayerAttributeType.kPlayerAttributeTypeXPBonus); }
		set { _xpBonus = value; }
	}

	public float goldBonus
	{
		get { return _goldBonus + getTotalBuffsValueForAttr(PlayerAttributeType.kPlayerAttributeTypeGoldBonus); }
		set { _goldBonus = value; }
	}

	public float damageReflectChance
	{
		get { return _damageReflectChance + getTotalBuffsValueForAttr(PlayerAttributeType.kPlayerAttributeTypeDamageReflection); }
		set { _damageReflectChance = value; }
	}

	public float reviveChance 
	{
		get { return _reviveChance + getTotalBuffsValueForAttr(PlayerAttributeType.kPlayerAttributeTypeReviveChance); }
		set { _reviveChance = value; }
	}
	/// <summary>
	/// Base values without buffs. The public fields can also be set directly, with the same effect
	/// as using the setters.
	/// </summary>
	public float _xpBonus;
	public float _goldBonus;
	public float _reviveChance;
	public float _damageReflectChance;

	/// <summary>
	/// willRevive is rolled in killGamePlayer. reviveCount limits each instance to one revive,
	/// because any later death forces willRevive to false.
	/// </summary>
	private Boolean willRevive = false;
	private int reviveCount = 0;

	/// <summary>
	/// The first test needs a pending attack request, no movement lock, and a state other than
	/// Attacking, UsingSkill or knockback. The second test still refuses Idle or Running while an
	/// attack animation flag is set. That happens, for example, after cancelAttackComboContinuation
	/// has set Idle but the attack state has not reported its exit yet.
	/// </summary>
	public override bool isAllowedToAttack()
	{
		Boolean retBool = false;
		if (!shouldStopMoving && shouldActivateAttackCombo && currentPlayerState != PlayerState.kPlayerStateAttacking 
			&& currentPlayerState != PlayerState.kPlayerStateUsingSkill && currentPlayerState != PlayerState.kPlayerStateKnockBackFromAttack) 
		{
			retBool = true;
		}

        if (currentPlayerState == PlayerState.kPlayerStateRunning ||  currentPlayerState == PlayerState.kPlayerStateIdle) {
            if (isCurrentlyInAttackAnimation()) {
                retBool = false;
            }
        }

		return retBool;
	}

	/// <summary>
	/// The waiting-for-combo state is not accepted here, so movement during that short window waits
	/// for activateReturnToIdle to switch the state to Running.
	/// </summary>
	public override bool isAllowedToRun()
	{
		Boolean retBool = false;
		if (!shouldStopMoving && !gamePlayerIsDead && gamePlayerIsReady) {
            if (currentPlayerState == PlayerState.kPlayerStateIdle || currentPlayerState == PlayerState.kPlayerStateRunning
                || currentPlayerState == PlayerState.kPlayerStateReturningToIdlePoseAfterAnim) {
				retBool = true;
			}
		}
		return retBool;
	}

	/// <summary>
	/// Skills may interrupt the combo wait. Death is blocked indirectly, because killGamePlayer
	/// sets shouldStopMoving.
	/// </summary>
	public override bool isAllowedToActivateSkill()
	{
		Boolean retBool = false;
		if (!shouldStopMoving) {
            if (currentPlayerState == PlayerState.kPlayerStateIdle || currentPlayerState == PlayerState.kPlayerStateRunning
                || currentPlayerState == PlayerState.kPlayerStateWaitingAtkComboContinuation) {
				retBool = true;
			}
		}
		return retBool;
	}

	public Boolean isAllowedToPlay()
	{
        Boolean retBool = false;
		if (!shouldStopMoving && gamePlayerIsReady && currentPlayerState != PlayerState.kPlayerStateDead) {
            retBool = true;
		}

        return retBool;
    }

	/// <summary>
	/// Returns false if the player was already dead; true if the player is immune, dodges, or is
	/// still alive after the hit. Damage is computed before the dodge roll: 100 scaled by 1.0, a
	/// critical hit at rate 1.5 gives 150, and defence 40 leaves 110. Without the critical hit the
	/// result is 60. With defence 200 the result is floored at 1.
	/// </summary>
	public override bool sufferDamageFromGamePlayer(GamePlayer damageDealerPlayer, int damage)
	{
        if (gamePlayerIsDead)
            return false;

        if (isImmuneToDamage) {
            return true;
        }

        dodgedPrevAttack = false;
        int damageToDeal = (int)(damage * Extensions.GetRandomFloatBetween(0.9f, 1.1f));
        // The dealer's critical chance is truncated to an integer percentage, so 12.7 becomes 12.
        Boolean criticalHit = Extensions.GetSuccessResultFromChanceOutOf100((int)damageDealerPlayer.criticalChance);
        if (criticalHit) {
            damageToDeal = (int)((float)damageToDeal * damageDealerPlayer.criticalDamageRate);
        }
        damageToDeal = Mathf.Max(damageToDeal - this.defence, 1);

        if(Extensions.GetSuccessResultFromChanceOutOf100((int)dodgeChance)) {
            gameScene.inGameLayer.addTextInGameSceneWorld(getLocationFromPhysicsBodyCenter(), "Dodge", GameSceneWorldTextType.kGameSceneWorldTextTypeDamageToEnemy);
            // This flag makes a knockback that follows the same hit do nothing, as long as the
            // damage is applied before activateKnockBack.
            dodgedPrevAttack = true;
            return true;
        }

		// On a reflect, this player takes no damage. The reduced amount goes to the dealer's own
		// sufferDamageFromGamePlayer, with this player as the dealer, so the dealer's rules apply
		// to it.
		Boolean shouldReflectDamage = Extensions.GetSuccessResultFromChanceOutOf100 (this.damageReflectChance);
		if (shouldReflectDamage) {
			damageDealerPlayer.sufferDamageFromGamePlayer (this, damageToDeal);

			gameScene.inGameLayer.addTextInGameSceneWorld(damageDealerPlayer.getLocationFromPhysicsBodyCenter(), "Reflection", GameSceneWorldTextType.kGameSceneWorldTextTypeDamageToEnemy);
		} else {
			this.health -= damageToDeal;

			// Health is clamped at zero and the death logic runs before the hit effect and the
			// damage text.
			if (this.health < 1)
			{
				this.health = 0;
				killGamePlayer();
			}

			activateDamageTakenEffect();
			gameScene.inGameLayer.addTextInGameSceneWorld(getLocationFromPhysicsBodyCenter(), damageToDeal.ToString(), GameSceneWorldTextType.kGameSceneWorldTextTypeDamageToPlayer);
		}

		return (this.health > 0);
	}

    public override void activateBloodVFX()
    {
        Vector3 myLoc = getLocationFromPhysicsBodyCenter();

        GameObject obj = (GameObject)Instantiate(gameScene.generalVFXPrefabRefs.groundBloodSpatterVFX);

        // The blood spatter sits on the ground under the body centre, not at the centre's height.
        obj.transform.position = new Vector3(myLoc.x, gameScene.getGroundHeightFromXZLoc(myLoc.x, myLoc.z), myLoc.z);
    }

    /// <summary>
    /// Ignored when the player is dead, immune, given the None type, has just dodged, or is using a
    /// skill. During a knockback, only a Fall can replace a non-Fall knockback. Each replacement
    /// bumps incomingOverrideKnockBacks, so that the finish callback of the interrupted animation
    /// is ignored.
    /// </summary>
    public override void activateKnockBack(GamePlayerKnockBackType knockBackType, float pushBackDistance)
    {
        if (gamePlayerIsDead)
            return;

        if (isImmuneToDamage)
        {
            return;
        }

        if (knockBackType == GamePlayerKnockBackType.kKnockBackTypeNone)
            return;

        if (dodgedPrevAttack)
        {
            return;
        }

        if (currentPlayerState == PlayerState.kPlayerStateUsingSkill)
        {
            return;
        }

        if (currentPlayerState == PlayerState.kPlayerStateKnockBackFromAttack)
        {
            Boolean overrideExisting = false;
            if (currentKnockBackState != GamePlayerKnockBackType.kKnockBackTypeFall && knockBackType == GamePlayerKnockBackType.kKnockBackTypeFall)
            {
                overrideExisting = true;
                incomingOverrideKnockBacks++;
            }
            else
            {
                overrideExisting = false;
            }

            if(!overrideExisting)
            {
                return;
            }
        }

        GamePlayerKnockBackType actualKBType = knockBackType;
        Boolean hasKBAnimation = hasKnockbackAnimationForKnockbackType(knockBackType);

        if (!hasKBAnimation)
        {
            // Falls back to the highest lower knockback type that has an animation. The
            // loop stops at the first match. This depends on the enum order from weak to strong.
            for (int fallbackTypeInt = (int)knockBackType - 1; fallbackTypeInt >= 0; fallbackTypeInt--)
            {
                // actualKBType ends at the type that was found. The trigger below uses this value.
                actualKBType = (GamePlayerKnockBackType)fallbackTypeInt;
                
                if (hasKnockbackAnimationForKnockbackType(actualKBType) && !hasKBAnimation)
                {
                    hasKBAnimation = true;
                    Debug.Log("Did not have " + knockBackType + " animation so falling back on " + actualKBType + " animation");
                    break;
                }
            }
            
            if (!hasKBAnimation)
            {
                Debug.Log("Cannot activate knockback because " + this.name + " does not have " + knockBackType + " animation. Make sure the the animator has the state and that it is named correctly.");
                return;
            }            
        }

        // The trigger and sound follow the fallback type, for example Knockback_Male_Strong for a
        // male character. currentKnockBackState below still records the requested type.
        string trigger = string.Empty;
        string sfxStr = string.Empty;
        if (actualKBType == GamePlayerKnockBackType.kKnockBackTypeDefault)
        {
            trigger = "TriggerDefaultKnockback";
            sfxStr = "Knockback_" + ((characterInfoSave.playerGender == PlayerGenderType.kPlayerGenderMale) ? "Male" : "Female") + "_Default";
        }
        if (actualKBType == GamePlayerKnockBackType.kKnockBackTypeStrong)
        {
            trigger = "TriggerStrongKnockback";
            sfxStr = "Knockback_" + ((characterInfoSave.playerGender == PlayerGenderType.kPlayerGenderMale) ? "Male" : "Female") + "_Strong";
        }
        if (actualKBType == GamePlayerKnockBackType.kKnockBackTypeFall)
        {
            trigger = "TriggerFallKnockback";
            sfxStr = "Knockback_" + ((characterInfoSave.playerGender == PlayerGenderType.kPlayerGenderMale) ? "Male" : "Female") + "_Fall";
        }

        // The combo is cancelled first, which may sheath the weapon. Then the setter clears the
        // Idle and Running animator flags before the trigger fires. The push distance is stored
        // for startedKnockBackAnimation.
        cancelAttackCombo();
        currentPlayerState = PlayerState.kPlayerStateKnockBackFromAttack;
        currentKnockBackState = knockBackType;
        shouldStopMoving = true;
        animController.SetTrigger(trigger);
        knockBackPushDistance = pushBackDistance;

        if (!weaponAlwaysInHand)
           sheathWeapon ();

        AudioController.Play(sfxStr);
    }

    /// <summary>
    /// Animation callback: applies the stored push distance over 0.125 s when the knockback
    /// animation actually starts.
    /// </summary>
    public override void startedKnockBackAnimation()
    {
        if (gamePlayerIsDead)
            return;

        pushBackGamePlayerFromKnockBackWithDistanceAndDuration(knockBackPushDistance, 0.125f);
        if (!weaponAlwaysInHand)
            sheathWeapon ();
    }

	public override void finishedKnockBackAnimation()
	{
        if (gamePlayerIsDead)
            return;

        // Ignores the finish of an interrupted knockback, so the overriding Fall keeps the player
        // locked until its own animation ends.
        if (incomingOverrideKnockBacks > 0)
        {
            incomingOverrideKnockBacks--;
            return;
        }

		// Unlocks only if nothing else has changed the state in the meantime.
		if (currentPlayerState == PlayerState.kPlayerStateKnockBackFromAttack)
		{
            shouldStopMoving = false;
			currentPlayerState = PlayerState.kPlayerStateIdle;
			currentKnockBackState = GamePlayerKnockBackType.kKnockBackTypeNone;
		}
	}

	/// <summary>
	/// Without a revive, every enemy goes inactive and the scene is told the player died. With a
	/// revive, nothing more happens until deathAnimationFinished. For example, with reviveChance 30
	/// the first death revives on a 30% roll, and a second death skips the revive.
	/// </summary>
	public override void killGamePlayer()
	{
        currentPlayerState = PlayerState.kPlayerStateDead;

        animController.SetBool("IsDead", true);
        gamePlayerIsDead = true;
        shouldStopMoving = true;

		willRevive = Extensions.GetSuccessResultFromChanceOutOf100 (this.reviveChance);

		if (reviveCount >= 1)
			willRevive = false;

        if (!willRevive) {
            foreach (Monster mn in gameScene.enemyTeam) {
                mn.monsterState = MonsterState.kMonsterStateInactive;
            }

            //Remove this player from the team and then call a playerDeath function on the gamescene for logic like fading out player etc
            gameScene.playerTeam.Remove(this);
            gameScene.playerWasKilled();
        }


    }

    public override void deathAnimationFinished()
    {
		if (willRevive) {
			revivePlayer ();
		}
    }

	/// <summary>
	/// The player is marked alive at once but stays locked and immune. At 0.5 s the death pose is
	/// released, the player fades in, health becomes one tenth of maxHealth, and text and an effect
	/// appear. At 1.0 s control returns. reviveCount increases right away, before the delayed steps
	/// run.
	/// </summary>
	private void revivePlayer()
	{
		this.gamePlayerIsDead = false;
		this.currentPlayerState = PlayerState.kPlayerStateIdle;
		this.shouldStopMoving = true;
		this.isImmuneToDamage = true;

		this.StartCoroutine(Extensions.DelayWithDurationAndCallback(0.5f, () => {
			animController.SetBool("IsDead", false);
			this.fadeInGamePlayer(0.5f);

            health = maxHealth / 10;

            Vector3 reviveReady = getLocationFromPhysicsBodyCenter();
            // The two lines of text are stacked 0.2 apart so that they do not overlap above the
            // player.
            reviveReady.y += 0.75f;
            gameScene.inGameLayer.addTextInGameSceneWorld(reviveReady, "10% Health", GameSceneWorldTextType.kGameSceneWorldTextTypeDefault);
            reviveReady.y += 0.2f;
            gameScene.inGameLayer.addTextInGameSceneWorld(reviveReady, "Reviving", GameSceneWorldTextType.kGameSceneWorldTextTypeDefault);

            Vector3 reviveLoc = getLocationFromPhysicsBodyCenter();
            reviveLoc.y = gameScene.getGroundHeightFromLocation(reviveLoc);

            GameObject rev = (GameObject)Instantiate(gameScene.generalVFXPrefabRefs.reviveVFX);
            rev.transform.position = reviveLoc;

		}));
		this.StartCoroutine(Extensions.DelayWithDurationAndCallback(1.0f, () => {
			this.shouldStopMoving = false;
			this.isImmuneToDamage = false;
		}));

		reviveCount++;
    }

	public virtual void checkIfHitEnemyWithComboAttackNumber(int atkNumber)
	{
	}

	/// <summary>
	/// atkNumber starts at 1; hits from 1 to attackComboHitCount map to the indices that
	/// isCurrentlyInAttackAnimation scans.
	/// </summary>
	public override void attackAnimationStateEntered(int atkNumber)
	{
        inAttackAnimationState [atkNumber - 1] = true;
    }

    /// <summary>
    /// During the 0.05 s before activateReturnToIdle runs, the waiting state lets
    /// isAllowedToActivateSkill start a skill.
    /// </summary>
    public override void attackAnimationCompleted(AnimatorStateInfo info, int atkNumber)
	{
		if (currentPlayerState == PlayerState.kPlayerStateKnockBackFromAttack) {
			return;
		}

        //Dont want to make the player idle yet since we want the player to be able to attack again
        currentPlayerState = PlayerState.kPlayerStateWaitingAtkComboContinuation;
        this.Invoke("activateReturnToIdle", 0.05f); //The post attack state has to be in the range just before the attack is complete
	}

    public override void attackAnimationExited(int atkNumber)
	{
        inAttackAnimationState [atkNumber - 1]  = false;
	}

    public Boolean isCurrentlyInAttackAnimation()
	{
		for (int i=0; i<attackComboHitCount; i++) {
			if(inAttackAnimationState[i])
				return true;
		}

		return false;
	}

    /// <summary>
    /// Does nothing if a skill or knockback took over during the delay. Otherwise it reads the
    /// CnControls axes: any stick input moves to Running, which also sheaths the weapon, and no
    /// input moves to the pose that returns to idle.
    /// </summary>
    public virtual void activateReturnToIdle()
    {
        if(currentPlayerState == PlayerState.kPlayerStateUsingSkill || currentPlayerState == PlayerState.kPlayerStateKnockBackFromAttack)
            return;

        Vector3 input = new Vector3(CnInputManager.GetAxis("Horizontal"), 0f, CnInputManager.GetAxis("Vertical"));
        if (input.x != 0 || input.z != 0)
        {
            currentPlayerState = PlayerState.kPlayerStateRunning;
        }
        else
        {
            currentPlayerState = PlayerState.kPlayerStateReturningToIdlePoseAfterAnim;
        }
    }

	public override void attackToIdleAnimationStarted(AnimatorStateInfo stateInfo, int atkNum)
	{
        // The delay is the time left in this animator state: with length 0.8 s and normalizedTime
        // 0.25, the continuation closes after 0.6 s. Invoke finds the method by its name string,
        // so renaming cancelAttackComboContinuation would break this without an error.
        base.Invoke("cancelAttackComboContinuation", stateInfo.length * (1f - stateInfo.normalizedTime)); //Shouldnt be able to continue attack combo after a certain time
	}

	/// <summary>
	/// A running player keeps Running, and any other state except knockback becomes Idle. The
	/// explicit cancel below resets the combo in both cases, including Running, where the setter
	/// was not called.
	/// </summary>
	public virtual void cancelAttackComboContinuation()
	{
		if (currentPlayerState == PlayerState.kPlayerStateKnockBackFromAttack) {
			return;
		}

		if (this.currentPlayerState != PlayerState.kPlayerStateRunning) {
			currentPlayerState = PlayerState.kPlayerStateIdle;
		}


        cancelAttackCombo();
	}

    /// <summary>
    /// Resets the hit number and the animator's AttackComboAnim integer to 0, then puts the weapon
    /// away unless it stays in hand.
    /// </summary>
    public virtual void cancelAttackCombo()
    {
        this.attackComboHitNumber = 0;
        animController.SetInteger("AttackComboAnim", attackComboHitNumber);

        if (!weaponSheathed && !weaponAlwaysInHand) {
            sheathWeapon ();
        }
    }

    /// <summary>
    /// Only clears the request flag, so that isAllowedToAttack refuses until a new request arrives.
    /// </summary>
    protected virtual void activateStandardAttackCombo()
    {
        shouldActivateAttackCombo = false;
    }

    public virtual Monster findMonsterToAutoTarget()
    {
        Monster retMonster = null;
        // Mathf.Deg2Rad (pi/180) turns degrees to radians. The look point is 1.2 units ahead
        // of the player on XZ, and monsters within 2.5 of that point can be picked.
        float rotationRads = Mathf.Deg2Rad * transform.rotation.eulerAngles.y;
        float targetRange = 1.2f;
        float targetRad = 2.5f;

        // With a heading of 90 degrees, sine is 1 and cosine is 0, so the look point is 1.2 along
        // +x from the player.
        Vector3 actualPlayerLook = new Vector3(transform.position.x + Mathf.Sin(rotationRads) * targetRange, 0.0f, transform.position.z+ Mathf.Cos(rotationRads) * targetRange);

        // Keeps the monster nearest to the look point among those closer than targetRad. On equal
        // distances, the earlier monster in enemyTeam stays.
        foreach (Monster mn in gameScene.enemyTeam) {
            if(Extensions.ReturnXZLengthFromVectors(actualPlayerLook, mn.transform.position) < targetRad)
            {
                if(retMonster == null)
                {
                    retMonster = mn;
                }
                else if(Extensions.ReturnXZLengthFromVectors(actualPlayerLook, mn.transform.position) < Extensions.ReturnXZLengthFromVectors(actualPlayerLook, retMonster.transform.position))
                {
                    retMonster = mn;
                }
            }
        }

        return retMonster;
    }

    /// <summary>
    /// Picks a facing before a combo hit. It faces the auto-target monster if there is one,
    /// otherwise the nearest attackable object. A stick direction more than 90 degrees away from
    /// that target overrides it, and with no target, any stick input sets the facing.
    /// </summary>
    public virtual void configurePlayerBeforeComboAttack()
    {
        float lookRotYVal = transform.rotation.eulerAngles.y;

        Vector3 input = new Vector3(CnInputManager.GetAxis("Horizontal"), 0f, CnInputManager.GetAxis("Vertical"));
        
        // 57.29578 is degrees per radian. Atan2(x, z) gives the heading from +z toward +x: input
        // (1,0) gives 90, (-1,0) gives -90 + 360 = 270, (0,-1) gives 180 + 360 - 360 = 180, and no
        // input gives 0 + 360 = 360.
        float inputRotYVal = (57.29578f * Mathf.Atan2(input.x, input.z)) + 360f;
        if (inputRotYVal > 360)
            inputRotYVal -= 360f;

        targetPlayer = null;
        targetPlayer = findMonsterToAutoTarget();

        if(targetPlayer)
        {
            Vector3 relPos = getLocationFromPhysicsBodyCenter() - targetPlayer.transform.position;
            // relPos points from the target to the player, so adding 180 turns it around to face
            // the target. A target directly along +x gives -90 + 180 = 90.
            lookRotYVal = (57.29578f * Mathf.Atan2(relPos.x, relPos.z)) + 180f;
            if(Mathf.Abs(lookRotYVal-inputRotYVal) > 90) //dont want to rotate target behind the player
            {
                if(input.x != 0 || input.z != 0)
                    lookRotYVal = inputRotYVal;
            }
        }
        else 
        {
            if(input.x != 0 || input.z != 0)
                lookRotYVal = inputRotYVal; //if no target and theres input be sure to move in the direction of input

            // The probe point is 1 unit ahead along the chosen heading. Only objects within 2 of
            // it can be picked, and the nearest one wins.
            Vector3 actualPlayerLook = new Vector3(transform.position.x + Mathf.Sin(Mathf.Deg2Rad * lookRotYVal) * 1f, 0.0f, transform.position.z+ Mathf.Cos(Mathf.Deg2Rad * lookRotYVal) * 1f);

            AttackableObject targetObject = null;
            foreach (AttackableObject mn in gameScene.stageAttackableObjects) {
                if(targetObject == null)
                {
                    if(Extensions.ReturnXZLengthFromVectors(actualPlayerLook, mn.transform.position) < 2)
                    {
                        targetObject = mn;
                    }
                }
                else if(Extensions.ReturnXZLengthFromVectors(actualPlayerLook, mn.transform.position) < Extensions.ReturnXZLengthFromVectors(actualPlayerLook, targetObject.transform.position))
                {
                    targetObject = mn;
                }
            }

            if(targetObject != null)
            {
                Vector3 relPos = getLocationFromPhysicsBodyCenter() - targetObject.transform.position;
                lookRotYVal = (57.29578f * Mathf.Atan2(relPos.x, relPos.z)) + 180f;
            }

            if(Mathf.Abs(lookRotYVal-inputRotYVal) > 90) //dont want to rotate target behind the player
            {
                if(input.x != 0 || input.z != 0)
                    lookRotYVal = inputRotYVal;
            }
        }


        // Builds a pure rotation about Y from half-angle sine and cosine, the same as
        // Quaternion.Euler(0, lookRotYVal, 0). At 90 degrees this gives (0, 0.7071, 0, 0.7071).
        float newLookRotYVal = Mathf.Sin(Mathf.Deg2Rad * (lookRotYVal / 2));
        float newLookRotXVal = Mathf.Cos(Mathf.Deg2Rad * (lookRotYVal / 2));

        transform.rotation = new Quaternion(0, newLookRotYVal, 0, newLookRotXVal);

    }

	/// <summary>
	/// Brings the visible equipment in line with the saved character. Each piece is instantiated
	/// again only when its item name or aura file name differs from what is currently shown.
	/// Without saved information, the default weapon is generated from defaultWeaponName.
	/// </summary>
	public override void refreshPlayerEquipment()
	{
        Debug.Log("Refreshing player equipment");
		characterInfoSave = ActiveCharacter.getActiveCharacterInformation();

		GameItem weapon = null, wings = null;

        List<GameItem> equippedAuras = new List<GameItem> ();

		if (characterInfoSave != null) {
			foreach (InventorySlotInformation inv in characterInfoSave.inventorySlotsArray) {
				// The weapon slot is read whether or not it is full, while wings need a full slot.
				if (inv.slotEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeWeapon) {
					weapon = inv.equippedItem;
				}
				
				if (inv.slotEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeWings && inv.inventorySlotState == InventorySlotState.kInventorySlotStateFull) {
					wings = inv.equippedItem;
				}
                
                // Any full slot can add an aura. Aura file names shorter than two characters count
                // as having no aura.
                if (inv.inventorySlotState == InventorySlotState.kInventorySlotStateFull && inv.equippedItem != null && inv.equippedItem.equipmentAura3DFile.Length > 1) {
                    equippedAuras.Add(inv.equippedItem);
                }
			}


            EquipmentSet activeSet = characterInfoSave.getCompletedEquipmentSetIfExist();
            if(activeSet != null)
            {
                string auraFileName = activeSet.setAura3DPrefabFileName;

                if(!auraFileName.Equals(activeEquipmentSetAuraName))
                {
                    equipCompletedEquipmentSetAuraToPlayer(auraFileName);
                }
            }
            else if(activeEquipmentSetAura != null)
            {
                Destroy(activeEquipmentSetAura.gameObject);
                activeEquipmentSetAura = null;
                activeEquipmentSetAuraName = string.Empty;
            }

		} else {
			
			weapon = GameItemManager.Instance.generateNewItemFromItemName(defaultWeaponName);
			
		}
		
		if (weapon != null) {
			// Compares with the name stored at the last successful equip, so an item with the same
			// name does not rebuild the weapon.
			if (!weapon.itemName.Equals (equippedWeaponName)) {
				//change weapon
				equipWeaponToPlayer(weapon);
			}
            
            Transform activeFusionVFXObj = activeWeapon.Find("WeaponFusionVFX");
            if (activeFusionVFXObj != null)
            {
                // The fusion effect children are named VFX1 to VFX5, with thresholds 5, 10, 15, 20
                // and 30. Walking from the highest down, only the first threshold reached is
                // turned on. Fusion level 17 turns on VFX3 only; level 3 turns all of them off.
                int[] fusionCounts = { 5, 10, 15, 20, 30 };
                
                bool foundFusionActive = false;
                for(int i=4; i>=0; i--)
                {
                    Transform objChild = activeFusionVFXObj.Find("VFX" + (i + 1).ToString());
                    Transform objChildSecondWeapon = null;
                    // The second weapon gets the same effect level as the first.
                    if (hasDuelWieldWeapons)
                    {
                        Transform activeFusionVFXObj2 = activeWeapon2.Find("WeaponFusionVFX");
                        objChildSecondWeapon = activeFusionVFXObj2.Find("VFX" + (i + 1).ToString());
                    }
                    
                    if (weapon.itemFusionLevel >= fusionCounts[i] && !foundFusionActive)
                    {
                        foundFusionActive = true;

                        objChild.gameObject.SetActive(true);
                        if (objChildSecondWeapon != null)
                        {
                            objChildSecondWeapon.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        objChild.gameObject.SetActive(false);
                        if (objChildSecondWeapon != null)
                        {
                            objChildSecondWeapon.gameObject.SetActive(false);
                        }
                    }
                }
                
            }
			
		}
		
		if (wings != null) {
			if (!wings.itemName.Equals (equippedWingsName)) {
				//change wings
				equipWingsToPlayer(wings);
			}
		} else {
			//Destroy currently equipped wings if there is any
			if (activeWings != null) {
				GameObject.Destroy (activeWings.gameObject);
				activeWings = null;
                equippedWingsName = string.Empty;
			}
		}

        //Do auras
        foreach(GameItem auraItem in equippedAuras)
        {
            if (!activeAuras.ContainsKey(auraItem.equipmentAura3DFile))
            {
                equipAuraToPlayer(auraItem.equipmentAura3DFile);
            }
            else
            {
                Debug.Log("This aura " + auraItem.itemName + " is already equipped to player");
            }
        }

        // Keys are gathered first, because removing entries from a Dictionary while enumerating it
        // throws InvalidOperationException.
        List<string> removeKeys = new List<string>();
        foreach(KeyValuePair<string,Transform> auraItem2 in activeAuras)
        {
            string myAuraFileName = auraItem2.Key;
            Boolean match = false;
            foreach(GameItem auraItem in equippedAuras)
            {
                if(myAuraFileName.Equals(auraItem.equipmentAura3DFile))
                {
                    match = true;
                }
            }
            if(!match)
            {
                removeKeys.Add(myAuraFileName);
            }
        }

        foreach(string key in removeKeys)
        {
            removeAuraFromPlayer(key);
        }
         
	}

    /// <summary>
    /// Hides by setting the scale to zero instead of deactivating, so parenting and positions are
    /// kept. Showing restores the scales saved when the equipment was hidden, which start at one.
    /// </summary>
    public virtual void hidePlayerEquipment(Boolean hide)
    {
        if(hide)
        {
            if(activeWeapon != null)
            {
                origWpnScle = activeWeapon.localScale;
                activeWeapon.localScale = new Vector3(0f, 0f, 0f);
            }

            if(activeWeapon2 != null)
            {
                origWpnScle = activeWeapon2.localScale;
                activeWeapon2.localScale = new Vector3(0f, 0f, 0f);
            }

            if(activeWings != null)
            {
                origWngScle = activeWings.localScale;
                activeWings.localScale = new Vector3(0f, 0f, 0f);
            }
        }

        if(!hide)
        {
            if(activeWeapon != null)
            {
                activeWeapon.localScale = origWpnScle;
            }

            if(activeWeapon2 != null)
            {
                activeWeapon2.localScale = origWpnScle;
            }
            
            if(activeWings != null)
            {
                activeWings.localScale = origWngScle;
            }
        }
    }

	/// <summary>
	/// The Weapon and WeaponSheath children of the prefab are copied in with their local
	/// transforms, because SetParent is passed false. With dual wield, the second hand gets its own
	/// copies of the same children.
	/// </summary>
	public virtual void equipWeaponToPlayer(GameItem weaponGameItem)
	{
        Debug.Log("Equipping weapon " + weaponGameItem.itemName);

		//once we get weapon file name, search for it in equipmentReferences and put the relevant objects in the weapon and weapon sheath placeholders
		if (activeWeapon != null) {
			// Destroy happens at the end of the frame, so the reference is cleared now so that
			// later checks in this frame see no weapon.
			Destroy (activeWeapon.gameObject);
            activeWeapon = null;
		}
		
		if (activeWeaponSheath != null) {
			Destroy (activeWeaponSheath.gameObject);
            activeWeaponSheath = null;
		}

        if (hasDuelWieldWeapons)
        {
            if (activeWeapon2 != null) {
                Destroy (activeWeapon2.gameObject);
                activeWeapon2 = null;
            }

            if (activeWeaponSheath2 != null) {
                Destroy (activeWeaponSheath2.gameObject);
                activeWeaponSheath2 = null;
            }
        }
		
		

		GameObject newWeaponAndSheath = equipmentReferences.getWeaponPrefabWithGameItemFileName (weaponGameItem.equipment3DModelFileName);
		
		Transform weaponObject = newWeaponAndSheath.transform.Find("Weapon");
		if (weaponObject != null) {
			activeWeapon = (Transform)Instantiate (weaponObject);
			activeWeapon.SetParent (weaponPlaceHolder, false);
			// The name is recorded only when the prefab has a Weapon child, so a prefab without
			// one is looked up again on every refresh.
			equippedWeaponName = weaponGameItem.itemName;

            if (hasDuelWieldWeapons)
            {
                activeWeapon2 = (Transform)Instantiate(weaponObject);
                activeWeapon2.SetParent(weaponPlaceHolder2, false);
            }
		}
		
		Transform sheathObject = newWeaponAndSheath.transform.Find ("WeaponSheath");
		if (sheathObject != null) {
			activeWeaponSheath = (Transform)Instantiate (sheathObject);
			activeWeaponSheath.SetParent(weaponSheathPlaceHolder, false);

            if (hasDuelWieldWeapons)
            {
                activeWeaponSheath2 = (Transform)Instantiate(sheathObject);
                activeWeaponSheath2.SetParent(weaponSheathPlaceHolder2, false);
            }
		}

        // A new weapon starts in the hand placeholder, so the flag is set to match. Leaving it
        // true would make sheathWeapon return early without moving the weapon into the sheath.
        weaponSheathed = false;
        if(!weaponAlwaysInHand)
            sheathWeapon();
	}

	public virtual void equipWingsToPlayer(GameItem wingsGameItem)
	{
        Debug.Log("Equipping wings");

		if (activeWings != null) {
			Destroy (activeWings.gameObject);
            activeWings = null;
		}
		
		GameObject newWingsPrefab = equipmentReferences.getWings3DModelWithGameItemFileName (wingsGameItem.equipment3DModelFileName);
		
		if (newWingsPrefab != null) {
            activeWings = ((GameObject)Instantiate (newWingsPrefab)).transform;
            activeWings.SetParent(wingsPlaceHolder, false);

            activeWings.localPosition = Vector3.zero;
            activeWings.localRotation = Quaternion.Euler (0, 0, 0);

            // Divides by the player's root scale to offset it. With a root scale of 2 and a prefab
            // scale of 1, the local scale becomes 0.5.
            activeWings.localScale = new Vector3(activeWings.localScale.x / transform.localScale.x, activeWings.localScale.y / transform.localScale.y, activeWings.localScale.z / transform.localScale.z);
            equippedWingsName = wingsGameItem.itemName;
            Debug.Log("Wings equipped");
        }
	}

    /// <summary>
    /// The aura is parented to the player root and scaled in the same way as the wings.
    /// Dictionary.Add throws on a duplicate key, so callers check ContainsKey first, as
    /// refreshPlayerEquipment does. A failed prefab lookup adds nothing, so the next refresh tries
    /// again.
    /// </summary>
    public virtual void equipAuraToPlayer(string auraFileName)
    {
        GameObject newAura = equipmentReferences.getAura3DModelWithGameItemFileName (auraFileName);
        
        if (newAura != null)
        {
            Transform newAuraTransform = ((GameObject)Instantiate (newAura)).transform;
            newAuraTransform.SetParent(transform, false);
            newAuraTransform.localScale = new Vector3(newAuraTransform.localScale.x / transform.localScale.x, newAuraTransform.localScale.y / transform.localScale.y, newAuraTransform.localScale.z / transform.localScale.z);
            
            activeAuras.Add(auraFileName, newAuraTransform);
        }
    }

    /// <summary>
    /// Does nothing for a file name that is not in the dictionary.
    /// </summary>
    public virtual void removeAuraFromPlayer(string auraFileName)
    {
        if (activeAuras.ContainsKey(auraFileName))
        {
            Transform myAura = activeAuras[auraFileName];
            Destroy(myAura.gameObject);
            activeAuras.Remove(auraFileName);
        }
    }

    /// <summary>
    /// The old set aura is removed first. The new name is stored only when the prefab is found, so
    /// a failed lookup leaves the name empty and the next refresh tries again.
    /// </summary>
    public virtual void equipCompletedEquipmentSetAuraToPlayer(string auraFileName)
    {
        if (activeEquipmentSetAura != null)
        {
            Destroy (activeEquipmentSetAura.gameObject);
            activeEquipmentSetAura = null;
            activeEquipmentSetAuraName = string.Empty;
        }

        GameObject newAura = equipmentReferences.getAura3DModelWithGameItemFileName (auraFileName);

        if (newAura != null) {
            Transform newAuraTransform = ((GameObject)Instantiate (newAura)).transform;
            newAuraTransform.SetParent (transform, false);
            newAuraTransform.localScale = new Vector3 (newAuraTransform.localScale.x / transform.localScale.x, newAuraTransform.localScale.y / transform.localScale.y, newAuraTransform.localScale.z / transform.localScale.z);

            activeEquipmentSetAura = newAuraTransform;
            activeEquipmentSetAuraName = auraFileName;
        }
    }

    /// <summary>
    /// Does nothing if the weapon is already sheathed or the player is attacking. Inside a sheath
    /// object, the weapon's local scale is divided by the sheath's scale to cancel it: a sheath
    /// scale of 0.5 turns a weapon scale of 1 into 2. A required weapon that is missing leaves the
    /// flag false.
    /// </summary>
    public virtual void sheathWeapon()
    {
        if (weaponSheathed)
            return;

        if (currentPlayerState == PlayerState.kPlayerStateAttacking)
           return;
        
        weaponSheathed = true;
        if (activeWeapon != null) {
            if (activeWeaponSheath != null) {
                activeWeapon.SetParent (activeWeaponSheath, false);
                activeWeapon.localScale = new Vector3 (activeWeapon.localScale.x / activeWeaponSheath.localScale.x, activeWeapon.localScale.y / activeWeaponSheath.localScale.y, activeWeapon.localScale.z / activeWeaponSheath.localScale.z);
            } else {
                activeWeapon.SetParent (weaponSheathPlaceHolder, false);
            }
        } else {
            weaponSheathed = false;
        }

        if (hasDuelWieldWeapons)
        {
            if (activeWeapon2 != null) {
                if (activeWeaponSheath2 != null) {
                    activeWeapon2.SetParent (activeWeaponSheath2, false);
                    // The second weapon copies the first weapon's adjusted local scale, which
                    // assumes both sheaths have the same scale.
                    activeWeapon2.localScale = activeWeapon.localScale;
                } else {
                    activeWeapon2.SetParent (weaponSheathPlaceHolder2, false);
                }
            } else {
                weaponSheathed = false;
            }
        }

    }

	/// <summary>
	/// Reverses sheathWeapon: multiplying by the sheath's scale brings 2 × 0.5 back to 1 once the
	/// weapon is in the hand. A required weapon that is missing leaves the flag true.
	/// </summary>
	public virtual void unsheathWeapon()
	{
		if (!weaponSheathed)
			return;
		
		weaponSheathed = false;
		if (activeWeapon != null) {
			activeWeapon.SetParent(weaponPlaceHolder, false);
			if (activeWeaponSheath != null) {
                activeWeapon.localScale = new Vector3(activeWeaponSheath.localScale.x * activeWeapon.localScale.x, activeWeaponSheath.localScale.y * activeWeapon.localScale.y, activeWeaponSheath.localScale.z * activeWeapon.localScale.z);
            }
		} else {
			weaponSheathed = true;
		}

        if (hasDuelWieldWeapons)
        {
            if (activeWeapon2 != null) {
                activeWeapon2.SetParent(weaponPlaceHolder2, false);
                activeWeapon2.localScale = activeWeapon.localScale;
            } else {
                weaponSheathed = true;
            }
        }
    }

    /// <summary>
    /// skillNum starts at 1 and is passed on only while the state is UsingSkill.
    /// </summary>
    public override void playerSkillAnimationFinishedForSkillNumber(int skillNum)
    {
        if (currentPlayerState == PlayerState.kPlayerStateUsingSkill && playerActiveSkills.Length >= skillNum) {
            PlayerSkill currentSkill = playerActiveSkills[skillNum - 1];
            currentSkill.playerAnimationFinished ();
        }
    }

	private Boolean skillHasEnoughMana(PlayerSkill skill)
    {
		return skill.skillInfo.manaCost <= mana;
	}

	/// <summary>
	/// Requests for up to five skills: Update sends each true entry at index i to
	/// activatePlayerSkillNumber(i + 1).
	/// </summary>
	[NonSerialized]
	public Boolean[] queueSkillForActivation = new Boolean[5];

	private void activatePlayerSkillNumber(int skillNum)
	{
        // A refused request stays queued and is tried again on the next Update. Once it is
        // allowed, the flag is cleared before the mana check, so a request without enough mana is
        // dropped.
        if (!isAllowedToActivateSkill()) {
            return;
        }
        queueSkillForActivation[skillNum - 1] = false;

		PlayerSkill skill = playerActiveSkills [skillNum - 1];

        if (!skillHasEnoughMana(skill)) {
            Debug.Log("Not enough mana to activate skill");
            return;
        }

        skill.activateSkill ();

        if (!gameScene.playingInTestMode) {
            // Mana is charged after activation, and not at all in test mode. The cooldown display
            // starts either way.
            mana -= (int)skill.skillInfo.manaCost;
        }

        gameScene.inGameLayer.activateSkillCooldownForSkillInfo(skill.skillInfo);
	}

    public PlayerSkill[] playerActiveSkills;
    public CharacterInformation characterInfoSave;

	protected override void Update()
	{
        // Health is pinned at zero every frame while the player is dead.
        if(gamePlayerIsDead)
            health = 0;

		for (int i=0; i<5; i++) {
			if(queueSkillForActivation[i])
			{
				activatePlayerSkillNumber(i+1);
			}
		}

		if (gamePlayerIsDead && !weaponAlwaysInHand)
			sheathWeapon ();

        // Item auras follow the ground 0.05 above it, and the set aura 0.02 above it, so the two
        // stay at different heights.
        foreach(Transform auraTransform in activeAuras.Values)
        {
            if (auraTransform != null)
            {
                Vector3 auraGroundVec = getGroundLoc();
                auraGroundVec.y += 0.05f;
                auraTransform.position = auraGroundVec;
            }
        }

        if(activeEquipmentSetAura != null)
        {
            Vector3 auraGroundVec = getGroundLoc();
            auraGroundVec.y += 0.02f;
            activeEquipmentSetAura.position = auraGroundVec;
        }

        // The base update runs last, so it sees this frame's skill activations and aura positions.
        base.Update ();

    }
	
	private Vector3 origWpnScle = Vector3.one, origWngScle = Vector3.one;
	public bool dontDestroyOnNewScene = true;
    /// <summary>
    /// The knockback type that was requested for the current knockback; None when there is none.
    /// activateKnockBack compares it against an incoming Fall.
    /// </summary>
    [NonSerialized]
    public GamePlayerKnockBackType currentKnockBackState = GamePlayerKnockBackType.kKnockBackTypeNone;
    /// <summary>
    /// Amounts restored per hit by gamePlayerSufferedDmgEventListenerFunc, loaded in
    /// refreshInitialPlayerAttributes.
    /// </summary>
    public int mpRecoverOnHit;
    public int hpRecoverOnHit;

    /// <summary>
    /// Prefab instantiated by preparePlayerForScene when no object tagged PlayerQuestJournal
    /// exists.
    /// </summary>
    public GameObject questJournalObject;
    [NonSerialized]
    public GameObject activeQuestJournalObj;

	/// <summary>
	/// Number of knockback-finished callbacks still to be ignored because a Fall replaced the
	/// knockback that was playing.
	/// </summary>
	int incomingOverrideKnockBacks = 0;
}
