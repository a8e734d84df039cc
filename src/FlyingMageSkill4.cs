using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Charged area skill: a growing dome chains bolts to enemies in range, damages them on a repeating
/// interval, pulls nearby enemies inward and spawns rings of ground beams.
/// </summary>
public class FlyingMageSkill4 : PlayerSkill
{
	public GameObject energyDomeSummonVFX;

	public GameObject groundLightBeamVFX;

	public GameObject groundMagnetLightningAttractor;

	public GameObject magnetLightningBoltFromSky;

	public GameObject magnetLightningBolt;

	public GameObject magnetLightningBolt_OneShot;

	public GameObject hitVFX;

	public GameObject boltHitVFX;

	public GameObject skillStartCamTimeFX;

	public List<GameObject> cameraFXList;

	private GameObject activeEnergyDome;

	private GameObject magnetLigtningPointA;

	private GameObject magnetLigtningPointB;

	private GameObject activeSkyLightningBolt;

	public float damageInterval = 1f;

	private float currentDmgInterval;

	public float maxSkillRadius = 5f;

	public float rotateStrength = 10f;

	private int maxMagnetBoltsLimit;

	private int currentMagnetBoltsLimit;

	private float skillRadius = 0.5f;

	private float pullInterval = 0.25f;

	private bool domeDamageIsActive;

	private int atkDamage;

	private int bars;

	private List<FlyingMageSkill4_MagnetLightningBolt> magnetLightningBoltsList = new List<FlyingMageSkill4_MagnetLightningBolt>();

	private Vector3 playerStartPos;

	private bool usingAllEnergyBeams;

	private float pullTimer;

	private bool activeLevitate;

	protected override void Awake()
	{
		base.Awake();
	}

	public override void prepareSkillForActivation()
	{
		base.prepareSkillForActivation();
		atkDamage = (int)(float)damage;
		// Radius grows by one unit per ten player levels from a base of 4 and is capped at 7; for
		// example level 25 gives 4 + 2 = 6, since the division is integer.
		maxSkillRadius = Mathf.Min((float)(4 + skillOwnerPlayer.characterInfoSave.playerLevel / 10), 7f);
		// Upper bound for chained bolts before mashing bars are applied; skill level 3 gives 5.
		maxMagnetBoltsLimit = 2 + skillInfo.skillLevel;
		// Reset here because Update lowers it to 75% once five bars are filled, and that reduction
		// must not carry into the next cast.
		currentDmgInterval = damageInterval;
	}

	public override void activateSkill()
	{
		base.activateSkill();
		skillOwnerPlayer.animController.SetTrigger("TriggerSkill4");
		gameScene.inGameLayer.activateRapidMashGUI(skillInfo, 2f);
		skillOwnerPlayer.animController.SetInteger("Skill4FillBars", 0);
		UnityEngine.Object.Instantiate(skillStartCamTimeFX);
		usingAllEnergyBeams = false;
		AudioController.Play("FM_Skill_4_Start");
	}

	public override void finishSkillActivation()
	{
		base.finishSkillActivation();
		UnityEngine.Object.Destroy(activeEnergyDome);
		activeEnergyDome = null;
		domeDamageIsActive = false;
		usingAllEnergyBeams = false;
		if (activeLevitate)
		{
			Skill4_CancelLevitation();
		}
		clearAllMagnetLightningBolts();
		UnityEngine.Object.Destroy(activeSkyLightningBolt);
		activeSkyLightningBolt = null;
		AudioController.Stop("FM_Skill_4");
	}

