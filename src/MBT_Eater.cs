/*
 * Sets up a stationary monster with doubled health and one registered attack, then resolves hits
 * by measuring the target player's distance from a point ahead of it. A hit deals attackDamage and
 * knocks the player back, and attack 1 and death each play their own sound.
 */
using UnityEngine;
using ExtensionMethods;

public class MBT_Eater : MonsterBattleTrap
{
	public GameObject shootProjectile;

	protected override void Awake()
	{
		base.Awake ();

		// Runs after base.Awake, so it doubles whatever maxHealth the base set, and health is
		// refilled to the new maximum; for example, 50 becomes 100.
		maxHealth = (int)(maxHealth * 2f);
		health = maxHealth;

		// SETUP ATTACK BEHAVIOR
		// attack chance value, attack proximity awake range, attack restTime
		// 		chance value is used for single attack animations to occur
		attackCooldownDuration = 0.5f;

		int chanceValue = 45;
		float proximityRange = proximityAwakenRange;
		float restTime = 0f;
		float durationThresh = 0.5f;

		int animationAttackNum = 1;

		createMonsterAttack (chanceValue, proximityRange, restTime, durationThresh, animationAttackNum++);
	}

	protected override void Start ()
	{
		base.Start ();
	}

	public override void attackDidHitTargetPlayer(int atkNumber)
	{
		bool didSufferDamage = targetPlayer.sufferDamageFromGamePlayer(this, attackDamage);

		targetPlayer.activateKnockBack(GamePlayerKnockBackType.kKnockBackTypeDefault, 0.00f);
	}

	public override void checkIfHitTargetWithAttackNumber(int atkNumber)
	{
		if (!isTargetPlayerAttackable()) {
			return;
		}

		float ang = Mathf.Deg2Rad * transform.rotation.eulerAngles.y;

		float attackOffsetDistance = 0f;
		float targetAttackWithinRange = 1.5f;

		// Attack 2 moves the hit circle 1.2 units ahead along the facing direction and shrinks it
		// to radius 1.2. Any other number tests a 1.5 radius around the eater itself, since the
		// offset stays 0.
		if(atkNumber == 2){
			attackOffsetDistance = 1.2f;
			targetAttackWithinRange = 1.2f;
		}

		Vector3 attackStartLocation = new Vector3 (transform.position.x + Mathf.Sin(ang) * attackOffsetDistance, 0f , transform.position.z + Mathf.Cos(ang) * attackOffsetDistance);

		//check if target player within distance
		if ( (attackStartLocation.ReturnXZLengthFromVectors (targetPlayer.transform.position) < targetAttackWithinRange) ) {
			attackDidHitTargetPlayer (atkNumber);
		}
	}

    public override void activateAttack()
    {
        base.activateAttack();

		// attack 1 - flower monster suckup effect
		if (targetAttackNumber == 1) {
			AudioController.Play ("AngryFlower_Attack_1", transform.position, null);
		}
    }

	public override void playDeathSound()
	{
		AudioController.Play ("AngryFlower_Dying_1", transform.position, null);
	}
}
