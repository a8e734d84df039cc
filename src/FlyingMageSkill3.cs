/*
 * Provides two ice attacks, a blizzard and a spike burst, each spawned at the owner and reporting
 * its hits to attackDidHitEnemy with an attack number. Number 1, the blizzard, deals half damage
 * with a default knockback; any other number deals full damage with an unblockable fall. Both use
 * the truncated damage stored by prepareSkillForActivation.
 */
using com.spacepuppyeditor;
using UnityEngine;

using DigitalRuby.ThunderAndLightning;

using CnControls;

using Fenronix.EventMessager;

public class FlyingMageSkill3 : PlayerSkill 
{
	public GameObject iceBlizzardVFX;
	public GameObject iceSpikesVFX;
	public GameObject iceHitVFX;

	int atkDamage = 0;

	protected override void Awake () { 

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

		skillOwnerPlayer.animController.SetTrigger ("TriggerSkill3");
	}

	public override void finishSkillActivation()
	{
		base.finishSkillActivation ();
	}

	public void Skill3_ActivateIceBlizzard()
	{
		GameObject iceBlz = GameObject.Instantiate(iceBlizzardVFX) as GameObject;

		// The blizzard and the spikes differ only in prefab, this last argument and the attack
		// number they pass.
		skillOwnerPlayer.matchObjectTransforms (iceBlz, true, 0.75f);

		BattleDamageTriggerObject atkHit = iceBlz.GetComponentInChildren<BattleDamageTriggerObject>();

		atkHit.callbackOnHit = (GamePlayer hitPlyr)=>{
			attackDidHitEnemy(hitPlyr, 1);
			
		};
	}
	
	public void Skill3_ActivateIceSpikes()
	{
		GameObject iceBlz = GameObject.Instantiate(iceSpikesVFX) as GameObject;

		skillOwnerPlayer.matchObjectTransforms (iceBlz, true, 0f);

		BattleDamageTriggerObject atkHit = iceBlz.GetComponentInChildren<BattleDamageTriggerObject>();

		atkHit.callbackOnHit = (GamePlayer hitPlyr)=>{
			attackDidHitEnemy(hitPlyr, 2);
			
		};
	}

	void attackDidHitEnemy(GamePlayer gPlyr, int atkNum)
	{	
		if (gPlyr.isImmuneToDamage == true)
			return;

		int atkDmg = this.atkDamage;
		bool validHit = false;

		//Final atk deals more dmg//
		if (atkNum == 1) {

			// Integer division rounds down, e.g. 15 becomes 7.
			atkDmg = this.atkDamage/2;

			validHit = gPlyr.sufferDamageFromGamePlayer (this.skillOwnerPlayer, atkDmg);

		}
		else {

			validHit = gPlyr.sufferDamageFromGamePlayer (this.skillOwnerPlayer, atkDmg);
		}


		if (validHit) {

			if (atkNum == 1) {

				gPlyr.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeDefault, 0.5f);
			}
			else
				gPlyr.activateUnblockableKnockBack(GamePlayerKnockBackType.kKnockBackTypeFall, 0.5f);
		}

		// The hit effect spawns even when the hit is not valid, but never for an immune target.
		GameObject hitFX = GameObject.Instantiate(iceHitVFX) as GameObject;

		hitFX.transform.position = gPlyr.getLocationFromPhysicsBodyCenter();

		gameScene.playerCamera.activateAttackHitShake ();
	}

	protected override void Update ()
	{
		base.Update ();
	}
}
