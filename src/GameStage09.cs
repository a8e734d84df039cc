/*
 * Sets up the ninth stage's encounters when the scene starts, and adds a quest-gated loot drop on
 * kills. Start first picks the stage record: the saved completion at the current difficulty, or a
 * fresh record from the manager. It resets that record, then builds thirteen enemy lists at a
 * fixed level of 9 and hands each to addEnemyWaveToAppearAtBattleAreaNumber with a number from 1
 * to 5, with two or three lists per number. A boss entry is registered last under number 5: a
 * Hydra boss normally, or a level-13 Golem boss with the Dhaungahk preset while that quest counter
 * is still short of its maximum. manageRewardsForKillingMonster grants base rewards, then may
 * spawn a Lost Gold collectable where the monster fell while
 * QuestSystemManager.CheckQuestActivation reports true for another quest.
 */
using UnityEngine;
using PixelCrushers.QuestMachine;
using System.Collections.Generic;

#pragma warning disable 108

/// <summary>
/// Stage scene subclass. All encounter setup lives in Start, the one gameplay addition over the
/// base class is the extra drop in manageRewardsForKillingMonster, and Update adds nothing.
/// </summary>
public class GameStage09 : GameStageScene {

    public GameStage09 ()
    {

    }

    /// <summary>
    /// Unity calls Start once before the first frame. base.Start runs before anything else here,
    /// ahead of every use of the inherited player and gameStageInfo members below.
    /// </summary>
    protected override void Start ()
    {
        base.Start ();

        Debug.Log ("The Mines has started");

        // True only when the quest instance exists and its Dhaungahk counter is still below its
        // maximum. The && short-circuits, so GetCounter is never reached on a null instance. Only
        // existence and the counter are tested here, not the quest state. The flag is read once,
        // at the boss step at the end of Start.
        bool shouldDoQuestHackStuffForDhaungahk = (QuestMachine.GetQuestInstance ("Quest-155902") != null && QuestMachine.GetQuestInstance ("Quest-155902").GetCounter("Dhaungahk").currentValue < QuestMachine.GetQuestInstance ("Quest-155902").GetCounter("Dhaungahk").maxValue);

        player.rotateToFaceLocation (new Vector3 (-1, 0f, -0.2f));

        // The same ID feeds both the completion check and whichever record lookup the branch below
        // picks.
        string stageID = GameStageInfoManager.gameStageNineID;

        GameDifficultyMode gameDifficultyMode = getStageDifficultyMode ();

        // The ID and difficulty passed here are the same pair used for the saved-record lookup in
        // the next branch, so a passing check and the record fetched agree.
        bool playerHasCompletedStage = player.characterInfoSave.hasPlayerCompletedGameStage (stageID, gameDifficultyMode);

        if (playerHasCompletedStage == true) {
            // Reuses the player's saved record for this stage and difficulty instead of a fresh
            // one from the manager.
            gameStageInfo = player.characterInfoSave.getCompletedGameStageWithID (stageID, gameDifficultyMode);
                
        } else {
            gameStageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID (stageID);
            // The manager lookup takes only the ID, so the difficulty chosen above is written onto
            // the record here. The saved branch skips this step because its lookup was keyed with
            // the difficulty already.
            gameStageInfo.stageDifficultyMode = gameDifficultyMode;
        }

        // Runs after either branch, so a reused saved record and a fresh one get the same reset.
        // It has to follow the assignment so that it acts on the record just chosen.
        gameStageInfo.resetGameStageInfoPropertiesToDefault ();

        // One level shared by every wave entry and the default Hydra boss. The Golem replacement
        // adds 4 to it (9 + 4 = 13).
        int enemyLevel = 9;

        //Battle Area 1

        List <GameStageBattleAreaEnemyInfo> wave1 = new List<GameStageBattleAreaEnemyInfo> ();

        for (int i = 0; i < 1; i++) {

            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;

            // Blocks with battleAreaNumberArray index it with the loop counter, so the array must
            // hold at least as many entries as there are passes, or IndexOutOfRangeException is
            // thrown. Here one pass reads index 0 and the Dark Knight gets 2.
            int[] battleAreaNumberArray = new int[]{2, 8};

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);

            wave1.Add (battleAreaEnemyInfo);

        }

