/*
 * Base MonoBehaviour for characters in the main scene. Awake finds the scene manager, fills
 * default world-space body sizes and records the shaders of every renderer on this object and its
 * direct children that uses one of the custom mobile diffuse shaders. spawnGamePlayerAtLocation
 * then places the object on the ground and adds a CharacterController sized from those world-space
 * values. Stats are kept as base fields, and public properties add the totals of timed buffs on
 * top. Fade, hit-flash and blood effects all walk the same recorded object and shader lists, so
 * their order must stay as Awake built it. Many combat, knockback and AI hooks are empty virtuals,
 * several of them called by the animator state behaviour.
 */
#define DEBUG_LEVEL_0
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GamePlayer : MonoBehaviour
{
    // Unique identifier of this game player:
    public string uniqueID { get; set; }

    // Instanced reference to the MainGameScene:
    public MainGameScene gameScene { get; set; }

    // Player status:
    [NonSerialized] public bool gamePlayerIsReady;
    /// <summary>
    /// When true, Awake skips the scene lookup and physics defaults, addPhysicsBodyToScene adds no
    /// controller, and Update and FixedUpdate return at once.
    /// </summary>
    public bool isInPreviewMode;
    /// <summary>
    /// Sent as the payload of the "Killed" message in killGamePlayer.
    /// </summary>
    public string playerName;
    public bool gamePlayerIsDead { get; set; }

    // Physics:
    public Vector3 physicsBodyCenter;
    /// <summary>
    /// Radius, height and center are world-space sizes. The controller receives them divided by
    /// lossyScale, and a zero value is replaced by a scale-based default in Awake.
    /// </summary>
    public float physicsBodyRadius;
    public float physicsBodyHeight;
    /// <summary>
    /// Null until addPhysicsBodyToScene runs. Several methods check for null and then do nothing or
    /// fall back to transform.position.
    /// </summary>
    public CharacterController physicsCharacterController { get; set; }

    // Animation controller reference:
    public Animator animController { get; set; }
    /// <summary>
    /// Awake sets this to 5 if it is still zero.
    /// </summary>
    [NonSerialized] public float movementSpeed;
    [NonSerialized] public bool allowKnockBackToCancelAttack = false;
	
	// Immunity to damage overrides defence value:
	[NonSerialized] public bool isImmuneToDamage = false;
	
	// Used for when the player has dodged attack:
	protected bool dodgedPrevAttack = false;
	
	// Assigned as secondary AI target:
	[NonSerialized] public GamePlayer targetPlayer;
	
    // Basic properties:
    [NonSerialized] public int maxHealth;
    [NonSerialized] public int maxMana;
    [NonSerialized] public int health;
    [NonSerialized] public int mana;
    /// <summary>
    /// Underscore fields hold base values only; the matching properties below return the base plus
    /// the sum of active buffs of that attribute type.
    /// </summary>
    [NonSerialized] public int _attackDamage;
    [NonSerialized] public int _defence;
    [NonSerialized] public int _hpRegenPerSecond;
    [NonSerialized] public int _mpRegenPerSecond;
    [NonSerialized] public float _dodgeChance;
    [NonSerialized] public float _criticalChance;
    /// <summary>
    /// Set to 1.1 in Awake.
    /// </summary>
    [NonSerialized] public float criticalDamageRate;
	
	// Buff types:
	[NonSerialized] public List<PlayerAttribute> playerAttributeBuffs = new List<PlayerAttribute>();
	
	// Manage knock back weight. Stonger monsters can keep attacking while getting hit by a weak attack:
	protected float knockBackPushDistance; 
	
    // VFX prefabs reference:
    protected GameObject bloodSprayVFXPrefab;
	
	// Blood on hit effect allowed/disallowed:
	[NonSerialized] public bool allowBloodEffectOnHit = true;

    // Used during hit effect playback:
    protected List<Shader> originalShaders = new List<Shader>();
    /// <summary>
    /// Filled once in Awake. originalShaders holds every material shader of these objects flattened
    /// in the same object and material order, and animateFade restores shaders by walking that
    /// order with a running index.
    /// </summary>
    protected List<GameObject> objectsWithMDiffuseShader = new List<GameObject>();
    // Control flash-in mode:
    protected bool modelIsInFlashMode;
    /// <summary>
    /// One presets array per entry of objectsWithMDiffuseShader, saved while the hit flash is on
    /// and restored by index when it is turned off.
    /// </summary>
    private List<MobileDiffuseShaderPresets[]> originalPresetsArray = new List<MobileDiffuseShaderPresets[]>();
    /// <summary>
    /// True while a fade coroutine runs; activateDamageTakenEffect skips the skin flash while it is
    /// set.
    /// </summary>
    private bool isFading;




    /// <summary>
    /// Inspector values are already in place when Awake runs, so each physics default is applied
    /// only when its field is still zero.
    /// </summary>
    protected virtual void Awake()
    {
        animController = GetComponent<Animator>();

        gamePlayerIsReady = false;

        if (!isInPreviewMode)
        {
            // Associate game scene:
            GameObject sceneManager = GameObject.FindGameObjectWithTag("GameSceneManager");
            if (sceneManager != null)
            {
                gameScene = sceneManager.GetComponent<MainGameScene>();
            }

            // By default all gameplayers are considered alive:
            gamePlayerIsDead = false;

            // Set default movement speed:
            if (movementSpeed == 0) movementSpeed = 5;
			
			// Default unique id:
			uniqueID = Extensions.RandomString();

			// Set default physics properties:
			float localScl = transform.lossyScale.x;
			// The larger of the x and z world scales is used, so the default radius and height
			// grow with the model; a scale of 2 gives radius 1 and height 3.6.
			if (transform.lossyScale.z > transform.lossyScale.x)
			{
				localScl = transform.lossyScale.z;
			}
			// Radius:
			if (physicsBodyRadius == 0){
				physicsBodyRadius = 0.5f * localScl;
			}
			// Height:
			if (physicsBodyHeight == 0){
				physicsBodyHeight = 1.8f * localScl;
			}
			// Center:
			if (physicsBodyCenter.magnitude == 0)
			{
				// A zero-length center counts as unset, so a center placed exactly at the origin
				// is also replaced by (0, 0.5, 0).
				physicsBodyCenter = new Vector3(0, 0.5f, 0);
			}

            // Set permanent properties:
            modelIsInFlashMode = false;
        }

        // These stats are reset on every Awake, preview mode included, so values set before
        // base.Awake runs are overwritten.
        _defence = 0;
        _dodgeChance = 0;
        _criticalChance = 0;
        criticalDamageRate = 1.1f;
        _hpRegenPerSecond = 0;
        _mpRegenPerSecond = 0;

        // Get a list of game objects that use an MDiffuseWith Shader:
        GameObject[] retObjs = getGameObjectsWithMobileDiffuseShader(transform);
        // Keep a reference of all the objects:
        foreach (GameObject obj in retObjs)
        {
            // Reading renderer.materials gives the renderer its own material instances. Shaders
            // are appended per material in renderer order, and later loops must visit objects and
            // materials in this same order to restore them by index.
            objectsWithMDiffuseShader.Add(obj);
            Renderer renderer = obj.GetComponent<Renderer>();
            Material[] materials = renderer.materials;
            foreach (Material mtrl in materials)
            {
                originalShaders.Add(mtrl.shader);
            }
        }
    }


    protected virtual void Start(){}


#region SPAWNING_METHODS:
    /// <summary>
    /// Reactivates the object if needed, then keeps its current y and adds the scene's ground
    /// height at the given x/z. For example, with y 0 and ground height 2 the player is placed at y
    /// 2. It adds the controller on first spawn and finally marks the player ready.
    /// </summary>
    public virtual void spawnGamePlayerAtLocation(float spawnLocX, float spawnLocZ)
    {
        // Check if player is disabled:
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }

        Vector3 spawnLoc = new Vector3(spawnLocX, transform.position.y + gameScene.getGroundHeightFromXZLoc(spawnLocX, spawnLocZ), spawnLocZ);

        // Move gameplayer to desired location:
        transform.position = spawnLoc;

        // Refresh gameplayer:
        if(physicsCharacterController == null)
            addPhysicsBodyToScene();

        gamePlayerIsReady = true;
    }
	
    public virtual void fadeInGamePlayer(float dur)
    {
        StartCoroutine(animateFade(dur));
    }


    public virtual void fadeOutGamePlayer(float dur)
    {
        StartCoroutine(animateFadeOut(dur));
    }


    /// <summary>
    /// Switches every recorded material to the alpha shader at zero alpha and raises alpha to just
    /// past 1 over dur seconds. It then puts each original shader back in the order Awake recorded.
    /// </summary>
    IEnumerator animateFade(float dur)
    {
        isFading = true;
        // Any active hit flash is turned off first, so its saved presets are restored before the
        // shaders change.
        setSkinFlashOn(false);

        Shader alphaShader = Shader.Find("Custom/MobileDiffuseWithAlpha");
        foreach (GameObject obj in objectsWithMDiffuseShader)
        {
            Renderer ren = obj.GetComponent<Renderer>();
            Material[] materials = ren.materials;
            foreach (Material mat in materials)
            {
                mat.shader = alphaShader;
                mat.color = new Color(1, 1, 1, 0);
            }

        }

        // The clamp keeps dur from being zero in the division below. Example: dur 0.5 at 60 fps
        // adds about 0.033 to t per frame, so the fade takes about 30 frames.
        if (dur < 0.01f)
        {
            dur = 0.01f;
        }

        float t = 0;
        while (t <= 1)
        {
            t += Time.deltaTime / dur;
            foreach (GameObject obj in objectsWithMDiffuseShader)
            {
                Renderer ren = obj.GetComponent<Renderer>();
                Material[] materials = ren.materials;
                foreach (Material mat in materials)
                {
                    mat.color = new Color(1, 1, 1, t);
                }

            }
            yield return null;
        }

        // The running index pairs each material with its shader in originalShaders, which holds
        // because the object list and material counts are those walked in Awake.
        int shaderIndex = 0;
        foreach (GameObject obj in objectsWithMDiffuseShader)
        {
            Renderer ren = obj.GetComponent<Renderer>();
            Material[] materials = ren.materials;
            foreach (Material mat in materials)
            {
                mat.shader = originalShaders[shaderIndex++];
            }
        }

        isFading = false;
    }


    /// <summary>
    /// Same shader switch as animateFade, but alpha falls from 1 to at or below 0. When the loop
    /// ends the alpha shader stays on the materials and isFading is left as it is.
    /// </summary>
    IEnumerator animateFadeOut(float dur)
    {
        isFading = true;
        setSkinFlashOn(false);

        Shader alphaShader = Shader.Find("Custom/MobileDiffuseWithAlpha");
        foreach (GameObject obj in objectsWithMDiffuseShader)
        {
            Renderer ren = obj.GetComponent<Renderer>();
            Material[] materials = ren.materials;
            foreach (Material mat in materials)
            {
                mat.shader = alphaShader;
            }

        }

        if (dur < 0.01f)
        {
            dur = 0.01f;
        }

        float t = 1;
        while (t > 0)
        {
            t -= Time.deltaTime / dur;
            foreach (GameObject obj in objectsWithMDiffuseShader)
            {
                Renderer ren = obj.GetComponent<Renderer>();
                Material[] materials = ren.materials;
                foreach (Material mat in materials)
                {
                    mat.color = new Color(1, 1, 1, t);
                }

            }
            yield return null;
        }
    }


    /// <summary>
    /// The controller's radius, height and center are scaled by the transform, so the world-space
    /// fields are divided by lossyScale. Example: radius 1 at x scale 2 gives a local radius of
    /// 0.5. Radius uses only the x scale.
    /// </summary>
    public virtual void addPhysicsBodyToScene()
    {
        if (isInPreviewMode)
        {
            return;
        }

        physicsCharacterController = gameObject.AddComponent<CharacterController>();
        physicsCharacterController.slopeLimit = 45;
        physicsCharacterController.stepOffset = 0;
        physicsCharacterController.radius = physicsBodyRadius / transform.lossyScale.x;
        physicsCharacterController.skinWidth = 0.01f;
        physicsCharacterController.center = new Vector3(
            physicsBodyCenter.x / transform.lossyScale.x,
            physicsBodyCenter.y / transform.lossyScale.y,
            physicsBodyCenter.z / transform.lossyScale.z);
        physicsCharacterController.height = physicsBodyHeight / transform.lossyScale.y;
    }


    /// <summary>
    /// Expects this player's controller to exist already. Each enemy in gameScene.enemyTeam that
    /// has a controller has its collision with this player ignored when enable is false and
    /// restored when it is true.
    /// </summary>
    public virtual void enablePhysicsCollisionsWithMonsters(bool enable)
    {
        // Check if any monster is active:
        foreach (Monster monster in gameScene.enemyTeam)
        {
            // Ignore collisions against monster:
            if(monster.physicsCharacterController != null)
                Physics.IgnoreCollision(physicsCharacterController, monster.physicsCharacterController, !enable);
        }
    }
