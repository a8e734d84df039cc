/// <summary>MainGameScene names the inactive and following states kPetStateInactive and kPetStateChaseEnemies. Following
/// (play resumed) is the idle state that PetGamePlayer runs and attacks from.</summary>
public enum PetPlayerState
{
	kPetPlayerStateInactive,
	kPetPlayerStateNotActive,
	kPetPlayerStatePreparingToSpawn,
	kPetPlayerStateSpawning,
	kPetPlayerStateIdle,
	kPetPlayerStateRunning,
	kPetPlayerStateIsAttacking,
	kPetPlayerStateUsingSkill,
	kPetPlayerStateKnockBackFromAttack,
	kPetPlayerStateDead,
	kPetPlayerStateFollowing = kPetPlayerStateIdle,
	kPetStateInactive = kPetPlayerStateInactive,
	kPetStateChaseEnemies = kPetPlayerStateFollowing,
}