	public void Skill4_ActivateVFX()
	{
		activeEnergyDome = UnityEngine.Object.Instantiate(energyDomeSummonVFX);
		Vector3 locationFromPhysicsBodyCenter = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
		locationFromPhysicsBodyCenter.y = gameScene.getGroundHeightFromLocation(locationFromPhysicsBodyCenter) + 0.1f;
		activeEnergyDome.transform.position = locationFromPhysicsBodyCenter;
		// The dome prefab is treated as sized for radius 5, so radius 7 scales it by 1.4.
		float num = maxSkillRadius / 5f;
		activeEnergyDome.transform.localScale *= num;
		magnetLigtningPointA = activeEnergyDome.transform.Find("LPointA").gameObject;
		magnetLigtningPointB = activeEnergyDome.transform.Find("LPointB").gameObject;
		domeDamageIsActive = true;
		// The seeking radius restarts small and grows in Update toward maxSkillRadius, while the
		// opening burst below already uses the full radius.
		skillRadius = 1f;
		// Enemies hit here enter enemiesHitArray and are skipped by the bolt damage until their
		// interval expires, so the burst and the first bolt tick do not both hit one enemy at
		// once.
		checkIfDomeBurstHitTarget(maxSkillRadius);
		playerStartPos = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
		AudioController.Play("FM_Skill_4");
	}

	public void Skill4_SetLightningDomeDamageActive(int bValue)
	{
		domeDamageIsActive = ((bValue == 1) ? true : false);
	}

	/// <summary>
	/// One full-damage hit to every enemy inside burstRange that is not already in the hit list,
	/// with a bolt attached to each. Enemies outside the range lose their bolt.
	/// </summary>
	public void checkIfDomeBurstHitTarget(float burstRange)
	{
		int num = damage;
		Vector3 vector = base.transform.position;
		Monster[] array = gameScene.enemyTeam.ToArray();
		foreach (Monster monster in array)
		{
			bool flag = enemiesHitArray.Contains(monster.uniqueID);
			if (!flag)
			{
				if (Extensions.ReturnXZLengthFromVectors(vector, monster.getLocationFromPhysicsBodyCenter()) < burstRange && !monster.isImmuneToDamage)
				{
					enemiesHitArray.Add(monster.uniqueID);
					bool flag2 = monster.sufferDamageFromGamePlayer(skillOwnerPlayer, num);
					if (flag2)
					{
						monster.activateUnblockableKnockBack(GamePlayerKnockBackType.kKnockBackTypeFall, 0.75f);
					}
					GameObject gameObject = UnityEngine.Object.Instantiate(boltHitVFX);
					Vector3 locationFromPhysicsBodyCenter = monster.getLocationFromPhysicsBodyCenter();
					locationFromPhysicsBodyCenter.y = gameScene.getGroundHeightFromLocation(locationFromPhysicsBodyCenter);
					gameObject.transform.position = locationFromPhysicsBodyCenter;
					gameScene.playerCamera.activateStrongAttackHitShake();
					// Lets the same enemy be hit again after the current damage interval.
					removeMonsterFromArrayAfterDuration(monster.uniqueID, currentDmgInterval);
					setAttachMagnetLightningToTarget(monster, doAttach: true);
				}
				else
				{
					setAttachMagnetLightningToTarget(monster, doAttach: false);
				}
			}
		}
	}

