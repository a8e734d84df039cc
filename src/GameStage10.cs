/*
 * Sets up stage ten when its scene starts. After the base scene has started, it turns the player
 * to face a fixed direction. It then picks the stage info record: the saved completed one for this
 * difficulty, or a fresh one from the stage manager, and resets it. Next it decides from one quest
 * counter whether a harder variant applies. Finally it builds fifteen enemy waves and one Wolf
 * Boss, registering each through the inherited methods against battle area numbers.
 */
using UnityEngine;
using System.Collections.Generic;
using PixelCrushers.QuestMachine;

/// <summary>
/// Stage scene that overrides only Start and Update. It works through inherited members: player,
/// gameStageInfo, getStageDifficultyMode and the two add methods that register waves and the boss.
/// </summary>
public class GameStage10 : GameStageScene
{
    /// <summary>
    /// Builds all of this stage's state in one pass. Every wave and the boss are registered here,
    /// before the first frame's Update. Each wave list is a fresh local, so no descriptor is shared
    /// between waves.
    /// </summary>
    protected override void Start ()
    {
        // The base start runs first. The code below reads player and calls inherited helpers, and
        // uses whatever state the base start leaves behind.
        base.Start ();

        // True only when quest "Quest-82506" exists and its counter 0 is below its max. For
        // example, a counter at 2 of 3 gives true, and 3 of 3 gives false. The && short-circuits,
        // so a missing quest gives false before GetCounter is reached. The instance is fetched
        // three times rather than held in a local.
        bool spawnDarkKnightHunt = QuestMachine.GetQuestInstance ("Quest-82506") != null && QuestMachine.GetQuestInstance ("Quest-82506").GetCounter (0).currentValue < QuestMachine.GetQuestInstance ("Quest-82506").GetCounter (0).maxValue;

        // Turns the player toward the direction (-0.5, 0, -1) on the ground plane before any enemy
        // is set up.
        player.rotateToFaceLocation (new Vector3 (-0.5f, 0f, -1f));

        // Both the saved-record lookup and the manager lookup below use this ID.
        string gameStageID = GameStageInfoManager.gameStageTenID;
        GameDifficultyMode gameDifficultyMode = getStageDifficultyMode ();
        // The check takes both the ID and the difficulty mode, so a stage finished on one mode
        // does not count for another.
        bool gameStageCompleted = player.characterInfoSave.hasPlayerCompletedGameStage (gameStageID, gameDifficultyMode);

        if (gameStageCompleted) {
            // A completed run reuses the record kept in the player's save for this ID and mode, so
            // gameStageInfo points at saved data.
            gameStageInfo = player.characterInfoSave.getCompletedGameStageWithID (gameStageID, gameDifficultyMode);
        } else {
            // A fresh record comes from the shared manager. Unlike the saved record, it needs its
            // difficulty mode set by hand on the next line.
            gameStageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID (gameStageID);
            gameStageInfo.stageDifficultyMode = gameDifficultyMode;
        }

        // This runs after both branches. Whichever record was chosen, saved or fresh, is reset
        // before any wave is added to the stage.
        gameStageInfo.resetGameStageInfoPropertiesToDefault ();

        // The same modifier goes to every wave enemy. Normally it is 11; when the quest condition
        // holds it becomes 13. The boss adds 2, giving 13 or 15.
        int difficultyModifier = 11;

        if (spawnDarkKnightHunt) {
            difficultyModifier = 13;
        }

        // First wave, registered for battle area 1: two Dark Knights, one Lava Leaper and one
        // Minataur.
        List<GameStageBattleAreaEnemyInfo> waveTwoEnemies = new List<GameStageBattleAreaEnemyInfo> ();
        for (int i = 0; i < 2; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            // Each pass i passes spawnNumbersArray[i] as the last constructor argument, so pass 0
            // gets 1 and pass 1 gets 8. The loop bound, not the array length, decides how many
            // entries are read. A bound larger than the array throws IndexOutOfRangeException.
            int[] spawnNumbersArray = { 1, 8 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveTwoEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            // Types without an array take 1 as the last argument on every pass.
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, 1);
            waveTwoEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, 1);
            waveTwoEnemies.Add (enemyInfo);
        }

