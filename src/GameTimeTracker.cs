/*
 * Keeps per-character timers for free treasure chests, battle energy and survival skip mode in one
 * shared save file for the active account. GameTimeManager loads the whole GameTimeSaveFile, reads
 * or replaces one character's entry, and writes the file back, so every save is a full
 * read-modify-write. GameTimeInfo stores only start timestamps from DateTime.Now and computes
 * remaining time on demand.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class GameTimeManager{
    
    /// <summary>
    /// Resolved once when the class is first used, as the name GetSaveFileName gives the game time
    /// flag.
    /// </summary>
    static string GameTimeSaveFileName = GameFileSaveManager.GetSaveFileName(GameSaveFileType.kGameSaveFileTypeGameTimeTrackerFile);
    
    /// <summary>
    /// When the file or the character's entry is missing, a fresh GameTimeInfo is created and saved
    /// before returning, so the result is never null.
    /// </summary>
    public static GameTimeInfo GetGameTimeInfoForCharacter(CharacterInformation playerInfo){
        
        var gameSaveFile = (GameTimeSaveFile)GameFileSaveManager.LoadFileSaveWithFileName(GameTimeManager.GameTimeSaveFileName);
        
        GameTimeInfo gTimeInfo = null;
        if(gameSaveFile == null){
            Debug.Log("There is no GameSaveFile. Creating one");
            gTimeInfo = new GameTimeInfo();
            GameTimeManager.SaveGameTimeInfo(gTimeInfo, playerInfo);
        }else{
            gTimeInfo = gameSaveFile.getGameTimeInfo(playerInfo);
            if(gTimeInfo == null){
                gTimeInfo = new GameTimeInfo();
                GameTimeManager.SaveGameTimeInfo(gTimeInfo, playerInfo);
            }
        }
        
        return gTimeInfo;
    }
    
    /// <summary>
    /// Reloads the file from disk instead of caching it, so entries other code wrote since are
    /// kept; the first save creates the file.
    /// </summary>
    public static void SaveGameTimeInfo(GameTimeInfo gti, CharacterInformation info){
        
        var gameSaveFile = (GameTimeSaveFile)GameFileSaveManager.LoadFileSaveWithFileName(GameTimeManager.GameTimeSaveFileName);
        
        if(gameSaveFile == null){
            gameSaveFile = new GameTimeSaveFile();
        }
        
        gameSaveFile.setGameTimeInfo(info,gti);
        
        GameFileSaveManager.SaveClassWithFileName(gameSaveFile,GameTimeManager.GameTimeSaveFileName);
    }
    
    public static GameTimeInfo GetGameTimeInfoForActivePlayer(){
        
        var activeCharInfo = ActiveCharacter.getActiveCharacterInformation();
        return GameTimeManager.GetGameTimeInfoForCharacter(activeCharInfo);
    }
    
    public static void SaveGameTimeInfoForActivePlayer(GameTimeInfo gti){
        
        var activeCharInfo = ActiveCharacter.getActiveCharacterInformation();
        GameTimeManager.SaveGameTimeInfo(gti, activeCharInfo);
    }
    
    /// <summary>
    /// Writes the given object as is, replacing every character's entry in the file.
    /// </summary>
    public static void SaveGameTimeFileToDevice(GameTimeSaveFile gtsf){
        
        GameFileSaveManager.SaveClassWithFileName(gtsf,GameTimeManager.GameTimeSaveFileName);
    }
    
    
    /// <summary>
    /// Returns null instead of creating the file, unlike GetGameTimeInfoForCharacter.
    /// </summary>
    public static GameTimeSaveFile GetGameTimeSaveFile(){
        var gameSaveFile = (GameTimeSaveFile)GameFileSaveManager.LoadFileSaveWithFileName(GameTimeManager.GameTimeSaveFileName);
        
        if(gameSaveFile == null){
            Debug.Log("There is no GameSaveFile");
            return null;
        }
        return gameSaveFile;
    }
    
    /// <summary>
    /// chestNumber is 1-based, 1 to 3; the reset stores the current time as that chest's last free
    /// open and persists it.
    /// </summary>
    public static void ResetTimerForFreeTreasure(int chestNumber, CharacterInformation info){
        
        var gti = GameTimeManager.GetGameTimeInfoForCharacter(info);
        
        gti.resetTimeRemainingForFreeChest(chestNumber);
        
        GameTimeManager.SaveGameTimeInfo(gti, info);
        
    }
}


[System.Serializable]
public class GameTimeSaveFile : GameSaveFileClass{
    
    
    /// <summary>
    /// Keyed by characterUserName, so two characters with the same user name share one timer entry.
    /// </summary>
    public Dictionary<string, GameTimeInfo> gameTimeInfoDict;
    
    
    public GameTimeSaveFile(){
        gameTimeInfoDict = new Dictionary<string, GameTimeInfo>();
    }
    
    public void setGameTimeInfo(CharacterInformation info, GameTimeInfo timeInfo){
        
        string infoName = info.characterUserName;
        if(gameTimeInfoDict.ContainsKey(infoName)){
            gameTimeInfoDict[infoName] = timeInfo;
        }else{
            gameTimeInfoDict.Add(infoName,timeInfo);
        }
    }
    
    public GameTimeInfo getGameTimeInfo(CharacterInformation info){

        string infoName = info.characterUserName;
        if(gameTimeInfoDict.ContainsKey(infoName)){
            return gameTimeInfoDict[infoName];
        }
        return null;
        
    }
}

[System.Serializable]
public class GameTimeInfo {
	/// <summary>
	/// Seconds to wait per chest, indexed by chest number minus one: 1800 is 30 minutes, 10800 is 3
	/// hours, 86400 is 24 hours.
	/// </summary>
	public int[] countdownDurationForFreeTreasureChests = new int[]{1800, 10800, 86400};
	public System.DateTime[] treasureChestPrevFreeOpenTime = new System.DateTime[3];
    
    /// <summary>
    /// BinaryFormatter writes private fields too, so these timestamps persist with the save file.
    /// </summary>
    System.DateTime prevEnergyCollectionDate;
    System.DateTime skipModeActivationDate;

    
    /// <summary>
    /// The loop runs 1 to 3 because resetTimeRemainingForFreeChest takes 1-based numbers; all
    /// chests and the energy timer start counting from construction, while the skip mode date is
    /// left at its default.
    /// </summary>
    public GameTimeInfo() {
        for (int i=1; i < 4; i++) {
			resetTimeRemainingForFreeChest(i);
		}
        resetBattleEnergyCollectionTime();
    }

    System.DateTime getCurrentDateTime(){

        return DateTime.Now;
    }
    
    #region ([ Battle Energy ])
    /// <summary>
    /// Awards one energy per full 5 minutes and restarts the timer only when at least one is
    /// awarded. Example: 17 minutes gives 17 / 5 = 3 and resets to now, so the 2 leftover minutes
    /// are not carried over; 4 minutes gives 0 and keeps the old start.
    /// </summary>
    public int collectAndEmptyBattleEnergyAccumilatedOverTime(){
        
        var now = this.getCurrentDateTime();
        var timeDiff = now - prevEnergyCollectionDate;
        
        int numMinutes = (int)timeDiff.TotalMinutes;
        
        int numBattleEnergyCollected = 0;
        
        // Battle energy is collected after every 5 min.
        numBattleEnergyCollected = numMinutes / 5;
        
        if(numBattleEnergyCollected > 0){
            this.resetBattleEnergyCollectionTime();
        }
        
        return numBattleEnergyCollected;
    }
    
    public int getTimeRemainingUntilNextBattleEnergy(){
        
        var now = this.getCurrentDateTime();
        var timeDiff = now - prevEnergyCollectionDate;
        
        var ttlSeconds = 60 * 5;
        
        // The cast binds before %, so this is 300 minus elapsed seconds modulo 300. Example: 420 s
        // elapsed gives 420 % 300 = 120, returning 180; the result lies in 1 to 300.
        return (ttlSeconds - (int)timeDiff.TotalSeconds % ttlSeconds);
    }
    
    public void resetBattleEnergyCollectionTime(){
        prevEnergyCollectionDate = this.getCurrentDateTime();
    }

    #endregion

    #region ([ Free Chests ])
    /// <summary>
    /// Example: chest 2 opened 3000 s ago gives 10800 - 3000 = 7800; once the countdown has passed
    /// the result is clamped to 0.
    /// </summary>
    public int timeRemainingForFreeChest(int chestNum){

        var prevOpenTime = this.treasureChestPrevFreeOpenTime[chestNum - 1];
        var totalCountdown = this.countdownDurationForFreeTreasureChests[chestNum - 1];
        
        var now = this.getCurrentDateTime();
        var timeDiff = now - prevOpenTime;

        return Mathf.Max(0,totalCountdown - (int)timeDiff.TotalSeconds);
    }
    
    public void resetTimeRemainingForFreeChest(int chestNum){

        this.treasureChestPrevFreeOpenTime[chestNum - 1] = this.getCurrentDateTime();
    }
    #endregion
    
    #region ([ Skip Mode ])
    
    /// <summary>
    /// Same countdown pattern as the chests, with a fixed 3600 s window starting at
    /// activateSkipModeTimer.
    /// </summary>
    public int timeRemainingForSurvivalSkipMode(){
        
        var prevOpenTime = this.skipModeActivationDate;
        // set to 1 hour
        var totalCountdown = 3600;
        
        var now = this.getCurrentDateTime();
        var timeDiff = now - prevOpenTime;
        
        return Mathf.Max(0,totalCountdown - (int)timeDiff.TotalSeconds);
    }
    
    public void activateSkipModeTimer(){
        
        this.skipModeActivationDate = this.getCurrentDateTime();
    }
    #endregion

}
