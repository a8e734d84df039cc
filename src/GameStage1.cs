/*
 * Sets up the first stage when the scene starts. After base setup and the inherited
 * setupStageValuesWithStageID, Start registers five enemy lists under numbers 1 to 3, then one
 * boss under number 3. A single quest check drives both enemy level and boss choice. While
 * Quest-96716 is active and its Littlehoof counter is below its maximum, every wave enemy is level
 * 6 and the Manticore boss gives way to a level-10 Minotaur boss with the Littlehoof preset.
 * Otherwise the waves and the Manticore are level 1.
 */
using UnityEngine;
using PixelCrushers.QuestMachine;
using System.Collections.Generic;

#pragma warning disable 108

/// <summary>
/// Stage scene subclass that overrides only Start; kill rewards and per-frame updates keep the base
/// behavior unchanged.
/// </summary>
public class GameStage1 : GameStageScene {
    
    public GameStage1 ()
    {
        
    }

    /// <summary>
    /// base.Start runs first, ahead of every use of the inherited player member. The quest flag
    /// below needs the instance to exist, be Active and have its Littlehoof counter under its
    /// maximum. The &amp;&amp; chain short-circuits, so GetState and GetCounter are never reached
    /// on a null instance.
    /// </summary>
    protected override void Start ()
    {
        base.Start ();

        // Monster Boss Baby Quest Status
        bool shouldDoQuestHackStuffForLittlehoof = (QuestMachine.GetQuestInstance ("Quest-96716") != null && QuestMachine.GetQuestInstance ("Quest-96716").GetState () == QuestState.Active && QuestMachine.GetQuestInstance ("Quest-96716").GetCounter ("Littlehoof").currentValue < QuestMachine.GetQuestInstance ("Quest-96716").GetCounter ("Littlehoof").maxValue);

        player.rotateToFaceLocation (new Vector3 (1, 0f, 0.5f));

        string stageID = GameStageInfoManager.gameStageOneID;

        // Record setup goes through the inherited helper, given only the ID, whereas stage 09 does
        // its record lookup inline.
        setupStageValuesWithStageID (stageID);

        // Level 1 normally. Under the Littlehoof flag it becomes 6 for every wave entry, and the
        // replacement boss gets 6 + 4 = 10.
        int enemyLevel = 1;

        if(shouldDoQuestHackStuffForLittlehoof){
            enemyLevel = 6;
        }

        //Battle Area 1
        
        List <GameStageBattleAreaEnemyInfo> wave1 = new List<GameStageBattleAreaEnemyInfo> ();

        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;

            // This Troll gets 3, the only literal above 1 among the entries that pass a plain
            // number.
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 3);
            
            wave1.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 1);
            
            wave1.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;

            // With one pass, i is 0, so 1 + (0 % 2) gives 1. A second pass would give 2.
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 1 + (i % 2));
            
            wave1.Add (battleAreaEnemyInfo);
            
        }
        
        // First of five lists, and the only one under number 1.
        addEnemyWaveToAppearAtBattleAreaNumber (wave1, 1);
        
        //Battle Area 2
        
        List <GameStageBattleAreaEnemyInfo> wave2 = new List<GameStageBattleAreaEnemyInfo> ();
        
        for (int i = 0; i < 2; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
            
            // Two passes read indexes 0 and 1, so the Trolls get 2 and 3.
            int[] battleAreaNumberArray = new int[]{2, 3, 5};

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);
            
            wave2.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;

            // One pass reads index 0, giving 1.
            int[] battleAreaNumberArray = new int[]{1, 4};

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray[i]);
            
            wave2.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 1);
            
            wave2.Add (battleAreaEnemyInfo);
            
        }
        
        // Waves 2 and 3 both go under number 2.
        addEnemyWaveToAppearAtBattleAreaNumber (wave2, 2);
        
        //Battle Area 3
        
        List <GameStageBattleAreaEnemyInfo> wave3 = new List<GameStageBattleAreaEnemyInfo> ();
        
        for (int i = 0; i < 2; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
            
            // Two passes give the Trolls 2 and 3.
            int[] battleAreaNumberArray = new int[]{2, 3, 5};

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);
            
            wave3.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, 1);
            
            wave3.Add (battleAreaEnemyInfo);
            
        }
        
        addEnemyWaveToAppearAtBattleAreaNumber (wave3, 2);
        
        //Battle Area 4
        
        List <GameStageBattleAreaEnemyInfo> wave4 = new List<GameStageBattleAreaEnemyInfo> ();
        
        for (int i = 0; i < 2; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
            
            // Two passes give the Trolls 2 and 3.
            int[] battleAreaNumberArray = new int[]{2, 3, 3};

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);
            
            wave4.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            
            int[] battleAreaNumberArray = new int[]{1, 1};
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);
            
            wave4.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            
            int[] battleAreaNumberArray = new int[]{1, 2};

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);
            
            wave4.Add (battleAreaEnemyInfo);
            
        }
        
        // Waves 4 and 5 share number 3, the same number the boss is registered under.
        addEnemyWaveToAppearAtBattleAreaNumber (wave4, 3);

        //Battle Area 5
        
        List <GameStageBattleAreaEnemyInfo> wave5 = new List<GameStageBattleAreaEnemyInfo> ();
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
            
            // One pass reads index 0, giving 2.
            int[] battleAreaNumberArray = new int[]{2, 3, 5};

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);
            
            wave5.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 2; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            
            // Two passes read both entries, so each Minataur gets 1.
            int[] battleAreaNumberArray = new int[]{1, 1};
            
            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);
            
            wave5.Add (battleAreaEnemyInfo);
            
        }
        
        for (int i = 0; i < 1; i++) {
            
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            
            int[] battleAreaNumberArray = new int[]{1, 2};

            GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, enemyLevel, battleAreaNumberArray [i]);
            
            wave5.Add (battleAreaEnemyInfo);
            
        }
        
        addEnemyWaveToAppearAtBattleAreaNumber (wave5, 3);
        
        GameStageBattleAreaEnemyInfo boss;
        // Default boss: a Manticore at the wave level, with 1 as the fourth argument.
        boss = boss = new GameStageBattleAreaEnemyInfo (this, GameStageMonsterType.kGameStageMonsterTypeManticoreBoss, enemyLevel, 1);

        if (shouldDoQuestHackStuffForLittlehoof == true) {
            
            // Only under the flag: a Minotaur boss four levels above the waves (10) replaces the
            // Manticore entry.
            boss = new GameStageBattleAreaEnemyInfo (this, GameStageMonsterType.kGameStageMonsterTypeMinotaurBoss, enemyLevel + 4, 1);
            // The constructed monsterObj must carry a MonsterMinotaurBoss component. GetComponent
            // otherwise returns null and this assignment throws NullReferenceException.
            boss.monsterObj.GetComponent<MonsterMinotaurBoss>().preset = MonsterMinotaurBoss.Preset.Littlehoof;

        }

        // One boss entry, registered after all five waves, under number 3 with 2 as the last
        // argument.
        addBossToAppearAtBattleAreaNumber (boss, 3, 2);

    }

}
