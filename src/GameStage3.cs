/*
 * Configures the third game stage when its scene starts. It picks the stage record for the current
 * difficulty, then reads two Quest Machine quests to choose a base enemy level. It builds seven
 * lists of regular enemies and hands each to the base class with a battle area number, then
 * registers one boss. Both quest checks feed two decisions, the base level and the boss choice,
 * and in each the later check wins. All setup happens in Start after base.Start has run, using the
 * inherited player and wave registration methods.
 */
using UnityEngine;
using System.Collections.Generic;
using PixelCrushers.QuestMachine;

/// <summary>
/// Stage-specific subclass; everything it adds lives in the Start override, while Update only
/// forwards to the base class.
/// </summary>
public class GameStage3 : GameStageScene {
	#region Instance methods

	public GameStage3() {
	}

	/// <summary>
	/// base.Start is called first, so inherited setup runs before this stage reads the player and
	/// registers its waves.
	/// </summary>
	protected override void Start () {
		base.Start ();

		// True only when the quest instance exists, is Active and its Naknak counter is still
		// below its max. The && chain short-circuits, so a missing quest never reaches GetState or
		// GetCounter. The instance is looked up again for each part of the test.
		bool nakNakQuestActive = QuestMachine.GetQuestInstance("Quest-96716") != null && QuestMachine.GetQuestInstance("Quest-96716").GetState() == QuestState.Active &&
			QuestMachine.GetQuestInstance ("Quest-96716").GetCounter ("Naknak").currentValue <  QuestMachine.GetQuestInstance ("Quest-96716").GetCounter ("Naknak").maxValue;

		// May be null; both later uses test for null before reading its Kodan counter.
		Quest quest3 = QuestMachine.GetQuestInstance ("Quest-34663");

		// Turns the player toward a fixed point just off the negative X axis; stage 4 uses the
		// same point with Z mirrored.
		player.rotateToFaceLocation(new Vector3(-1,0,0.2f));

		// First create the gameStageInfo class for this scene. 
		string gameStageID = GameStageInfoManager.gameStageThreeID;
		GameDifficultyMode difficultyMode = getStageDifficultyMode();
		// Completion is looked up per stage ID and difficulty, so a record saved for one
		// difficulty is not reused for another.
		bool hasCompletedGameStage = player.characterInfoSave.hasPlayerCompletedGameStage(gameStageID, difficultyMode);
		if (hasCompletedGameStage) {
			// Reuses the record stored in the player's save; unlike the other branch, the
			// difficulty is not stamped here.
			gameStageInfo = player.characterInfoSave.getCompletedGameStageWithID(gameStageID, difficultyMode);
		} else {
			// Otherwise takes the stage info from the manager and stamps it with the current
			// difficulty.
			gameStageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID(gameStageID);
			gameStageInfo.stageDifficultyMode = difficultyMode;
		}
		// Runs on both branches, so a reused saved record also starts from default properties.
		gameStageInfo.resetGameStageInfoPropertiesToDefault();

		// Level base for every enemy and the boss below; each adds its own offset to it, such as
		// -1, +1, +2 or +4.
		int groundEnemyLevelBase = 4;

		// Raised to 9 while the Naknak counter is unfinished.
		if (nakNakQuestActive) {
			groundEnemyLevelBase = 9;
		}

		// Checked after the Naknak case and so overrides it: with both quests unfinished the base
		// ends at 7, not 9. Only the Kodan counter is tested here, not the quest's state.
		if (quest3 != null && quest3.GetCounter("Kodan").currentValue < quest3.GetCounter("Kodan").maxValue) {
			groundEnemyLevelBase = 7;
		}

		// Set up the battle areas
		List<GameStageBattleAreaEnemyInfo> battleArea1Enemies = new List<GameStageBattleAreaEnemyInfo>();
		// Battle area1
		for (int i=0; i < 2; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			// The last argument varies per enemy: every troll here gets 3, and in later areas it
			// comes from small per-loop arrays.
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, 3);
			battleArea1Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 1; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, 1);
			battleArea1Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 1; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			// With the single pass i = 0, 1 + i % 2 gives 1; it would alternate 1 and 2 only if
			// the loop ran more times. Tortoises here sit one level below the base.
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase - 1, 1 + i % 2);
			battleArea1Enemies.Add(battleAreaEnemy);
		}
		// Hands the finished list over as the wave for battle area 1; each area gets a freshly
		// built list.
		addEnemyWaveToAppearAtBattleAreaNumber(battleArea1Enemies, 1);

		// Battle area 2
		List<GameStageBattleAreaEnemyInfo> battleArea2Enemies = new List<GameStageBattleAreaEnemyInfo>();
		for (int i=0; i < 2; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			// Only as many entries as the loop has passes are read, so the two trolls get 2 and 3
			// and the 5 is unused. A loop bound larger than the array would throw
			// IndexOutOfRangeException.
			int[] levelAdjustment = new int[]{2,3,5};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, levelAdjustment[i]);
			battleArea2Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 1; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] levelAdjustment = new int[]{1,4};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, levelAdjustment[i]);
			battleArea2Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 2; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase - 1, 1);
			battleArea2Enemies.Add(battleAreaEnemy);
		}
		addEnemyWaveToAppearAtBattleAreaNumber(battleArea2Enemies, 2);

		// Battle area 3
		List<GameStageBattleAreaEnemyInfo> battleArea3Enemies = new List<GameStageBattleAreaEnemyInfo>();
		for (int i=0; i < 2; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] levelAdjustment = new int[]{2,3,5};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, levelAdjustment[i]);
			battleArea3Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 1; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, 1);
			battleArea3Enemies.Add(battleAreaEnemy);
		}
		// This list is registered under area number 2 as well, the same number as the previous
		// list.
		addEnemyWaveToAppearAtBattleAreaNumber(battleArea3Enemies, 2);

		// Battle area 4
		List<GameStageBattleAreaEnemyInfo> battleArea4Enemies = new List<GameStageBattleAreaEnemyInfo>();
		for (int i=0; i < 2; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] levelAdjustment = new int[]{2,3,3};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase - 1, levelAdjustment[i]);
			battleArea4Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 1; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			// The jungle troll sits one level above the base, e.g. 5 when no quest applies.
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase + 1, 1);
			// Marked strong after construction and before it is added to the wave.
			battleAreaEnemy.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			battleArea4Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 2; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] levelAdjustment = new int[]{1,2};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, levelAdjustment[i]);
			battleArea4Enemies.Add(battleAreaEnemy);
		}
		addEnemyWaveToAppearAtBattleAreaNumber(battleArea4Enemies, 3);

		// Battle area 5
		List<GameStageBattleAreaEnemyInfo> battleArea5Enemies = new List<GameStageBattleAreaEnemyInfo>();
		for (int i=0; i < 3; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] levelAdjustment = new int[]{2,3,5};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, levelAdjustment[i]);
			battleArea5Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 2; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] levelAdjustment = new int[]{1,1,1};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase - 1, levelAdjustment[i]);
			battleArea5Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 1; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] levelAdjustment = new int[]{1,2};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, levelAdjustment[i]);
			battleArea5Enemies.Add(battleAreaEnemy);
		}
		// Registered under area number 4; the next list uses the same number.
		addEnemyWaveToAppearAtBattleAreaNumber(battleArea5Enemies, 4);

		// Battle area 6
		List<GameStageBattleAreaEnemyInfo> battleArea6Enemies = new List<GameStageBattleAreaEnemyInfo>();
		for (int i=0; i < 1; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] levelAdjustment = new int[]{2,3,5};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, levelAdjustment[i]);
			battleArea6Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 1; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] levelAdjustment = new int[]{1,1,1};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, levelAdjustment[i]);
			battleArea6Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 2; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] levelAdjustment = new int[]{1,2};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase - 1, levelAdjustment[i]);
			battleArea6Enemies.Add(battleAreaEnemy);
		}
		addEnemyWaveToAppearAtBattleAreaNumber(battleArea6Enemies, 4);

		// Battle area 7
		List<GameStageBattleAreaEnemyInfo> battleArea7Enemies = new List<GameStageBattleAreaEnemyInfo>();
		for (int i=0; i < 1; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] levelAdjustment = new int[]{2,3,5};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, levelAdjustment[i]);
			battleArea7Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 1; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] levelAdjustment = new int[]{1,1,1};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, levelAdjustment[i]);
			battleArea7Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 2; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] levelAdjustment = new int[]{1,2};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase - 1, levelAdjustment[i]);
			battleArea7Enemies.Add(battleAreaEnemy);
		}
		// Last regular wave, registered under area number 5.
		addEnemyWaveToAppearAtBattleAreaNumber(battleArea7Enemies, 5);

		// ======== Boss
		// Battle area 8
		GameStageBattleAreaEnemyInfo battleArea8Boss = new GameStageBattleAreaEnemyInfo(this, GameStageMonsterType.kGameStageMonsterTypeWolfBoss, groundEnemyLevelBase + 1, 1);
		int numBattleAreaEnemyWaves = 5; // How many battle areas to go through before boss appears
		int numBattleAreasBetweenBossWaves = 2; // If the boss keeps coming back, how many battle areas between each boss appearance
		if (nakNakQuestActive) {
			// Naknak case: a minotaur boss at base + 2, which is 11 when only that quest applies
			// (base 9). Its preset is set on the boss component of the created monster object.
			battleArea8Boss = new GameStageBattleAreaEnemyInfo(this, GameStageMonsterType.kGameStageMonsterTypeMinotaurBoss, groundEnemyLevelBase + 2, 1);
			battleArea8Boss.monsterObj.GetComponent<MonsterMinotaurBoss>().preset = MonsterMinotaurBoss.Preset.Naknak;
			// Both wave counts are reassigned to the same 5 and 2 as the defaults.
			numBattleAreaEnemyWaves = 5;
			numBattleAreasBetweenBossWaves = 2;
		}

		if (quest3 != null && quest3.GetCounter("Kodan").currentValue < quest3.GetCounter("Kodan").maxValue) {
			// The Kodan case runs last, so it wins over Naknak: a wolf boss with the Kodan preset
			// at base + 4. That is always 11, since the base is 7 whenever this branch runs.
			battleArea8Boss = new GameStageBattleAreaEnemyInfo(this, GameStageMonsterType.kGameStageMonsterTypeWolfBoss, groundEnemyLevelBase + 4, 1);
			battleArea8Boss.monsterObj.GetComponent<MonsterWolfBoss>().preset = MonsterWolfBoss.Preset.Kodan;
			numBattleAreaEnemyWaves = 5;
			numBattleAreasBetweenBossWaves = 2;
		}

		// Called last, so the boss is registered after all seven enemy lists.
		addBossToAppearAtBattleAreaNumber(battleArea8Boss, numBattleAreaEnemyWaves, numBattleAreasBetweenBossWaves);
	}

	/// <summary>
	/// Adds nothing to the base per-frame update.
	/// </summary>
	protected override void Update () {
		base.Update ();
	}
	#endregion
}