        // Two passes add two separate entry objects with identical arguments.
        for (int i = 0; i < 2; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 1);
            
            wave1.Add (battleAreaEnemyInfo);
            
        }

        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 1);
            
            wave1.Add (battleAreaEnemyInfo);
            
        }
        
        // Wave 1 holds four entries (a Dark Knight with 2, plus two Lava Leapers and a Minataur
        // with 1) under number 1. Wave 2 also uses 1, so the Battle Area headings count waves, not
        // the number passed here.
        addEnemyWaveToAppearAtBattleAreaNumber (wave1, 1);

        //Battle Area 2
        
        List <GameStageBattleAreaEnemyInfo> wave2 = new List<GameStageBattleAreaEnemyInfo> ();

        for (int i = 0; i < 1; i++) {

            // One pass reads index 0, so this Dark Knight gets 1.
            int[] battleAreaNumberArray = new int[]{1, 8};

            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);
            
            wave2.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 1);
            
            wave2.Add (battleAreaEnemyInfo);
            
        }

        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 1);
            // The only strength override in this stage. It is set on the info object before it
            // joins the list, while every other entry keeps whatever the constructor assigns.
            battleAreaEnemyInfo.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
            wave2.Add (battleAreaEnemyInfo);
            
        }
        
        // Second and last list under number 1: a Dark Knight, a Minataur and the strong Jungle
        // Troll.
        addEnemyWaveToAppearAtBattleAreaNumber (wave2, 1);

        //Battle Area 3

        List <GameStageBattleAreaEnemyInfo> wave3 = new List<GameStageBattleAreaEnemyInfo> ();
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;

            // One pass reads index 0, giving 4.
            int[] battleAreaNumberArray = new int[]{4, 8};

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);
            
            wave3.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 2; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 1);

            wave3.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 1);

            wave3.Add (battleAreaEnemyInfo);
            
        }

        // Four entries (a Dark Knight with 4, two Lava Leapers and a Magic Tortoise) make the
        // first of three lists under number 2.
        addEnemyWaveToAppearAtBattleAreaNumber (wave3, 2);

        //Battle Area 4

        List <GameStageBattleAreaEnemyInfo> wave4 = new List<GameStageBattleAreaEnemyInfo> ();
        
        for (int i = 0; i < 2; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;

            // Both entries are read across two passes, so each Minataur gets 1.
            int[] battleAreaNumberArray = new int[]{1, 1};

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);

            wave4.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 1);

            wave4.Add (battleAreaEnemyInfo);
            
        }

        // Two Minataurs and a Lava Leaper form the second list under number 2.
        addEnemyWaveToAppearAtBattleAreaNumber (wave4, 2);

        //Battle Area 5
        
        List <GameStageBattleAreaEnemyInfo> wave5 = new List<GameStageBattleAreaEnemyInfo> ();
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;

            // One pass reads index 0, giving 2.
            int[] battleAreaNumberArray = new int[]{2, 2, 4};

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);

            wave5.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 1; i++) {

            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 1);

            wave5.Add (battleAreaEnemyInfo);
            
        }

        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 1);

            wave5.Add (battleAreaEnemyInfo);
            
        }

        // A Dark Knight, a Minataur and a Jungle Troll make the third and last list under number
        // 2.
        addEnemyWaveToAppearAtBattleAreaNumber (wave5, 2);

        //Battle Area 6
        
        List <GameStageBattleAreaEnemyInfo> wave6 = new List<GameStageBattleAreaEnemyInfo> ();
        
        for (int i = 0; i < 2; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;

            // Two passes give the Dark Knights 1 and 4, in that order.
            int[] battleAreaNumberArray = new int[]{1, 4};

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);

            wave6.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 1);

            wave6.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;

            // One pass reads index 0, so the Magic Tortoise gets 1.
            int[] battleAreaNumberArray = new int[]{1, 2};

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);

            wave6.Add (battleAreaEnemyInfo);
            
        }

        // Four entries, the first of three lists under number 3.
        addEnemyWaveToAppearAtBattleAreaNumber (wave6, 3);

        //Battle Area 7

        List <GameStageBattleAreaEnemyInfo> wave7 = new List<GameStageBattleAreaEnemyInfo> ();
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;

            // One pass reads index 0, giving 1.
            int[] battleAreaNumberArray = new int[]{1, 4, 8};

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);

            wave7.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 1);

            wave7.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;

            // One pass reads index 0, giving 2.
            int[] battleAreaNumberArray = new int[]{2, 2};

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);

            wave7.Add (battleAreaEnemyInfo);
            
        }

        // Three entries, the second list under number 3.
        addEnemyWaveToAppearAtBattleAreaNumber (wave7, 3);

        //Battle Area 8
        
        List <GameStageBattleAreaEnemyInfo> wave8 = new List<GameStageBattleAreaEnemyInfo> ();
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;

            // One pass reads index 0, giving 1.
            int[] battleAreaNumberArray = new int[]{1, 1, 4, 8};

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);

            wave8.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 1);

            wave8.Add (battleAreaEnemyInfo);
            
        }

        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;

            // One pass reads index 0, giving 1.
            int[] battleAreaNumberArray = new int[]{1, 2};

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);

            wave8.Add (battleAreaEnemyInfo);
            
        }

        // Dark Knight, Jungle Troll and Magic Tortoise, the third list under number 3.
        addEnemyWaveToAppearAtBattleAreaNumber (wave8, 3);

        //Battle Area 9

        List <GameStageBattleAreaEnemyInfo> wave9 = new List<GameStageBattleAreaEnemyInfo> ();
        
        for (int i = 0; i < 2; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;

            // Two passes give the Dark Knights 2 and 4.
            int[] battleAreaNumberArray = new int[]{2, 4, 8};

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);

            wave9.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 1);

            wave9.Add (battleAreaEnemyInfo);
            
        }

        // Three entries, the first list under number 4.
        addEnemyWaveToAppearAtBattleAreaNumber (wave9, 4);

        //Battle Area 10
        
        List <GameStageBattleAreaEnemyInfo> wave10 = new List<GameStageBattleAreaEnemyInfo> ();
        
        for (int i = 0; i < 2; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            
            // No array in this block, so both Dark Knights get the literal 1.
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 1);

            wave10.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 2; i++) {

            // Two passes read both entries, so each Troll gets 1.
            int[] battleAreaNumberArray = new int[]{1, 1};

            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);
            
            wave10.Add (battleAreaEnemyInfo);
            
        }

        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;

            // One pass reads index 0, giving 1.
            int[] battleAreaNumberArray = new int[]{1, 1};

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);

            wave10.Add (battleAreaEnemyInfo);
            
        }

        // Five entries, tied with wave 13 as the largest lists. This is the second list under
        // number 4.
        addEnemyWaveToAppearAtBattleAreaNumber (wave10, 4);

        //Battle Area 11
        
        List <GameStageBattleAreaEnemyInfo> wave11 = new List<GameStageBattleAreaEnemyInfo> ();
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 1);

            wave11.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 2; i++) {

            // Two passes give the Lava Leapers 2 and 3.
            int[] battleAreaNumberArray = new int[]{2, 3, 5};

            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);
            
            wave11.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;

            int[] battleAreaNumberArray = new int[]{1, 1};
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);
            
            wave11.Add (battleAreaEnemyInfo);
            
        }
        
        // Four entries, the last list under number 4.
        addEnemyWaveToAppearAtBattleAreaNumber (wave11, 4);

        //Battle Area 12
        
        List <GameStageBattleAreaEnemyInfo> wave12 = new List<GameStageBattleAreaEnemyInfo> ();
        
        for (int i = 0; i < 2; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;

            // Two passes give the Dark Knights 2 and 4, the same split as wave 9.
            int[] battleAreaNumberArray = new int[]{2, 4, 8};

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray[i]);

            wave12.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 1);

            wave12.Add (battleAreaEnemyInfo);
            
        }

        // Wave 12 repeats wave 9's composition and starts number 5.
        addEnemyWaveToAppearAtBattleAreaNumber (wave12, 5);

        //Battle Area 13
        
        List <GameStageBattleAreaEnemyInfo> wave13 = new List<GameStageBattleAreaEnemyInfo> ();
        
        for (int i = 0; i < 2; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 1);

            wave13.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 2; i++) {
            
            int[] battleAreaNumberArray = new int[]{1, 1};

            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);
            
            wave13.Add (battleAreaEnemyInfo);
            
        }

        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;

            int[] battleAreaNumberArray = new int[]{1, 1};

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);

            wave13.Add (battleAreaEnemyInfo);
            
        }

        // Wave 13 repeats wave 10's composition (two Dark Knights, two Trolls and a Minataur, all
        // with 1) under number 5, the highest number any wave uses.
        addEnemyWaveToAppearAtBattleAreaNumber (wave13, 5);

        // Default boss: a Hydra at the wave level, with 3 as the fourth argument.
        GameStageBattleAreaEnemyInfo boss = new GameStageBattleAreaEnemyInfo (this, GameStageMonsterType.kGameStageMonsterTypeHydraBoss, enemyLevel, 3);

        // The variable is only reassigned when the flag is true, so exactly one boss entry reaches
        // addBossToAppearAtBattleAreaNumber.
        if (shouldDoQuestHackStuffForDhaungahk == true) {

            // Golem boss at four levels above the waves (13), with 2 as the fourth argument.
            boss = new GameStageBattleAreaEnemyInfo (this, GameStageMonsterType.kGameStageMonsterTypeGolemBoss, enemyLevel + 4, 2);
            // monsterObj is read right after construction, so the constructed object must carry a
            // MonsterGolemBoss component. Unity's GetComponent otherwise yields null and this
            // assignment throws NullReferenceException.
            boss.monsterObj.GetComponent<MonsterGolemBoss>().preset = MonsterGolemBoss.Preset.Dhaungahk;

        }

        // Registered after all thirteen waves, under number 5 with 2 as the last argument,
        // whichever boss was chosen.
        addBossToAppearAtBattleAreaNumber (boss, 5, 2);

    }

    public override void manageRewardsForKillingMonster (Monster mon) {
        
        // Base rewards are granted first on every kill, so the quest drop below adds to the normal
        // rewards rather than replacing them.
        base.manageRewardsForKillingMonster (mon);
        
        // When this check returns false, the kill gets base rewards only and no roll is made.
        if (QuestSystemManager.CheckQuestActivation ("Quest-131334") == true) {

            // One roll per qualifying kill, with 75 passed as the chance out of 100.
            bool monsterShouldHaveDroppedLostGold = getSuccessResultFromChanceOutOf100 (75);

            if (monsterShouldHaveDroppedLostGold == true) {
                
                // The drop spawns at the center of the monster's physics body, not at its
                // transform origin.
                Vector3 monsterLocation = mon.getLocationFromPhysicsBodyCenter ();

                Vector3 monsterRotation = mon.transform.rotation.eulerAngles;

                // Instantiate returns Object, hence the cast. The cast throws InvalidCastException
                // if the referenced prefab is not a GameObject.
                GameObject lostGoldCollectableObj = (GameObject)GameObject.Instantiate (generalVFXPrefabRefs.lostGoldDropCollectable);

                lostGoldCollectableObj.transform.position = monsterLocation;
                // Converting the monster's rotation to Euler angles and back gives the drop the
                // same facing as the monster.
                lostGoldCollectableObj.transform.rotation = Quaternion.Euler (monsterRotation);
                // The prefab root must carry LostGoldDropCollectable, or GetComponent returns null
                // and this call throws. The stage passes itself along with the label.
                lostGoldCollectableObj.GetComponent<LostGoldDropCollectable> ().setDropCollectableText ("Lost Gold", this);

            }        

        }
        
    }

    /// <summary>
    /// Only forwards to the base per-frame logic; this stage adds no per-frame behavior.
    /// </summary>
    protected override void Update ()
    {
        base.Update ();


    }

}