#endregion


#region BUFF_HANDLING:
    /// <summary>
    /// The getter adds the buff total, which is summed as floats and then truncated. Example: base
    /// 10 with buffs 2.5 and 1.7 gives 4.2, truncated to 4, so 14. The setter changes only the
    /// base, so assigning does not clear buffs.
    /// </summary>
    public int attackDamage
    {
        get
        {
            return _attackDamage + getTotalBuffsValueForAttr(PlayerAttributeType.kPlayerAttributeTypeDamage);
        }
        set
        {
            _attackDamage = value;
        }
    }
	
    public int defence
    {
        get
        {
            return _defence + getTotalBuffsValueForAttr(PlayerAttributeType.kPlayerAttributeTypeDefence);
        }
        set
        {
            _defence = value;
        }
    }
	
    /// <summary>
    /// Chance properties add the float buff sum with no truncation.
    /// </summary>
    public float criticalChance
    {
        get
        {
            return _criticalChance + getTotalBuffsFloatValueForAttr(PlayerAttributeType.kPlayerAttributeTypeCriticalChance);
        }
        set
        {
            _criticalChance = value;
        }
    }
	
    public float dodgeChance
    {
        get
        {
            return _dodgeChance + getTotalBuffsFloatValueForAttr(PlayerAttributeType.kPlayerAttributeTypeDodgeChance);
        }
        set
        {
            _dodgeChance = value;
        }
    }
	
    public int hpRegenPerSecond
    {
        get
        {
            return _hpRegenPerSecond + getTotalBuffsValueForAttr(PlayerAttributeType.kPlayerAttributeTypeHPRegen);
        }
        set
        {
            _hpRegenPerSecond = value;
        }
    }
	
    public int mpRegenPerSecond
    {
        get
        {
            return _mpRegenPerSecond + getTotalBuffsValueForAttr(PlayerAttributeType.kPlayerAttributeTypeMPRegen);
        }
        set
        {
            _mpRegenPerSecond = value;
        }
    }

    /// <summary>
    /// Adds the buff now and removes it after dur seconds. The removal coroutine runs on this
    /// component, so if the object is disabled or destroyed first the removal never runs and the
    /// buff stays in the list.
    /// </summary>
    public virtual void addAttributeBuffWithDuration(PlayerAttribute attrBuff, float dur)
    {
		Debug.Log("Adding buff to player " + attrBuff.attributeType + "with value " + attrBuff.attributeValue);
        playerAttributeBuffs.Add (attrBuff);

        StartCoroutine(
        	Extensions.DelayWithDurationAndCallback(dur, () => {
	            playerAttributeBuffs.Remove (attrBuff);
	            return;
		})
        );
    }
	
	
    /// <summary>
    /// Truncates the float total toward zero; for example 2.9 becomes 2 and -1.5 becomes -1.
    /// </summary>
    public int getTotalBuffsValueForAttr(PlayerAttributeType attrType)
    {
		return (int)getTotalBuffsFloatValueForAttr(attrType);
	}

    /// <summary>
    /// Sums the values of every active buff of the given type and returns 0 when none match.
    /// </summary>
    private float getTotalBuffsFloatValueForAttr(PlayerAttributeType attrType)
    {
        float totalBuff = 0;
        foreach (PlayerAttribute attrBuff in playerAttributeBuffs)
        {
            if (attrBuff.attributeType == attrType)
            {
                totalBuff += attrBuff.attributeValue;
            }
        }
        return totalBuff;
    }


    /// <summary>
    /// Spawns the positive or negative buff effect at the ground height under the body center. It
    /// is parented to this object while keeping its world position, so it then follows the player.
    /// </summary>
    public virtual void activateBuffVFXWithPositiveBuff(bool posBuff)
    {
        Vector3 vfxLoc = getLocationFromPhysicsBodyCenter();
        vfxLoc.y = gameScene.getGroundHeightFromLocation(vfxLoc);

        GameObject vfx = null;
        if(posBuff)
        {
            vfx = (GameObject) Instantiate(gameScene.generalVFXPrefabRefs.positivePlayerBuffVFX);
        }
        else
        {
            vfx = (GameObject) Instantiate(gameScene.generalVFXPrefabRefs.negativePlayerBuffVFX);
        }

        if(vfx != null)
        {
			vfx.transform.position = vfxLoc;
            vfx.transform.SetParent(transform, true);
        }
    }
