using System;
using UnityEngine;

/// <summary>
/// Short dash in the facing direction. Collisions with monsters are turned off until
/// finishQuickDash, and enemies passed can take damage when the condition checked below is met.
/// </summary>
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
			// Replaces any skillInfo set by the base class, because the dash takes its data from
			// special skill 1, not an active skill slot.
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
		// Collisions stay off until finishQuickDash is called; nothing in this method turns them
		// back on.
		skillOwnerPlayer.enablePhysicsCollisionsWithMonsters(false);
		updatePlayerRotation();
		float dist = dashDistance;
		float y = skillOwnerPlayer.transform.rotation.eulerAngles.y;
		Vector3 locationFromPhysicsBodyCenter = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
		float groundHeightFromLocation = gameScene.getGroundHeightFromLocation(locationFromPhysicsBodyCenter);
		// Target point along the facing direction at ground height; the defaults give 4.5 units.
		Vector3 vector = new Vector3(locationFromPhysicsBodyCenter.x + Mathf.Sin((float)Math.PI / 180f * y) * dist, groundHeightFromLocation, locationFromPhysicsBodyCenter.z + Mathf.Cos((float)Math.PI / 180f * y) * dist);
		float num = dashSpeed;
		// Duration is distance / speed, e.g. 4.5 / 30 = 0.15 s; the end VFX call is timed to match
		// it.
		float num2 = dist / num;
		StartCoroutine(Extensions.MoveCharacterOverTime(skillOwnerPlayer.physicsCharacterController, locationFromPhysicsBodyCenter, vector, num2));
		StartCoroutine(Extensions.DelayWithDurationAndCallback(num2, delegate
		{
			FinishDashVFX();
		}));
		if (dashWarpTrailVFXPrefab != null && enableDistortionVFX)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(dashWarpTrailVFXPrefab);
			gameObject.transform.SetParent(skillOwnerPlayer.transform, worldPositionStays: true);
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		}
		else if (dashTrailVFXPrefab != null)
		{
			GameObject gameObject2 = UnityEngine.Object.Instantiate(dashTrailVFXPrefab);
			gameObject2.transform.SetParent(skillOwnerPlayer.transform, worldPositionStays: true);
			gameObject2.transform.localPosition = Vector3.zero;
			gameObject2.transform.localRotation = Quaternion.Euler(Vector3.zero);
		}
		if (dashStartVFXPrefab != null)
		{
			GameObject gameObject3 = UnityEngine.Object.Instantiate(dashStartVFXPrefab);
			gameObject3.transform.position = locationFromPhysicsBodyCenter;
		}
		// Contact damage during the dash is enabled only under this condition.
		if (Global.userHasPremiumTitle)
		{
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
		// Guards against a second finish call running the base cleanup twice.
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
		Vector3 zero = Vector3.zero;
		zero = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), 0f, CnControls.CnInputManager.GetAxis("Vertical"));
		if (zero.x != 0.0 || zero.z != 0.0)
		{
			float num = 180f / (float)Math.PI * Mathf.Atan2(zero.x, zero.z) + 360f;
			if (num > 360f)
			{
				num -= 360f;
			}
			float num2 = Mathf.Sin((float)Math.PI / 180f * (num / 2f));
			float num3 = Mathf.Cos((float)Math.PI / 180f * (num / 2f));
			skillOwnerPlayer.transform.rotation = new Quaternion(0f, num2, 0f, num3);
		}
	}

	public void FinishDashVFX()
	{
		Vector3 locationFromPhysicsBodyCenter = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
		if (dashEndVFXPrefab != null && enableDistortionVFX)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(dashEndVFXPrefab);
			gameObject.transform.position = locationFromPhysicsBodyCenter;
		}
		isDashingForDamage = false;
	}

	protected override void Update()
	{
		if (isDashingForDamage)
		{
			Monster[] array = gameScene.enemyTeam.ToArray();
			foreach (Monster monster in array)
			{
				bool flag = enemiesHitArray.Contains(monster.uniqueID);
				// Anyone within 2 units on the XZ plane is hit once per dash, since the hit list
				// clears only when the skill finishes.
				if (!flag && Extensions.ReturnXZLengthFromVectors(skillOwnerPlayer.getLocationFromPhysicsBodyCenter(), monster.getLocationFromPhysicsBodyCenter()) < 2f && !monster.isImmuneToDamage)
				{
					enemiesHitArray.Add(monster.uniqueID);
					gameScene.playerCamera.activateAttackHitShake();
					bool flag2 = monster.sufferDamageFromGamePlayer(skillOwnerPlayer, damage);
					if (flag2)
					{
						monster.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeDefault, 0f);
					}
				}
			}
		}
		base.Update();
	}
}
