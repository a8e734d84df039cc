/*
 * Runs a dome-and-dash skill. Activation places a dome effect on the ground under the player,
 * turns off player–monster collisions and resets the dash count. Each later call to
 * Skill3_ActivateDash moves the player to a new point in or around the dome. Each dash opens a hit
 * window over its second half through dashIsActive, and Update damages monsters near the player
 * only inside that window. monstersHit keys each hit by monster ID and dash number, so one dash
 * hits a monster once while later dashes can hit it again.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwordsmanSkill3 : PlayerSkill {
	public GameObject			domeVFXPrefab;
	private GameObject			activeDome;
	public GameObject			dashPortalVFXPrefab;
	public GameObject			dashTrailVFXPrefab;
	public GameObject			hitVFXPrefab;
	private SlashTrailEffect	slashTrailMaker;
	public GameObject			cameraFX;
	
	private bool				dashIsActive;
	/// <summary>
	/// Reset in activateSkill and incremented at the end of each dash, so Update's hit key uses the
	/// post-increment number for the dash in flight.
	/// </summary>
	private int					dashCounter;
	private List<string>		monstersHit = new List<string>();
	
	protected override void Awake () {
		base.Awake ();
		CharacterInformation character = GameAccountManager.GetCharacterInformationForCharacter(GamePlayerClassType.kPlayerClassBladeMaster);
		if(character != null) {
			skillInfo = character.getPlayerActiveSkillNumber(3);
		}
		slashTrailMaker = new SlashTrailEffect(this.transform);
		slashTrailMaker.slashTrailType = SlashTrailEffectType.kSlashTrailEffectTypeNinjaCharacterTrail;
	}
	
	protected override void Start () {
		// Repeats the lookup from Awake when it left skillInfo null.
		if(skillInfo == null) {
			CharacterInformation character = GameAccountManager.GetCharacterInformationForCharacter(GamePlayerClassType.kPlayerClassBladeMaster);
			if(character != null) {
				skillInfo = character.getPlayerActiveSkillNumber(3);
			}
		}
	}
	
	public override void prepareSkillForActivation() {
		base.prepareSkillForActivation();
	}
	
	public override void activateSkill() {
		base.activateSkill();
		
		monstersHit.Clear();
		activeDome = GameObject.Instantiate(domeVFXPrefab) as GameObject;
		Vector3 locForDome = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
		locForDome.y = gameScene.getGroundHeightFromXZLoc(locForDome.x, locForDome.z);
		activeDome.transform.position = locForDome;
		
		GameObject.Instantiate(cameraFX);
		
		// The animation trigger and unsheathing run 0.2 s after the dome and camera effect.
		StartCoroutine(
			Extensions.DelayWithDurationAndCallback(
				0.2f,
				() => {
					skillOwnerPlayer.animController.SetTrigger("TriggerSkill3");
					skillOwnerPlayer.unsheathWeapon();
				} 
				)
			);
		
		// finishSkillActivation turns these collisions back on, and each dash turns them off
		// again.
		skillOwnerPlayer.enablePhysicsCollisionsWithMonsters(false);
		dashCounter = 0;
		
		AudioController.Play("BM_Skill_3_Dome");
	}
	
	public override void finishSkillActivation() {
		base.finishSkillActivation();
		
		skillOwnerPlayer.enablePhysicsCollisionsWithMonsters(true);
		monstersHit.Clear();
	}
	
	/// <summary>
	/// With dir a unit vector and m the vector to the centre, b is m projected on dir, and b +
	/// sqrt(b² + r² - |m|²) is the distance along dir to the far crossing of the circle. Example: p
	/// 2 units left of centre, dir pointing right and r 4 give b 2 and sqrt(4 + 16 - 4) 4, so the
	/// result is 6.
	/// </summary>
	public float disToCircleEdge(Vector2 p, Vector2 dir, Vector2 circleCenter, float radius) {
		float b, disc;
		Vector2 m = circleCenter - p;
		b = m.x * dir.x + m.y * dir.y; 
		disc = b + Mathf.Sqrt(b * b + radius * radius - m.x * m.x - m.y*m.y);
		return disc;
	}
	
	public void Skill3_ActivateDash() {
		
		if(activeDome == null) {
			return;
		}
		
		skillOwnerPlayer.enablePhysicsCollisionsWithMonsters(false);
		
		bool lastDashNumber = false; 
		// dashCounter starts at 0, so the twelfth dash since activation is the one that ends at
		// the dome centre.
		if(dashCounter == 11) {
			lastDashNumber = true;
		}
		
		Vector3 domeLoc = activeDome.transform.position;
		Vector3 playerLoc = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
		
		float dashDistance = 0f;
		Vector3 locToDash = new Vector3(0, playerLoc.y, 0);
		Vector2 domeLoc2D = new Vector2(domeLoc.x, domeLoc.z);
		Vector2 playerLoc2D = new Vector2(playerLoc.x, playerLoc.z);
		float domeRadius =4f;
		
		List<Vector2> monLocsWithinDome = new List<Vector2>();
		foreach(Monster mon in gameScene.enemyTeam) {
			Vector3 monLoc = mon.getLocationFromPhysicsBodyCenter();
			if(monLoc.ReturnXZLengthFromVectors(new Vector3(domeLoc2D.x, 0, domeLoc2D.y)) < domeRadius) {
				monLocsWithinDome.Add(new Vector2(monLoc.x, monLoc.z));
			}
		}
		
		float distanceToDashOnXZ = Vector3.Distance(playerLoc, domeLoc);
		
		if(lastDashNumber == true) {
			//player will end on edge of dome or if last dash go to dome center
			locToDash = domeLoc;
			AudioController.Play("BM_Skill_3_DashEnd");
		}
		else {	
			if(monLocsWithinDome.Count > 0) {
				// A random monster inside the 4-unit dome radius is picked, and its point is
				// jittered by up to one unit on each axis.
				Vector2 rndMonPosToDashTo = monLocsWithinDome[Extensions.GetRandomIntBetween(0, monLocsWithinDome.Count-1)];
				rndMonPosToDashTo += new Vector2(Extensions.GetRandomFloatBetween(-1.0f, 1.0f), Extensions.GetRandomFloatBetween(-1.0f, 1.0f));
				Vector2 dashDir = (rndMonPosToDashTo-playerLoc2D);
				dashDir.Normalize();
				// The dash stops where the line leaves the dome and is capped at 5 units; in the
				// example above, 6 becomes 5.
				distanceToDashOnXZ = Mathf.Min(disToCircleEdge(playerLoc2D, dashDir, domeLoc2D, domeRadius), domeRadius*1.25f);
				locToDash = new Vector3(playerLoc.x + dashDir.x*distanceToDashOnXZ, locToDash.y, playerLoc.z + dashDir.y*distanceToDashOnXZ);
			}
			else {
				// The heading from the player to the centre plus 180 is the player's angle as seen
				// from the centre. Adding 120 to 160 degrees moves that angle around the dome, and
				// the point lands 2.8 to 3.2 units from the centre; dashDistance holds this angle
				// in radians.
				float atan2ToCenOfDome = 57.2957795f * Mathf.Atan2(domeLoc.x-playerLoc.x, domeLoc.z-playerLoc.z);
				atan2ToCenOfDome += 180;
				distanceToDashOnXZ = Extensions.GetRandomFloatBetween(2.8f, 3.2f);
				dashDistance = (atan2ToCenOfDome + Extensions.GetRandomFloatBetween(120f, 160f))*Mathf.Deg2Rad;
				locToDash = new Vector3(domeLoc.x + Mathf.Sin(dashDistance)*distanceToDashOnXZ, locToDash.y, domeLoc.z + Mathf.Cos(dashDistance)*distanceToDashOnXZ);
			}
			
			AudioController.Play("BM_Skill_3_Dash");
		}
		
		// At 40 units per second, a 5-unit dash takes 0.125 s, and hits count only from 0.0625 s
		// to 0.125 s.
		float dashSpeed = 40f;
		float dashTime = distanceToDashOnXZ/dashSpeed;
		
		StartCoroutine(Extensions.MoveCharacterOverTime(skillOwnerPlayer.physicsCharacterController, playerLoc, locToDash, dashTime));
		
		StartCoroutine(Extensions.DelayWithDurationAndCallback(dashTime/2.0f,
			() => {
				dashIsActive = true;
			}
			));
		
		StartCoroutine(Extensions.DelayWithDurationAndCallback(dashTime,
			() => {
				dashIsActive = false;
			}
			));
		
		rotateToFaceLocation(locToDash);
		
		GameObject dashTrailVFXObj = GameObject.Instantiate(dashTrailVFXPrefab) as GameObject;
		dashTrailVFXObj.transform.SetParent(skillOwnerPlayer.transform, false);
		GameObject dashPortalVFXObj = GameObject.Instantiate(dashPortalVFXPrefab) as GameObject;
		dashPortalVFXObj.transform.position = new Vector3(playerLoc.x, gameScene.getGroundHeightFromXZLoc(playerLoc.x, playerLoc.z), playerLoc.z);
		
		dashCounter ++;
	}
	
	private void activateHitVFXOnMonster(Monster mon) {
		GameObject hitVFXObj = GameObject.Instantiate(hitVFXPrefab) as GameObject;
		hitVFXObj.transform.position = mon.getLocationFromPhysicsBodyCenter();
	}
	
	/// <summary>
	/// The reversed atan2 plus 180 gives the heading from the player to faceLoc in degrees, and (0,
	/// sin θ/2, 0, cos θ/2) is the unit quaternion for θ about Y. It sets this component's own
	/// transform.
	/// </summary>
	public void rotateToFaceLocation(Vector3 faceLoc) {
		Vector3 playerLoc = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
		
		Vector3 dirToFace = faceLoc;
		float rotY = 57.2957795f * Mathf.Atan2(playerLoc.x-dirToFace.x, playerLoc.z-dirToFace.z);
		rotY += 180; 
		float distance = Mathf.Sin(Mathf.Deg2Rad * (rotY / 2));
		float distance2 = Mathf.Cos(Mathf.Deg2Rad * (rotY / 2));
		transform.rotation = new Quaternion(0, distance, 0, distance2);
	}
	
	protected override void Update () {
		if(skillIsActive && dashIsActive) {
			int hitDamage = damage;
			
			// ToArray takes a snapshot, so damage that removes a monster from enemyTeam does not
			// break the loop. A hit needs the monster within 2 units on XZ, not immune, and not
			// yet keyed for this dash.
			foreach(Monster mon in gameScene.enemyTeam.ToArray()) {
				bool monsterWasHitByDash = false;
				string hitNumStr = "MonsterID" + mon.uniqueID + "HitByDashAtkNumber" + dashCounter;
				if(monstersHit.Contains(hitNumStr)) {
					monsterWasHitByDash = true;
				}
				
				if(skillOwnerPlayer.getLocationFromPhysicsBodyCenter().ReturnXZLengthFromVectors(mon.getLocationFromPhysicsBodyCenter()) < 2.0f && !monsterWasHitByDash && !mon.isImmuneToDamage) {
					monstersHit.Add(hitNumStr);
					activateHitVFXOnMonster(mon);
					gameScene.playerCamera.activateAttackHitShake();
					bool monsterWasKnockedBack = mon.sufferDamageFromGamePlayer(skillOwnerPlayer, hitDamage);
					if(monsterWasKnockedBack) {
						mon.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeDefault, 0.25f);
					}
				}
			}
		}
		
		base.Update();
	}
}
