/*
 * Sets up the stage with ID gameStage20ID when its scene starts. It chooses the stage record for
 * the current difficulty, then queues six enemy waves of trolls, minotaurs and tortoises across
 * battle areas 1 to 5, followed by a golem boss. All monsters are level 20. Unlike GameStage2, it
 * reads no quest state, so every run builds the same waves, and area 5 holds two waves plus the
 * boss.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStage20 : GameStageScene
{
    /// <summary>
    /// Empty; the stage is built in Start.
    /// </summary>
    public GameStage20()
    {

    }

    protected override void Start()
    {
        // base.Start() runs first, so the uses of player and gameStageInfo below come after the
        // shared scene setup.
        base.Start();

        player.rotateToFaceLocation(new Vector3(-0.2f, 0f, -1f));

        //Make sure to load player info for this specific game stage etc from this scene
        string gameStageID = GameStageInfoManager.gameStage20ID;
        GameDifficultyMode currentGameDifficulty = getStageDifficultyMode();
        // Completion is checked per stage ID and difficulty, so a clear on another difficulty does
        // not count.
        bool playerHasCompletedStageAlready = player.characterInfoSave.hasPlayerCompletedGameStage(gameStageID, currentGameDifficulty);
        if (playerHasCompletedStageAlready)
        {
            gameStageInfo = player.characterInfoSave.getCompletedGameStageWithID(gameStageID, currentGameDifficulty);
        }
        else
        {
            // Fresh record from the manager, looked up by ID alone, so the current difficulty is
            // written onto it.
            gameStageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID(gameStageID);
            gameStageInfo.stageDifficultyMode = currentGameDifficulty;
        }
        // Resets whichever record was chosen, the saved one included, to default property values
        // before the waves are queued.
        gameStageInfo.resetGameStageInfoPropertiesToDefault();

        // Fixed at 20 for every wave entry and for the boss; nothing in this stage changes it.
        int monsterLevel = 20;

        List<GameStageBattleAreaEnemyInfo> enemyWave1Info = new List<GameStageBattleAreaEnemyInfo>();
        // With a bound of 0, no troll enters wave 1, which holds two minotaurs and one tortoise
        // for area 1.
        for (int i = 0; i < 0; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeTroll;
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, 3);
            enemyWave1Info.Add(monInfo);
        }
        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, 1);
            enemyWave1Info.Add(monInfo);
        }
        for (int i = 0; i < 1; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            // i is only 0 here, so 1 + 0 % 2 gives 1.
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, 1 + i % 2);
            enemyWave1Info.Add(monInfo);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemyWave1Info, 1);
        // Wave 2 goes to area 2: one troll with 3, two minotaurs with 1, and one tortoise with 2.
        List<GameStageBattleAreaEnemyInfo> enemyWave2Info = new List<GameStageBattleAreaEnemyInfo>();
        for (int i = 0; i < 1; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeTroll;
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, 3);
            enemyWave2Info.Add(monInfo);
        }
        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, 1);
            enemyWave2Info.Add(monInfo);
        }
        for (int i = 0; i < 1; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, 2);
            enemyWave2Info.Add(monInfo);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemyWave2Info, 2);
        List<GameStageBattleAreaEnemyInfo> enemyWave3Info = new List<GameStageBattleAreaEnemyInfo>();
        // Wave 3 goes to area 3. The troll loop runs three times and reads all of {2, 3, 5}, and
        // the minotaur loop reads 1 then 4. Raising a bound past its array's length throws
        // IndexOutOfRangeException.
        for (int i = 0; i < 3; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeTroll;
            int[] enemyLevels = { 2, 3, 5};
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave3Info.Add(monInfo);
        }
        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            int[] enemyLevels = { 1, 4 };
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave3Info.Add(monInfo);
        }
        for (int i = 0; i < 1; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, 1);
            enemyWave3Info.Add(monInfo);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemyWave3Info, 3);
        List<GameStageBattleAreaEnemyInfo> enemyWave4Info = new List<GameStageBattleAreaEnemyInfo>();
        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeTroll;
            int[] enemyLevels = { 2, 3, 5 };
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave4Info.Add(monInfo);
        }
        // All three minotaurs read enemyLevels[0] rather than enemyLevels[i], so each gets 1.
        // Indexing by i into this one-element array would fail at i = 1.
        for (int i = 0; i < 3; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            int[] enemyLevels = { 1 };
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[0]);
            enemyWave4Info.Add(monInfo);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemyWave4Info, 4);
        // Wave 5 is the largest, with seven entries for area 5: trolls with 2, 3 and 3, minotaurs
        // with 1 and 1, and tortoises with 1 and 2.
        List<GameStageBattleAreaEnemyInfo> enemyWave5Info = new List<GameStageBattleAreaEnemyInfo>();
        for (int i = 0; i < 3; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeTroll;
            int[] enemyLevels = { 2, 3, 3 };
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave5Info.Add(monInfo);
        }
        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            int[] enemyLevels = { 1, 1};
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave5Info.Add(monInfo);
        }
        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            int[] enemyLevels = { 1, 2 };
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave5Info.Add(monInfo);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemyWave5Info, 5);
        // Wave 6 also goes to area 5. Its two troll passes read only 2 and 3 of {2, 3, 5},
        // followed by minotaurs with 1 and 1 and tortoises with 1 and 2.
        List<GameStageBattleAreaEnemyInfo> enemyWave6Info = new List<GameStageBattleAreaEnemyInfo>();
        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeTroll;
            int[] enemyLevels = { 2, 3, 5 };
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave6Info.Add(monInfo);
        }
        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            int[] enemyLevels = { 1, 1 };
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave6Info.Add(monInfo);
        }
        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            int[] enemyLevels = { 1, 2 };
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave6Info.Add(monInfo);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemyWave6Info, 5);
        // The golem boss uses the same level as the waves, 20, and goes in area 5 with a
        // waves-after-clearing value of 1.
        GameStageBattleAreaEnemyInfo bossInfo = new GameStageBattleAreaEnemyInfo(this, GameStageMonsterType.kGameStageMonsterTypeGolemBoss, monsterLevel, 1);
        addBossToAppearAtBattleAreaNumber(bossInfo, 5, 1);
    }
    

    

    protected override void Update()
    {
        // No per-frame work of its own; only the base Update runs.
        base.Update();

    }
}
