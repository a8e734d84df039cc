/// <summary>
/// What a story dialog needs to auto-trigger; RequiresNothing is 0.
/// </summary>
public enum DialogTriggerConditionType
{
	kTriggerRequiresNothing,
	kTriggerRequresPlayerLevel,
	kTriggerRequiresStageCleared,
	kTriggerRequiresBattleWave,
	kTriggerRequiresBossSpawn,
	kTriggerRequiresBossKill,
	kTriggerRequiresPet,
}
