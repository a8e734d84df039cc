/*
 * Sets up stage 17 when its scene starts: after the base scene setup it turns the player, picks
 * the stage record for the current difficulty and queues six enemy wave lists plus one boss. The
 * record comes from the player's save when this stage is already completed on that difficulty, and
 * from the GameStageInfoManager singleton otherwise, and is then reset. Each wave is a list of
 * GameStageBattleAreaEnemyInfo entries built from a monster type, the shared value 17 and a
 * per-entry fourth argument. Each list is handed to addEnemyWaveToAppearAtBattleAreaNumber with a
 * battle area number, and the boss goes through addBossToAppearAtBattleAreaNumber.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stage scene for stage 17; its setup lives in the Start override, and Update only forwards to the
/// base class.
/// </summary>
public class GameStage17 : GameStageScene
{
    protected override void Start()
    {
        // Called before this method touches player or registers any wave, so the base scene setup
        // has run first.
        base.Start();

        player.rotateToFaceLocation(new Vector3(-0.2f, 0, -1));

        string stageID = GameStageInfoManager.gameStage17ID;
        // Read once and used twice: as the key for the save lookup and as the mode stamped on a
        // freshly fetched record, so both branches below agree on the difficulty.
        GameDifficultyMode difficulty = this.getStageDifficultyMode();

        // True only for this stage ID paired with this difficulty; a completion on another
        // difficulty takes the else branch.
        bool didPlayerCompleteStageOnCurrentDifficulty = player.characterInfoSave.hasPlayerCompletedGameStage(stageID, difficulty);
        if (didPlayerCompleteStageOnCurrentDifficulty)
        {
            // Reuses the record the player's save holds for this ID and difficulty, so it already
            // carries that difficulty.
            gameStageInfo = player.characterInfoSave.getCompletedGameStageWithID(stageID, difficulty);
        }
        else
        {
            // The manager lookup takes only the stage ID, so the difficulty is set on the returned
            // record on the next line.
            gameStageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID(stageID);
            gameStageInfo.stageDifficultyMode = difficulty;
        }
        // Runs on whichever record was chosen above, so the saved and the freshly fetched record
        // both go through the same reset before the waves are built.
        gameStageInfo.resetGameStageInfoPropertiesToDefault();

        // Passed as the third constructor argument to every enemy and to the boss in this stage;
        // only the monster type and the fourth argument vary between entries.
        int area1MonsterLevel = 17;
        // Wave for battle area 1: two Minataur entries with fourth argument 1 and one
        // MagicTortoise entry, three in all.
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

            // The loop runs once with i = 0, so 1 + i % 2 gives 1; a loop count of 3 would give 1,
            // 2, 1.
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, area1MonsterLevel, 1 + i % 2);

            enemyList1.Add(enemyInfo);
        }
        this.addEnemyWaveToAppearAtBattleAreaNumber(enemyList1, 1);

        // Wave for battle area 2, four entries: one Troll with fourth argument 3, two Minataurs
        // with 1 and one MagicTortoise with 2.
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


        // Wave for battle area 3, six entries: each group indexes its own array by i, so the
        // Trolls get 2, 3 and 5, the Minataurs 1 and 4, and the MagicTortoise 1.
        List<GameStageBattleAreaEnemyInfo> enemyList3 = new List<GameStageBattleAreaEnemyInfo>();

        for (int i = 0; i < 3; i++)
        {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;

            // Rebuilt on every pass of the loop; it must hold at least as many values as the loop
            // count, or monsterLevels[i] throws IndexOutOfRangeException.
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


        // Wave for battle area 4, five entries: i takes 0 and 1 in the Troll loop, giving 2 and 3,
        // followed by three Minataurs with 1.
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

            int[] monsterLevels = new int[] { 1, 2 };

            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, area1MonsterLevel, monsterLevels[i]);

            enemyList5.Add(enemyInfo);
        }
        this.addEnemyWaveToAppearAtBattleAreaNumber(enemyList5, 5);


        // Six entries: Trolls with 2 and 3, Minataurs with 1 and 1, and MagicTortoises with 1 and
        // 2.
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
        // Queued with area number 5, the same number used for enemyList5 and for the boss below.
        this.addEnemyWaveToAppearAtBattleAreaNumber(enemyList6, 5);


        // The boss is a single GolemBoss entry with the shared value 17 and fourth argument 1. It
        // is registered on its own rather than inside a wave list, for area 5 with a final
        // argument of 1.
        GameStageBattleAreaEnemyInfo enemyInfo1 = new GameStageBattleAreaEnemyInfo(this, GameStageMonsterType.kGameStageMonsterTypeGolemBoss, area1MonsterLevel, 1);
        this.addBossToAppearAtBattleAreaNumber(enemyInfo1, 5, 1);
    }

    /// <summary>
    /// Adds no per-frame work of its own; all per-frame behaviour comes from GameStageScene.Update.
    /// </summary>
    protected override void Update()
    {
        base.Update();
    }
}
