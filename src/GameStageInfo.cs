/*
 * Serializable record of one game stage. It holds its name, ID, type, level and energy
 * requirements, base XP and gold rewards, drop table and S/A/B score-time thresholds. The reward
 * getters scale the stored base values by the stage's difficulty mode. Per-run results are kept in
 * the completion time, reward list and non-serialized coin and XP tallies, and
 * resetGameStageInfoPropertiesToDefault clears them.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable()]
public class GameStageInfo
{
    public string stageName;
    public string stageID;
    public string gameStageDescription;
    public GameStageType gameStageType;
    public int stageNumber;
    public int minimumLevelRequired;
    public int stageCompletionTime;

    public int autoBattlesUsed;
    public int autoBattleLimit;

    public int stageEnergyCost;

    /// <summary>
    /// Unscaled base rewards. Read them through the properties, which apply the difficulty
    /// multiplier.
    /// </summary>
    private int _xpRewardFromStage;
    private int _goldRewardFromStage;

    public List<PossibleGameRewardItem> possibleRewardItems;

    public List<GameItem> rewardItemsArray;

    public int timeForScoreRatingS;
    public int timeForScoreRatingA;
    public int timeForScoreRatingB;

    /// <summary>
    /// Left out of serialization; resetGameStageInfoPropertiesToDefault zeroes it.
    /// </summary>
    [System.NonSerialized]
    public int coinsCollectedFromStage;

    [System.NonSerialized]
    public int xpCollectedFromStage;

    public GameDifficultyMode stageDifficultyMode;

    public GameStageInfo(string stgeName, string stgeID, string stageDesc, int stageNum, GameStageType gsType, int minLvl, int xpReward, int goldReward, int energyCst)
    {
        stageName = stgeName;
        stageID = stgeID;
        gameStageDescription = stageDesc;
        gameStageType = gsType;
        stageNumber = stageNum;
        minimumLevelRequired = minLvl;
        _xpRewardFromStage = xpReward;
        _goldRewardFromStage = goldReward;
        stageEnergyCost = energyCst;
        autoBattlesUsed = 0;
        // Every stage starts with 0 of 5 auto battles used.
        autoBattleLimit = 5;
        possibleRewardItems = new List<PossibleGameRewardItem>();
        rewardItemsArray = new List<GameItem>();
    }

    public int xpRewardFromStage
    {
        get
        {
            // The multiplier is 2 on Hard, 3 on Expert and 1 otherwise. For example, a base of 120
            // XP gives 360 on Expert.
            int mult = 1;
            if (stageDifficultyMode == GameDifficultyMode.kGameDifficultyModeHard)
            {
                mult = 2;
            }
            if (stageDifficultyMode == GameDifficultyMode.kGameDifficultyModeExpert)
            {
                mult = 3;
            }
            return _xpRewardFromStage * mult;
        }
        // Stores the base value, so reading it back on Hard returns double what was set.
        set { _xpRewardFromStage = value; }
    }

    public int goldRewardFromStage
    {
        get
        {
            // Uses the same multipliers as the XP reward. For example, a base of 50 gold gives 100
            // on Hard.
            int mult = 1;
            if (stageDifficultyMode == GameDifficultyMode.kGameDifficultyModeHard)
            {
                mult = 2;
            }
            if (stageDifficultyMode == GameDifficultyMode.kGameDifficultyModeExpert)
            {
                mult = 3;
            }
            return  _goldRewardFromStage * mult;
        }
        set { _goldRewardFromStage = value; }
    }

    public void setTimeRequiredForScoreRatings(int timeS, int timeA, int timeB)
    {
        timeForScoreRatingS = timeS;
        timeForScoreRatingA = timeA;
        timeForScoreRatingB = timeB;
    }

    public void addPossibleRewardItemToGameStageWithItemName(string itemNme, float percentChance)
    {
        // Always registers as a Normal difficulty drop and leaves itemCount at its constructor
        // value.
        PossibleGameRewardItem gameItem = new PossibleGameRewardItem(itemNme, percentChance, GameDifficultyMode.kGameDifficultyModeNormal);

        possibleRewardItems.Add(gameItem);
    }

    public void addPossibleRewardItem(string itemNme, float percentChance, int itemAmounts, GameDifficultyMode diffMode)
    {
        PossibleGameRewardItem gameItem = new PossibleGameRewardItem(itemNme, percentChance, diffMode);
        gameItem.itemCount = itemAmounts;
        possibleRewardItems.Add(gameItem);
    }

    /// <summary>
    /// The arrays are parallel: percentChances must be at least as long as itemNames, and any extra
    /// chances are ignored.
    /// </summary>
    public void addPossibleRewardItems(string[] itemNames, float[] percentChances, GameDifficultyMode diffMode)
    {
        int count = 0;
        foreach (string s in itemNames)
        {
            PossibleGameRewardItem gameItem = new PossibleGameRewardItem(s, percentChances[count], diffMode);
            possibleRewardItems.Add(gameItem);
            count++;
        }
    }

    public void addInitialRewardItem(string itemNme, int itemAmounts, GameDifficultyMode diffMode)
    {
        // A one-time drop entry given a percent chance of 100.
        PossibleGameRewardItem gameItem = new PossibleGameRewardItem(itemNme,100, diffMode);
        gameItem.itemCount = itemAmounts;
        gameItem.isOneTimeOnlyItem = true;
        possibleRewardItems.Add(gameItem);
    }

    public void addRewardItemNamesFromGame(List<GameItem> itemNamesArray)
    {        
        // Appends without clearing, so repeated calls or repeated items add duplicates.
        foreach (GameItem s in itemNamesArray)
        {
            rewardItemsArray.Add(s);
        }
    }

    /// <summary>
    /// Resets only per-run results. The drop table and auto battle counts are left unchanged.
    /// </summary>
    public void resetGameStageInfoPropertiesToDefault()
    {
        stageCompletionTime = 0;
        rewardItemsArray.Clear();
        coinsCollectedFromStage = 0;
        xpCollectedFromStage = 0;
    }
}