#endregion


#region DAMAGE_SUFFERING:
    /// <summary>
    /// The base version deals no damage and only reports whether health is above zero.
    /// </summary>
    public virtual bool sufferDamageFromGamePlayer(GamePlayer damageDealerPlayer, int damage)
    {
        return (health > 0);
    }


    /// <summary>
    /// Checks this object and its direct children only, not deeper descendants, and adds each
    /// object at most once if any of its materials uses one of the four shaders. The order is this
    /// object first, then children by index, and that order is what the shader restore and preset
    /// arrays rely on.
    /// </summary>
    public GameObject[] getGameObjectsWithMobileDiffuseShader(Transform trans)
    {
        string[] mdShaderNames = new string[]{
            "Custom/MobileDiffuseWithOptions",
            "Custom/MobileBumpedDiffuseWithOptions",
            "Custom/MobileDiffuseWithAlphaCutout",
            "Custom/MobileDiffuseWithScrollOverlay"};

        List<GameObject> gameObjArray = new List<GameObject>();

        Renderer[] rens = trans.GetComponents<Renderer>();
        foreach (Renderer ren in rens)
        {
            Material[] materials = ren.materials;
            foreach (Material mtrl in materials)
            {
                foreach (string targetName in mdShaderNames)
                {
                    if (targetName.Equals (mtrl.shader.name) && !gameObjArray.Contains(trans.gameObject)) {
                        gameObjArray.Add (trans.gameObject);											
                    }
                }
            }
        }

        for (int i = 0; i < trans.childCount; i++)
        {
            Transform childTransform = trans.GetChild(i);
            if (childTransform != null)
            {
                Renderer[] childRen = childTransform.GetComponents<Renderer>();
                foreach (Renderer ren in childRen)
                {
                    Material[] materials = ren.materials;
                    foreach (Material mtrl in materials)
                    {
                        foreach (string targetName in mdShaderNames)
                        {
                            if (targetName.Equals (mtrl.shader.name) && !gameObjArray.Contains(childTransform.gameObject)) {
                                gameObjArray.Add (childTransform.gameObject);											
                            }
                        }
                    }
                }
            }
        }

        return gameObjArray.ToArray();
    }


    /// <summary>
    /// Flashes the skin for 0.1 seconds unless a flash or a fade is already active. Blood effects
    /// are spawned independently of that check whenever allowBloodEffectOnHit is set.
    /// </summary>
    public virtual void activateDamageTakenEffect()
    {
        if (!modelIsInFlashMode && !isFading)
        {
            setSkinFlashOn(true);

            StartCoroutine(
            	Extensions.DelayWithDurationAndCallback(0.1f, () => {
                	setSkinFlashOn(false);
				})
            );
        }

		if(allowBloodEffectOnHit)
		{
	        activateBloodVFX();
		}
    }


    /// <summary>
    /// Turning the flash on saves each object's current presets in list order and applies the flash
    /// preset. Turning it off restores them by the same index, and only while a flash is active, so
    /// a repeated off call does nothing. Turning it on twice would save the flash presets as the
    /// originals, which is why activateDamageTakenEffect checks modelIsInFlashMode first.
    /// </summary>
    private void setSkinFlashOn(bool flash)
    {
        // Turn skin flash on:
        if (flash)
        {
            originalPresetsArray.Clear();
            MobileDiffuseShaderPresets presets = new MobileDiffuseShaderPresets(new Color(1, 1, 1), 5.0f, 0.8f, 0.3f);
            foreach (GameObject obj in objectsWithMDiffuseShader)
            {
                MobileDiffuseShaderPresets[] arr = obj.GetCustomMobileDiffuseShaderColorPresets();
                originalPresetsArray.Add(arr);
                obj.SetCustomMobileDiffuseShaderColorPresets(presets);
            }
            // Turn off:
        }
        else if (modelIsInFlashMode)
        {
            int index = 0;
            foreach (GameObject obj in objectsWithMDiffuseShader)
            {
                obj.SetCustomMobileDiffuseShaderColorPresets(originalPresetsArray[index]);
                ++index;
            }
            originalPresetsArray.Clear();
        }
        modelIsInFlashMode = flash;

    }


    /// <summary>
    /// The spatter is placed on the scene ground under the body center, and the spray at the body
    /// center with the player's rotation. Neither is parented, so both stay where they were
    /// spawned.
    /// </summary>
    public virtual void activateBloodVFX()
    {
        Vector3 vfxLoc = getLocationFromPhysicsBodyCenter();
        GameObject bloodSpatterObj = (GameObject)Instantiate(gameScene.generalVFXPrefabRefs.groundBloodSpatterVFX);
        bloodSpatterObj.transform.position = new Vector3(vfxLoc.x, gameScene.getGroundHeightFromXZLoc(vfxLoc.x, vfxLoc.z), vfxLoc.z);

        GameObject bloodSprayObj = (GameObject)Instantiate(gameScene.generalVFXPrefabRefs.gamePlayerBloodSpatterVFX);
        bloodSprayObj.transform.position = vfxLoc;
        bloodSprayObj.transform.localRotation = transform.rotation;

    }


    /// <summary>
    /// Maps the knockback type's integer value 0, 1 or 2 to a state name and checks layer 0 of the
    /// animator. For example, value 1 checks "StrongKnockback". Any other value returns false.
    /// </summary>
    public bool hasKnockbackAnimationForKnockbackType(GamePlayerKnockBackType knockBackType)
    {
        string[] knockBackAnimNames = {
            "DefaultKnockback",
            "StrongKnockback",
            "FallKnockback"};

        for (int i = 0; i < 3; ++i)
        {
            if (i == (int)knockBackType)
            {
                return animController.HasState(0, Animator.StringToHash(knockBackAnimNames[i]));
            }
        }

        return false;
    }


    public virtual void activateKnockBack(GamePlayerKnockBackType knockBackType, float pushBackDistance)
    {
			// Override this method
    }


    public virtual void activateUnblockableKnockBack(GamePlayerKnockBackType knockBackType, float pushBackDistance)
    {
			// Override this method
    }


    /// <summary>
    /// Called by GamePlayerAnimationBehaviour when a return-to-idle state is entered.
    /// </summary>
    public virtual void attackToIdleAnimationStarted(AnimatorStateInfo stateInfo, int atkNum)
    {
        // Override
    }


    /// <summary>
    /// Called by GamePlayerAnimationBehaviour when a knockback state is entered and its
    /// pushOnKnockBack is set.
    /// </summary>
    public virtual void startedKnockBackAnimation()
    {
        // Override this method
    }


    /// <summary>
    /// Called by GamePlayerAnimationBehaviour when a knockback state exits, unless that state is
    /// flagged notFinalAnimation.
    /// </summary>
    public virtual void finishedKnockBackAnimation()
    {
        // Override this method
    }


    // Pushback gameplayer from knockback with desired speed, distance and duration:
    public virtual void pushBackGamePlayerFromKnockBackWithDistanceAndDuration(float dis, float dur)
    {
        // Does nothing without a controller. The push direction is the facing yaw plus 180
        // degrees, straight backwards. Example: facing yaw 0 gives 180 degrees, sin 0 and cos -1,
        // so the translation is (0, 0, -dis).
        if (!physicsCharacterController)
        {
            return;
        }

        Vector3 fromLoc = getLocationFromPhysicsBodyCenter();
        float angle = Mathf.Deg2Rad * (transform.eulerAngles.y + 180);
        Vector3 translate = new Vector3(Mathf.Sin(angle) * dis, 0, Mathf.Cos(angle) * dis);

        Vector3 toLoc = fromLoc + translate;
        StartCoroutine(Extensions.MoveCharacterOverTime(physicsCharacterController, fromLoc, toLoc, dur));
    }
