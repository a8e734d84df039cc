using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Trap that damages target players by trigger collider or strike range, with level-scaled damage,
/// a re-hit interval, and sleep/wake by timer or proximity.
/// </summary>
public class BattleTrap : AttackableObject
{
    public bool canBeAttacked;
    [Header("Targets")]
    public GamePlayerTargetGroup targetGroup = GamePlayerTargetGroup.kTargetHeroes; /** The group of game players this trap targets. **/

    public float damageMultiplier = 1.0f;
    
    private LayerMask collideWithLayers;        /** The layers this trap is able to collide with. **/

    [Header("Hit Settings")]
	public GameObject hitVFX;					/** The hit VFX for when hitting player. **/
	public bool activateHitVFXOnTarget = true;  /** Whether or not to activate the hit vfx on the target. If not, on this trap object. **/

    [Header("Collider(Used for dmg collision with target) (Optional)")]
    public Collider useHitCollider;             /** The collider to use as the trap on if needed. **/

    [Header("Sleep Settings")]
	public float sleepTimeBeforeActive;         /** The sleep time the trap will awake and become active. **/
	public bool hideDuringSleep;                /** Whether or not multiplay mesh will be hidden during sleep. **/
	public bool sleepUntilProximityAwaken;      /** Determines whether or not this trap will sleep the specific distance to all team members. **/
    public float proximityAwakenRange = 1.0f;   /** The distance of proximity to awaken trap from sleep. **/
    public float proximitySleepRange = 3.0f;    /** The distance of proximity if reached will cause trap to sleep again. **/
    [System.NonSerialized]
	public bool trapIsActive;					/** Whether or not the trap is active. **/
	
	[Header("Dealing Damage Settings")]
	public float strikeRange = 1.0f;				/** The strike range of this trap object. **/
	public float strikeInterval;				/** The interval for how long player will not be hit again after hit. **/
	public float knockBackPush = 1.0f;          /** The knockback push. **/
	[Header("Knockback Settings")]
	public GamePlayerKnockBackType knockbackType;   /** The knockback type for this trap. **/
	public CameraShakeType cameraShakeType = CameraShakeType.kCameraShakeTypeDefault; /** The camera shake type for this trap. **/

    [Header("Remove Settings")]
	public bool removeOnFinish;                 /** Whether or not this trap removes itself automatically. **/
	public bool removeOnHit;                    /** Whether or not to remove this trap if hit. **/
	public float removeOnHitAfterDelay;         /** The delay before this object is removed from when hit object collision. **/
	private List<GamePlayer> gamePlayersHitByObject = new List<GamePlayer>();       /** The game palyers that have been hit by this object. **/
	
	protected MainGameScene gameScene;

    public int damage;                          /** The damage of this trap. **/
    private float activeTimer;					/** The active timer. **/
    private float aliveTimer;                   /** The alive timer. **/
	
	protected Vector3 startPosition = Vector3.zero;
	protected Vector3 startRotation = Vector3.zero;
	protected Vector3 startScale = new Vector3(1.0f, 1.0f, 1.0f);
    private int startingDamage = 10;


    /** Awake is called when the script instance is being loaded. **/
    protected override void Awake ()
	{
		base.Awake ();

        // The trap itself is immune unless canBeAttacked is set.
        isImmuneToDamage = !canBeAttacked;

        GameObject gSceneManager = GameObject.FindGameObjectWithTag ("GameSceneManager");

        if (gSceneManager != null) {
						gameScene = gSceneManager.GetComponent<MainGameScene> ();
				}
				
				//Setup collision layers...
        if (useHitCollider != null)
        {
            useHitCollider.isTrigger = true;

            // The child collider forwards its stays here, so the layer mask and hit list apply to
            // it the same way.
            ColliderTriggerListener useHitColliderTrigger = useHitCollider.gameObject.AddComponent<ColliderTriggerListener>();

            useHitColliderTrigger.onTriggerStay_Callback = (Collider otherCollider) =>
            {
                OnTriggerStay(otherCollider);//call on trigger stat from trigger listener.
            };
        }
        
        if (targetGroup == GamePlayerTargetGroup.kTargetMonsters)
        {
            collideWithLayers |= (1 << LayerMask.NameToLayer("COL_MONSTERS")) | (1 << LayerMask.NameToLayer("COL_ATTACKABLE_GAMEOBJECT"));
        }

        if (targetGroup == GamePlayerTargetGroup.kTargetHeroes)
        {
            collideWithLayers |= (1 << LayerMask.NameToLayer("COL_MAINPLAYER")) | (1 << LayerMask.NameToLayer("COL_PETS"));
        }

        if (targetGroup == GamePlayerTargetGroup.kTargetAllPlayers)
        {
            collideWithLayers = (1 << LayerMask.NameToLayer("COL_MONSTERS")) | (1 << LayerMask.NameToLayer("COL_MAINPLAYER")) | (1 << LayerMask.NameToLayer("COL_PETS")) | (1 << LayerMask.NameToLayer("COL_ATTACKABLE_GAMEOBJECT"));
        }
    }


