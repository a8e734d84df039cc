/*
 * Sets up stage seven when the scene starts. It turns the player toward the point (0, 0, -1),
 * picks the stage record for the current difficulty, resets that record, and then registers the
 * stage's enemies. Each enemy is a GameStageBattleAreaEnemyInfo that pairs a monster type with a
 * level and a spawn point number. The enemies are gathered into eleven lists, and each list goes
 * to addEnemyWaveToAppearAtBattleAreaNumber with an area number from 1 to 5. A single Manticore
 * boss is registered last through addBossToAppearAtBattleAreaNumber, and per-frame work is left to
 * the base scene.
 */
using System.Collections.Generic;
using PixelCrushers.QuestMachine;
using UnityEngine;

public class GameStage7 : GameStageScene
{
	// Use this for initialization
	protected override void Start ()
	{
		// The base setup runs before this method touches player or gameStageInfo.
		base.Start();

		// Faces the player toward the fixed point (0, 0, -1) before any enemies are registered.
		player.rotateToFaceLocation(new Vector3(0f, 0f, -1f));

		// Get the stage info
		string stageID = GameStageInfoManager.gameStageSevenID;
		// Both lookups below take the difficulty, so one stage ID can have a saved record for one
		// mode and none for another.
		GameDifficultyMode gameStageDifficultyMode = getStageDifficultyMode();
		bool hasCompletedStage = player.characterInfoSave.hasPlayerCompletedGameStage(stageID, gameStageDifficultyMode);
		if(hasCompletedStage)
		{
			// The player's saved record is found by both ID and difficulty, so its difficulty
			// already matches and is not set again.
			gameStageInfo = player.characterInfoSave.getCompletedGameStageWithID(stageID, gameStageDifficultyMode);
		}
		else
		{
			// With no saved record, this starts from the manager's record for the stage ID and
			// stamps the chosen difficulty on it, because that record is looked up by ID alone.
			gameStageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID(stageID);
			gameStageInfo.stageDifficultyMode = gameStageDifficultyMode;
		}
		// The reset runs on whichever record was picked, so a saved record and a fresh one pass
		// through the same reset before play.
		gameStageInfo.resetGameStageInfoPropertiesToDefault();

		// Monsters
		int stageMinLevel = 7;

		// Battle Area 1 - Dark Knight, Lava Leaper
		List<GameStageBattleAreaEnemyInfo> battleAreaOneMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Dark Knights
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] spawnPoints = {1, 2, 4, 8};
			// The loop runs once, so only spawnPoints[0] is used and the knight spawns at point 1.
			// The loop count must stay at or below the array length, or spawnPoints[i] throws
			// IndexOutOfRangeException.
			int spawnPointNumber = spawnPoints[i];
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, spawnPointNumber);
			battleAreaOneMonstersList.Add(monsterInfo);
		}
		// Lava Leapers
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			// Both Lava Leapers use spawn point 1 and the stage level, 7.
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaOneMonstersList.Add(monsterInfo);
		}
		// First list registered for area number 1: one knight and two leapers.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaOneMonstersList, 1);

		// Battle Area 2 - Jungle Troll
		List<GameStageBattleAreaEnemyInfo> battleAreaTwoMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Jungle Troll
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			// Strength is set after construction because the constructor takes no strength
			// argument.
			monsterInfo.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			battleAreaTwoMonstersList.Add(monsterInfo);
		}
		// Second list for area 1, so area 1 receives two lists: the knight with the leapers, then
		// the strong troll.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaTwoMonstersList, 1);

		// Battle Area 3 - Dark Knight, Lava Leaper, Minataur
		List<GameStageBattleAreaEnemyInfo> battleAreaThreeMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Dark Knights
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] spawnPoints = {1, 8};
			// The single iteration takes spawn point 1 from {1, 8}.
			int spawnPointNumber = spawnPoints[i];
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, spawnPointNumber);
			battleAreaThreeMonstersList.Add(monsterInfo);
		}
		// Lava Leapers
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaThreeMonstersList.Add(monsterInfo);
		}
		// Minataur
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaThreeMonstersList.Add(monsterInfo);
		}
		// First of the two lists for area 2.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaThreeMonstersList, 2);

		// Battle Area 4 - Dark Knight, Lava Leaper
		List<GameStageBattleAreaEnemyInfo> battleAreaFourMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Dark Knights
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] spawnPoints = {1, 4};
			// Two iterations use the whole array, placing knights at spawn points 1 and 4.
			int spawnPointNumber = spawnPoints[i];
			// stageMinLevel - 1 gives these knights level 6, while the leaper below stays at 7.
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel - 1, spawnPointNumber);
			battleAreaFourMonstersList.Add(monsterInfo);
		}
		// Lava Leapers
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaFourMonstersList.Add(monsterInfo);
		}
		// Second list for area 2.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaFourMonstersList, 2);

		// Battle Area 5 - Dark Knight, Lava Leaper, Minataur
		List<GameStageBattleAreaEnemyInfo> battleAreaFiveMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Dark Knights
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] spawnPoints = {4, 4};
			// Only index 0 is read, so the knight spawns at 4, also at level 6.
			int spawnPointNumber = spawnPoints[i];
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel - 1, spawnPointNumber);
			battleAreaFiveMonstersList.Add(monsterInfo);
		}
		// Lava Leapers
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaFiveMonstersList.Add(monsterInfo);
		}
		// Minataur
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaFiveMonstersList.Add(monsterInfo);
		}
		// First list for area 3.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaFiveMonstersList, 3);

		// Battle Area 6 - Dark Knight, Lava Leaper, Jungle Troll
		List<GameStageBattleAreaEnemyInfo> battleAreaSixMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Dark Knights
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] spawnPoints = {1, 4, 8};
			int spawnPointNumber = spawnPoints[i];
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, spawnPointNumber);
			battleAreaSixMonstersList.Add(monsterInfo);
		}
		// Lava Leapers
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			// These two leapers use level 6 (7 - 1).
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel - 1, 1);
			battleAreaSixMonstersList.Add(monsterInfo);
		}
		// Jungle Troll
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			int[] spawnPoints = {1, 1};
			// With one iteration, {1, 1} gives spawn point 1.
			int spawnPointNumber = spawnPoints[i];
			GameStageBattleAreaEnemyInfo monsterObj = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, spawnPointNumber);
			// Like the troll for area 1, this one is marked strong.
			monsterObj.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			battleAreaSixMonstersList.Add(monsterObj);
		}
		// Second list for area 3.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaSixMonstersList, 3);

		// Battle Area 7 - Dark Knight, Minataur
		List<GameStageBattleAreaEnemyInfo> battleAreaSevenMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Dark Knights
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] spawnPoints = {2, 4, 4};
			// Two iterations read {2, 4, 4} up to index 1, so the knights spawn at 2 and 4 at
			// level 6.
			int spawnPointNumber = spawnPoints[i];
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel - 1, spawnPointNumber);
			battleAreaSevenMonstersList.Add(monsterInfo);
		}
		// Minataur
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaSevenMonstersList.Add(monsterInfo);
		}
		// Area 4 receives this list and the next two.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaSevenMonstersList, 4);

		// Battle Area 8 - Minataur, Lava Leaper, Magic Tortoise
		List<GameStageBattleAreaEnemyInfo> battleAreaEightMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Minataur
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaEightMonstersList.Add(monsterInfo);
		}
		// Lava Leaper
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaEightMonstersList.Add(monsterInfo);
		}
		// Magic Tortoise
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] spawnPoints = {1, 2};
			// The tortoise takes spawn point 1 at level 6.
			int spawnPointNumber = spawnPoints[i];
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel - 1, spawnPointNumber);
			battleAreaEightMonstersList.Add(monsterInfo);
		}
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEightMonstersList, 4);

		// Battle Area 9 - Dark Knight, Lava Leaper, Magic Tortoise
		List<GameStageBattleAreaEnemyInfo> battleAreaNineMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Dark Knights
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] spawnPoints = {2, 4, 4};
			int spawnPointNumber = spawnPoints[i];
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, spawnPointNumber);
			battleAreaNineMonstersList.Add(monsterInfo);
		}
		// Lava Leaper
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaNineMonstersList.Add(monsterInfo);
		}
		// Magic Tortoise
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] spawnPoints = {1, 2};
			int spawnPointNumber = spawnPoints[i];
			// This tortoise keeps the full stage level, 7, unlike the level 6 tortoises in the
			// lists on either side.
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, spawnPointNumber);
			battleAreaNineMonstersList.Add(monsterInfo);
		}
		// Third list for area 4.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaNineMonstersList, 4);

		// Battle Area 10 - Dark Knight, Minataur
		List<GameStageBattleAreaEnemyInfo> battleAreaTenMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Dark Knights
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] spawnPoints = {2, 4, 4};
			int spawnPointNumber = spawnPoints[i];
			// As in the area 4 list, these knights spawn at 2 and 4 at level 6.
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel - 1, spawnPointNumber);
			battleAreaTenMonstersList.Add(monsterInfo);
		}
		// Minataur
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaTenMonstersList.Add(monsterInfo);
		}
		// Area 5 receives this list and the next.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaTenMonstersList, 5);

		// Battle Area 11 - Minataur, Lava Leaper, Magic Tortoise
		List<GameStageBattleAreaEnemyInfo> battleAreaElevenMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Minataur
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaElevenMonstersList.Add(monsterInfo);
		}
		// Lava Leaper
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaElevenMonstersList.Add(monsterInfo);
		}
		// Magic Tortoise
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] spawnPoints = {1, 2};
			int spawnPointNumber = spawnPoints[i];
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel - 1, spawnPointNumber);
			battleAreaElevenMonstersList.Add(monsterInfo);
		}
		// Last regular list and the second for area 5.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaElevenMonstersList, 5);

		// Boss Battle Area - Manticore
		GameStageBattleAreaEnemyInfo bossBattleAreaMonsterObj = new GameStageBattleAreaEnemyInfo(this, GameStageMonsterType.kGameStageMonsterTypeManticoreBoss, stageMinLevel, 3);
		// Attaches the boss to area number 5, the area that also holds the last two enemy lists,
		// with 2 as the final argument.
		addBossToAppearAtBattleAreaNumber(bossBattleAreaMonsterObj, 5, 2);
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		// Adds no per-frame behaviour beyond the base scene's Update.
		base.Update();
	} // End of Update
}
