/*
 * Serializable record of one survival level: its identity and player level requirements, plus
 * per-run gold, XP and kill counters.
 */
using UnityEngine;

[System.Serializable]
public class GameStageSurvivalLevelInfo {
	public string levelName;
	public string levelID;
	public int levelNumber;
	public int levelKills;
	public int minimumPlayerLevelRequired;
	public int recommendedPlayerLevel;
	public int goldCollectedFromStage;
	public int xpCollectedFromStage;
	public GameStageBuff stageBuffs;
	
	public GameStageSurvivalLevelInfo(string lvlName, int survivalLvlNum) {
		levelName = lvlName;
		// The ID is derived from the name: "Level 1 - Courtyard" gives "Level 1 - Courtyard_ID".
		levelID = levelName + "_ID";
		levelNumber = survivalLvlNum;
	}

	public void setMinAndRecPlayerLevelRequirements(int minLvlReq, int recLvl) {
		minimumPlayerLevelRequired = minLvlReq;
		recommendedPlayerLevel = recLvl;
	}

	/// <summary>
	/// Clears only the run counters; identity, requirements and stageBuffs are kept.
	/// </summary>
	public void resetLevelInfoPropertiesToDefault() {
		goldCollectedFromStage = 0;
		xpCollectedFromStage = 0;
		levelKills = 0;
	}
}
