/*
 * Casts a pair of energy rays, one in front of the owning player and one behind, then lets the
 * player steer and drift while the attack plays. Skill2_ActivateEnergyRay places the rays and
 * parents them to the owner, and Skill2_DetachEnergyRay later leaves them in the world where they
 * stand. Skill2_AllowRotateWhileAttack switches on the input handling that Update applies each
 * frame, and every ray hit runs attackDidHitEnemy.
 */
using System.Collections.Generic;

using com.spacepuppyeditor;
using UnityEngine;

using DigitalRuby.ThunderAndLightning;

using CnControls;

using Fenronix.EventMessager;

public class FlyingMageSkill2 : PlayerSkill 
{
	public GameObject energyRayVFX;
	public GameObject hitVFX;

	int atkDamage = 0;

	bool moveWhileAtk = false;
	bool rotateWhileAtk = false;

	float timer = 0f;

	List<GameObject> activeEnergyRays = new List<GameObject>();

	protected override void Awake () 
	{ 
		base.Awake ();
	}

	public override void prepareSkillForActivation()
	{
		base.prepareSkillForActivation ();

		atkDamage = (int)(float)damage;
	}

	public override void activateSkill()
	{
		base.activateSkill ();

		skillOwnerPlayer.animController.SetTrigger ("TriggerSkill2");
	}

	public override void finishSkillActivation()
	{
		base.finishSkillActivation ();
	}

	public void Skill2_ActivateEnergyRay()
	{
		// Only forgets the rays of an earlier cast; it does not destroy them.
		activeEnergyRays.Clear ();

		float rDist = 0.8f;
		float rHeightOff = 1.4f;

		for(int i = 0; i < 2; i++){
			
			float selRot = this.transform.rotation.eulerAngles.y;

			// The second ray faces the opposite way and sits 0.95 from the owner instead of 0.8.
			if(i == 1){

				selRot += 180f;

				rDist = 0.95f;
			}

			selRot = selRot * Mathf.Deg2Rad;

			GameObject nRay = GameObject.Instantiate(energyRayVFX) as GameObject;

			Vector3 fromLoc = skillOwnerPlayer.getLocationFromPhysicsBodyCenter();
			// At yaw 0 the ray lies along +z, so sine drives x and cosine drives z; at yaw 90 the
			// first ray lands 0.8 along +x.
			Vector3 rayTarget = new Vector3(fromLoc.x + Mathf.Sin(selRot) * rDist, fromLoc.y, fromLoc.z + Mathf.Cos(selRot) * rDist);

			rayTarget.y = gameScene.getGroundHeightFromLocation(rayTarget);

			rayTarget.y += rHeightOff;

			nRay.transform.position = rayTarget;
			nRay.transform.rotation = Quaternion.Euler(new Vector3(0f, selRot * Mathf.Rad2Deg, 0f));

			// Keeps its world pose, then follows the owner until it is detached.
			nRay.transform.SetParent(skillOwnerPlayer.transform, true);

			activeEnergyRays.Add(nRay);

			BattleDamageTriggerObject atkHit = nRay.GetComponentInChildren<BattleDamageTriggerObject>();

			atkHit.callbackOnHit = (GamePlayer hitPlyr)=>{

				attackDidHitEnemy(hitPlyr);
			};
		}
	}

	public void Skill2_DetachEnergyRay()
	{
		foreach(GameObject eRay in activeEnergyRays){

			if(eRay != null)
				eRay.transform.SetParent(null, true);
		}
	}

	void attackDidHitEnemy(GamePlayer gPlyr)
	{	
		// An immune target gets no damage, no hit effect and no camera shake.
		if (gPlyr.isImmuneToDamage == true)
			return;

		int atkDmg = this.atkDamage;
		bool validHit = gPlyr.sufferDamageFromGamePlayer (this.skillOwnerPlayer, atkDmg);

		if (validHit)
			gPlyr.activateUnblockableKnockBack(GamePlayerKnockBackType.kKnockBackTypeStrong, 0.5f);

		Vector3 hitLoc = gPlyr.getLocationFromPhysicsBodyCenter ();

		if(hitVFX != null){

			GameObject hitVF = GameObject.Instantiate(hitVFX) as GameObject;
			hitVF.transform.position = gPlyr.getLocationFromPhysicsBodyCenter();
		}

		gameScene.playerCamera.activateStrongAttackHitShake ();
	}

	float rotLerp = 0.015f;

	public void Skill2_AllowRotateWhileAttack(int b)
	{
		rotateWhileAtk = (b > 0) ? true : false;

		moveWhileAtk = rotateWhileAtk;

		// Makes turning five times faster; nothing in this class sets it back to 0.015.
		rotLerp = 0.075f;
	}

	protected override void Update () 
	{
		// Returning here skips base.Update as well.
		if (!skillOwnerPlayer.isAllowedToPlay ())
			return;

		Vector3 raxis = new Vector3 (CnInputManager.GetAxis ("Horizontal"), 0, CnInputManager.GetAxis ("Vertical"));

		if (moveWhileAtk) {

			if(raxis.x != 0f || raxis.z != 0f){

				// Moves at a third of the owner's speed, scaled by deltaTime.
				float mSpeed = (skillOwnerPlayer.movementSpeed/3f);

				raxis = raxis.normalized * Time.deltaTime * mSpeed;

				skillOwnerPlayer.physicsCharacterController.Move(raxis);
			}
			else{

				//SUPRESS MOMENTUM//
				float ptRot = skillOwnerPlayer.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;

				// With no input, the owner drifts backward against its facing at a fifth of its
				// speed; raxis then holds the facing direction, so the turn below aims at the
				// current yaw.
				float pspeed = skillOwnerPlayer.movementSpeed/5f;

				raxis = (new Vector3(Mathf.Sin(ptRot), 0, Mathf.Cos(ptRot))) * Time.deltaTime * pspeed;

				skillOwnerPlayer.physicsCharacterController.Move(-raxis);
			}
		}

		if (rotateWhileAtk) {

			if (raxis.x != 0f|| raxis.z != 0f) {

				float rLerp = rotLerp;
				
				// Takes the yaw from the stick direction, wraps it into 0 to 360 and builds a
				// Y-axis quaternion from the sine and cosine of half the angle; input (1, 0) gives
				// 90 degrees, which is (0, sin 45, 0, cos 45).
				float rotation = Mathf.Rad2Deg * Mathf.Atan2(raxis.x, raxis.z) + 360;
				
				if (rotation > 360) {
					rotation -= 360;
				}
				
				float rottempY = Mathf.Sin(Mathf.Deg2Rad * (rotation / 2));
				float rottempX = Mathf.Cos(Mathf.Deg2Rad * (rotation / 2));
				
				Quaternion actRot = skillOwnerPlayer.transform.rotation;
				Quaternion dstRot = new Quaternion(0, rottempY, 0, rottempX);
				
				// The blend is a fixed fraction per frame, so turn speed depends on frame rate.
				skillOwnerPlayer.transform.rotation = Quaternion.Slerp(actRot, dstRot, rLerp);
			} 

			timer += Time.deltaTime;

			// Shakes the camera about four times a second while turning is enabled.
			if(timer > 0.25f){

				gameScene.playerCamera.activateAttackHitShake ();

				timer = 0f;
			}
		}

		base.Update ();
	}
}
