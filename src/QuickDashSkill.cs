/*
 * Quick dash special skill. activateSkill faces the stick, turns off monster collisions and moves
 * the character dashDistance along its facing over dashDistance/dashSpeed seconds, with trail and
 * start effects. A delayed callback then runs FinishDashVFX, which ends the damage window. When
 * Global.userHasPremiumTitle is set, Update damages monsters within 2 units during that window.
 * finishQuickDash ends the skill and turns collisions back on.
 */
using System;
using UnityEngine;

public class QuickDashSkill : PlayerSkill
{
	public GameObject dashStartVFXPrefab;

	public GameObject dashEndVFXPrefab;

	public GameObject dashWarpTrailVFXPrefab;

	public GameObject dashTrailVFXPrefab;

	public float dashSpeed = 30f;

	public float dashDistance = 4.5f;

	public bool enableDistortionVFX = true;

	private bool isDashingForDamage;

	protected override void Awake()
	{
		base.Awake();
		CharacterInformation activeCharacterInformation = GameAccountManager.GetActiveCharacterInformation();
		if (activeCharacterInformation != null)
		{
			// Replaces the info from base.Awake with special skill slot 1 whenever an active
			// character exists.
			skillInfo = activeCharacterInformation.getPlayerSpecialSkillNumber(1);
		}
	}

	protected override void Start()
	{
		if (skillInfo == null)
		{
			CharacterInformation activeCharacterInformation = GameAccountManager.GetActiveCharacterInformation();
			if (activeCharacterInformation != null)
			{
				skillInfo = activeCharacterInformation.getPlayerSpecialSkillNumber(1);
			}
		}
	}

	public override void prepareSkillForActivation()
	{
		base.prepareSkillForActivation();
	}

	public override void activateSkill()
	{
		base.activateSkill();
		skillOwnerPlayer.animController.SetTrigger("TriggerDash");
		// Collisions stay off until finishQuickDash.
		skillOwnerPlayer.enablePhysicsCollisionsWithMonsters(false);
		updatePlayerRotation();
		float dist = dashDistance;
		float facingDegrees = skillOwnerPlayer.transform.rotation.eulerAngles.y;
		Vector3 locationFromPhysicsBodyCenter = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
		float groundHeightFromLocation = gameScene.getGroundHeightFromLocation(locationFromPhysicsBodyCenter);
		// Heading 0 points along +z. Facing 90 degrees puts the target 4.5 units along +x, at the
		// ground height of the start point.
		Vector3 dashTarget = new Vector3(locationFromPhysicsBodyCenter.x + Mathf.Sin((float)Math.PI / 180f * facingDegrees) * dist, groundHeightFromLocation, locationFromPhysicsBodyCenter.z + Mathf.Cos((float)Math.PI / 180f * facingDegrees) * dist);
		// 4.5 / 30 gives a 0.15 s dash.
		float dashDuration = dist / dashSpeed;
		StartCoroutine(Extensions.MoveCharacterOverTime(skillOwnerPlayer.physicsCharacterController, locationFromPhysicsBodyCenter, dashTarget, dashDuration));
		StartCoroutine(Extensions.DelayWithDurationAndCallback(dashDuration, delegate
		{
			FinishDashVFX();
		}));
		// The warp trail wins when distortion is enabled; otherwise the plain trail is used.
		// Either one is parented to the player and centred on it.
		if (dashWarpTrailVFXPrefab != null && enableDistortionVFX)
		{
			GameObject warpTrail = UnityEngine.Object.Instantiate(dashWarpTrailVFXPrefab);
			warpTrail.transform.SetParent(skillOwnerPlayer.transform, worldPositionStays: true);
			warpTrail.transform.localPosition = Vector3.zero;
			warpTrail.transform.localRotation = Quaternion.Euler(Vector3.zero);
		}
		else if (dashTrailVFXPrefab != null)
		{
			GameObject dashTrail = UnityEngine.Object.Instantiate(dashTrailVFXPrefab);
			dashTrail.transform.SetParent(skillOwnerPlayer.transform, worldPositionStays: true);
			dashTrail.transform.localPosition = Vector3.zero;
			dashTrail.transform.localRotation = Quaternion.Euler(Vector3.zero);
		}
		if (dashStartVFXPrefab != null)
		{
			GameObject dashStartVFX = UnityEngine.Object.Instantiate(dashStartVFXPrefab);
			dashStartVFX.transform.position = locationFromPhysicsBodyCenter;
		}
		if (Global.userHasPremiumTitle)
		{
			// Damage is dealt only for this flag, from now until FinishDashVFX.
			isDashingForDamage = true;
		}
		playDashSound();
	}

	public virtual void playDashSound()
	{
		AudioController.Play("QuickDash", base.transform);
	}

	public override void finishSkillActivation()
	{
		// Guarded so that repeated finish calls don't clear state or the hit list twice.
		if (skillIsActive)
		{
			base.finishSkillActivation();
		}
	}

	public void finishQuickDash()
	{
		finishSkillActivation();
		skillOwnerPlayer.enablePhysicsCollisionsWithMonsters(true);
	}

	private void updatePlayerRotation()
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
			// Unlike the base helper, this snaps the rotation with no slerp; with no stick input
			// the facing is kept.
			skillOwnerPlayer.transform.rotation = new Quaternion(0f, halfSin, 0f, halfCos);
		}
	}

	public void FinishDashVFX()
	{
		Vector3 locationFromPhysicsBodyCenter = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
		if (dashEndVFXPrefab != null && enableDistortionVFX)
		{
			GameObject dashEndVFX = UnityEngine.Object.Instantiate(dashEndVFXPrefab);
			dashEndVFX.transform.position = locationFromPhysicsBodyCenter;
		}
		isDashingForDamage = false;
	}

	protected override void Update()
	{
		if (isDashingForDamage)
		{
			Monster[] enemies = gameScene.enemyTeam.ToArray();
			foreach (Monster monster in enemies)
			{
				bool alreadyHit = enemiesHitArray.Contains(monster.uniqueID);
				// Each monster is hit at most once per dash, because ids stay in the list until
				// finishSkillActivation clears it.
				if (!alreadyHit && Extensions.ReturnXZLengthFromVectors(skillOwnerPlayer.getLocationFromPhysicsBodyCenter(), monster.getLocationFromPhysicsBodyCenter()) < 2f && !monster.isImmuneToDamage)
				{
					enemiesHitArray.Add(monster.uniqueID);
					gameScene.playerCamera.activateAttackHitShake();
					bool isStillAlive = monster.sufferDamageFromGamePlayer(skillOwnerPlayer, damage);
					if (isStillAlive)
					{
						monster.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeDefault, 0f);
					}
				}
			}
		}
		base.Update();
	}
}
