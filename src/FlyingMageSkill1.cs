/*
 * Spawns rings of three energy balls that travel with the owning player and damage enemies they
 * touch. Skill1_ActivateEnergyBalls counts the projectiles already tracked to offset each new
 * ring's angle, height and reach, so repeated casts stack around the owner. Update keeps every
 * live ball centred on the owner each frame and drops destroyed ones from activeProjectiles, the
 * list both methods share.
 */
using System.Collections.Generic;

using com.spacepuppyeditor;
using UnityEngine;
using System.Linq;

using DigitalRuby.ThunderAndLightning;

using CnControls;

using Fenronix.EventMessager;

public class FlyingMageSkill1 : PlayerSkill 
{
	public GameObject energyBallVFX;

	int atkDamage = 0;
	List<GameObject> activeProjectiles = new List<GameObject>();

	protected override void Awake () { 

		base.Awake ();
	}

	public override void prepareSkillForActivation()
	{
		base.prepareSkillForActivation ();

		// Goes through float before int, so any fractional damage is truncated toward zero, e.g.
		// 12.7 becomes 12.
		atkDamage = (int)(float)damage;
	}

	public override void activateSkill()
	{
		base.activateSkill ();

		skillOwnerPlayer.animController.SetTrigger ("TriggerSkill1");
	}

	public override void finishSkillActivation()
	{
		base.finishSkillActivation ();
	}

	public void Skill1_ActivateEnergyBalls()
	{
		int hitsPerBall = 5;
		float thrustDuration = 10f + skillInfo.skillLevel;

		float rotOffset = 0f;
		float thrustOffset = 1.3f;
		float heightOffset = 0f;

		int nProjectilesAlignmentCycle = 12;

		int pCount = 0;
		// Every third tracked ball turns the new ring by 60 degrees, every sixth toggles its
		// height between 0 and 0.7, and every twelfth pushes it 0.75 farther out; with 6 balls
		// tracked, the new ring gets 120 degrees, height 0.7 and reach 1.3.
		foreach (GameObject proj in activeProjectiles.ToArray()){

			pCount++;

			if(pCount % 3 == 0){

				rotOffset += 60f;
			}

			if(pCount % 6 == 0){
				
				if(heightOffset == 0f)
					heightOffset = 0.7f;
				else if(heightOffset > 0f){

					heightOffset = 0f;
				}
			}

			if(pCount % nProjectilesAlignmentCycle == 0){
				
				thrustOffset += 0.75f;
			}
		}

		float baseRot = 0;

		if(activeProjectiles.Count > 0){

			// A new ring starts from the yaw of the last ball added, and its three balls are
			// spaced 120 degrees apart.
			GameObject lastProj = activeProjectiles.LastOrDefault();

			if(lastProj != null)
				baseRot = lastProj.transform.rotation.eulerAngles.y;
		}

		for(int i = 0; i < 3; i++){

			GameObject nBall = (GameObject.Instantiate(energyBallVFX) as GameObject);

			GameObjectRotationAnimator gRotAnim = nBall.GetComponent<GameObjectRotationAnimator>();
			// The first ring at reach 1.3 gets a duration of 2.3.
			gRotAnim.duration = 1f + thrustOffset;

			float finalRot = baseRot + i * 120f + rotOffset;

			Vector3 localRotVCurr = nBall.transform.localRotation.eulerAngles;
			nBall.transform.localRotation = Quaternion.Euler(localRotVCurr.x, finalRot, localRotVCurr.z);

			BattleDamageTriggerObject atkHit = nBall.GetComponentInChildren<BattleDamageTriggerObject>();

			// Raising the hit trigger pulls it in by half the height, so height 0.7 and reach 1.3
			// put it at z 0.95.
			atkHit.transform.localPosition = new Vector3(0f, heightOffset, thrustOffset - heightOffset/2f);

			// Declared inside the loop, so each ball's callback counts only its own hits, and the
			// fifth hit destroys that ball early.
			int hits = 0;

			atkHit.callbackOnHit = (GamePlayer hitPlyr)=>{

				attackDidHitEnemy(hitPlyr);

				hits++;

				if(hits == hitsPerBall)
					Destroy(nBall);
			};

			activeProjectiles.Add(nBall);

			// Otherwise the ball is destroyed after 10 seconds plus the skill level.
			removeLightningBallAfterDuration(thrustDuration, nBall);
		}
	}

	void removeLightningBallAfterDuration(float dur, GameObject lBall)
	{
		Destroy (lBall, dur);
	}

	void attackDidHitEnemy(GamePlayer gPlyr)
	{	
		if (gPlyr.isImmuneToDamage == true)
			return;
		
		int atkDmg = this.atkDamage;
		bool validHit = gPlyr.sufferDamageFromGamePlayer (this.skillOwnerPlayer, atkDmg);
		
		if (validHit)
			gPlyr.activateKnockBack (GamePlayerKnockBackType.kKnockBackTypeDefault, 0.25f);
		
		Vector3 hitLoc = gPlyr.getLocationFromPhysicsBodyCenter ();
		
		gameScene.playerCamera.activateAttackHitShake ();
	}

	protected override void Update () 
	{
		int i = 0;

		foreach (GameObject proj in activeProjectiles.ToArray()) {

			if(proj != null){

				i++;

				proj.transform.position = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
			}
			else{

				activeProjectiles.Remove(proj);

				i--;
			}
		}

		base.Update ();
	}
}
