/*
 * Holds one attack's settings and tracks its availability over time. An initial delay counts down
 * first; after that, each startAttackCooldown restarts a timer that runs up to cooldownDuration
 * before attackIsAvailable is set again.
 */
using UnityEngine;

public class GamePlayerAutoAttackCast : MonoBehaviour {

	public int attackNumber;
	public AttackCastType attackType;
	public int attackDamage;
	public bool activateByProximity;
	public float proximityRange;
	public float initialDelay;
	public float cooldownDuration;
	public float healthPercentageRequirement;
	public float damageAreaRange;
	public float strikeInterval;
	public float activeDuration;
	public GameObject areaAttackObj;
	public GameObject projectileAttackObj;
	public bool attackIsAvailable;

	private float timer;

	// Use this for initialization
	void Start () {
	
	}

	public void setMonsterAttackPresets(int dmg, float atkRange, float delay, float cooldownDur, int atkNum)
	{
		attackDamage = dmg;
		proximityRange = atkRange;

		attackNumber = atkNum;
		initialDelay = delay;
		cooldownDuration = cooldownDur;

		// The timer is set before a zero cooldown is replaced by 0.1, so in that case it starts at
		// 0, below the cooldown, and counts up once.
		timer = cooldownDuration;

		if (cooldownDuration == 0f) {
			cooldownDuration = 0.1f;
		}

		if (initialDelay == 0f) {
			attackIsAvailable = true;
		}
	}

	public void activateAttack()
	{
	}

	public void startAttackCooldown()
	{
		timer = 0f;
		attackIsAvailable = false;
	}

	// Update is called once per frame
	void Update () {

		float dt = Time.deltaTime;

		// While the initial delay runs, the cooldown timer does not advance.
		if (initialDelay > 0) {

			initialDelay -= dt;
			
			if(initialDelay <= 0f)
			{
				initialDelay = 0.0f;
				attackIsAvailable = true;
			}

			return;
		}

		if (timer < cooldownDuration) {
			timer += dt;

			if(timer >= cooldownDuration && attackIsAvailable == false)
			{
				attackIsAvailable = true;
			}
		}
	}
}
