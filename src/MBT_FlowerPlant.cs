using UnityEngine;
using ExtensionMethods;

public class MBT_FlowerPlant : MonsterBattleTrap
{
	public GameObject shootProjectile;

	protected override void Awake()
	{
		base.Awake ();

		// Doubles the base maximum health and refills health to match.
		maxHealth = (int)(maxHealth * 2f);
		health = maxHealth;

		// SETUP ATTACK BEHAVIOR
		// attack chance value, attack proximity awake range, attack restTime
		// 		chance value is used for single attack animations to occur

		int chanceValue = 45;
		float proximityRange = proximityAwakenRange;
		float restTime = 0f;
		// durationThresh is 3 here, compared with 0.5 for MBT_Eater.
		float durationThresh = 3f;

		int animationAttackNum = 1;

		createMonsterAttack (chanceValue, proximityRange, restTime, durationThresh, animationAttackNum++);
	}

	protected override void Start ()
	{
		base.Start ();
	}

	/// <summary>
	/// Left empty on purpose; it replaces the base class's handling of the finished death
	/// animation.
	/// </summary>
	public override void deathAnimationFinished()
	{
	}

	public override void attackDidHitTargetPlayer(int atkNumber)
	{
		// Damages the target but gives no knockback.
		bool didSufferDamage = targetPlayer.sufferDamageFromGamePlayer(this, attackDamage);
	}

    public override void activateAttack()
    {
        base.activateAttack();

		// attack 1 - flower monster suckup effect
		if (targetAttackNumber == 1) {
			AudioController.Play ("AngryFlower_Attack_1", transform.position, null);
		}

		// attack 2 - projectile attack
		if (targetAttackNumber == 2) {
			AudioController.Play ("AngryFlower_Attack_2", transform.position, null);
		}
    }

	public void activateProjectile()
	{
		GameObject proj = (GameObject)GameObject.Instantiate(shootProjectile);

		// offset height: offset height * 1.0
		// shouldSetRotation: if bullet projectile, don't set rotation so bullet can rotate. set true
		float offset_height = 1f;
		bool shouldSetRotation = true;
		float offsetInFrontDistance = 1f;
		// Spawns the projectile 1 in front of the plant at height offset 1, facing the same way.
		placeObjectInFront (proj, offset_height, shouldSetRotation, offsetInFrontDistance);

		BattleDamageTriggerProjectile projScript = proj.GetComponent<BattleDamageTriggerProjectile> ();
		// callback for projectile impact
		projScript.callbackOnHit = (GamePlayer hitPlayer) => {
			attackDidHitTargetPlayer (1);
		};
	}
}
