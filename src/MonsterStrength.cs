/// <summary>
/// Monster tiers Normal, Strong and Elite, numbered 0 to 2.
/// </summary>
public enum MonsterStrength
{
	kMonsterStrengthNormal,
	kMonsterStrengthStrong,
	kMonsterStrengthElite,
}
