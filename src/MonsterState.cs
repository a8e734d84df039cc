/// <summary>MovingToPlayer (set when play resumes) is the running state under another name.</summary>
public enum MonsterState
{
	kMonsterStateInactive,
	kMonsterStatePreparingToSpawn,
	kMonsterStateSpawning,
	kMonsterStateIdle,
	kMonsterStateRunning,
	kMonsterStateIsAttacking,
	kMonsterStateKnockBackFromAttack,
	kMonsterStateDead,
	kMonsterStateMovingToPlayer = kMonsterStateRunning,
}
