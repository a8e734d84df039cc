/// <summary>ActiveDamage is the attacking state under another name; only IsAttacking is ever set.</summary>
public enum MonsterAttackState
{
	kMonsterAttackStateNotAttacking,
	kMonsterAttackStateIsAttacking,
	kMonsterAttackStateCoolingDown,
	kMonsterAttackStateActiveDamage = kMonsterAttackStateIsAttacking,
}