#endregion


#region ATTACTING_METHODS:
    /// <summary>
    /// Called once per entry when an attack state's normalized time first reaches 1.
    /// </summary>
    public virtual void attackAnimationCompleted(AnimatorStateInfo info, int atkNumber)
    {
    // Override this method
    }


    /// <summary>
    /// Called by GamePlayerAnimationBehaviour on entering and on exiting an attack state.
    /// </summary>
    public virtual void attackAnimationStateEntered(int atkNumber){
		// Override this method
	}
	
    public virtual void attackAnimationExited(int atkNumber)
    {
    // Override this method
    }


    public virtual void attackToIdleAnimationFinished()
    {
    // Override this method
    }


    public virtual void activateAttackVisualEffects(int atkNumber)
    {
    // Override this method
    }


    /// <summary>
    /// These three base checks return false, so a plain GamePlayer never attacks, runs or activates
    /// skills unless a subclass overrides them.
    /// </summary>
    public virtual bool isAllowedToAttack()
    {
        return false;
    }


    public virtual bool isAllowedToRun()
    {
        return false;
    }
	
	
    public virtual bool isAllowedToActivateSkill()
    {
        return false;
    }


    public virtual void playerSkillAnimationFinishedForSkillNumber(int skillNum)
    {
		// Override this method
    }
	
	
    public virtual void runTowardsTargetPlayer()
    {
		// Override this method
    }
	
	
    public virtual void stopRunningTowardsTargetPlayer()
    {
		// Override this method
    }
