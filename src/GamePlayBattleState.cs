/// <summary>
/// Battle phase of play: none, standard or boss, numbered 0 to 2.
/// </summary>
public enum GamePlayBattleState
{
	kGamePlayBattleStateNone,
	kGamePlayBattleStateStandard,
	kGamePlayBattleStateBoss,
}
