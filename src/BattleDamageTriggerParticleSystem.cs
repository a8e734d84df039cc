using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Damage trigger driven by particle collisions: hits each target player once per strike interval
/// while active, and can remove itself on hit or when its alive time runs out.
/// </summary>
public class BattleDamageTriggerParticleSystem : MonoBehaviour
{
    public GamePlayerTargetGroup targetGroup;    /** The group of game players this object targets. **/
	
	private LayerMask collideWithLayers;        /** The layers this object is able to collide with. **/
	
	public GameObject hitVFX;					/** The hit VFX for this trigger object. **/
	public bool autoActivateHitVFX = true;
	
	public float delayBeforeActive;				/** The delay before this trigger object will become active. **/
	[System.NonSerialized]
	public bool objIsActive;					/** Whether or not this object is active. **/
	
	public float strikeInterval;				/** The interval for how long player will not be hit again after hit. **/
	
	public float aliveTime = 1.0f;				/** The amount of time this trigger object remains alive. **/
	public float activeTime = 1.0f;				/** The amount of time this trigger object is active. **/
	public bool removeOnFinish = true;			/** Whether or not this object removes itself automatically once it reached its active and alive time. **/
	public bool removeOnHit = true;				/** Whether or not to remove this object if hit. **/
	public float removeOnHitDelay;				/** The delay before this object is removed from when hit object collision. **/
	private float activeTimer;					/** The active timer. **/
	private float aliveTimer;					/** The alive timer. **/
	
	private List<GamePlayer> gamePlayersHitByObject = new List<GamePlayer>();       /** The game palyers that have been hit by this object. **/

    public System.Action<GamePlayer> callbackOnHit;

    protected MainGameScene gameScene;
	
	
	
	/** Awake is called when the script instance is being loaded. **/
	protected virtual void Awake()
	{
		GameObject gSceneManager = GameObject.FindGameObjectWithTag("GameSceneManager");
		
		if(gSceneManager!=null)
		{
			gameScene = gSceneManager.GetComponent<MainGameScene>();
		}
		
		//Setup collision layers...
		if(targetGroup==GamePlayerTargetGroup.kTargetMonsters)
		{
			// Bits are OR-ed into the mask, so the groups add up; an unknown group leaves the mask
			// empty and nothing is ever hit.
			collideWithLayers|=(1<<LayerMask.NameToLayer("COL_MONSTERS"))|(1<<LayerMask.NameToLayer("COL_ATTACKABLE_GAMEOBJECT"));
		}
		
		if(targetGroup==GamePlayerTargetGroup.kTargetHeroes)
		{
			collideWithLayers|=(1<<LayerMask.NameToLayer("COL_MAINPLAYER"))|(1<<LayerMask.NameToLayer("COL_PETS"));
		}
		
		if(targetGroup==GamePlayerTargetGroup.kTargetAllPlayers)
		{
			// All-players assigns the mask outright rather than OR-ing it in.
			collideWithLayers=(1<<LayerMask.NameToLayer("COL_MONSTERS"))|(1<<LayerMask.NameToLayer("COL_MAINPLAYER"))|(1<<LayerMask.NameToLayer("COL_PETS"))|(1<<LayerMask.NameToLayer("COL_ATTACKABLE_GAMEOBJECT"));
		}
	}
	
	
	
	/** Use this for initialization. **/
	protected virtual void Start ()
	{
		if(delayBeforeActive>0.0f)
		{
			// With a positive delay the trigger stays inactive, so collisions are ignored until
			// the callback runs.
			StartCoroutine(Extensions.DelayWithDurationAndCallback(delayBeforeActive, () =>
			{
				activateTriggerObject();
			}));
		}
		else
		{
			activateTriggerObject();
		}
	}



	//Activate trigger object...
	private void activateTriggerObject()
	{
		objIsActive = true;
	}




	//Activate hit on player...
	public virtual void activateHitOnPlayer(GamePlayer gPlayer)
	{
		// Immune or dead players are skipped before being recorded, so they can be hit as soon as
		// that state ends.
		if(gPlayer.isImmuneToDamage || gPlayer.gamePlayerIsDead)
			return;
		
		
		// Recorded before the callback and VFX so a later collision in the same frame sees the
		// player as already hit.
		addGamePlayerHit(gPlayer);

        //hit callback
        if (callbackOnHit!=null)
            callbackOnHit(gPlayer);


        //activate vfx
        if (hitVFX!=null && autoActivateHitVFX)
            activateHitVFX();

		
		// Clearing the active flag stops further hits during the removal delay, but it also makes
		// activateHitVFX return early, so with removeOnHit its effect never shows.
		if(removeOnHit)
		{
			objIsActive = false;
			
			Destroy(gameObject, removeOnHitDelay);
		}
	}




	//Activate object's hit vfx...
	public virtual void activateHitVFX()
	{
		// Hit VFX spawn only while active; this is also checked after a hit may have cleared the
		// flag.
		if(!objIsActive)
			return;  		

		if(hitVFX)
		{
            GameObject hitVFXTemp = Instantiate(hitVFX) as GameObject;

	    	hitVFXTemp.transform.position = this.transform.position;
	    }
	}

	
	
	//Particle system collision...
	void OnParticleCollision(GameObject other)
	{
		if(!objIsActive)
			return;  

		// Layer bit test: layer 9 needs bit 1<<9 set in the mask.
		if((collideWithLayers.value & 1 << other.gameObject.layer) != 0)
		{
			GamePlayer gPlayer = other.GetComponent<GamePlayer>();

			if(gPlayer != null)
			{
				Debug.Log("Collided with player " + gPlayer.playerName); 

				// A player stays in the hit list for strikeInterval seconds, so continuous
				// particle contact gives one hit per interval.
				if(!wasGamePlayerHit(gPlayer))
				{
					Debug.Log("player not hit yet");
					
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
		// With strikeInterval of zero or less nothing removes the player, so each player is hit at
		// most once for this object's life.
		gamePlayersHitByObject.Add(gPlayer);

		if(strikeInterval > 0)
		{
			StartCoroutine(Extensions.DelayWithDurationAndCallback(strikeInterval, () =>
			{
				// Removes the reference added above; this coroutine dies with the object if it is
				// destroyed first.
				gamePlayersHitByObject.Remove(gPlayer);
			}));
		}
	}
	
	
	
	//Update is called once per frame
	void Update () 
	{
		//Active timer...
		if(objIsActive)
		{
			activeTimer+=Time.deltaTime;
			
			// The active window starts counting from the first frame the flag is set, so it begins
			// after delayBeforeActive, while the alive timer counts from the start.
			if(activeTimer >= activeTime)
			{
				objIsActive = false;
			}
		}
		
		//Alive timer...
		aliveTimer+=Time.deltaTime;
		
		// Destroy is called every frame once alive time has passed until removal takes effect;
		// without removeOnFinish the object stays but is inert once active time ends.
		if(aliveTimer >= aliveTime)
		{
			if(removeOnFinish)
			{
				if(gameObject != null)
				{
					Destroy(gameObject);
				}	
			}
		}
	}
}
