//--
// One monster attack with its own start delay and cooldown
//--
public class GamePlayerMonsterAttack {

	public int attackDamage;
	public float attackRangeRequired;
	public int attackNumber;
	public bool attackIsAvailable;

	private float startDelay;
	private float cooldownDuration;
	private float timer;

	public GamePlayerMonsterAttack(int dmg, float atkRange, float startDelay, float cooldownDur, int atkNum)
	{
		attackDamage = dmg;
		attackRangeRequired = atkRange;
		this.startDelay = startDelay;
		cooldownDuration = cooldownDur;
		attackNumber = atkNum;

		attackIsAvailable = (this.startDelay <= 0f);
	}

	public void startAttackCooldown()
	{
		timer = 0f;
		attackIsAvailable = false;
	}

	public void updateWithDT(float deltaTime)
	{
		// While the start delay is counting down, the cooldown is not advanced.
		if (startDelay > 0f)
		{
			startDelay -= deltaTime;
			if (startDelay <= 0f)
			{
				startDelay = 0f;
				attackIsAvailable = true;
			}
			return;
		}

		if (attackIsAvailable == false)
		{
			timer += deltaTime;
			if (timer >= cooldownDuration)
			{
				attackIsAvailable = true;
			}
		}
	}
}
