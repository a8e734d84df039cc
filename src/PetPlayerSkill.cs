/*
 * Base component for a pet's skills, living on the same GameObject as the PetGamePlayer. Awake
 * finds the scene manager and owner, and Start pulls this skill's info from the pet profile by
 * skillNumber. activateSkill locks the pet in the using-skill state, computes damage and starts
 * the cooldown, which Update counts up each frame. The skill ends through finishSkillActivation,
 * by default when playerAnimationFinished is called while the skill is active.
 */
using System.Collections.Generic;
using UnityEngine;

//This script is used to control a pet player action in a scnene that is performing a special action
public class PetPlayerSkill : MonoBehaviour
{
	public int skillNumber;

	[System.NonSerialized]
	public PetGamePlayer skillOwnerPetPlayer;
	[System.NonSerialized]
	public MainPlayerCharacter petMasterPlayer;
	[System.NonSerialized]
	public MainGameScene gameScene;

	public PlayerSkillInformation skillInfo;

	public int damage { get; set; }

	public bool skillIsActive { get; set; }

	public bool isCoolingDown;
	float cooldownTimer;
	public float distanceRequiredForSkillActivation = 2;
	public bool skillRequiresQueuingForActivation { get; set; }

	public bool isQueuedForActivation { get; set; }

	[System.NonSerialized]
	public List<string> enemiesHitArray = new List<string> ();

	protected virtual void Awake ()
	{
		// Needs an object tagged GameSceneManager in the scene; if none is found, GetComponent is
		// called on null and this line throws.
		gameScene = GameObject.FindGameObjectWithTag ("GameSceneManager").GetComponent<MainGameScene> ();
		skillOwnerPetPlayer = gameObject.GetComponent<PetGamePlayer> ();
		petMasterPlayer = gameScene.player;
	}

	protected virtual void Start ()
	{
		// Runs in Start, after Awake has set the owner; if the profile has no match, skillInfo
		// stays null and the problem is only logged.
		skillInfo = skillOwnerPetPlayer.petProfile.getActiveSkillInfoWithSkillNumber (skillNumber);
		if (skillInfo == null) {
			Debug.Log ("Pet player " + skillOwnerPetPlayer.playerName + " skillInfo for skill " + skillNumber + " is null");
		}
	}

	public virtual void prepareSkillForActivation ()
	{
		skillOwnerPetPlayer.petPlayerState = PetPlayerState.kPetPlayerStateUsingSkill;
		skillOwnerPetPlayer.isAllowedToMove = false;
		skillOwnerPetPlayer.isAllowedToRotate = false;
		if (skillOwnerPetPlayer.targetPlayer != null) {
			skillOwnerPetPlayer.rotateToFaceLocation (skillOwnerPetPlayer.targetPlayer.getLocationFromPhysicsBodyCenter ());
		}

		//update the damage
		float petAttackValue = skillOwnerPetPlayer.petProfile.attack;
		float skillPercent = skillInfo.damagePercent;
		// Truncated to int; for example attack 50 at 80 percent gives 4000 / 100 = 40.
		damage = (int)((petAttackValue * skillPercent) / 100);
	}

	public virtual void activateSkill ()
	{
		prepareSkillForActivation ();
		skillIsActive = true;
		// The cooldown starts at activation, not when the skill finishes.
		cooldownTimer = 0;
		isCoolingDown = true;
	}

	public virtual void finishSkillActivation ()
	{
		skillIsActive = false;
		// The state is reset only if nothing else changed it while the skill ran.
		if (skillOwnerPetPlayer.petPlayerState == PetPlayerState.kPetPlayerStateUsingSkill) {
			skillOwnerPetPlayer.petPlayerState = PetPlayerState.kPetPlayerStateIdle;
		}
		skillOwnerPetPlayer.isAllowedToMove = true;
		skillOwnerPetPlayer.isAllowedToRotate = true;
		enemiesHitArray.Clear ();
	}

	public virtual void playerAnimationFinished ()
	{
		if (skillIsActive) {
			finishSkillActivation ();
		}
	}

	protected virtual void Update ()
	{
		if (isCoolingDown) {
			cooldownTimer += Time.deltaTime;
            
			// The timer counts seconds from Time.deltaTime and is compared against
			// skillInfo.cooldownDuration.
			if (cooldownTimer >= skillInfo.cooldownDuration) {
				isCoolingDown = false;
				cooldownTimer = 0;
			}
		}
	}
}
