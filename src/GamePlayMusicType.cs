/// <summary>
/// Music choices of play: None is 0, the five pieces 1 to 5.
/// </summary>
public enum GamePlayMusicType
{
	kGamePlayMusicNone,
	kGamePlayBattleMusicTheme,
	kGamePlayBattleMusicBattle,
	kGamePlayBattleMusicBoss,
	kGamePlayGameOverWin,
	kGamePlayGameOverLose,
}
