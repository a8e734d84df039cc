/*
 * Sets up stage 18 when its scene starts, in the same order as the stage 17 and 19 scenes: base
 * setup, turning the player, choosing the stage record for the current difficulty, then queuing
 * enemy waves and a boss. The record comes from the player's save if the stage is completed on
 * that difficulty, otherwise from GameStageInfoManager with the difficulty set, and it is reset in
 * both cases. Six wave lists share the value 18 as third constructor argument; the first four go
 * to battle areas 1 to 4 and the last two also to area 4. While a Quest Machine quest's first
 * counter is below its maximum, a HydraBoss with the Nasher preset replaces the GolemBoss.
 */
using System.Collections.Generic;
using UnityEngine;
using PixelCrushers.QuestMachine;

/// <summary>
/// Stage scene for stage 18; all setup, including the quest-dependent boss choice, happens in
/// Start.
/// </summary>
public class GameStage18 : GameStageScene
{
    protected override void Start()
    {
        base.Start();

        // Evaluated before any wave is built and kept until the boss is chosen. The &&
        // short-circuits, so GetCounter runs only once GetQuestInstance has returned non-null, and
        // a missing quest yields false. The quest counts as active only while counter 0's
        // currentValue is below maxValue, e.g. 2 of 3 is active but 3 of 3 is not.
        bool isQuestActive = QuestMachine.GetQuestInstance("Quest-68126") != null && QuestMachine.GetQuestInstance("Quest-68126").GetCounter(0).currentValue < QuestMachine.GetQuestInstance("Quest-68126").GetCounter(0).maxValue;

        // Uses the vector (0.2, 0, -1), whose x component has the opposite sign of stage 17's.
        player.rotateToFaceLocation(new Vector3(0.2f, 0, -1));

        string stageID = GameStageInfoManager.gameStage18ID;
        GameDifficultyMode difficulty = this.getStageDifficultyMode();

        // True only for this stage ID paired with this difficulty; otherwise the record is taken
        // from the manager and given the difficulty.
        bool didPlayerCompleteStageOnCurrentDifficulty = player.characterInfoSave.hasPlayerCompletedGameStage(stageID, difficulty);
        if (didPlayerCompleteStageOnCurrentDifficulty)
        {
            gameStageInfo = player.characterInfoSave.getCompletedGameStageWithID(stageID, difficulty);
        }
        else
        {
            // Looked up by stage ID alone, which is why stageDifficultyMode is assigned right
            // after.
            gameStageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID(stageID);
            gameStageInfo.stageDifficultyMode = difficulty;
        }
        // Applied to the record from either branch before any wave is set up.
        gameStageInfo.resetGameStageInfoPropertiesToDefault();

        // Shared third constructor argument for every wave entry and for the GolemBoss; the quest
        // HydraBoss derives its value from it.
        int area1MonsterLevel = 18;
        // Wave for battle area 1, three entries: two Minataurs with 1 and one MagicTortoise with 1
        // + 0 % 2 = 1.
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


        // Wave for battle area 3, six entries: Trolls with 2, 3 and 5 from their array, Minataurs
        // with 1 and 4, and one MagicTortoise with 1.
        List<GameStageBattleAreaEnemyInfo> enemyList3 = new List<GameStageBattleAreaEnemyInfo>();

        for (int i = 0; i < 3; i++)
        {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;

            // Each array must be at least as long as its loop count, or monsterLevels[i] throws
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


        // Wave for battle area 4, five entries: the Troll loop reads indices 0 and 1, giving 2 and
        // 3, then three Minataurs with 1.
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

        // Seven entries: Trolls with 2, 3 and 3, Minataurs with 1 and 1, and MagicTortoises with 1
        // and 2.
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
        // Queued for area 4, like enemyList4 and enemyList6.
        this.addEnemyWaveToAppearAtBattleAreaNumber(enemyList5, 4);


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
        // Area number 4 again, the same as the boss below, so 4 is the highest area number this
        // stage registers.
        this.addEnemyWaveToAppearAtBattleAreaNumber(enemyList6, 4);


        // The GolemBoss entry is built first as the default boss; when isQuestActive is true the
        // variable is reassigned before registration, so only one boss entry reaches
        // addBossToAppearAtBattleAreaNumber.
        GameStageBattleAreaEnemyInfo enemyInfo1 = new GameStageBattleAreaEnemyInfo(this, GameStageMonsterType.kGameStageMonsterTypeGolemBoss, area1MonsterLevel, 1);
        if (isQuestActive)
        {
            // Quest variant: a HydraBoss with third argument 18 + 2 = 20 and fourth argument 3,
            // where the Golem uses 18 and 1.
            enemyInfo1 = new GameStageBattleAreaEnemyInfo(this, GameStageMonsterType.kGameStageMonsterTypeHydraBoss, area1MonsterLevel + 2, 3);
            // Sets the preset on the new entry's monsterObj before the boss is registered; this
            // requires monsterObj to carry a MonsterHydraBoss component, because GetComponent
            // returns null otherwise.
            enemyInfo1.monsterObj.GetComponent<MonsterHydraBoss>().preset = MonsterHydraBoss.Preset.Nasher;
        }
        // Registered for area 4 with last argument 1, the same area as the last three waves.
        this.addBossToAppearAtBattleAreaNumber(enemyInfo1, 4, 1);
    }

    /// <summary>
    /// Adds no per-frame work of its own; all per-frame behaviour comes from GameStageScene.Update.
    /// </summary>
    protected override void Update()
    {
        base.Update();
    }
}