	public void seekOutTargetsWithMagnetLightningBolts()
	{
		int num = (int)((float)damage * 0.5f);
		// Bolt limit depends on mashing: with maxMagnetBoltsLimit 5, zero bars allows 1 bolt
		// (never fewer) and five bars allows 5.
		currentMagnetBoltsLimit = Mathf.Max(1, maxMagnetBoltsLimit - 5 + bars);
		int num2 = 0;
		Vector3 vector = base.transform.position;
		// Counts bolts currently holding a target. The count is not raised by attachments made in
		// the loop below, so one pass can attach more than the remaining room.
		foreach (FlyingMageSkill4_MagnetLightningBolt magnetLightningBolt in magnetLightningBoltsList)
		{
			if (magnetLightningBolt.activeLightningBolt != null && magnetLightningBolt.attachTarget != null)
			{
				num2++;
			}
		}
		Monster[] array = gameScene.enemyTeam.ToArray();
		foreach (Monster monster in array)
		{
			bool flag = enemiesHitArray.Contains(monster.uniqueID);
			// An enemy in range first gets a bolt if there is room; only enemies already holding a
			// bolt take half damage, so damage starts one frame after attachment.
			if (Extensions.ReturnXZLengthFromVectors(vector, monster.getLocationFromPhysicsBodyCenter()) < skillRadius)
			{
				bool flag2 = doesTargetHaveLightningBoltAttached(monster);
				if (!flag2)
				{
					if (num2 < currentMagnetBoltsLimit)
					{
						setAttachMagnetLightningToTarget(monster, doAttach: true);
					}
				}
				else if (!flag)
				{
					enemiesHitArray.Add(monster.uniqueID);
					bool flag3 = monster.sufferDamageFromGamePlayer(skillOwnerPlayer, num);
					if (flag3)
					{
						// Knockback strength follows the mash bars; bars 2 falls through to the
						// default knockback.
						if (bars >= 3)
						{
							monster.activateUnblockableKnockBack(GamePlayerKnockBackType.kKnockBackTypeFall, 0.25f);
						}
						else if (bars == 1)
						{
							monster.activateUnblockableKnockBack(GamePlayerKnockBackType.kKnockBackTypeStrong, 0.15f);
						}
						else
						{
							monster.activateUnblockableKnockBack(GamePlayerKnockBackType.kKnockBackTypeDefault, 0.1f);
						}
					}
					else
					{
						// A hit that did not land releases the bolt from that enemy.
						setAttachMagnetLightningToTarget(monster, doAttach: false);
					}
					GameObject gameObject = UnityEngine.Object.Instantiate(hitVFX);
					Vector3 locationFromPhysicsBodyCenter = monster.getLocationFromPhysicsBodyCenter();
					locationFromPhysicsBodyCenter.y = gameScene.getGroundHeightFromLocation(locationFromPhysicsBodyCenter);
					gameObject.transform.position = locationFromPhysicsBodyCenter;
					gameScene.playerCamera.activateAttackHitShake();
					removeMonsterFromArrayAfterDuration(monster.uniqueID, currentDmgInterval);
				}
			}
			else
			{
				setAttachMagnetLightningToTarget(monster, doAttach: false);
			}
		}
	}

	/// <summary>
	/// Removal runs as a coroutine on this component, so it does not happen if the component is
	/// disabled or destroyed first.
	/// </summary>
	private void removeMonsterFromArrayAfterDuration(string monID, float dur)
	{
		StartCoroutine(Extensions.DelayWithDurationAndCallback(dur, delegate
		{
			enemiesHitArray.Remove(monID);
		}));
	}

	private void energyBeamDidHitEnemy(GamePlayer gPlyr)
	{
		if (gPlyr.isImmuneToDamage)
		{
			return;
		}
		// Each beam hit deals a quarter of the damage stored when the skill was prepared.
		int damageAmount = atkDamage / 4;
		bool flag = gPlyr.sufferDamageFromGamePlayer(skillOwnerPlayer, damageAmount);
		if (flag)
		{
			// A stronger knockback is used only when all three rings fire together.
			if (usingAllEnergyBeams)
			{
				gPlyr.activateUnblockableKnockBack(GamePlayerKnockBackType.kKnockBackTypeFall, 0.5f);
			}
			else
			{
				gPlyr.activateUnblockableKnockBack(GamePlayerKnockBackType.kKnockBackTypeFall, 0.1f);
			}
		}
		gameScene.playerCamera.activateStrongAttackHitShake();
	}

