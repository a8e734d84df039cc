/*
 * Sets up stage 19 when its scene starts: after the base setup it turns the player, picks the
 * stage record for the current difficulty and queues six enemy wave lists and a GolemBoss. The
 * record is the player's saved one when the stage is already completed on that difficulty,
 * otherwise the GolemBoss-free manager record with its difficulty set. Either way it is then
 * reset. Every entry gets the shared value 19 as third constructor argument, with only the monster
 * type and fourth argument changing. Each of the six lists goes to its own battle area, 1 through
 * 6, and the boss joins area 6.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stage scene for stage 19; its setup lives in Start, and Update only forwards to the base class.
/// </summary>
public class GameStage19 : GameStageScene
{
    protected override void Start()
    {
        base.Start();

        // Uses the vector (0.2, 0, 1), whose z component is positive, unlike the vectors in stages
        // 17 and 18.
        player.rotateToFaceLocation(new Vector3(0.2f, 0, 1));

        string stageID = GameStageInfoManager.gameStage19ID;
        // Serves both as the save lookup key and as the value assigned to a freshly fetched
        // record.
        GameDifficultyMode difficulty = this.getStageDifficultyMode();

        // Checks completion for this stage ID and this difficulty together; another difficulty's
        // completion does not count.
        bool didPlayerCompleteStageOnCurrentDifficulty = player.characterInfoSave.hasPlayerCompletedGameStage(stageID, difficulty);
        if (didPlayerCompleteStageOnCurrentDifficulty)
        {
            gameStageInfo = player.characterInfoSave.getCompletedGameStageWithID(stageID, difficulty);
        }
        else
        {
            // Fetched by stage ID only, so the difficulty is assigned on the next line.
            gameStageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID(stageID);
            gameStageInfo.stageDifficultyMode = difficulty;
        }
        // Runs on whichever record was chosen, so both paths reach the wave setup after the same
        // reset.
        gameStageInfo.resetGameStageInfoPropertiesToDefault();

        // Third constructor argument for every wave entry and for the boss in this stage.
        int area1MonsterLevel = 19;
        // Wave for battle area 1, three entries: two Minataurs with 1 and one MagicTortoise.
        List<GameStageBattleAreaEnemyInfo> enemyList1 = new List<GameStageBattleAreaEnemyInfo>();
        
        for (int i = 0; i < 0; i++)
        {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, area1MonsterLevel, 3);

            enemyList1.Add(enemyInfo);
        }
        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, area1MonsterLevel, 1);

            enemyList1.Add(enemyInfo);
        }
        for (int i = 0; i < 1; i++)
        {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;

            // One pass with i = 0, so 1 + i % 2 gives 1; more passes would alternate 1 and 2.
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, area1MonsterLevel, 1 + i % 2);

            enemyList1.Add(enemyInfo);
        }
        this.addEnemyWaveToAppearAtBattleAreaNumber(enemyList1, 1);
        
        // Wave for battle area 2, four entries: one Troll with 3, two Minataurs with 1 and one
        // MagicTortoise with 2.
        List<GameStageBattleAreaEnemyInfo> enemyList2 = new List<GameStageBattleAreaEnemyInfo>();

        for (int i = 0; i < 1; i++)
        {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, area1MonsterLevel, 3);

            enemyList2.Add(enemyInfo);
        }

        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, area1MonsterLevel, 1);

            enemyList2.Add(enemyInfo);
        }

        for (int i = 0; i < 1; i++)
        {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;

            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, area1MonsterLevel, 2);

            enemyList2.Add(enemyInfo);
        }
        this.addEnemyWaveToAppearAtBattleAreaNumber(enemyList2, 2);


        // Wave for battle area 3, six entries: Trolls with 2, 3 and 5, Minataurs with 1 and 4, and
        // one MagicTortoise with 1.
        List<GameStageBattleAreaEnemyInfo> enemyList3 = new List<GameStageBattleAreaEnemyInfo>();

        for (int i = 0; i < 3; i++)
        {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;

            // Must hold at least as many values as the loop count, or monsterLevels[i] throws
            // IndexOutOfRangeException.
            int[] monsterLevels = new int[] { 2, 3, 5 };

            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, area1MonsterLevel, monsterLevels[i]);

            enemyList3.Add(enemyInfo);
        }
        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;

            int[] monsterLevels = new int[] { 1, 4 };

            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, area1MonsterLevel, monsterLevels[i]);

            enemyList3.Add(enemyInfo);
        }
        for (int i = 0; i < 1; i++)
        {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;

            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, area1MonsterLevel, 1);

            enemyList3.Add(enemyInfo);
        }
        this.addEnemyWaveToAppearAtBattleAreaNumber(enemyList3, 3);


        // Wave for battle area 4, five entries: Trolls with 2 and 3 from indices 0 and 1, and
        // three Minataurs with 1.
        List<GameStageBattleAreaEnemyInfo> enemyList4 = new List<GameStageBattleAreaEnemyInfo>();

        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;

            int[] monsterLevels = new int[] { 2, 3, 5 };

            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, area1MonsterLevel, monsterLevels[i]);

            enemyList4.Add(enemyInfo);
        }
        for (int i = 0; i < 3; i++)
        {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, area1MonsterLevel, 1);

            enemyList4.Add(enemyInfo);
        }
        this.addEnemyWaveToAppearAtBattleAreaNumber(enemyList4, 4);

        // Wave for battle area 5, seven entries: Trolls with 2, 3 and 3, Minataurs with 1 and 1,
        // and MagicTortoises with 1 and 2.
        List<GameStageBattleAreaEnemyInfo> enemyList5 = new List<GameStageBattleAreaEnemyInfo>();

        for (int i = 0; i < 3; i++)
        {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;

            int[] monsterLevels = new int[] { 2, 3, 3 };

            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, area1MonsterLevel, monsterLevels[i]);

            enemyList5.Add(enemyInfo);
        }
        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;

            int[] monsterLevels = new int[] { 1, 1 };

            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, area1MonsterLevel, monsterLevels[i]);

            enemyList5.Add(enemyInfo);
        }
        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;

            int[] monsterLevels = new int[] { 1, 2};

            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, area1MonsterLevel, monsterLevels[i]);

            enemyList5.Add(enemyInfo);
        }
        this.addEnemyWaveToAppearAtBattleAreaNumber(enemyList5, 5);


        // Wave for battle area 6, six entries: Trolls with 2 and 3, Minataurs with 1 and 1, and
        // MagicTortoises with 1 and 2.
        List<GameStageBattleAreaEnemyInfo> enemyList6 = new List<GameStageBattleAreaEnemyInfo>();

        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;

            int[] monsterLevels = new int[] { 2, 3, 5 };

            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, area1MonsterLevel, monsterLevels[i]);

            enemyList6.Add(enemyInfo);
        }
        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;

            int[] monsterLevels = new int[] { 1, 1 };

            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, area1MonsterLevel, monsterLevels[i]);

            enemyList6.Add(enemyInfo);
        }
        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;

            int[] monsterLevels = new int[] { 1, 2 };

            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, area1MonsterLevel, monsterLevels[i]);

            enemyList6.Add(enemyInfo);
        }
        // Area 6 is also the area the boss is registered for below.
        this.addEnemyWaveToAppearAtBattleAreaNumber(enemyList6, 6);


        // A single GolemBoss entry with the shared value 19 and fourth argument 1, registered for
        // area 6 with a final argument of 1.
        GameStageBattleAreaEnemyInfo enemyInfo1 = new GameStageBattleAreaEnemyInfo(this, GameStageMonsterType.kGameStageMonsterTypeGolemBoss, area1MonsterLevel, 1);
        this.addBossToAppearAtBattleAreaNumber(enemyInfo1, 6, 1);
    }

    /// <summary>
    /// Adds no per-frame work of its own; all per-frame behaviour comes from GameStageScene.Update.
    /// </summary>
    protected override void Update()
    {
        base.Update();
    }
}