#endregion


#region DEATH_METHODS:
    /// <summary>
    /// Notifies listeners through EventCommandCenter, then sends "Killed" with playerName through
    /// the PixelCrushers message system. Neither gamePlayerIsDead nor health is changed here.
    /// </summary>
    public virtual void killGamePlayer()
    {
        // Broadcast message to AI controllers:
        EventCommandCenter.Event_KilledGamePlayer(this);

        // Timeline:
        PixelCrushers.MessageSystem.SendMessage(this, "Killed", playerName);
    }


    public virtual void playDeathSound()
    {
        // Override with specific death sound...
    }


    /// <summary>
    /// Called when a death state completes. It waits 1.5 seconds, then deactivates and destroys the
    /// object.
    /// </summary>
    public virtual void deathAnimationFinished()
    {
        StartCoroutine(
        	Extensions.DelayWithDurationAndCallback(1.5f, () => {
	            gameObject.SetActive(false);
	            Destroy(gameObject);
		})
        );
    }
#endregion


#region LOCATION_HANDLING:
    public virtual void refreshPlayerEquipment()
    {
        // Refresh player with equipment effects (override)...
    }


    /// <summary>
    /// TransformPoint applies position, rotation and scale, so this is the controller center in
    /// world space. Without a controller it falls back to the transform position.
    /// </summary>
    public Vector3 getLocationFromPhysicsBodyCenter()
    {
        Vector3 transLoc = transform.position;
        if (physicsCharacterController != null)
        {
            transLoc = transform.TransformPoint(physicsCharacterController.center);
        }
        return transLoc;
    }


    /// <summary>
    /// Casts a 50-unit ray straight down from 25 units above the body center against the ground
    /// layer only. Example: body center y 3 tests from 28 down to -22. If nothing is hit in that
    /// range the returned y is 0.
    /// </summary>
    public Vector3 getGroundLoc()
    {
        float rayLengths = 50;

        Vector3 pLoc = getLocationFromPhysicsBodyCenter();
        pLoc.y += rayLengths/2;

        Vector3 dir = -Vector3.up;

        RaycastHit hit;
        Ray ray = new Ray(pLoc, dir);
        int layerMask = Global.COL_GROUND_LAYER_MASK;
        float groundHt = 0;
        if (Physics.Raycast(ray, out hit, rayLengths, layerMask))
        {
            groundHt = hit.point.y;
        }

        return new Vector3(pLoc.x, groundHt, pLoc.z);
    }


    /// <summary>
    /// Builds a yaw-only quaternion directly and ignores the target's height. Example: a target on
    /// +x gives Atan2(-1, 0) = -90 degrees, plus 180 is 90 degrees, which faces +x. The quaternion
    /// is then (0, sin 45°, 0, cos 45°).
    /// </summary>
    public void rotateToFaceLocation(Vector3 faceLoc)
    {
        // Get the player's location:
        Vector3 pLoc = getLocationFromPhysicsBodyCenter();

        // Get the face location:
        Vector3 toLoc = faceLoc;
        float angle = Mathf.Rad2Deg * Mathf.Atan2(pLoc.x - toLoc.x, pLoc.z - toLoc.z);
        angle += 180;
        float sAng = Mathf.Sin(Mathf.Deg2Rad * (angle / 2));
        float cAng = Mathf.Cos(Mathf.Deg2Rad * (angle / 2));

        transform.rotation = new Quaternion(0, sAng, 0, cAng);
    }

    // For third-person and turning effect only. Input value between 0 : 1
    public void rotateWithLerpToFaceLocation(float lerp, Vector3 faceLoc)
    {
        // Get the player's location:
        Vector3 pLoc = getLocationFromPhysicsBodyCenter();

        // Get the face location:
        Vector3 toLoc = faceLoc;
        // Same yaw as rotateToFaceLocation. Slerp then covers only the fraction lerp of the
        // remaining turn, so calling it each frame with 0.1 closes 10% of the gap per call and the
        // turn slows near the target.
        float angle = Mathf.Rad2Deg * Mathf.Atan2(pLoc.x - toLoc.x, pLoc.z - toLoc.z);
        angle += 180;

        float sAng = Mathf.Sin(Mathf.Deg2Rad * (angle / 2));
        float cAng = Mathf.Cos(Mathf.Deg2Rad * (angle / 2));

        Quaternion quat = transform.rotation;
        Quaternion facingQuat = new Quaternion(0, sAng, 0, cAng);

        transform.rotation = Quaternion.Slerp(quat, facingQuat, lerp);
    }


    /// <summary>
    /// Puts obj at the body center, optionally dropped to the scene ground, raised by yOffset, and
    /// gives it only this player's yaw.
    /// </summary>
    public void matchObjectTransforms(GameObject obj, bool onGround, float yOffset)
    {
        float angle = transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
        Vector3 loc = getLocationFromPhysicsBodyCenter();
        if (onGround)
        {
            loc.y = gameScene.getGroundHeightFromLocation(loc);
        }
        loc.y += yOffset;
        obj.transform.position = loc;

        obj.transform.rotation = Quaternion.Euler(new Vector3(0, angle * Mathf.Rad2Deg, 0));
    }


    /// <summary>
    /// Offsets along the facing yaw. Example: yaw 90 and distance 2 gives sin 1 and cos 0, so the
    /// object is 2 units along +x with z unchanged.
    /// </summary>
    public void placeObjectInFront(GameObject obj, float frontDistance, bool onGround, float yOffset)
    {
        float fd = frontDistance;

        float angle = transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
        Vector3 loc = getLocationFromPhysicsBodyCenter();
        Vector3 frontLoc = new Vector3(
            loc.x + Mathf.Sin(angle) * fd,
            loc.y,
            loc.z + Mathf.Cos(angle) * fd);

        if (onGround)
        {
            frontLoc.y = gameScene.getGroundHeightFromLocation(frontLoc);
        }
        frontLoc.y += yOffset;

        obj.transform.position = frontLoc;

        obj.transform.rotation = Quaternion.Euler(new Vector3(0, angle * Mathf.Rad2Deg, 0));

    }
