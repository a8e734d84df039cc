using UnityEngine;
using ExtensionMethods;

public class MBT_FlowerYoung : MonsterBattleTrap
{
	public GameObject shootProjectile;

	protected override void Awake()
	{
		base.Awake ();

		// SETUP ATTACK BEHAVIOR
		int chanceValue = 25;
		float proximityRange = proximityAwakenRange;
		float restTime = 0f;
		float durationThresh = 3f;

		int animationAttackNum = 1;

		createMonsterAttack (chanceValue, proximityRange, restTime, durationThresh, animationAttackNum++);
	}

	protected override void Start ()
	{
		base.Start ();
	}

	/// <summary>
	/// Left empty, like MBT_FlowerPlant's, which replaces the base handling.
	/// </summary>
	public override void deathAnimationFinished()
	{
	}
	public override void attackDidHitTargetPlayer(int atkNumber)
	{
		bool didSufferDamage = targetPlayer.sufferDamageFromGamePlayer(this, attackDamage);
	}

	public override void activateAttack()
	{
		base.activateAttack();
	}

	public void activateProjectile()
	{
		GameObject proj = (GameObject)GameObject.Instantiate(shootProjectile);

		// offset height: offset height * 1.0
		// shouldSetRotation: if bullet projectile, don't set rotation so bullet can rotate. set true
		float offset_height = 1f;
		bool shouldSetRotation = true;
		// Spawns closer than MBT_FlowerPlant's projectile, 0.6 instead of 1.
		float offsetInFrontDistance = 0.6f;
		placeObjectInFront (proj, offset_height, shouldSetRotation, offsetInFrontDistance);

		BattleDamageTriggerProjectile projScript = proj.GetComponent<BattleDamageTriggerProjectile> ();
		// callback for projectile impact
		projScript.callbackOnHit = (GamePlayer hitPlayer) => {
			attackDidHitTargetPlayer (1);
		};

		// attack 1 - flower monster suckup effect
		AudioController.Play ("AngryFlower_Attack_1", transform.position, null);
	}
}