        // Each call adds one more wave for the given area number. Several calls below reuse the
        // same number.
        addEnemyWaveToAppearAtBattleAreaNumber (waveTwoEnemies, 1);

        List<GameStageBattleAreaEnemyInfo> waveFourEnemies = new List<GameStageBattleAreaEnemyInfo> ();
        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            // With a single pass, only index 0 is read, so this Dark Knight gets 4.
            int[] spawnNumbersArray = { 4, 8 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveFourEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 2; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, 1);
            waveFourEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, 1);
            waveFourEnemies.Add (enemyInfo);
        }

        // First of two waves registered for area 2: one Dark Knight, two Lava Leapers and one
        // Magic Tortoise.
        addEnemyWaveToAppearAtBattleAreaNumber (waveFourEnemies, 2);

        List<GameStageBattleAreaEnemyInfo> waveSixEnemies = new List<GameStageBattleAreaEnemyInfo> ();
        for (int i = 0; i < 2; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            // Both passes read 1, so the two Minataurs get the same last argument.
            int[] spawnNumbersArray = { 1, 1 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveSixEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, 1);
            waveSixEnemies.Add (enemyInfo);
        }

        // Second wave registered for area 2, holding two Minataurs and one Lava Leaper.
        addEnemyWaveToAppearAtBattleAreaNumber (waveSixEnemies, 2);

        List<GameStageBattleAreaEnemyInfo> waveEightEnemies = new List<GameStageBattleAreaEnemyInfo> ();
        for (int i = 0; i < 2; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            // Two passes read 1 and 4, one for each Dark Knight.
            int[] spawnNumbersArray = { 1, 4 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveEightEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, 1);
            waveEightEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            // One pass reads only index 0, so the Magic Tortoise gets 1.
            int[] spawnNumbersArray = { 1, 2 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveEightEnemies.Add (enemyInfo);
        }

        // Area 3 gets two Dark Knights (1 and 4), a Lava Leaper and a Magic Tortoise (1).
        addEnemyWaveToAppearAtBattleAreaNumber (waveEightEnemies, 3);

        // This wave repeats the area 3 wave's makeup: Dark Knights with 1 and 4, one Lava Leaper
        // and one Magic Tortoise with 1.
        List<GameStageBattleAreaEnemyInfo> waveOneHundredAndThreeEnemies = new List<GameStageBattleAreaEnemyInfo> ();
        for (int i = 0; i < 2; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            int[] spawnNumbersArray = { 1, 4 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveOneHundredAndThreeEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, 1);
            waveOneHundredAndThreeEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            int[] spawnNumbersArray = { 1, 2 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveOneHundredAndThreeEnemies.Add (enemyInfo);
        }

        // Registered under area number 103, as is the next wave. The number is passed through
        // unchanged.
        addEnemyWaveToAppearAtBattleAreaNumber (waveOneHundredAndThreeEnemies, 103);

        List<GameStageBattleAreaEnemyInfo> waveElevenEnemies = new List<GameStageBattleAreaEnemyInfo> ();
        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            // One pass reads only index 0, so this Dark Knight gets 1.
            int[] spawnNumbersArray = { 1, 4, 8 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveElevenEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, 1);
            waveElevenEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            // One pass reads 2 for the Magic Tortoise.
            int[] spawnNumbersArray = { 2, 2 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveElevenEnemies.Add (enemyInfo);
        }

        // Second wave for area 103: one Dark Knight (1), one Lava Leaper and one Magic Tortoise
        // (2).
        addEnemyWaveToAppearAtBattleAreaNumber (waveElevenEnemies, 103);

        List<GameStageBattleAreaEnemyInfo> waveThirteenEnemies = new List<GameStageBattleAreaEnemyInfo> ();
        for (int i = 0; i < 2; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            // Two passes read 2 and 4, one for each Dark Knight.
            int[] spawnNumbersArray = { 2, 4, 8 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveThirteenEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, 1);
            waveThirteenEnemies.Add (enemyInfo);
        }

        // First of two waves for area 4: two Dark Knights and a Lava Leaper.
        addEnemyWaveToAppearAtBattleAreaNumber (waveThirteenEnemies, 4);

        List<GameStageBattleAreaEnemyInfo> waveFifteenEnemies = new List<GameStageBattleAreaEnemyInfo> ();
        for (int i = 0; i < 2; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            // Both Dark Knights in this wave take a constant 1, with no array.
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, 1);
            waveFifteenEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 2; i++) {
            // Both passes read 7, so the two Trolls get the same last argument.
            int[] spawnNumbersArray = { 7, 7 };
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveFifteenEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            // One pass reads index 0, giving the Minataur 1.
            int[] spawnNumbersArray = { 1, 1 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveFifteenEnemies.Add (enemyInfo);
        }

        // Second wave for area 4, the largest so far at five enemies: two Dark Knights, two Trolls
        // and a Minataur.
        addEnemyWaveToAppearAtBattleAreaNumber (waveFifteenEnemies, 4);

        List<GameStageBattleAreaEnemyInfo> waveSeventeenEnemies = new List<GameStageBattleAreaEnemyInfo> ();
        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            // One pass gives this Dark Knight 1.
            int[] spawnNumbersArray = { 1, 4, 8 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveSeventeenEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 2; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, 1);
            waveSeventeenEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 2; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            // Two passes give the two Magic Tortoises 1 and 2.
            int[] spawnNumbersArray = { 1, 2 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveSeventeenEnemies.Add (enemyInfo);
        }

        // First wave for area 5: one Dark Knight, two Lava Leapers and two Magic Tortoises.
        addEnemyWaveToAppearAtBattleAreaNumber (waveSeventeenEnemies, 5);

        List<GameStageBattleAreaEnemyInfo> waveNineteenEnemies = new List<GameStageBattleAreaEnemyInfo> ();
        for (int i = 0; i < 2; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            // Two passes read only 1 and 4. The later entries of the array are not reached at this
            // bound.
            int[] spawnNumbersArray = { 1, 4, 4, 8 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveNineteenEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, 1);
            waveNineteenEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 2; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
            int[] spawnNumbersArray = { 1, 1 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveNineteenEnemies.Add (enemyInfo);
        }
        // Second wave for area 5: two Dark Knights, one Lava Leaper and two Minataurs with 1 each.
        addEnemyWaveToAppearAtBattleAreaNumber (waveNineteenEnemies, 5);

        List<GameStageBattleAreaEnemyInfo> waveTwentyOneEnemies = new List<GameStageBattleAreaEnemyInfo> ();
        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            // One pass reads 1.
            int[] spawnNumbersArray = { 1, 4, 8 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveTwentyOneEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 2; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, 1);
            waveTwentyOneEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 2; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            int[] spawnNumbersArray = { 1, 2 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveTwentyOneEnemies.Add (enemyInfo);
        }

        // The only wave for area 6, with the same makeup as the first area 5 wave.
        addEnemyWaveToAppearAtBattleAreaNumber (waveTwentyOneEnemies, 6);

        List<GameStageBattleAreaEnemyInfo> waveNoMonstersViewingHigherPlatformEnemies = new List<GameStageBattleAreaEnemyInfo> ();
        // The bound is 0, so the body never runs and no Dark Knight is added. The array is never
        // read, so its contents have no effect.
        for (int i = 0; i < 0; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            int[] spawnNumbersArray = { 1, 4, 8 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveNoMonstersViewingHigherPlatformEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, 1);
            waveNoMonstersViewingHigherPlatformEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 2; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, 1);
            // The strength is set on the descriptor after construction and before it joins the
            // list. Both Jungle Trolls here are Strong.
            enemyInfo.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
            waveNoMonstersViewingHigherPlatformEnemies.Add (enemyInfo);
        }

        // Area 7 wave made of one Lava Leaper and two Strong Jungle Trolls only.
        addEnemyWaveToAppearAtBattleAreaNumber (waveNoMonstersViewingHigherPlatformEnemies, 7);

        List<GameStageBattleAreaEnemyInfo> waveTwentyFiveEnemies = new List<GameStageBattleAreaEnemyInfo> ();
        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            // One pass reads index 0, value 1.
            int[] spawnNumbersArray = { 1, 1, 4, 8 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveTwentyFiveEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, 1);
            waveTwentyFiveEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            // One pass reads 2.
            int[] spawnNumbersArray = { 2, 2 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveTwentyFiveEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, 1);
            // This single Jungle Troll is also marked Strong before it is added.
            enemyInfo.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
            waveTwentyFiveEnemies.Add (enemyInfo);
        }

        // Second wave for area 7: a Dark Knight, a Lava Leaper, a Magic Tortoise and a Strong
        // Jungle Troll.
        addEnemyWaveToAppearAtBattleAreaNumber (waveTwentyFiveEnemies, 7);

        List<GameStageBattleAreaEnemyInfo> waveTwentyNineEnemies = new List<GameStageBattleAreaEnemyInfo> ();
        for (int i = 0; i < 2; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            // Two passes read 2 and 4.
            int[] spawnNumbersArray = { 2, 4, 4 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveTwentyNineEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, 1);
            waveTwentyNineEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 2; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            // Two passes give 1 and 2 to the two Magic Tortoises.
            int[] spawnNumbersArray = { 1, 2 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveTwentyNineEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, 1);
            enemyInfo.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
            waveTwentyNineEnemies.Add (enemyInfo);
        }

        // First wave for area 8, at six enemies the largest wave: two Dark Knights, a Lava Leaper,
        // two Magic Tortoises and a Strong Jungle Troll.
        addEnemyWaveToAppearAtBattleAreaNumber (waveTwentyNineEnemies, 8);

        List<GameStageBattleAreaEnemyInfo> waveThirtyOneEnemies = new List<GameStageBattleAreaEnemyInfo> ();
        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            // One pass reads 2.
            int[] spawnNumbersArray = { 2, 4, 4 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveThirtyOneEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, 1);
            waveThirtyOneEnemies.Add (enemyInfo);
        }

        for (int i = 0; i < 1; i++) {
            GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            // One pass reads 1.
            int[] spawnNumbersArray = { 1, 2 };
            GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, difficultyModifier, spawnNumbersArray [i]);
            waveThirtyOneEnemies.Add (enemyInfo);
        }
        // Last wave, the second for area 8. The boss below is registered for the same area after
        // it.
        addEnemyWaveToAppearAtBattleAreaNumber (waveThirtyOneEnemies, 8);

        // The default boss uses difficultyModifier + 2, which is 13 here since the modifier is 11
        // when the quest condition is false, with 3 as the last argument.
        GameStageBattleAreaEnemyInfo enemyBoss = new GameStageBattleAreaEnemyInfo (this, GameStageMonsterType.kGameStageMonsterTypeWolfBoss, difficultyModifier + 2, 3);

        // When the quest condition holds, the default descriptor is replaced rather than changed.
        // The new one takes 1 as the last argument and modifier 13 + 2 = 15.
        if (spawnDarkKnightHunt) {
            enemyBoss = new GameStageBattleAreaEnemyInfo (this, GameStageMonsterType.kGameStageMonsterTypeWolfBoss, difficultyModifier + 2, 1);
            // This needs the new descriptor's monsterObj to exist right after construction and to
            // carry a MonsterWolfBoss component; otherwise this line throws. Setting the preset to
            // Kodan happens before the boss is registered.
            enemyBoss.monsterObj.GetComponent<MonsterWolfBoss> ().preset = MonsterWolfBoss.Preset.Kodan;
        }

        // Registers whichever boss descriptor was chosen for area 8, with 2 as the extra argument.
        // The call passes the number through unchanged.
        addBossToAppearAtBattleAreaNumber (enemyBoss, 8, 2);
    }

    // Update is called once per frame
    protected override void Update ()
    {
        // Adds no per-frame work of its own. Keeping the call preserves the base scene's frame
        // handling.
        base.Update ();
    }
}
