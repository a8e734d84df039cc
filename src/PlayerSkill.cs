/*
 * Base component for player skills. Awake finds the owner character on the same GameObject and the
 * scene manager by tag, then loads the skill info for skillNumber; Start falls back to the active
 * account's character. activateSkill runs prepareSkillForActivation, which sets the using-skill
 * state and computes damage, then marks the skill active. finishSkillActivation, also reached
 * through playerAnimationFinished, restores idle and clears enemiesHitArray.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerSkill : MonoBehaviour
{
	public MainPlayerCharacter skillOwnerPlayer { get; set; }

	public MainGameScene gameScene { get; set; }

	public PlayerSkillInformation skillInfo { get; set; }

	public int skillNumber;

	public int damage { get; set; }

	public bool skillIsActive { get; set; }

	public bool skillRequiresQueuingForActivation { get; set; }

	public bool isQueuedForActivation { get; set; }

	/// <summary>
	/// Ids of monsters hit during the current cast. Unity does not serialize this list, and
	/// finishSkillActivation empties it.
	/// </summary>
	[NonSerialized]
	public List<string> enemiesHitArray = new List<string>();

	protected virtual void Awake()
	{
		skillOwnerPlayer = base.gameObject.GetComponent<MainPlayerCharacter>();
		// Needs an object tagged GameSceneManager that carries a MainGameScene.
		gameScene = GameObject.FindGameObjectWithTag("GameSceneManager").GetComponent<MainGameScene>();
		if (skillOwnerPlayer.characterInfoSave != null)
		{
			skillInfo = skillOwnerPlayer.characterInfoSave.getPlayerActiveSkillNumber(skillNumber);
		}
	}

	protected virtual void Start()
	{
		if (skillInfo == null)
		{
			CharacterInformation activeCharacterInformation = GameAccountManager.GetActiveCharacterInformation();
			if (activeCharacterInformation != null)
			{
				skillInfo = activeCharacterInformation.getPlayerActiveSkillNumber(skillNumber);
			}
		}
	}

	public virtual void prepareSkillForActivation()
	{
		skillOwnerPlayer.currentPlayerState = PlayerState.kPlayerStateUsingSkill;
		float totalDamage = skillOwnerPlayer.characterInfoSave.getPlayerTotalAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDamage);
		float damagePercent = skillInfo.damagePercent;
		// Truncated to int: a total of 250 at 40 percent gives 100.
		damage = (int)(totalDamage * damagePercent / 100f);
	}

	public virtual void activateSkill()
	{
		prepareSkillForActivation();
		skillIsActive = true;
	}

	public virtual void finishSkillActivation()
	{
		skillIsActive = false;
		// Idle is restored only if the state is still using the skill, so any state set in the
		// meantime is kept.
		if (skillOwnerPlayer.currentPlayerState == PlayerState.kPlayerStateUsingSkill)
		{
			skillOwnerPlayer.currentPlayerState = PlayerState.kPlayerStateIdle;
		}
		enemiesHitArray.Clear();
	}

	public virtual void playerAnimationFinished()
	{
		if (skillIsActive)
		{
			finishSkillActivation();
		}
	}

	public void UpdatePlayerRotationToJoystick()
	{
		// A lerp of 1 snaps straight to the stick heading.
		UpdatePlayerRotationToJoystickWithLerp(1f);
	}

	public void UpdatePlayerRotationToJoystickWithLerp(float lerp)
	{
		Vector3 stickInput = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), 0f, CnControls.CnInputManager.GetAxis("Vertical"));
		if (stickInput.x != 0.0 || stickInput.z != 0.0)
		{
			float headingDegrees = 180f / (float)Math.PI * Mathf.Atan2(stickInput.x, stickInput.z) + 360f;
			if (headingDegrees > 360f)
			{
				headingDegrees -= 360f;
			}
			float halfSin = Mathf.Sin((float)Math.PI / 180f * (headingDegrees / 2f));
			float halfCos = Mathf.Cos((float)Math.PI / 180f * (headingDegrees / 2f));
			Quaternion from = skillOwnerPlayer.transform.rotation;
			Quaternion to = new Quaternion(0f, halfSin, 0f, halfCos);
			skillOwnerPlayer.transform.rotation = Quaternion.Slerp(from, to, lerp);
		}
	}

	protected virtual void Update()
	{
	}
}
