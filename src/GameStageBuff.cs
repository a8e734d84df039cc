/// <summary>One bit each; the chosen buffs are saved together as the int "GameStageBuffsBitmask".</summary>
public enum GameStageBuff
{
	kGameStageBuffHealthBoost = 1,
	kGameStageBuffManaBoost = 2,
	kGameStageBuffDamageBoost = 4,
	kGameStageBuffCriticalBoost = 8,
	kGameStageBuffReviveChance = 16,
}