#endregion


#region MOVEMENT:


    /// <summary>
    /// Moves the controller forward along the facing yaw by dis over 0.25 seconds through
    /// Extensions.MoveCharacterOverTime.
    /// </summary>
    public void activateForwardDash(float dis, float dur)
    {
		Debug.Log("activating dash");
        Vector3 fromLoc = getLocationFromPhysicsBodyCenter();
        float angle = transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
        Vector3 toLoc = new Vector3(
            fromLoc.x + Mathf.Sin(angle) * dis,
            fromLoc.y,
            fromLoc.z + Mathf.Cos(angle) * dis);

        StartCoroutine(Extensions.MoveCharacterOverTime(physicsCharacterController, fromLoc, toLoc, 0.25f));
    }


    /// <summary>
    /// The shorter overloads pass a curve count of 1, and the shortest also uses plain lerp.
    /// </summary>
    public void MoveGamePlayerOverTime(Vector3 endPos, float dur, MathFunctionType mFunc, int mFuncMultiply)
    {
        StartCoroutine(MoveGamePlayerOverTime_Anim(endPos, dur, mFunc, mFuncMultiply));
    }


    public void MoveGamePlayerOverTime(Vector3 endPos, float dur, MathFunctionType mFunc)
    {
        StartCoroutine(MoveGamePlayerOverTime_Anim(endPos, dur, mFunc, 1));
    }


    public void MoveGamePlayerOverTime(Vector3 endPos, float dur)
    {
        StartCoroutine(MoveGamePlayerOverTime_Anim(endPos, dur, MathFunctionType.kMathFunctionLerp, 1));
    }


    /// <summary>
    /// Moves the controller by the difference between successive curve positions rather than
    /// setting the position, so collisions still apply. A final Move covers the remainder to
    /// endPos. Because oldPos is the planned position, a blocked player can end short of endPos.
    /// Example: dur 0.5 at 60 fps advances t about 0.033 per frame.
    /// </summary>
    IEnumerator MoveGamePlayerOverTime_Anim(Vector3 endPos, float dur, MathFunctionType mFunc, int mFuncMultiply)
    {
        float lerpRate = (1.0f / dur);
        float t = 0;
        Vector3 startPos = getLocationFromPhysicsBodyCenter();
        Vector3 newPos = startPos;

        Vector3 oldPos = newPos;


        while (t < 1.0f)
        {
            // First, apply curve interpolation:
            float nLerpRate = applyCurve(mFunc, t, mFuncMultiply);
            // Second, apply animation translation:
            newPos = Vector3.Lerp(startPos, endPos, nLerpRate);
            if (physicsCharacterController != null)
            {
                physicsCharacterController.Move(newPos - oldPos);
            }

            oldPos = newPos;

            t += lerpRate * Time.deltaTime;
            yield return 0;
        }
        if (physicsCharacterController != null)
        {
            physicsCharacterController.Move(endPos - oldPos);
        }
    }


    /// <summary>
    /// Applies the chosen easing curve to t curveMltply times, feeding each result into the next
    /// pass. Example: Smoothstep twice at t 0.25 gives 0.15625, then about 0.0656. Any type not
    /// listed, or a count of zero or less, returns t unchanged.
    /// </summary>
    static float applyCurve(MathFunctionType curveType, float t, int curveMltply)
    {
        float rVal = t;

        for (int i = 0; i < curveMltply; ++i)
        {

            if (curveType == MathFunctionType.kMathFunctionBerp)
            {
                rVal = Mathfx.Berp(0.0f, 1.0f, rVal);
            }

            if (curveType == MathFunctionType.kMathFunctionHermite)
            {
                rVal = Mathfx.Hermite(0.0f, 1.0f, rVal);
            }

            if (curveType == MathFunctionType.kMathFunctionSinerp)
            {
                rVal = Mathfx.Sinerp(0.0f, 1.0f, rVal);
            }

            if (curveType == MathFunctionType.kMathFunctionSinusoidalIn)
            {
                rVal = Mathfx.SinusoidalInInterpolation(0.0f, 1.0f, rVal);
            }

            if (curveType == MathFunctionType.kMathFunctionSinusoidalInOut)
            {
                rVal = Mathfx.SinusoidalInOutInterpolation(0.0f, 1.0f, rVal);
            }

            if (curveType == MathFunctionType.kMathFunctionSinusoidalOut)
            {
                rVal = Mathfx.SinusoidalOutInterpolation(0.0f, 1.0f, rVal);
            }

            if (curveType == MathFunctionType.kMathFunctionCoserp)
            {
                rVal = Mathfx.Coserp(0.0f, 1.0f, rVal);
            }

            if (curveType == MathFunctionType.kMathFunctionBounce)
            {
                rVal = Mathfx.Bounce(rVal);
            }

            if (curveType == MathFunctionType.kMathFunctionSmoothstep)
            {
                rVal = Mathf.SmoothStep(0.0f, 1.0f, rVal);
            }

        }


        return rVal;
    }


    /// <summary>
    /// SimpleMove adds gravity itself, so a zero-velocity call while not grounded lets the player
    /// fall.
    /// </summary>
    protected virtual void FixedUpdate()
    {
        if (isInPreviewMode)
        {
            return;
        }

        if (physicsCharacterController == null)
        {
            return;
        }
        if (!physicsCharacterController.isGrounded)
        {
            physicsCharacterController.SimpleMove(Vector3.zero);
        }
    }
#endregion


    /// <summary>
    /// Re-derives the controller's local center, height and radius whenever they stop matching the
    /// world-space fields at the current lossyScale. This means edits to those fields or a rescale
    /// take effect on the next frame. Radius is compared against the x scale only.
    /// </summary>
    protected virtual void Update()
    {
        if (isInPreviewMode)
        {
            return;
        }

        if (physicsCharacterController == null)
        {
            return;
        }

        if (Vector3.Scale(physicsCharacterController.center, transform.lossyScale) != physicsBodyCenter)
        {
            physicsCharacterController.center = new Vector3(
            physicsBodyCenter.x / transform.lossyScale.x,
            physicsBodyCenter.y / transform.lossyScale.y,
            physicsBodyCenter.z / transform.lossyScale.z);
        }
        if (physicsCharacterController.height * transform.lossyScale.y != physicsBodyHeight)
        {
            physicsCharacterController.height = physicsBodyHeight / transform.lossyScale.y;
        }
        if (physicsCharacterController.radius * transform.lossyScale.x != physicsBodyRadius)
        {
            physicsCharacterController.radius = physicsBodyRadius / transform.lossyScale.x;
        }
    }

}
