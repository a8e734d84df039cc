/*
 * Singleton for survival mode levels: it holds four built-in default level entries and reads and
 * writes per-character level progress in the survival save file. Each save or lookup reloads the
 * file through GameFileSaveManager instead of keeping a copy. A saved entry for a character takes
 * precedence over the default with the same level number.
 */
using UnityEngine;
using System.Collections.Generic;

public class SurvivalLevelInfoManager {
	public List<GameStageSurvivalLevelInfo> allGameStageSurvivalLevels;
	
	private static readonly SurvivalLevelInfoManager instance = new SurvivalLevelInfoManager();
	/// <summary>
	/// Field initializers run before the constructor body, so the file name is already set when the
	/// constructor loads the file.
	/// </summary>
	private string saveFileName = GameFileSaveManager.GetSaveFileName(GameSaveFileType.kGameSaveFileTypeSurvivalModeFile);
	
	private SurvivalLevelInfoManager () {
		SurvivalModeSaveFile currSaveFile = (SurvivalModeSaveFile)GameFileSaveManager.LoadFileSaveWithFileName(saveFileName);
		// On first run an empty file is created and saved, so later loads find one.
		if(currSaveFile == null) {
			currSaveFile = new SurvivalModeSaveFile();
			GameFileSaveManager.SaveClassWithFileName(currSaveFile, saveFileName);
		}

		allGameStageSurvivalLevels = new List<GameStageSurvivalLevelInfo>();

		int survivalLevelNum = 1;
		// The post-increment passes the current number and then increases it: this entry is named
		// "Level 1 - Courtyard" with number 1, and the counter moves to 2.
		GameStageSurvivalLevelInfo levelOneLevelInfo = new GameStageSurvivalLevelInfo("Level " + survivalLevelNum + " - Courtyard", survivalLevelNum++);
		levelOneLevelInfo.setMinAndRecPlayerLevelRequirements(1, 5);

		GameStageSurvivalLevelInfo levelTwoLevelInfo = new GameStageSurvivalLevelInfo("Level " + survivalLevelNum + " - Nightmare", survivalLevelNum++);
		levelTwoLevelInfo.setMinAndRecPlayerLevelRequirements(10, 15);

		GameStageSurvivalLevelInfo levelThreeLevelInfo = new GameStageSurvivalLevelInfo("Level " + survivalLevelNum + " - Hell", survivalLevelNum++);
		levelThreeLevelInfo.setMinAndRecPlayerLevelRequirements(18, 25);

		GameStageSurvivalLevelInfo levelFourLevelInfo = new GameStageSurvivalLevelInfo("Level " + survivalLevelNum + " - Dark Void", survivalLevelNum++);
		levelFourLevelInfo.setMinAndRecPlayerLevelRequirements(30, 45);

		allGameStageSurvivalLevels.Add(levelOneLevelInfo);
		allGameStageSurvivalLevels.Add(levelTwoLevelInfo);
		allGameStageSurvivalLevels.Add(levelThreeLevelInfo);
		allGameStageSurvivalLevels.Add(levelFourLevelInfo);
	}
	
	public static SurvivalLevelInfoManager Instance
	{
		get
		{
			return instance;
		}
	}

	public void saveSurvivelLevelInfo(CharacterInformation info, GameStageSurvivalLevelInfo survivalLvlInfo) {
		// Loads the whole file, inserts or replaces the entry, then saves the whole file back.
		SurvivalModeSaveFile currSaveFile = (SurvivalModeSaveFile)GameFileSaveManager.LoadFileSaveWithFileName(saveFileName);
		
		//the save file should be created already, but just for safety measure, create another save file object if not exist and save it
		if(currSaveFile == null) {
			currSaveFile = new SurvivalModeSaveFile();
		}
		
		currSaveFile.setSurvivalLevel(info, survivalLvlInfo);
		
		GameFileSaveManager.SaveClassWithFileName(currSaveFile, saveFileName);
	}
	
	public GameStageSurvivalLevelInfo getSurvivalLevelInfo(CharacterInformation info, int lvlNum) {
		GameStageSurvivalLevelInfo foundSurvivalLvlInfo = null;
		SurvivalModeSaveFile currSaveFile = (SurvivalModeSaveFile)GameFileSaveManager.LoadFileSaveWithFileName(saveFileName);
		
		if(currSaveFile == null) {
			Debug.Log ("No survival file on device. Creating one");
			currSaveFile = new SurvivalModeSaveFile();
			saveSurvivalFileToDevice(currSaveFile);
		}
		
		foundSurvivalLvlInfo = currSaveFile.getSurvivalLevel(info, lvlNum);
		
		// With no saved entry, the shared default object from the list is returned, so changes to
		// it alter that default for later callers; a number outside 1 to 4 yields null.
		if(foundSurvivalLvlInfo == null) {
			//there isn't a level info that fits the info, level number we provided
			//so return the default survival level info object
			foreach(GameStageSurvivalLevelInfo lvlInfo in allGameStageSurvivalLevels) {
				if(lvlInfo.levelNumber == lvlNum) {
					foundSurvivalLvlInfo = lvlInfo;
				}
			}
		}
		
		return foundSurvivalLvlInfo;
	}

	public void saveSurvivalFileToDevice(SurvivalModeSaveFile saveFile) {
		GameFileSaveManager.SaveClassWithFileName(saveFile, saveFileName);
	}

	public SurvivalModeSaveFile getSurvivalSaveFile() {
		SurvivalModeSaveFile saveFile = (SurvivalModeSaveFile)GameFileSaveManager.LoadFileSaveWithFileName(saveFileName);
		if(saveFile != null) {
			return saveFile;
		}
		
		return null;
	}
}
