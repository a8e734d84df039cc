/// <summary>Values are the world map dropdown's option indices and are stored per class in PlayerPrefs; names go into stage keys by ToString().</summary>
public enum GameDifficultyMode
{
	kGameDifficultyModeNormal = 0,
	kGameDifficultyModeHard = 1,
	kGameDifficultyModeExpert = 2,
}