	/// <summary>
	/// Ring 1 is the default: 5 beams at a quarter of the radius. Ring 2 has 6 beams at half the
	/// radius, rotated 25 degrees. Ring 3 has 10 beams at radius / 1.3, offset by half a spacing
	/// (18 degrees) so they sit between the earlier angles.
	/// </summary>
	public void Skill4_ActivateEnergyBeamRing(int ringNum)
	{
		float num = 0.5f;
		float num2 = maxSkillRadius / 4f;
		int num3 = 5;
		float num4 = 1f;
		float num5 = 0f;
		switch (ringNum)
		{
		case 2:
			num2 = maxSkillRadius / 2f;
			num3 = 6;
			num4 = 1.2f;
			num5 = 25f;
			break;
		case 3:
			num2 = maxSkillRadius / 1.3f;
			num3 = 10;
			num4 = 2f;
			num5 = 360f / (float)num3 / 2f;
			break;
		}
		Vector3 locationFromPhysicsBodyCenter = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
		for (int i = 0; i < num3; i++)
		{
			// Integer division: 360 / 6 = 60, but 360 / 7 would give 51, so beam counts that do
			// not divide 360 leave a gap.
			float num6 = 360 / num3 * i;
			num6 = (num6 + num5) * ((float)Math.PI / 180f);
			Vector3 vector = new Vector3(locationFromPhysicsBodyCenter.x + Mathf.Sin(num6) * num2, 0f, locationFromPhysicsBodyCenter.z + Mathf.Cos(num6) * num2);
			vector.y = gameScene.getGroundHeightFromLocation(vector);
			GameObject gameObject = UnityEngine.Object.Instantiate(groundLightBeamVFX);
			gameObject.transform.position = vector;
			gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x * num4, gameObject.transform.localScale.y * num4, gameObject.transform.localScale.z * num4);
			gameObject.GetComponent<BattleDamageTriggerObject>().callbackOnHit = delegate(GamePlayer hitPlayer)
			{
				energyBeamDidHitEnemy(hitPlayer);
			};
		}
	}

	public void Skill4_ActivateAllEnergyBeamRings()
	{
		usingAllEnergyBeams = true;
		for (int i = 0; i < 3; i++)
		{
			Skill4_ActivateEnergyBeamRing(i + 1);
		}
	}

	public void Skill4_ActivateCameraFX(int fxNum)
	{
		// fxNum is 1-based; 0 or a number above the list size throws.
		UnityEngine.Object.Instantiate(cameraFXList[fxNum - 1]);
	}

	private void pullEnemies()
	{
		Vector3 locationFromPhysicsBodyCenter = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
		float num = 0.5f;
		float num2 = 0.25f;
		foreach (Monster item in gameScene.enemyTeam)
		{
			float num3 = Extensions.ReturnXZLengthFromVectors(locationFromPhysicsBodyCenter, item.getLocationFromPhysicsBodyCenter());
			// Only enemies in the band just inside the dome edge (past maxSkillRadius - 1) and out
			// to 8 units are pulled; closer ones are left where they are.
			if ((!(num3 > maxSkillRadius - 1f) || !(num3 < 8f)) || item.isImmuneToDamage)
			{
				continue;
			}
			Vector3 locationFromPhysicsBodyCenter2 = item.getLocationFromPhysicsBodyCenter();
			Vector3 vector = locationFromPhysicsBodyCenter - locationFromPhysicsBodyCenter2;
			// Each pull moves an enemy 0.5 units toward the player over 0.25 s, repeated every
			// pullInterval.
			vector = vector.normalized * num;
			StartCoroutine(Extensions.MoveCharacterOverTime(item.physicsCharacterController, locationFromPhysicsBodyCenter2, locationFromPhysicsBodyCenter2 + vector, num2));
		}
	}

	private void createMagnetLightningBoltFromSky()
	{
		// Only one sky bolt exists at a time, linking the dome's two anchor points.
		if (!(activeSkyLightningBolt != null))
		{
			activeSkyLightningBolt = UnityEngine.Object.Instantiate(magnetLightningBoltFromSky);
			DigitalRuby.ThunderAndLightning.LightningBoltPrefabScript component = activeSkyLightningBolt.GetComponent<DigitalRuby.ThunderAndLightning.LightningBoltPrefabScript>();
			component.Source = magnetLigtningPointA;
			component.Destination = magnetLigtningPointB;
		}
	}

	private void setAttachMagnetLightningToTarget(GamePlayer target, bool doAttach)
	{
		if (doAttach)
		{
			if (!doesTargetHaveLightningBoltAttached(target))
			{
				// Freed bolts are reused before a new bolt object is created.
				FlyingMageSkill4_MagnetLightningBolt availableLightningBolt = getAvailableLightningBolt();
				if (availableLightningBolt != null)
				{
					availableLightningBolt.attachTarget = target.gameObject;
					availableLightningBolt.targetID = target.uniqueID;
					availableLightningBolt.activeLightningBolt.Source = magnetLigtningPointB;
					availableLightningBolt.activeLightningBolt.Destination = target.gameObject;
				}
				else
				{
					GameObject gameObject = UnityEngine.Object.Instantiate(magnetLightningBolt);
					DigitalRuby.ThunderAndLightning.LightningBoltPrefabScript component = gameObject.GetComponent<DigitalRuby.ThunderAndLightning.LightningBoltPrefabScript>();
					component.Source = magnetLigtningPointB;
					component.Destination = target.gameObject;
					FlyingMageSkill4_MagnetLightningBolt flyingMageSkill4_MagnetLightningBolt = new FlyingMageSkill4_MagnetLightningBolt();
					flyingMageSkill4_MagnetLightningBolt.activeLightningBolt = component;
					flyingMageSkill4_MagnetLightningBolt.targetID = target.uniqueID;
					flyingMageSkill4_MagnetLightningBolt.attachTarget = target.gameObject;
					magnetLightningBoltsList.Add(flyingMageSkill4_MagnetLightningBolt);
				}
			}
			if (activeSkyLightningBolt == null)
			{
				createMagnetLightningBoltFromSky();
			}
		}
		else if (doesTargetHaveLightningBoltAttached(target))
		{
			FlyingMageSkill4_MagnetLightningBolt lightningBoltAttachedToTarget = getLightningBoltAttachedToTarget(target);
			// The "Empty" marker keeps the bolt in the list for reuse; no enemy ID is expected to
			// match it.
			lightningBoltAttachedToTarget.targetID = "Empty";
			lightningBoltAttachedToTarget.attachTarget = null;
			lightningBoltAttachedToTarget.activeLightningBolt.Destination = null;
		}
	}

	private bool doesTargetHaveLightningBoltAttached(GamePlayer target)
	{
		if (target != null)
		{
			foreach (FlyingMageSkill4_MagnetLightningBolt magnetLightningBolt in magnetLightningBoltsList)
			{
				if (target.uniqueID.Equals(magnetLightningBolt.targetID))
				{
					return true;
				}
			}
		}
		return false;
	}

	private FlyingMageSkill4_MagnetLightningBolt getLightningBoltAttachedToTarget(GamePlayer target)
	{
		if (target != null)
		{
			foreach (FlyingMageSkill4_MagnetLightningBolt magnetLightningBolt in magnetLightningBoltsList)
			{
				if (target.uniqueID.Equals(magnetLightningBolt.targetID))
				{
					return magnetLightningBolt;
				}
			}
		}
		return null;
	}

	private FlyingMageSkill4_MagnetLightningBolt getAvailableLightningBolt()
	{
		FlyingMageSkill4_MagnetLightningBolt[] array = magnetLightningBoltsList.ToArray();
		foreach (FlyingMageSkill4_MagnetLightningBolt flyingMageSkill4_MagnetLightningBolt in array)
		{
			if (flyingMageSkill4_MagnetLightningBolt.activeLightningBolt != null)
			{
				if (flyingMageSkill4_MagnetLightningBolt.attachTarget == null)
				{
					return flyingMageSkill4_MagnetLightningBolt;
				}
				continue;
			}
			// Entries whose bolt component is gone are dropped; iterating over a copy allows
			// removal from the list during the loop.
			magnetLightningBoltsList.Remove(flyingMageSkill4_MagnetLightningBolt);
		}
		return null;
	}

	private void deactivateLightningBolt(FlyingMageSkill4_MagnetLightningBolt blt)
	{
		blt.attachTarget = null;
		blt.targetID = string.Empty;
		blt.activeLightningBolt.Destination = null;
	}

	private void clearAllMagnetLightningBolts()
	{
		FlyingMageSkill4_MagnetLightningBolt[] array = magnetLightningBoltsList.ToArray();
		foreach (FlyingMageSkill4_MagnetLightningBolt flyingMageSkill4_MagnetLightningBolt in array)
		{
			if (flyingMageSkill4_MagnetLightningBolt.activeLightningBolt != null)
			{
				flyingMageSkill4_MagnetLightningBolt.attachTarget = null;
				flyingMageSkill4_MagnetLightningBolt.targetID = "Empty";
				if (flyingMageSkill4_MagnetLightningBolt.activeLightningBolt.gameObject != null)
				{
					UnityEngine.Object.Destroy(flyingMageSkill4_MagnetLightningBolt.activeLightningBolt.gameObject);
				}
				flyingMageSkill4_MagnetLightningBolt.activeLightningBolt = null;
			}
		}
		magnetLightningBoltsList.Clear();
	}

	protected override void Update()
	{
		if (!skillOwnerPlayer.isAllowedToPlay())
		{
			return;
		}
		if (skillIsActive)
		{
			if (domeDamageIsActive)
			{
				if (skillRadius < maxSkillRadius)
				{
					// Grows at 5 units per second, so a radius of 7 is reached in about 1.2 s. It
					// can go a little past the cap on the last frame.
					skillRadius += 5f * Time.deltaTime;
				}
				seekOutTargetsWithMagnetLightningBolts();
			}
			pullTimer += Time.deltaTime;
			if (pullTimer >= pullInterval)
			{
				pullTimer = 0f;
				pullEnemies();
			}
			Vector3 zero = Vector3.zero;
			zero = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), 0f, CnControls.CnInputManager.GetAxis("Vertical"));
			if (domeDamageIsActive)
			{
				float num = 0.05f;
				if (zero.x != 0.0 || zero.z != 0.0)
				{
					float num2 = num;
					// 180/PI turns atan2 into the heading in degrees. The halving below then
					// gives a yaw-only quaternion of (0, sin(h/2), 0, cos(h/2)).
					float num3 = 180f / (float)Math.PI * Mathf.Atan2(zero.x, zero.z) + 360f;
					if (num3 > 360f)
					{
						num3 -= 360f;
					}
					float num4 = Mathf.Sin((float)Math.PI / 180f * (num3 / 2f));
					float num5 = Mathf.Cos((float)Math.PI / 180f * (num3 / 2f));
					Quaternion from = skillOwnerPlayer.transform.rotation;
					Quaternion to = new Quaternion(0f, num4, 0f, num5);
					// A small slerp factor of 0.05 per frame means the dome steers slowly toward
					// the stick direction.
					skillOwnerPlayer.transform.rotation = Quaternion.Slerp(from, to, num2);
				}
			}
			// Maps filled mash bars to levels 0 to 5; a filled count of 3 still gives level 2.
			bars = 0;
			if (gameScene.inGameLayer.rapidButtonMasherGUI.barsFilled > 0)
			{
				bars = 1;
			}
			if (gameScene.inGameLayer.rapidButtonMasherGUI.barsFilled > 1)
			{
				bars = 2;
			}
			if (gameScene.inGameLayer.rapidButtonMasherGUI.barsFilled > 3)
			{
				bars = 3;
			}
			if (gameScene.inGameLayer.rapidButtonMasherGUI.barsFilled > 4)
			{
				bars = 4;
			}
			if (gameScene.inGameLayer.rapidButtonMasherGUI.barsFilled > 5)
			{
				bars = 5;
				currentDmgInterval = damageInterval * 0.75f;
			}
			skillOwnerPlayer.animController.SetInteger("Skill4FillBars", bars);
		}
		base.Update();
	}

	public void Skill4_SetLevitationActive(int activeValue)
	{
		activeLevitate = ((activeValue == 1) ? true : false);
	}

	public void Skill4_CancelLevitation()
	{
		activeLevitate = false;
		// Returns the player to the position recorded when the dome appeared.
		StartCoroutine(Extensions.MoveCharacterOverTime(skillOwnerPlayer.physicsCharacterController, skillOwnerPlayer.transform.position, playerStartPos, 0.1f));
	}

	private void FixedUpdate()
	{
		if (activeLevitate)
		{
			// Rises by a random rate each physics step, scaled by the fixed timestep, until
			// levitation is turned off.
			skillOwnerPlayer.transform.position += new Vector3(0f, Extensions.GetRandomFloatBetween(0.1f, 0.8f) * Time.deltaTime, 0f);
		}
	}
}
