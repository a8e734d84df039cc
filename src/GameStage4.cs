/*
 * Configures the fourth game stage when its scene starts. It loads or creates the stage record for
 * the current difficulty and raises the base enemy level while one Quest Machine quest is active.
 * It registers six lists of regular enemies with battle area numbers, then a manticore boss. The
 * same quest check later switches the boss preset and changes how many areas pass before and
 * between boss appearances. Completion handling is inherited unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using PixelCrushers.QuestMachine;

public class GameStage4 : GameStageScene {
	#region Instance methods

	public GameStage4() {
	}

	/// <summary>
	/// Same order as stage 3: base Start, facing, stage record, level base, waves, then boss.
	/// </summary>
	protected override void Start () {
		base.Start ();

		// Faces the player toward a fixed point, mirrored in Z from stage 3.
		player.rotateToFaceLocation(new Vector3(-1,0,-0.2f));

		// First create the gameStageInfo class for this scene. 
		string gameStageID = GameStageInfoManager.gameStageFourID;
		GameDifficultyMode difficultyMode = getStageDifficultyMode();
		// Completion is looked up per stage ID and difficulty, so each difficulty keeps its own
		// record.
		bool hasCompletedGameStage = player.characterInfoSave.hasPlayerCompletedGameStage(gameStageID, difficultyMode);
		if (hasCompletedGameStage) {
			// Reuses the saved record; its difficulty is not restamped on this path.
			gameStageInfo = player.characterInfoSave.getCompletedGameStageWithID(gameStageID, difficultyMode);
		} else {
			// Otherwise takes the stage info from the manager and stamps it with the current
			// difficulty.
			gameStageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID(gameStageID);
			gameStageInfo.stageDifficultyMode = difficultyMode;
		}
		// Applied on both paths, so saved and fresh records start from the same default
		// properties.
		gameStageInfo.resetGameStageInfoPropertiesToDefault();

		int groundEnemyLevelBase = 4;

		Quest quest4 = null;
		// The lookup result is used directly as a condition, which relies on the quest type
		// converting to bool; the instance is then fetched a second time. quest4 stays null when
		// the condition is false.
		if (QuestMachine.GetQuestInstance("Quest-671565")) {
			quest4 = QuestMachine.GetQuestInstance("Quest-671565");
		}
		// Only the Active state is tested, no counter; when it is active the base goes from 4 to
		// 7.
		if (quest4 != null && quest4.GetState() == QuestState.Active) {
			groundEnemyLevelBase = 7;
		}

		// Set up the battle areas
		List<GameStageBattleAreaEnemyInfo> battleArea1Enemies = new List<GameStageBattleAreaEnemyInfo>();
		// Battle area1
		for (int i=0; i < 3; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			// All three trolls in area 1 get a last argument of 3.
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, 3);
			battleArea1Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 2; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, 1);
			battleArea1Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 1; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			// With the single pass i = 0, 1 + i % 2 is 1. Unlike stage 3, tortoises here use the
			// base level itself, not base - 1.
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, 1 + i % 2);
			battleArea1Enemies.Add(battleAreaEnemy);
		}
		addEnemyWaveToAppearAtBattleAreaNumber(battleArea1Enemies, 1);

		// Battle area 2
		List<GameStageBattleAreaEnemyInfo> battleArea2Enemies = new List<GameStageBattleAreaEnemyInfo>();
		for (int i=0; i < 2; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] levelAdjustment = new int[]{2,3,5};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, levelAdjustment[i]);
			battleArea2Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 1; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			int[] levelAdjustment = new int[]{1,1};
			// Jungle troll at base + 2, so 6 normally or 9 with the quest active, and marked
			// strong before it is added.
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase + 2, levelAdjustment[i]);
			battleAreaEnemy.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			battleArea2Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 2; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, 1);
			battleArea2Enemies.Add(battleAreaEnemy);
		}
		// Registered under area number 2; the next list uses the same number.
		addEnemyWaveToAppearAtBattleAreaNumber(battleArea2Enemies, 2);

		// Battle area 3
		List<GameStageBattleAreaEnemyInfo> battleArea3Enemies = new List<GameStageBattleAreaEnemyInfo>();
		for (int i=0; i < 3; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			// Three passes read all of 2, 3 and 5; a fourth pass would run past the array.
			int[] levelAdjustment = new int[]{2,3,5};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, levelAdjustment[i]);
			battleArea3Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 2; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, 1);
			battleArea3Enemies.Add(battleAreaEnemy);
		}
		addEnemyWaveToAppearAtBattleAreaNumber(battleArea3Enemies, 2);

		// Battle area 4
		List<GameStageBattleAreaEnemyInfo> battleArea4Enemies = new List<GameStageBattleAreaEnemyInfo>();
		for (int i=0; i < 3; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] levelAdjustment = new int[]{2,3,3};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, levelAdjustment[i]);
			battleArea4Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 1; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] levelAdjustment = new int[]{1,1};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, levelAdjustment[i]);
			battleArea4Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 2; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] levelAdjustment = new int[]{1,2};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, levelAdjustment[i]);
			battleArea4Enemies.Add(battleAreaEnemy);
		}
		// Registered under area number 3; the next list uses the same number.
		addEnemyWaveToAppearAtBattleAreaNumber(battleArea4Enemies, 3);

		// Battle area 5
		List<GameStageBattleAreaEnemyInfo> battleArea5Enemies = new List<GameStageBattleAreaEnemyInfo>();
		for (int i=0; i < 2; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] levelAdjustment = new int[]{2,3,5};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, levelAdjustment[i]);
			battleArea5Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 1; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] levelAdjustment = new int[]{1,1};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, levelAdjustment[i]);
			battleArea5Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 1; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] levelAdjustment = new int[]{1,2};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, levelAdjustment[i]);
			battleArea5Enemies.Add(battleAreaEnemy);
		}
		addEnemyWaveToAppearAtBattleAreaNumber(battleArea5Enemies, 3);

		// Battle area 6
		List<GameStageBattleAreaEnemyInfo> battleArea6Enemies = new List<GameStageBattleAreaEnemyInfo>();
		for (int i=0; i < 2; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] levelAdjustment = new int[]{2,3,5};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, levelAdjustment[i]);
			battleArea6Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 1; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] levelAdjustment = new int[]{1,1};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, levelAdjustment[i]);
			battleArea6Enemies.Add(battleAreaEnemy);
		}
		for (int i=0; i < 1; i++) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] levelAdjustment = new int[]{1,2};
			GameStageBattleAreaEnemyInfo battleAreaEnemy = new GameStageBattleAreaEnemyInfo(this, monsterType, groundEnemyLevelBase, levelAdjustment[i]);
			battleArea6Enemies.Add(battleAreaEnemy);
		}
		// Last regular wave, registered under area number 4.
		addEnemyWaveToAppearAtBattleAreaNumber(battleArea6Enemies, 4);

		// ======== Boss
		// Battle area 7
		GameStageBattleAreaEnemyInfo battleAreaBoss = new GameStageBattleAreaEnemyInfo(this, GameStageMonsterType.kGameStageMonsterTypeManticoreBoss, groundEnemyLevelBase + 1, 4);
		((MonsterManticoreBoss)battleAreaBoss.monsterObj.GetComponent<MonsterManticoreBoss>()).preset = MonsterManticoreBoss.Preset.TheOverseer;
		// Defaults that apply when the quest is not active.
		int numBattleAreaEnemyWaves = 4; // How many battle areas to go through before boss appears
		// If the boss keeps coming back, how many battle areas between each boss appearance
		int numBattleAreasBetweenBossWaves = 2; 

		// Same condition as the level check, so an active quest raises every level and swaps the
		// preset to TheOverseerII. The areas before and between boss appearances become 3 and 3
		// instead of 4 and 2.
		if (quest4 != null && quest4.GetState() == QuestState.Active) {
			((MonsterManticoreBoss)battleAreaBoss.monsterObj.GetComponent<MonsterManticoreBoss>()).preset = MonsterManticoreBoss.Preset.TheOverseerII;
			numBattleAreaEnemyWaves = 3;
			numBattleAreasBetweenBossWaves = 3;
		}
		// Called last, after all six enemy lists are registered.
		addBossToAppearAtBattleAreaNumber(battleAreaBoss, numBattleAreaEnemyWaves, numBattleAreasBetweenBossWaves);
	}

	/// <summary>
	/// Adds nothing beyond the base completion handling.
	/// </summary>
	public override void playerHasCompletedGameStage() {
		base.playerHasCompletedGameStage ();
	}
	#endregion
}
