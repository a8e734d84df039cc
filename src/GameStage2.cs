/*
 * Sets up the Transcending Glades stage when its scene starts. It picks the stage record for the
 * current difficulty, then queues enemy waves for battle areas 1 to 5 and a boss. One flag, read
 * once at start from quest "Quest-96716", changes the whole run. While that quest is active and
 * its "Zunkan" counter is below its maximum, monsters use level 7 instead of 2, wave 5b gets one
 * more minotaur, and the hydra boss is swapped for a minotaur boss with the Zunkan preset that
 * appears in an earlier area. On a kill, a minotaur can also drop a collectable while quest
 * "Quest-117044" passes its activation check.
 */
using UnityEngine;
using System.Collections.Generic;
using PixelCrushers.QuestMachine;

public class GameStage2 : GameStageScene
{
    /// <summary>
    /// Holds no setup; the stage is built in Start.
    /// </summary>
    public GameStage2()
    {
        
    }

    protected override void Start()
    {
        // base.Start() runs before anything else, so every use of player, gameStageInfo and the
        // wave helpers below comes after the shared scene setup.
        base.Start();

        Debug.Log("Transcending Glades has started");

        // True only when the quest instance exists, is Active, and its Zunkan counter's
        // currentValue is below maxValue. Because && short-circuits, a missing instance stops the
        // check before GetState is called. A counter at 2 of 3 gives true; at 3 of 3 it gives
        // false. The flag is read once here, so a quest change later in the stage leaves the waves
        // already built unchanged.
        bool isZunkanActive = QuestMachine.GetQuestInstance("Quest-96716") != null && QuestMachine.GetQuestInstance("Quest-96716").GetState() == PixelCrushers.QuestMachine.QuestState.Active && QuestMachine.GetQuestInstance("Quest-96716").GetCounter("Zunkan").currentValue < QuestMachine.GetQuestInstance("Quest-96716").GetCounter("Zunkan").maxValue;

        player.rotateToFaceLocation(new Vector3(-0.2f, 0f, -1f));

        //Make sure to load player info for this specific game stage etc from this scene
        string gameStageID = GameStageInfoManager.gameStageTwoID;
        GameDifficultyMode currentGameDifficulty = getStageDifficultyMode();
        // Completion is looked up by stage ID and difficulty together, so finishing this stage on
        // one difficulty does not count for another.
        bool playerHasCompletedStageAlready = player.characterInfoSave.hasPlayerCompletedGameStage(gameStageID, currentGameDifficulty);
        if (playerHasCompletedStageAlready)
        {
            // Reuses the record saved when the stage was completed at this difficulty.
            gameStageInfo = player.characterInfoSave.getCompletedGameStageWithID(gameStageID, currentGameDifficulty);
        }
        else
        {
            // Fresh record from the manager, which is looked up by stage ID alone, so its
            // difficulty is set on the next line.
            gameStageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID(gameStageID);
            gameStageInfo.stageDifficultyMode = currentGameDifficulty;
        }
        // Runs on whichever record was chosen, the saved one included, so each run starts from
        // default property values.
        gameStageInfo.resetGameStageInfoPropertiesToDefault();

        // Level 2 in a normal run and 7 while the Zunkan quest is active. Every wave entry below
        // uses this value, and the boss adds 1 or 2 to it.
        int monsterLevel = 2;
        if(isZunkanActive){
            monsterLevel = 7;
        }

        // Each wave is a list of entry infos built by counting loops. A loop's bound is how many
        // of that monster type the wave gets, and the last constructor argument comes from a
        // literal or an enemyLevels array. Wave 1 holds two trolls, one minotaur and one tortoise,
        // and goes to battle area 1.
        List<GameStageBattleAreaEnemyInfo> enemyWave1Info = new List<GameStageBattleAreaEnemyInfo>();
        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeTroll;
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, 3);
            enemyWave1Info.Add(monInfo);
        }
        for (int i = 0; i < 1; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, 1);
            enemyWave1Info.Add(monInfo);
        }
        for (int i = 0; i < 1; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            // The loop runs once, so i is 0 and 1 + 0 % 2 gives 1.
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, 1 + i % 2);
            enemyWave1Info.Add(monInfo);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemyWave1Info, 1);
        // Wave 2 also goes to area 1 and holds one troll and one tortoise.
        List<GameStageBattleAreaEnemyInfo> enemyWave2Info = new List<GameStageBattleAreaEnemyInfo>();
        for (int i = 0; i < 1; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeTroll;
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, 3);
            enemyWave2Info.Add(monInfo);
        }
        // With a bound of 0 the body never runs, so wave 2 has no minotaur.
        for (int i = 0; i < 0; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, 1);
            enemyWave2Info.Add(monInfo);
        }
        for (int i = 0; i < 1; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, 1);
            enemyWave2Info.Add(monInfo);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemyWave2Info, 1);
        // Wave 3 goes to area 2. Its troll loop runs twice, so it reads only indices 0 and 1 of
        // {2, 3, 5}, giving 2 and 3, and the 5 is never read. Raising any loop bound past its
        // array's length throws IndexOutOfRangeException.
        List<GameStageBattleAreaEnemyInfo> enemyWave3Info = new List<GameStageBattleAreaEnemyInfo>();
        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeTroll;
            int[] enemyLevels = { 2, 3, 5 };
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave3Info.Add(monInfo);
        }
        for (int i = 0; i < 1; i++)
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
        addEnemyWaveToAppearAtBattleAreaNumber(enemyWave3Info, 2);
        // Wave 3b is a second wave for area 2. Its troll loop is the only one in this stage that
        // reads all three values 2, 3 and 5.
        List<GameStageBattleAreaEnemyInfo> enemyWave3bInfo = new List<GameStageBattleAreaEnemyInfo>();
        for (int i = 0; i < 3; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeTroll;
            int[] enemyLevels = { 2, 3, 5 };
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave3bInfo.Add(monInfo);
        }
        for (int i = 0; i < 1; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, 1);
            enemyWave3bInfo.Add(monInfo);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemyWave3bInfo, 2);
        // Wave 4 goes to area 3. The trolls get 2 and 3, and the single minotaur and tortoise each
        // read index 0, giving 1 and 1.
        List<GameStageBattleAreaEnemyInfo> enemyWave4Info = new List<GameStageBattleAreaEnemyInfo>();
        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeTroll;
            int[] enemyLevels = { 2, 3, 3 };
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave4Info.Add(monInfo);
        }
        for (int i = 0; i < 1; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            int[] enemyLevels = { 1, 1 };
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave4Info.Add(monInfo);
        }
        for (int i = 0; i < 1; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            int[] enemyLevels = { 1, 2 };
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave4Info.Add(monInfo);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemyWave4Info, 3);
        // Wave 5 goes to area 4 and has no tortoise: two trolls and one minotaur.
        List<GameStageBattleAreaEnemyInfo> enemyWave5Info = new List<GameStageBattleAreaEnemyInfo>();
        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeTroll;
            int[] enemyLevels = { 2, 3, 5 };
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave5Info.Add(monInfo);
        }
        for (int i = 0; i < 1; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            int[] enemyLevels = { 1, 1, 1 };
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave5Info.Add(monInfo);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemyWave5Info, 4);
        // Wave 5b is a second wave for area 4. The tortoise reads index 0 of {2, 1, 1}, so its
        // last argument is 2.
        List<GameStageBattleAreaEnemyInfo> enemyWave5bInfo = new List<GameStageBattleAreaEnemyInfo>();
        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeTroll;
            int[] enemyLevels = { 2, 3, 5 };
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave5bInfo.Add(monInfo);
        }
        for (int i = 0; i < 1; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            int[] enemyLevels = { 1, 1, 1 };
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave5bInfo.Add(monInfo);
        }
        for (int i = 0; i < 1; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            int[] enemyLevels = { 2, 1, 1 };
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave5bInfo.Add(monInfo);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemyWave5bInfo, 4);
        // While the Zunkan quest is active, one more minotaur entry, with last argument 1, is
        // appended to the wave 5b list.
        if (isZunkanActive)
        {
            for (int i = 0; i < 1; i++)
            {
                GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
                int[] enemyLevels = { 1, 1, 1 };
                GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
                enemyWave5bInfo.Add(monInfo);
            }
        }
        // Wave 6 is the only wave for area 5: trolls 2 and 3, one minotaur with 1, and one
        // tortoise with 2.
        List<GameStageBattleAreaEnemyInfo> enemyWave6Info = new List<GameStageBattleAreaEnemyInfo>();
        for (int i = 0; i < 2; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeTroll;
            int[] enemyLevels = { 2, 3, 5 };
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave6Info.Add(monInfo);
        }
        for (int i = 0; i < 1; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            int[] enemyLevels = { 1, 1, 1 };
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave6Info.Add(monInfo);
        }
        for (int i = 0; i < 1; i++)
        {
            GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            int[] enemyLevels = { 2, 1, 1 };
            GameStageBattleAreaEnemyInfo monInfo = new GameStageBattleAreaEnemyInfo(this, monType, monsterLevel, enemyLevels[i]);
            enemyWave6Info.Add(monInfo);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemyWave6Info, 5);
        // The default boss is the hydra, one level above the waves, so level 3 in a normal run. It
        // goes in area 5 with a waves-after-clearing value of 1.
        GameStageBattleAreaEnemyInfo bossInfo = new GameStageBattleAreaEnemyInfo(this, GameStageMonsterType.kGameStageMonsterTypeHydraBoss, monsterLevel + 1, 1);
        int bossAreaStartsAt = 5;
        int bossAreaStartsNumberOfWavesAfterClearingWave = 1;
        if (isZunkanActive)
        {
            // In the Zunkan run the hydra info is replaced by a minotaur boss at 7 + 2 = 9. Its
            // MonsterMinotaurBoss component is set to the Zunkan preset through the monsterObj the
            // info holds, and it is placed in area 4 with a waves-after-clearing value of 3
            // instead of 1.
            bossInfo = new GameStageBattleAreaEnemyInfo(this, GameStageMonsterType.kGameStageMonsterTypeMinotaurBoss, monsterLevel + 2, 1);
            bossInfo.monsterObj.GetComponent<MonsterMinotaurBoss>().preset = MonsterMinotaurBoss.Preset.Zunkan;
            bossAreaStartsAt = 4;
            bossAreaStartsNumberOfWavesAfterClearingWave = 3;
        }
        // Called once, with whichever boss, area and wave count the quest flag selected.
        addBossToAppearAtBattleAreaNumber(bossInfo, bossAreaStartsAt, bossAreaStartsNumberOfWavesAfterClearingWave);
    }


    // Managers rewards
    public override void manageRewardsForKillingMonster(Monster mon)
    {
        // Base rewards are handled first, and the quest drop below is added on top of them.
        base.manageRewardsForKillingMonster(mon);

        // Only a monster carrying a MonsterMinataur component counts, and only while Quest-117044
        // passes QuestSystemManager's activation check.
        if (mon.GetComponent<MonsterMinataur>() && QuestSystemManager.CheckQuestActivation("Quest-117044"))
        {
            // Passes a chance of 100 out of 100 to the inherited roll helper.
            bool dropJewels = getSuccessResultFromChanceOutOf100(100f);
            if (dropJewels)
            {
                // The drop spawns at the monster's physics body center and takes the monster's
                // current rotation, rebuilt from its Euler angles.
                Vector3 npcPosition = mon.getLocationFromPhysicsBodyCenter();
                Vector3 npcRotationEulerAngle = mon.transform.rotation.eulerAngles;
                GameObject keyDrop = Instantiate(generalVFXPrefabRefs.stolenJewelsDropCollectable);
                keyDrop.transform.position = npcPosition;
                keyDrop.transform.rotation = Quaternion.Euler(npcRotationEulerAngle);
                // Labels the collectable Stolen Heirloom and passes this stage as the second
                // argument.
                keyDrop.GetComponent<StolenJewelsDropCollectable>().setDropCollectableText("Stolen Heirloom", this);
            }
        }
    }


    

    protected override void Update()
    {
        // This stage adds no per-frame work; only the base Update runs.
        base.Update();

    }
}
