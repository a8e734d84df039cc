/// <summary>MainGameScene names the inactive and following states kPetStateInactive and kPetStateChaseEnemies.</summary>
public enum PetPlayerState
{
	kPetPlayerStateInactive,
	kPetPlayerStateNotActive,
	kPetPlayerStatePreparingToSpawn,
	kPetPlayerStateSpawning,
	kPetPlayerStateIdle,
	kPetPlayerStateRunning,
	kPetPlayerStateFollowing,
	kPetPlayerStateIsAttacking,
	kPetPlayerStateUsingSkill,
	kPetPlayerStateKnockBackFromAttack,
	kPetPlayerStateDead,
	kPetStateInactive = kPetPlayerStateInactive,
	kPetStateChaseEnemies = kPetPlayerStateFollowing,
}
