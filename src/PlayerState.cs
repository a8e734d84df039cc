/// <summary>
/// The player's states, from Idle (0) to Dead (7), including waiting for a combo to continue.
/// </summary>
public enum PlayerState
{
	kPlayerStateIdle,
	kPlayerStateRunning,
	kPlayerStateAttacking,
	kPlayerStateWaitingAtkComboContinuation,
	kPlayerStateReturningToIdlePoseAfterAnim,
	kPlayerStateUsingSkill,
	kPlayerStateKnockBackFromAttack,
	kPlayerStateDead,
}