    /** Start is called on the frame when a script is enabled just before any of the Update methods is called the first time. **/
    protected override void Start ()
	{
		// The pose saved here is restored on every wake, undoing the zero scale applied while
		// hidden.
		startPosition = this.transform.localPosition;
		startRotation = this.transform.localRotation.eulerAngles;
		startScale = this.transform.localScale;
		
		if(sleepTimeBeforeActive > 0.0f)
		{
			StartCoroutine(Extensions.DelayWithDurationAndCallback(sleepTimeBeforeActive, () =>
			{
				setTrapAwake(true);
			}));
		}
		else if(!sleepUntilProximityAwaken)
		{
			setTrapAwake(true);
		}

        // Damage is set 0.1 s after Start, so until then damage keeps its inspector value.
        Invoke ("initTrapStats", 0.1f);
	}



    //Set trap awake...
    public void setTrapAwake(bool awake)
    {
        trapIsActive = awake;

        Animation a = GetComponent<Animation>();

        if(awake)
        {
		    transform.localPosition = startPosition;
		    transform.localRotation = Quaternion.Euler(startRotation);
            transform.localScale = startScale;

            if (a != null)
            {
                a.Play();
            }
        }
        else
        {
		    if(hideDuringSleep)
		    {
                transform.localScale = Vector3.zero;
		    }

            if (a != null)
            {
                a.Stop();
            }
        }
    }




    //Init trap stats...
    public void initTrapStats()
    {
        // Always computed from the fixed base of 10, which replaces any inspector damage value.
        damage = calculateAttackDamageForCurrentLvlFromOriginalDamage(startingDamage);
    }




    //Calculat attack damage for current lvl from original damage...
    public int calculateAttackDamageForCurrentLvlFromOriginalDamage(float origDmg)
    {
        int stageLvl = 1;

        // A direct cast throws if gameScene is another kind of scene; a null scene gives null, but
        // the rate call below then fails.
        GameStageScene gStageScene = (GameStageScene)gameScene;

        if (gStageScene != null)
        {
            stageLvl = gStageScene.gameStageInfo.minimumLevelRequired;
        }

        // Takes the larger value, so the lerp rate i/playerLevel stays below 1 across the loop.
        int playerLevel = Mathf.Max(Global.playerMaxLevel, stageLvl);

        float dmg = origDmg;
        float dmgMultiMax = 1.28f;
        float dmgMultiMin = 1.035f;

        // Compounds once per level above 1: at stage level 3 with playerLevel 10, 10 ×
        // Lerp(1.28,1.035,0.1) × Lerp(1.28,1.035,0.2) ≈ 10 × 1.2555 × 1.231 ≈ 15.5.
        for (int i = 1; i < stageLvl; i++)
        {
            float lvlIncreaseLerpRate = (float)i / (float)playerLevel;
            float increaseDmgMulti = Mathf.Lerp(dmgMultiMax, dmgMultiMin, lvlIncreaseLerpRate);

            dmg *= increaseDmgMulti;
        }

        dmg *= gStageScene.calculateMonsterDamageIncreaseRateFromGameStage();

        dmg *= damageMultiplier;
        
        // Truncated toward zero, so 15.5 becomes 15.
        return (int)dmg;
    }




    //Activate hit on player...
	public virtual void activateHitOnPlayer(GamePlayer gPlayer)
	{
		if(gPlayer.isImmuneToDamage || gPlayer.gamePlayerIsDead)
			return;

        if (!gPlayer.isImmuneToDamage)
        {
	    	// The knockback only happens when the player reports the damage as taken.
	    	bool playerWasHit = gPlayer.sufferDamageFromGamePlayer(this, damage);
	    		
	    	if(playerWasHit && knockbackType!=GamePlayerKnockBackType.kKnockBackTypeNone)
	    	{
	    		gPlayer.activateKnockBack(knockbackType, knockBackPush);
	    	}
	    	
	    	if(cameraShakeType == CameraShakeType.kCameraShakeTypeDefault)
	    	{
                gameScene.playerCamera.activateAttackHitShake();
	    	}
	    	
	    	if(cameraShakeType == CameraShakeType.kCameraShakeTypeStrong)
	    	{
	    		gameScene.playerCamera.activateStrongAttackHitShake();
	    	}
        }
        

        // Recorded even when the damage was not applied, so the re-hit interval still holds.
        addGamePlayerHit(gPlayer);


        //vfx
        if (hitVFX!=null)
            activateHitVFX(gPlayer);


        //remove on hit
        if (removeOnHit)
        {
            // Clearing the flag stops further hits, but it also makes activateHitVFX return early,
            // so with removeOnHit the hit VFX never shows.
            trapIsActive = false;

            Destroy(gameObject, removeOnHitAfterDelay);
        }
    }




    //Activate trap hit VFX...
    public virtual void activateHitVFX(GamePlayer gPlyr)
    {
        if (!trapIsActive)
            return;

        if (hitVFX)
        {
            GameObject hitVFXTemp = Instantiate(hitVFX) as GameObject;

            if (activateHitVFXOnTarget)
            {
                hitVFXTemp.transform.position = gPlyr.getLocationFromPhysicsBodyCenter();
            }
            else
            {
                hitVFXTemp.transform.position = this.transform.position;
            }
        }
	}

	
	
