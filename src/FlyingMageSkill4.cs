/*
 * A channelled area attack: activateSkill starts the cast and a rapid-mash GUI, and the public
 * Skill4_ methods spawn the dome, the rings of ground light beams, the camera effects and the
 * levitation. While skillIsActive, Update grows skillRadius, attaches dome lightning bolts to
 * enemies inside it and damages them, pulls enemies near the rim inward, turns the caster toward
 * the stick and turns the mash GUI's barsFilled into bars, which scales bolt count and knockback.
 * The inherited enemiesHitArray limits how often a monster is hit: each hit adds its id, and a
 * coroutine removes it after currentDmgInterval. finishSkillActivation destroys the dome, every
 * bolt and the sky bolt, and ends levitation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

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

	/// <summary>
	/// Starting delay before a hit monster can be hit again. currentDmgInterval copies it at
	/// preparation and drops it to 0.75x once barsFilled passes 5, so 1 s becomes 0.75 s.
	/// </summary>
	public float damageInterval = 1f;

	private float currentDmgInterval;

	public float maxSkillRadius = 5f;

	public float rotateStrength = 10f;

	/// <summary>
	/// Set to 2 + skill level. currentMagnetBoltsLimit then trims it by the mash tier in
	/// seekOutTargetsWithMagnetLightningBolts.
	/// </summary>
	private int maxMagnetBoltsLimit;

	private int currentMagnetBoltsLimit;

	/// <summary>
	/// Radius in which bolts seek targets. It is reset to 1 when the dome spawns and grows in
	/// Update up to maxSkillRadius.
	/// </summary>
	private float skillRadius = 0.5f;

	private float pullInterval = 0.25f;

	private bool domeDamageIsActive;

	private int atkDamage;

	private int bars;

	/// <summary>
	/// Bolt records. A record whose target is cleared keeps its bolt object and is handed out again
	/// by getAvailableLightningBolt.
	/// </summary>
	private List<FlyingMageSkill4_MagnetLightningBolt> magnetLightningBoltsList = new List<FlyingMageSkill4_MagnetLightningBolt>();

	/// <summary>
	/// Caster centre when the dome appeared. Skill4_CancelLevitation moves the caster back here.
	/// </summary>
	private Vector3 playerStartPos;

	/// <summary>
	/// Set only by Skill4_ActivateAllEnergyBeamRings. It raises beam knockback from 0.1 to 0.5.
	/// </summary>
	private bool usingAllEnergyBeams;

	private float pullTimer;

	/// <summary>
	/// While true, FixedUpdate lifts the caster a little every physics step.
	/// </summary>
	private bool activeLevitate;

	protected override void Awake()
	{
		base.Awake();
	}

	public override void prepareSkillForActivation()
	{
		base.prepareSkillForActivation();
		// Snapshot of the damage the base computed. Energy beams deal a quarter of it.
		atkDamage = (int)(float)damage;
		// Integer division on the level: level 25 gives 4 + 2 = 6, and level 30 or higher reaches
		// the cap of 7.
		maxSkillRadius = Mathf.Min((float)(4 + skillOwnerPlayer.characterInfoSave.playerLevel / 10), 7f);
		maxMagnetBoltsLimit = 2 + skillInfo.skillLevel;
		currentDmgInterval = damageInterval;
	}

	public override void activateSkill()
	{
		// The base calls the prepareSkillForActivation override, so damage, radius and bolt limits
		// are set before anything below runs.
		base.activateSkill();
		skillOwnerPlayer.animController.SetTrigger("TriggerSkill4");
		// Opens the mash GUI whose barsFilled Update reads every frame.
		gameScene.inGameLayer.activateRapidMashGUI(skillInfo, 2f);
		skillOwnerPlayer.animController.SetInteger("Skill4FillBars", 0);
		UnityEngine.Object.Instantiate(skillStartCamTimeFX);
		// Cleared so that single rings cast later use the weak knockback.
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
		// The caster is returned to playerStartPos only if levitation is still running.
		if (activeLevitate)
		{
			Skill4_CancelLevitation();
		}
		// Destroys every bolt object and empties the list, so the next cast builds fresh bolts.
		clearAllMagnetLightningBolts();
		UnityEngine.Object.Destroy(activeSkyLightningBolt);
		activeSkyLightningBolt = null;
		AudioController.Stop("FM_Skill_4");
	}

	public void Skill4_ActivateVFX()
	{
		activeEnergyDome = UnityEngine.Object.Instantiate(energyDomeSummonVFX);
		Vector3 domePosition = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
		// Puts the dome 0.1 above the ground under the caster's body centre.
		domePosition.y = gameScene.getGroundHeightFromLocation(domePosition) + 0.1f;
		activeEnergyDome.transform.position = domePosition;
		// Scales the prefab by radius over 5, so a radius of 7 gives a scale of 1.4.
		float domeScale = maxSkillRadius / 5f;
		activeEnergyDome.transform.localScale *= domeScale;
		// The sky bolt runs from LPointA to LPointB, and every target bolt starts at LPointB.
		magnetLigtningPointA = activeEnergyDome.transform.Find("LPointA").gameObject;
		magnetLigtningPointB = activeEnergyDome.transform.Find("LPointB").gameObject;
		domeDamageIsActive = true;
		// Bolt seeking starts small at radius 1, while the opening burst below strikes at the full
		// maxSkillRadius at once.
		skillRadius = 1f;
		checkIfDomeBurstHitTarget(maxSkillRadius);
		playerStartPos = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
		AudioController.Play("FM_Skill_4");
	}

	public void Skill4_SetLightningDomeDamageActive(int bValue)
	{
		domeDamageIsActive = ((bValue == 1) ? true : false);
	}

	public void checkIfDomeBurstHitTarget(float burstRange)
	{
		int burstDamage = damage;
		Vector3 casterPosition = base.transform.position;
		// Loops over a copy, so enemyTeam can change during damage calls without breaking the
		// loop.
		Monster[] enemies = gameScene.enemyTeam.ToArray();
		foreach (Monster monster in enemies)
		{
			// Monsters still in the hit list are skipped completely: they are neither hit nor
			// detached.
			bool alreadyHit = enemiesHitArray.Contains(monster.uniqueID);
			if (!alreadyHit)
			{
				if (Extensions.ReturnXZLengthFromVectors(casterPosition, monster.getLocationFromPhysicsBodyCenter()) < burstRange && !monster.isImmuneToDamage)
				{
					enemiesHitArray.Add(monster.uniqueID);
					bool isStillAlive = monster.sufferDamageFromGamePlayer(skillOwnerPlayer, burstDamage);
					if (isStillAlive)
					{
						monster.activateUnblockableKnockBack(GamePlayerKnockBackType.kKnockBackTypeFall, 0.75f);
					}
					GameObject hitEffect = UnityEngine.Object.Instantiate(boltHitVFX);
					Vector3 effectPosition = monster.getLocationFromPhysicsBodyCenter();
					effectPosition.y = gameScene.getGroundHeightFromLocation(effectPosition);
					hitEffect.transform.position = effectPosition;
					gameScene.playerCamera.activateStrongAttackHitShake();
					// Lets the same monster take bolt damage again after currentDmgInterval.
					removeMonsterFromArrayAfterDuration(monster.uniqueID, currentDmgInterval);
					setAttachMagnetLightningToTarget(monster, doAttach: true);
				}
				else
				{
					// Out of range or immune: any bolt on this monster is released.
					setAttachMagnetLightningToTarget(monster, doAttach: false);
				}
			}
		}
	}

	public void seekOutTargetsWithMagnetLightningBolts()
	{
		// Half damage, truncated: 101 becomes 50.
		int boltDamage = (int)((float)damage * 0.5f);
		// Five bars needed for the full limit. With skill level 3 (limit 5) and 2 bars, 5 - 5 + 2
		// = 2 bolts, and never fewer than 1.
		currentMagnetBoltsLimit = Mathf.Max(1, maxMagnetBoltsLimit - 5 + bars);
		// Counts records holding both a live bolt and a target, once before the enemy loop.
		int attachedBoltCount = 0;
		Vector3 casterPosition = base.transform.position;
		foreach (FlyingMageSkill4_MagnetLightningBolt bolt in magnetLightningBoltsList)
		{
			if (bolt.activeLightningBolt != null && bolt.attachTarget != null)
			{
				attachedBoltCount++;
			}
		}
		Monster[] enemies = gameScene.enemyTeam.ToArray();
		foreach (Monster monster in enemies)
		{
			bool alreadyHit = enemiesHitArray.Contains(monster.uniqueID);
			// Inside the radius, a monster without a bolt first gets one, and only takes damage on
			// a later frame once a bolt is attached and its id is out of the hit list.
			if (Extensions.ReturnXZLengthFromVectors(casterPosition, monster.getLocationFromPhysicsBodyCenter()) < skillRadius)
			{
				bool hasBolt = doesTargetHaveLightningBoltAttached(monster);
				if (!hasBolt)
				{
					if (attachedBoltCount < currentMagnetBoltsLimit)
					{
						setAttachMagnetLightningToTarget(monster, doAttach: true);
					}
				}
				else if (!alreadyHit)
				{
					enemiesHitArray.Add(monster.uniqueID);
					bool isStillAlive = monster.sufferDamageFromGamePlayer(skillOwnerPlayer, boltDamage);
					if (isStillAlive)
					{
						// Knockback by tier: 3 or more bars gives a fall of 0.25, 1 bar a strong
						// 0.15, and 0 or 2 bars the default 0.1.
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
						// The monster died, so its bolt is freed for reuse.
						setAttachMagnetLightningToTarget(monster, doAttach: false);
					}
					GameObject hitEffect = UnityEngine.Object.Instantiate(hitVFX);
					Vector3 effectPosition = monster.getLocationFromPhysicsBodyCenter();
					effectPosition.y = gameScene.getGroundHeightFromLocation(effectPosition);
					hitEffect.transform.position = effectPosition;
					gameScene.playerCamera.activateAttackHitShake();
					removeMonsterFromArrayAfterDuration(monster.uniqueID, currentDmgInterval);
				}
			}
			else
			{
				// Leaving the growing radius detaches the bolt even while the monster is still in
				// the hit list.
				setAttachMagnetLightningToTarget(monster, doAttach: false);
			}
		}
	}

	/// <summary>
	/// The delay runs as a coroutine on this component and removes the id when it ends.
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
		// Integer division: atkDamage 103 deals 25.
		int damageAmount = atkDamage / 4;
		bool isStillAlive = gPlyr.sufferDamageFromGamePlayer(skillOwnerPlayer, damageAmount);
		if (isStillAlive)
		{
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

	public void Skill4_ActivateEnergyBeamRing(int ringNum)
	{
		// Ring 1, and any number other than 2 or 3: 5 beams at a quarter of the radius. Ring 2: 6
		// beams at half the radius, scaled 1.2, turned 25 degrees. Ring 3: 10 beams at radius/1.3,
		// scaled 2, turned 18 degrees (half the spacing) so they sit between the earlier beams.
		float ringRadius = maxSkillRadius / 4f;
		int beamCount = 5;
		float beamScale = 1f;
		float angleOffsetDegrees = 0f;
		switch (ringNum)
		{
		case 2:
			ringRadius = maxSkillRadius / 2f;
			beamCount = 6;
			beamScale = 1.2f;
			angleOffsetDegrees = 25f;
			break;
		case 3:
			ringRadius = maxSkillRadius / 1.3f;
			beamCount = 10;
			beamScale = 2f;
			angleOffsetDegrees = 360f / (float)beamCount / 2f;
			break;
		}
		Vector3 playerCenter = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
		for (int i = 0; i < beamCount; i++)
		{
			// Integer division; 360/5, 360/6 and 360/10 all divide evenly, giving 72, 60 and 36
			// degrees.
			float beamAngle = 360 / beamCount * i;
			beamAngle = (beamAngle + angleOffsetDegrees) * ((float)Math.PI / 180f);
			// Sin for x and cos for z, so 0 degrees points along +z, matching the Atan2(x, z)
			// headings used for turning.
			Vector3 beamPosition = new Vector3(playerCenter.x + Mathf.Sin(beamAngle) * ringRadius, 0f, playerCenter.z + Mathf.Cos(beamAngle) * ringRadius);
			beamPosition.y = gameScene.getGroundHeightFromLocation(beamPosition);
			GameObject beam = UnityEngine.Object.Instantiate(groundLightBeamVFX);
			beam.transform.position = beamPosition;
			beam.transform.localScale = new Vector3(beam.transform.localScale.x * beamScale, beam.transform.localScale.y * beamScale, beam.transform.localScale.z * beamScale);
			// Each beam's trigger sends its hits to energyBeamDidHitEnemy.
			beam.GetComponent<BattleDamageTriggerObject>().callbackOnHit = delegate(GamePlayer hitPlayer)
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
		// fxNum is 1-based, so 1 picks cameraFXList[0].
		UnityEngine.Object.Instantiate(cameraFXList[fxNum - 1]);
	}

	private void pullEnemies()
	{
		Vector3 playerCenter = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
		float pullDistance = 0.5f;
		float pullDuration = 0.25f;
		foreach (Monster enemy in gameScene.enemyTeam)
		{
			float enemyDistance = Extensions.ReturnXZLengthFromVectors(playerCenter, enemy.getLocationFromPhysicsBodyCenter());
			// Only pulls enemies in a band just inside the rim up to 8 units out that are not
			// immune. With maxSkillRadius 6, that is distances between 5 and 8.
			if ((!(enemyDistance > maxSkillRadius - 1f) || !(enemyDistance < 8f)) || enemy.isImmuneToDamage)
			{
				continue;
			}
			Vector3 enemyCenter = enemy.getLocationFromPhysicsBodyCenter();
			Vector3 pullOffset = playerCenter - enemyCenter;
			// Moves 0.5 units straight toward the body centre, including height, over 0.25 s.
			pullOffset = pullOffset.normalized * pullDistance;
			StartCoroutine(Extensions.MoveCharacterOverTime(enemy.physicsCharacterController, enemyCenter, enemyCenter + pullOffset, pullDuration));
		}
	}

	private void createMagnetLightningBoltFromSky()
	{
		// Keeps at most one sky bolt alive.
		if (!(activeSkyLightningBolt != null))
		{
			activeSkyLightningBolt = UnityEngine.Object.Instantiate(magnetLightningBoltFromSky);
			DigitalRuby.ThunderAndLightning.LightningBoltPrefabScript boltScript = activeSkyLightningBolt.GetComponent<DigitalRuby.ThunderAndLightning.LightningBoltPrefabScript>();
			boltScript.Source = magnetLigtningPointA;
			boltScript.Destination = magnetLigtningPointB;
		}
	}

	private void setAttachMagnetLightningToTarget(GamePlayer target, bool doAttach)
	{
		if (doAttach)
		{
			// A target gets at most one bolt. A free record is reused first; otherwise a new bolt
			// object and record are made.
			if (!doesTargetHaveLightningBoltAttached(target))
			{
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
					GameObject boltObject = UnityEngine.Object.Instantiate(magnetLightningBolt);
					DigitalRuby.ThunderAndLightning.LightningBoltPrefabScript boltScript = boltObject.GetComponent<DigitalRuby.ThunderAndLightning.LightningBoltPrefabScript>();
					boltScript.Source = magnetLigtningPointB;
					boltScript.Destination = target.gameObject;
					FlyingMageSkill4_MagnetLightningBolt newBolt = new FlyingMageSkill4_MagnetLightningBolt();
					newBolt.activeLightningBolt = boltScript;
					newBolt.targetID = target.uniqueID;
					newBolt.attachTarget = target.gameObject;
					magnetLightningBoltsList.Add(newBolt);
				}
			}
			// The first attachment also starts the sky bolt between the dome points.
			if (activeSkyLightningBolt == null)
			{
				createMagnetLightningBoltFromSky();
			}
		}
		else if (doesTargetHaveLightningBoltAttached(target))
		{
			FlyingMageSkill4_MagnetLightningBolt lightningBoltAttachedToTarget = getLightningBoltAttachedToTarget(target);
			// Marks the record free but keeps its bolt object, so getAvailableLightningBolt can
			// hand it out again.
			lightningBoltAttachedToTarget.targetID = "Empty";
			lightningBoltAttachedToTarget.attachTarget = null;
			lightningBoltAttachedToTarget.activeLightningBolt.Destination = null;
		}
	}

	private bool doesTargetHaveLightningBoltAttached(GamePlayer target)
	{
		if (target != null)
		{
			foreach (FlyingMageSkill4_MagnetLightningBolt bolt in magnetLightningBoltsList)
			{
				if (target.uniqueID.Equals(bolt.targetID))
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
			foreach (FlyingMageSkill4_MagnetLightningBolt bolt in magnetLightningBoltsList)
			{
				if (target.uniqueID.Equals(bolt.targetID))
				{
					return bolt;
				}
			}
		}
		return null;
	}

	private FlyingMageSkill4_MagnetLightningBolt getAvailableLightningBolt()
	{
		// Loops over a copy because records whose bolt component has been destroyed are removed
		// from the list here. Returns the first live record with no target.
		FlyingMageSkill4_MagnetLightningBolt[] bolts = magnetLightningBoltsList.ToArray();
		foreach (FlyingMageSkill4_MagnetLightningBolt bolt in bolts)
		{
			if (bolt.activeLightningBolt != null)
			{
				if (bolt.attachTarget == null)
				{
					return bolt;
				}
				continue;
			}
			magnetLightningBoltsList.Remove(bolt);
		}
		return null;
	}

	private void deactivateLightningBolt(FlyingMageSkill4_MagnetLightningBolt blt)
	{
		// Frees the record without destroying its bolt object.
		blt.attachTarget = null;
		blt.targetID = string.Empty;
		blt.activeLightningBolt.Destination = null;
	}

	private void clearAllMagnetLightningBolts()
	{
		FlyingMageSkill4_MagnetLightningBolt[] bolts = magnetLightningBoltsList.ToArray();
		foreach (FlyingMageSkill4_MagnetLightningBolt bolt in bolts)
		{
			if (bolt.activeLightningBolt != null)
			{
				bolt.attachTarget = null;
				bolt.targetID = "Empty";
				// The bolt object is destroyed and the record dropped before the list is cleared.
				if (bolt.activeLightningBolt.gameObject != null)
				{
					UnityEngine.Object.Destroy(bolt.activeLightningBolt.gameObject);
				}
				bolt.activeLightningBolt = null;
			}
		}
		magnetLightningBoltsList.Clear();
	}

	protected override void Update()
	{
		// Nothing runs, not even base.Update, while the owner may not play.
		if (!skillOwnerPlayer.isAllowedToPlay())
		{
			return;
		}
		if (skillIsActive)
		{
			if (domeDamageIsActive)
			{
				// Grows 5 units per second, so going from 1 to 7 takes about 1.2 s.
				if (skillRadius < maxSkillRadius)
				{
					skillRadius += 5f * Time.deltaTime;
				}
				seekOutTargetsWithMagnetLightningBolts();
			}
			// The pull timer runs whether or not dome damage is on, every 0.25 s.
			pullTimer += Time.deltaTime;
			if (pullTimer >= pullInterval)
			{
				pullTimer = 0f;
				pullEnemies();
			}
			Vector3 stickInput = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), 0f, CnControls.CnInputManager.GetAxis("Vertical"));
			if (domeDamageIsActive)
			{
				// Each frame the caster turns 5% of the way toward the stick heading.
				float turnRate = 0.05f;
				if (stickInput.x != 0.0 || stickInput.z != 0.0)
				{
					// 180/PI turns atan2 into the heading in degrees. The halving below then
					// gives a yaw-only quaternion of (0, sin(h/2), 0, cos(h/2)).
					float headingDegrees = 180f / (float)Math.PI * Mathf.Atan2(stickInput.x, stickInput.z) + 360f;
					// Atan2 yields -180..180; adding 360 and wrapping gives 0..360.
					if (headingDegrees > 360f)
					{
						headingDegrees -= 360f;
					}
					float halfSin = Mathf.Sin((float)Math.PI / 180f * (headingDegrees / 2f));
					float halfCos = Mathf.Cos((float)Math.PI / 180f * (headingDegrees / 2f));
					Quaternion from = skillOwnerPlayer.transform.rotation;
					Quaternion to = new Quaternion(0f, halfSin, 0f, halfCos);
					skillOwnerPlayer.transform.rotation = Quaternion.Slerp(from, to, turnRate);
				}
			}
			// barsFilled maps to bars: 1 gives 1, 2-3 give 2, 4 gives 3, 5 gives 4, 6 or more give
			// 5.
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
				// Once set, the shorter interval lasts until the next prepareSkillForActivation.
				currentDmgInterval = damageInterval * 0.75f;
			}
			skillOwnerPlayer.animController.SetInteger("Skill4FillBars", bars);
		}
		base.Update();
	}

	public void Skill4_SetLevitationActive(int activeValue)
	{
		// Only 1 turns levitation on; any other value turns it off.
		activeLevitate = ((activeValue == 1) ? true : false);
	}

	public void Skill4_CancelLevitation()
	{
		activeLevitate = false;
		// Glides the caster back to playerStartPos over 0.1 s.
		StartCoroutine(Extensions.MoveCharacterOverTime(skillOwnerPlayer.physicsCharacterController, skillOwnerPlayer.transform.position, playerStartPos, 0.1f));
	}

	private void FixedUpdate()
	{
		if (activeLevitate)
		{
			// In FixedUpdate, Time.deltaTime is the fixed step, so the caster rises at a random
			// 0.1 to 0.8 units per second.
			skillOwnerPlayer.transform.position += new Vector3(0f, Extensions.GetRandomFloatBetween(0.1f, 0.8f) * Time.deltaTime, 0f);
		}
	}
}
