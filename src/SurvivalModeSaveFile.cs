/*
 * Serializable survival save: per-character level entries kept in one dictionary, keyed by the
 * character's user name joined with the level number.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SurvivalModeSaveFile : GameSaveFileClass {
	public Dictionary<string, GameStageSurvivalLevelInfo> survivalLevelsDict;
	
	public SurvivalModeSaveFile() {
		survivalLevelsDict = new Dictionary<string, GameStageSurvivalLevelInfo>();//format is <"UsernameLevelNum", LevelInfo>
	}

	public void setSurvivalLevel (CharacterInformation info, GameStageSurvivalLevelInfo lvlInfo) {
		// For user name "hero" and level 2 the key is "hero2"; an existing key is overwritten, so
		// each character and level has one entry.
		string survivalLevelDictKeyFormat = info.characterUserName + "" + lvlInfo.levelNumber;
		
		if(survivalLevelsDict.ContainsKey(survivalLevelDictKeyFormat)) {
			survivalLevelsDict[survivalLevelDictKeyFormat] = lvlInfo;
		} else {
			survivalLevelsDict.Add(survivalLevelDictKeyFormat, lvlInfo);
		}
	}

	public GameStageSurvivalLevelInfo getSurvivalLevel (CharacterInformation info, int lvlNumber) {
		string survivalLevelDictKeyFormat = info.characterUserName + "" + lvlNumber;
		
		if(survivalLevelsDict.ContainsKey(survivalLevelDictKeyFormat)) {
			return survivalLevelsDict[survivalLevelDictKeyFormat];
		}
		
		return null;
	}
}
