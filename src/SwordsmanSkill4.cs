/*
 * Runs a button-mash combo skill. Activation starts the animation and opens a rapid-mash prompt,
 * and Update turns the filled bar count into the 0–3 animator value Skill4FillBars each frame. The
 * public Skill4_ methods are not called in this file; each starts one stage when invoked. Slash
 * waves go into activeSlashWaves and deal damage from Update. The air spin deals damage at call
 * time and the shockwave 0.15 s later, using values set only in prepareSkillForActivation.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwordsmanSkill4 : PlayerSkill {
	public GameObject			skillStartCamTimeFX;
	public GameObject			dashAtkCamTimeFX;
	public GameObject			airSpinAtkCamTimeFX;
	
	public GameObject			slashWavePrefab;
	public GameObject			slashWaveBigPrefab;
	public GameObject			attackChargeUpFlashPrefab;
	public GameObject			airSpinTrailVFXPrefab;
	private GameObject			activeAirSpinTrailVFX;
	public GameObject			shockwavePrefab;
	
	private int					spinAtkDamage;
	private int					shockwaveDamage;
	
	/// <summary>
	/// Its local height drives the air-spin trail in Update. It is looked up in Start and again in
	/// Skill4_ActivateDashAttackVFX while still null.
	/// </summary>
	private Transform rootJnt;
	
	/// <summary>
	/// Waves that are still dealing damage; Update drops an entry once it is destroyed or its
	/// Wrapper child is gone.
	/// </summary>
	private List<GameObject> activeSlashWaves = new List<GameObject>();
	
	protected override void Awake () {
		base.Awake ();
		CharacterInformation character = GameAccountManager.GetCharacterInformationForCharacter(GamePlayerClassType.kPlayerClassBladeMaster);
		if(character != null) {
			skillInfo = character.getPlayerActiveSkillNumber(4);
		}
	}
	
	protected override void Start () {
		if(skillInfo == null) {
			CharacterInformation character = GameAccountManager.GetCharacterInformationForCharacter(GamePlayerClassType.kPlayerClassBladeMaster);
			if(character != null) {
				skillInfo = character.getPlayerActiveSkillNumber(4);
			}
		}
		
		rootJnt = skillOwnerPlayer.transform.SearchForChildInHeirarchy("Root_Jnt");
	}
	
	public override void prepareSkillForActivation() {
		base.prepareSkillForActivation();
		
		// Both are truncated: damage 10 gives shockwave 15 and spin 7.
		shockwaveDamage = (int)((float)damage * 1.5f);
		spinAtkDamage = (int)((float)damage * 0.75f);
	}
	
	public override void activateSkill() {
		
		base.activateSkill();
		
		skillOwnerPlayer.animController.SetInteger("Skill4FillBars", 0);
		skillOwnerPlayer.animController.SetTrigger("TriggerSkill4");
		skillOwnerPlayer.unsheathWeapon();
		
		GameObject.Instantiate(skillStartCamTimeFX);
		
		gameScene.inGameLayer.activateRapidMashGUI(skillInfo, 2.0f);
		
		
		AudioController.Play("BM_Skill_4_Start", skillOwnerPlayer.getLocationFromPhysicsBodyCenter(), null);
	}
	
	public override void finishSkillActivation() {
		base.finishSkillActivation();
	}
	
	public void Skill4_EnableCharacterRootMotion() {
		if(!skillOwnerPlayer.animController.applyRootMotion) {
			skillOwnerPlayer.animController.applyRootMotion = true;
		}
	}
	
	public void Skill4_DisableCharacterRootMotion() {
		if(skillOwnerPlayer.animController.applyRootMotion) {
			skillOwnerPlayer.animController.applyRootMotion = false;
		}
	}
	
	public void Skill4_ActivateDashAttackVFX() {
		if(rootJnt == null) {
			rootJnt = skillOwnerPlayer.transform.SearchForChildInHeirarchy("Root_Jnt");
		}
		
		GameObject.Instantiate(dashAtkCamTimeFX);
		GameObject flashObj = GameObject.Instantiate(attackChargeUpFlashPrefab) as GameObject;
		// The flash is parented to the weapon at its local origin, so it moves with the blade.
		flashObj.transform.SetParent(skillOwnerPlayer.activeWeapon, false);
		flashObj.transform.localPosition = Vector3.zero;
		
		float tiltAngle = 100;
		
		StartCoroutine(
			Extensions.DelayWithDurationAndCallback(0.2f,
				() => {
					GameObject waveObj = GameObject.Instantiate(slashWaveBigPrefab) as GameObject;
					waveObj.transform.position = skillOwnerPlayer.transform.position;
					waveObj.transform.rotation = Quaternion.Euler(0, skillOwnerPlayer.transform.rotation.eulerAngles.y, 0);
					Transform localPlaneTrans = waveObj.transform.Find("Wrapper");
					localPlaneTrans.localRotation = Quaternion.Euler(0, 0, tiltAngle);
					activeSlashWaves.Add(waveObj);
				} )
		);
		
		AudioController.Play("BM_Skill_4_Charge", skillOwnerPlayer.getLocationFromPhysicsBodyCenter(), null);
	}
	
	public void Skill4_ActivateAirSpinAttackVFX() {
		GameObject.Instantiate(airSpinAtkCamTimeFX);
		// Kept so Update can set the trail's start height from the root joint each frame.
		activeAirSpinTrailVFX = GameObject.Instantiate(airSpinTrailVFXPrefab) as GameObject;
		activeAirSpinTrailVFX.transform.SetParent(skillOwnerPlayer.transform, false);
		StartCoroutine(
			Extensions.DelayWithDurationAndCallback(0.65f,
				() => {
					GameObject flashObj = GameObject.Instantiate(attackChargeUpFlashPrefab) as GameObject;
					flashObj.transform.SetParent(skillOwnerPlayer.activeWeapon, false);
					flashObj.transform.localPosition = Vector3.zero;
				} )
		);
		
		AudioController.Play("BM_Skill_4_AirSpin", skillOwnerPlayer.getLocationFromPhysicsBodyCenter(), null);
	}
	
	
	public void Skill4_CheckIfAirSpinAttackHitEnemy() {
		// Sin and cos of the yaw give the forward direction on XZ, so at yaw 0 the two check
		// points sit 1.5 units along +z and -z of the body centre.
		float atan2ToUse = skillOwnerPlayer.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
		float dashDistance = 1.5f;
		
		Vector3 locToDash = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
		locToDash = new Vector3(locToDash.x + Mathf.Sin(atan2ToUse)*dashDistance, 0, locToDash.z + Mathf.Cos(atan2ToUse)*dashDistance);
		
		Vector3 locToDash2 = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
		locToDash2 = new Vector3(locToDash2.x + Mathf.Sin(atan2ToUse+Mathf.PI)*dashDistance, 0, locToDash2.z + Mathf.Cos(atan2ToUse+Mathf.PI)*dashDistance);
		
		float hitDistance = 2.5f;
		
		// Any monster within 2.5 units on XZ of either point takes spinAtkDamage. No hit list is
		// kept, so each call can hit the same monster again.
		foreach(Monster mon in gameScene.enemyTeam.ToArray()) {
			if(locToDash.ReturnXZLengthFromVectors(mon.getLocationFromPhysicsBodyCenter()) < hitDistance || locToDash2.ReturnXZLengthFromVectors(mon.getLocationFromPhysicsBodyCenter()) < hitDistance) {
				if(!mon.isImmuneToDamage) {
					gameScene.playerCamera.activateAttackHitShake();
					
					bool monsterWasKnockedBack = mon.sufferDamageFromGamePlayer(skillOwnerPlayer, spinAtkDamage);
					if(monsterWasKnockedBack) {
						mon.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeDefault, 0.25f);
					}
					AudioController.Play("BladeMaster_BladeHit_03");
				}
			}
		}	
	}
	
	public void Skill4_ActivateShockwaveVFX() {
		GameObject waveObj = GameObject.Instantiate(shockwavePrefab) as GameObject;
		float atan2ToUse = skillOwnerPlayer.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
		float dashDistance = 1.5f;
		Vector3 locToDash = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
		
		// The point is 1.5 units ahead, with ground height read at the player's own XZ before the
		// offset.
		locToDash = new Vector3(locToDash.x + Mathf.Sin(atan2ToUse)*dashDistance, gameScene.getGroundHeightFromXZLoc(locToDash.x, locToDash.z), locToDash.z + Mathf.Cos(atan2ToUse)*dashDistance);
		waveObj.transform.position = locToDash;
		// Damage lands 0.15 s after the wave spawns, using the position captured here. This hit
		// skips monsters with isImmuneToDamage set.
		StartCoroutine(
				Extensions.DelayWithDurationAndCallback(0.15f,
					() => {
						foreach(Monster mon in gameScene.enemyTeam.ToArray()) {
							// Radius 5 around the captured point; hits use shockwaveDamage and the
							// unblockable strong knockback.
							if(locToDash.ReturnXZLengthFromVectors(mon.getLocationFromPhysicsBodyCenter()) < 5f && !mon.isImmuneToDamage) {
								gameScene.playerCamera.activateStrongAttackHitShake();
								
								bool monsterWasKnockedBack = mon.sufferDamageFromGamePlayer(skillOwnerPlayer, shockwaveDamage);
								if(monsterWasKnockedBack) {
									mon.activateUnblockableKnockBack(GamePlayerKnockBackType.kKnockBackTypeStrong, 0.5f);
								}
								AudioController.Play("BladeMaster_BladeHit_03", mon.getLocationFromPhysicsBodyCenter(), null);
							}
						}
					} )
		);
		AudioController.Play("BM_Skill_4_Shockwave");
	}
	
	public void Skill4_ActivateSlashWaveForAttackNumber(int atkNum) {
		// Attack numbers 1 to 4 give tilts of -30, 110, 20 and 100 degrees about the wave's local
		// Z; any other number leaves 0.
		float tiltAngle = 0;
		if(atkNum == 1) {
			tiltAngle = -30;
		}
		if(atkNum == 2) {
			tiltAngle = 110;
		}
		if(atkNum == 3) {
			tiltAngle = 20;
		}
		if(atkNum == 4) {
			tiltAngle = 100;
		}
		
		// Placed at the player's transform position with the player's yaw; Update then applies its
		// damage.
		GameObject waveObj = GameObject.Instantiate(slashWavePrefab) as GameObject;
		waveObj.transform.position = skillOwnerPlayer.transform.position;
		waveObj.transform.rotation = Quaternion.Euler(0, skillOwnerPlayer.transform.rotation.eulerAngles.y, 0);
		
		Transform localPlaneTrans = waveObj.transform.Find("Wrapper");
		localPlaneTrans.localRotation = Quaternion.Euler(0, 0, tiltAngle);
		
		activeSlashWaves.Add(waveObj);
		
		AudioController.Play("BM_Skill_4_Swing");
	}
	
	public void Skill4_UpdateCharacterRotation() {
		Vector3 moveDelta = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), 0, CnControls.CnInputManager.GetAxis("Vertical"));
		
		// With no stick input the facing is left unchanged.
		if(moveDelta.x != 0 || moveDelta.z != 0) {
			float rotationSpeed = 0.75f;
			// Input (-1, 0) gives -90 + 360 = 270; input (0, -1) gives 180 + 360 = 540, wrapped to
			// 180.
			float rotY = 57.2957795f * Mathf.Atan2(moveDelta.x, moveDelta.z) + 360;
			if(rotY > 360) {
				rotY -= 360;
			}
			float distance = Mathf.Sin(Mathf.Deg2Rad * (rotY / 2));
			float distance2 = Mathf.Cos(Mathf.Deg2Rad * (rotY / 2));
			
			Quaternion startRot = skillOwnerPlayer.transform.rotation;
			Quaternion endRot = new Quaternion(0, distance, 0, distance2);
			// Each call turns 75% of the remaining angle toward the input heading instead of
			// snapping to it.
			skillOwnerPlayer.transform.rotation = Quaternion.Slerp(startRot, endRot, rotationSpeed);
		}
	}
	
	protected override void Update () {
		if(skillIsActive) {
			int hitDamage = damage;
			
			foreach(GameObject slashWaveObj in activeSlashWaves.ToArray()) {
				// A destroyed wave compares equal to null under Unity's object equality and is
				// removed in the else branch.
				if(slashWaveObj != null) {
					Transform localPlaneTrans = slashWaveObj.transform.Find("Wrapper");
					
					if(localPlaneTrans == null) {
						activeSlashWaves.Remove(slashWaveObj);
						continue;
					}
				
					foreach(Monster mon in gameScene.enemyTeam.ToArray()) {
						// The wave's SlashWaveScript records the monsters it has hit, so a wave
						// damages a monster at most once. Range is 3 units on XZ from Wrapper's
						// world position, and the hit uses the full base damage.
						SlashWaveScript slashWaveObjScript = slashWaveObj.GetComponent<SlashWaveScript>();
						if(localPlaneTrans.position.ReturnXZLengthFromVectors(mon.transform.position) < 3.0f && !slashWaveObjScript.gamePlayerWasHitBySlash(mon) && !mon.isImmuneToDamage) {
							slashWaveObjScript.addGamePlayerHitBySlash(mon);
							gameScene.playerCamera.activateAttackHitShake();
							
							bool monsterWasKnockedBack = mon.sufferDamageFromGamePlayer(skillOwnerPlayer, hitDamage);
							if(monsterWasKnockedBack) {
								mon.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeDefault, 0.25f);
							}
							
							AudioController.Play("BladeMaster_BladeHit_03", mon.getLocationFromPhysicsBodyCenter(), null);
						}
					}
				}
				else {
					activeSlashWaves.Remove(slashWaveObj);
				}
			}
			
			// 0 bars give 0, 1–2 give 1, 3–5 give 2, and 6 or more give 3; for example, 4 bars
			// give 2.
			int fillNumber = 0;
			if(gameScene.inGameLayer.rapidButtonMasherGUI.barsFilled > 0) {
				fillNumber = 1;
			}
			if(gameScene.inGameLayer.rapidButtonMasherGUI.barsFilled > 2) {
				fillNumber = 2;
			}
			if(gameScene.inGameLayer.rapidButtonMasherGUI.barsFilled > 5) {
				fillNumber = 3;
			}
			
			skillOwnerPlayer.animController.SetInteger("Skill4FillBars", fillNumber);
			
			// Keeps the trail's start position on the vertical axis at the root joint's local
			// height each frame.
			if(activeAirSpinTrailVFX != null && rootJnt != null) {
				GameObjectTransformAnimator gOTA = activeAirSpinTrailVFX.GetComponent<GameObjectTransformAnimator>();
				gOTA.startPosition = new Vector3(0, rootJnt.localPosition.y, 0);
			}
			
		}
		
		base.Update();
	}
}