	//Trigger stay...
	void OnTriggerStay(Collider other)
	{
		if(!trapIsActive)
			return;

        // Only the trigger path filters by layer; the range check in Update uses target lists
        // instead.
        if ((collideWithLayers.value & 1 << other.gameObject.layer) != 0)
        {
            GamePlayer gPlayer = other.GetComponent<GamePlayer>();

            if (gPlayer != null)
            {
                if (!wasGamePlayerHit(gPlayer))
                {
                    activateHitOnPlayer(gPlayer);
                }
            }
        }
	}
	


	//Was game player hit...
	public bool wasGamePlayerHit(GamePlayer gPlayer)
	{
		return gamePlayersHitByObject.Contains(gPlayer);
	}



	//Add game player hit...
	public void addGamePlayerHit(GamePlayer gPlayer)
	{
		gamePlayersHitByObject.Add(gPlayer);

		if(strikeInterval > 0)
		{
			StartCoroutine(Extensions.DelayWithDurationAndCallback(strikeInterval, () =>
			{
				gamePlayersHitByObject.Remove(gPlayer);
			}));
		}
	}
	
	
	
	//Check if collided with game player...
	public bool checkIfCollidedWithGamePlayer(GamePlayer gPlayer)
	{
		Vector3 location = transform.position;
		
		// Distance is measured on the XZ plane only, so height differences are ignored.
		if(Extensions.ReturnXZLengthFromVectors(location, gPlayer.getLocationFromPhysicsBodyCenter()) < strikeRange && !wasGamePlayerHit (gPlayer))
		{
			return true;
		}
		else
		{
			return false;
		}
	}


    //Check if collided with other transfor...
    public bool checkIfCollidedWithTransform(Transform tran)
    {
        if (Extensions.ReturnXZLengthFromVectors(transform.position, tran.position) < strikeRange)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    //Get target players...
    private List<GamePlayer> getTargetPlayers()
    {
        //Get all possible players to target...
        List<GamePlayer> targetPlayers = new List<GamePlayer>();

        // Rebuilt every frame from the scene's team lists, copied so they can change while the
        // list is walked.
        if (targetGroup == GamePlayerTargetGroup.kTargetMonsters || targetGroup == GamePlayerTargetGroup.kTargetAllPlayers)
        {
            foreach (Monster monster in (gameScene.enemyTeam.ToArray()))
            {
                targetPlayers.Add(monster);
            }

            foreach (GamePlayer player in (gameScene.stageAttackableObjects.ToArray()))
            {
                targetPlayers.Add(player);
            }
        }

        if (targetGroup == GamePlayerTargetGroup.kTargetHeroes || targetGroup == GamePlayerTargetGroup.kTargetAllPlayers)
        {
            foreach (GamePlayer player in gameScene.playerTeam.ToArray())
            {
                targetPlayers.Add(player);
            }
        }

        return targetPlayers;
    }
	
	
	
	/** Update is called every frame, if the MonoBehaviour is enabled. **/
	void Update ()
	{
		if(trapIsActive)
		{
            List<GamePlayer> targetPlayers = getTargetPlayers();

            if (useHitCollider == null)
            { //use spheric/radius type strike collision...
                // Without a hit collider, range checks replace physics triggers; both can't run at
                // once.
                foreach (GamePlayer player in (targetPlayers.ToArray()))
                {
                    if (checkIfCollidedWithGamePlayer(player))
                    {
                        activateHitOnPlayer(player);
                    }
                }
            }


		    if(sleepUntilProximityAwaken)
		    {
		    	// Sleep range is checked against every target, not just the team, so with all
		    	// players targeted, monsters also keep it awake.
		    	bool teamIsWithinProximityToSleep = false;

                foreach (GamePlayer player in targetPlayers)
                {
		    		if(Extensions.ReturnXZLengthFromVectors(player.getLocationFromPhysicsBodyCenter(), this.transform.position) <= proximitySleepRange)
		    		{
		    			teamIsWithinProximityToSleep = true;	
		    		}
		    	}
		    	
		    	if(!teamIsWithinProximityToSleep)
		    	{
		    		// Goes back to sleep once no target is within proximitySleepRange; keep this
		    		// range at least the awaken range or the trap flips every frame.
		    		setTrapAwake(false);
		    	}
		    }
		}
		else
		{
			if(sleepUntilProximityAwaken)
		    {
                List<GamePlayer> targetPlayers = getTargetPlayers();

                foreach (GamePlayer player in targetPlayers)
                {
		    		if(Extensions.ReturnXZLengthFromVectors(player.getLocationFromPhysicsBodyCenter(), this.transform.position) <= proximityAwakenRange)
		    		{
                        // Can be called more than once per frame if several targets are in range,
                        // which resets the pose and replays the animation each time.
                        setTrapAwake(true);
		    		}
                }
            }
		}
	}
}
