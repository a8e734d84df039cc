/*
 * Sets up stage eight in the same pattern as stage seven. It faces the player toward (0, 0, -1),
 * selects and resets the stage record for the current difficulty, and registers twelve enemy
 * lists, two for each area number from 1 to 6, before adding a boss to area 6. Every regular enemy
 * uses level 8. First, though, it checks a Quest Machine quest: while that quest exists and its
 * first counter is still below its maximum, the usual Wolf boss is swapped for a Manticore two
 * levels higher with the Bonebreaker preset. The quest is read only once here in Start, so
 * progress made during the stage does not change which boss appears.
 */
using System.Collections.Generic;
using PixelCrushers.QuestMachine;
using UnityEngine;

public class GameStage8 : GameStageScene
{
	// Use this for initialization
	protected override void Start ()
	{
		// The base setup runs first, and the quest check below only feeds the boss choice at the
		// end of this method.
		base.Start();
        bool hidden = false;
        // hidden becomes true only when the quest instance exists and counter 0's currentValue is
        // below its maxValue, for example 2 of 5. A missing quest, or a counter at 5 of 5, leaves
        // it false and keeps the Wolf boss. The && stops at the null check, so the counter is
        // never read from a missing instance.
        if (QuestMachine.GetQuestInstance("Quest-68126") != null &&
            QuestMachine.GetQuestInstance("Quest-68126").GetCounter(0).currentValue <
            QuestMachine.GetQuestInstance("Quest-68126").GetCounter(0).maxValue)
            hidden = true;

        // Faces the player toward the fixed point (0, 0, -1), as stage seven does.
        player.rotateToFaceLocation(new Vector3(0f, 0f, -1f));

		// Get the stage info
		string stageID = GameStageInfoManager.gameStageEightID;
		GameDifficultyMode gameStageDifficultyMode = getStageDifficultyMode();
		// Completion is tracked per difficulty, so the same stage ID may have a saved record in
		// one mode and not in another.
		bool hasCompletedStage = player.characterInfoSave.hasPlayerCompletedGameStage(stageID, gameStageDifficultyMode);
		if(hasCompletedStage)
		{
			// The saved record was found by ID and difficulty, so its difficulty is left as it is.
			gameStageInfo = player.characterInfoSave.getCompletedGameStageWithID(stageID, gameStageDifficultyMode);
		}
		else
		{
			// The manager's record is looked up by ID alone, which is why the chosen difficulty is
			// written onto it.
			gameStageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID(stageID);
			gameStageInfo.stageDifficultyMode = gameStageDifficultyMode;
		}
		// Both branches pass through this reset, so a saved record and a fresh one go through the
		// same reset before enemies are added.
		gameStageInfo.resetGameStageInfoPropertiesToDefault();

		// Monsters
		int stageMinLevel = 8;

		// Battle Area 1 - Minataur, Lava Leaper, Magic Tortoise
		List<GameStageBattleAreaEnemyInfo> battleAreaOneMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Minataur
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			// Both Minataurs and the leaper below use spawn point 1 and level 8.
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaOneMonstersList.Add(monsterInfo);
		}
		// Lava Leaper
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaOneMonstersList.Add(monsterInfo);
		}
		// Magic Tortoise
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] spawnPoints = {2};
			// {2} has one entry and the loop runs once, so the tortoise spawns at 2. A second
			// iteration would throw IndexOutOfRangeException.
			int spawnPointNumber = spawnPoints[i];
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, spawnPointNumber);
			battleAreaOneMonstersList.Add(monsterInfo);
		}
		// First list for area number 1.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaOneMonstersList, 1);

		// Battle Area 2 - Dark Knight, Lava Leaper, Minataur
		List<GameStageBattleAreaEnemyInfo> battleAreaTwoMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Dark Knights
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] spawnPoints = {2};
			// The knight spawns at point 2.
			int spawnPointNumber = spawnPoints[i];
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, spawnPointNumber);
			battleAreaTwoMonstersList.Add(monsterInfo);
		}
		// Lava Leaper
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaTwoMonstersList.Add(monsterInfo);
		}
		// Minataur
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaTwoMonstersList.Add(monsterInfo);
		}
		// Second list for area 1.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaTwoMonstersList, 1);

		// Battle Area 3 - Dark Knight, Lava Leaper, Magic Tortoise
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
		// Lava Leaper
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaThreeMonstersList.Add(monsterInfo);
		}
		// Magic Tortoise
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			// This tortoise passes spawn point 1 directly instead of reading it from an array.
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaThreeMonstersList.Add(monsterInfo);
		}
		// First list for area 2.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaThreeMonstersList, 2);

		// Battle Area 4 - Dark Knight, Lava Leaper
		List<GameStageBattleAreaEnemyInfo> battleAreaFourMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Dark Knights
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] spawnPoints = {1, 4};
			// Two iterations use both entries, placing knights at 1 and 4.
			int spawnPointNumber = spawnPoints[i];
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, spawnPointNumber);
			battleAreaFourMonstersList.Add(monsterInfo);
		}
		// Lava Leaper
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaFourMonstersList.Add(monsterInfo);
		}
		// Second list for area 2.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaFourMonstersList, 2);

		// Battle Area 5 - Dark Knight, Magic Tortoise, Jungle Troll
		List<GameStageBattleAreaEnemyInfo> battleAreaFiveMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Dark Knights
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] spawnPoints = {4, 4};
			// Both knights spawn at point 4.
			int spawnPointNumber = spawnPoints[i];
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, spawnPointNumber);
			battleAreaFiveMonstersList.Add(monsterInfo);
		}
		// Magic Tortoise
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] spawnPoints = {1, 2};
			// Only index 0 is read, so the tortoise spawns at 1.
			int spawnPointNumber = spawnPoints[i];
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, spawnPointNumber);
			battleAreaFiveMonstersList.Add(monsterInfo);
		}
		// Jungle Troll
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			GameStageBattleAreaEnemyInfo monsterObj = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			// Strength is set after construction because the constructor has no strength argument.
			monsterObj.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			battleAreaFiveMonstersList.Add(monsterObj);
		}
		// First list for area 3.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaFiveMonstersList, 3);

		// Battle Area 6 - Dark Knight, Lava Leaper, Magic Tortoise
		List<GameStageBattleAreaEnemyInfo> battleAreaSixMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Dark Knights
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] spawnPoints = {1, 4, 8};
			// The single iteration places the knight at 1, the first entry of {1, 4, 8}.
			int spawnPointNumber = spawnPoints[i];
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, spawnPointNumber);
			battleAreaSixMonstersList.Add(monsterInfo);
		}
		// Lava Leapers
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaSixMonstersList.Add(monsterInfo);
		}
		// Magic Tortoise
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] spawnPoints = {1, 2};
			int spawnPointNumber = spawnPoints[i];
			// The tortoise takes spawn point 1.
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, spawnPointNumber);
			battleAreaSixMonstersList.Add(monsterInfo);
		}
		// Second list for area 3.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaSixMonstersList, 3);


		// Battle Area 7 - Minataur, Lava Leaper
		List<GameStageBattleAreaEnemyInfo> battleAreaSevenMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Minataur
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaSevenMonstersList.Add(monsterInfo);
		}
		// Lava Leaper
		for(int i = 0; i < 2; i++)
		{
			// Two leapers, both at spawn point 1.
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaSevenMonstersList.Add(monsterInfo);
		}
		// First list for area 4.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaSevenMonstersList, 4);

		// Battle Area 8 - Dark Knight, Lava Leaper, Jungle Troll
		List<GameStageBattleAreaEnemyInfo> battleAreaEightMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Dark Knights
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] spawnPoints = {2, 4, 4};
			// Two iterations read indexes 0 and 1 of {2, 4, 4}, so the knights spawn at 2 and 4.
			int spawnPointNumber = spawnPoints[i];
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, spawnPointNumber);
			battleAreaEightMonstersList.Add(monsterInfo);
		}
		// Lava Leaper
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaEightMonstersList.Add(monsterInfo);
		}
		// Jungle Troll
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			GameStageBattleAreaEnemyInfo monsterObj = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			// Marked strong, like every Jungle Troll in this stage.
			monsterObj.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			battleAreaEightMonstersList.Add(monsterObj);
		}
		// Second list for area 4.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEightMonstersList, 4);

		// Battle Area 9 - Dark Knight, Lava Leaper, Magic Tortoise, Jungle Troll
		List<GameStageBattleAreaEnemyInfo> battleAreaNineMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Dark Knights
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] spawnPoints = {4, 8, 4, 4};
			// Two iterations read indexes 0 and 1 of {4, 8, 4, 4}, placing knights at 4 and 8.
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
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, spawnPointNumber);
			battleAreaNineMonstersList.Add(monsterInfo);
		}
		// Jungle Troll
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			GameStageBattleAreaEnemyInfo monsterObj = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			monsterObj.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			battleAreaNineMonstersList.Add(monsterObj);
		}
		// First list for area 5.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaNineMonstersList, 5);

		// Battle Area 10 - Dark Knight, Lava Leaper, Magic Tortoise
		List<GameStageBattleAreaEnemyInfo> battleAreaTenMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Dark Knights
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] spawnPoints = {4, 4, 4};
			// The single knight spawns at 4.
			int spawnPointNumber = spawnPoints[i];
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, spawnPointNumber);
			battleAreaTenMonstersList.Add(monsterInfo);
		}
		// Lava Leaper
		for(int i = 0; i < 3; i++)
		{
			// Three leapers at spawn point 1, the largest group of leapers in the stage.
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaTenMonstersList.Add(monsterInfo);
		}
		// Magic Tortoise
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] spawnPoints = {1, 2};
			int spawnPointNumber = spawnPoints[i];
			GameStageBattleAreaEnemyInfo monsterObj = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, spawnPointNumber);
			battleAreaTenMonstersList.Add(monsterObj);
		}
		// Second list for area 5.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaTenMonstersList, 5);


		// Battle Area 11 - Dark Knight, Jungle Troll, Magic Tortoise
		List<GameStageBattleAreaEnemyInfo> battleAreaElevenMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Dark Knights
		for(int i = 0; i < 3; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] spawnPoints = {1, 4, 8};
			// Three iterations use every entry, so the knights spawn at 1, 4 and 8.
			int spawnPointNumber = spawnPoints[i];
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, spawnPointNumber);
			battleAreaElevenMonstersList.Add(monsterInfo);
		}
		// Jungle Troll
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			GameStageBattleAreaEnemyInfo monsterObj = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			// Both trolls in this list are strong.
			monsterObj.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			battleAreaElevenMonstersList.Add(monsterObj);
		}

		// Magic Tortoise
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] spawnPoints = {1, 2};
			// Two iterations use the whole array, so the tortoises spawn at 1 and 2.
			int spawnPointNumber = spawnPoints[i];
			GameStageBattleAreaEnemyInfo monsterObj = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, spawnPointNumber);
			battleAreaElevenMonstersList.Add(monsterObj);
		}
		// First list for area 6. With seven enemies (three knights, two trolls and two tortoises),
		// it is the largest list in the stage.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaElevenMonstersList, 6);

		// Battle Area 12 - Dark Knight, Lava Leaper, Jungle Troll
		List<GameStageBattleAreaEnemyInfo> battleAreaTwelveMonstersList = new List<GameStageBattleAreaEnemyInfo>();
		// Dark Knights
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] spawnPoints = {1, 4, 4, 8};
			// The knights take the first two entries of {1, 4, 4, 8}, which are 1 and 4.
			int spawnPointNumber = spawnPoints[i];
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, spawnPointNumber);
			battleAreaTwelveMonstersList.Add(monsterInfo);
		}
		// Lava Leaper
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo monsterInfo = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			battleAreaTwelveMonstersList.Add(monsterInfo);
		}
		// Jungle Troll
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			GameStageBattleAreaEnemyInfo monsterObj = new GameStageBattleAreaEnemyInfo(this, monsterType, stageMinLevel, 1);
			// Both trolls are strong, as in the previous list.
			monsterObj.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			battleAreaTwelveMonstersList.Add(monsterObj);
		}
		// Second list for area 6, the area the boss also targets.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaTwelveMonstersList, 6);

		// Boss Battle Area - Wolf
		GameStageBattleAreaEnemyInfo bossBattleAreaMonsterObj = new GameStageBattleAreaEnemyInfo(this, GameStageMonsterType.kGameStageMonsterTypeWolfBoss, 
		                                                                                    stageMinLevel, 2);
        // Replace the boss with a manticore if required
        if (hidden)
        {
            // stageMinLevel is raised only after every wave is built, so the increase reaches only
            // the replacement boss: 8 + 2 gives it level 10, while all regular enemies stay at 8.
            stageMinLevel += 2;
            // Assigning a new info replaces the reference to the Wolf, so the registration call
            // below receives the Manticore. The trailing 2 matches the Wolf's.
            bossBattleAreaMonsterObj = new GameStageBattleAreaEnemyInfo(this, GameStageMonsterType.kGameStageMonsterTypeManticoreBoss, 
                                                                        stageMinLevel, 2);
            // Reads the MonsterManticoreBoss component from the new info's monsterObj to change
            // its preset. This needs monsterObj to carry that component, because Unity's
            // GetComponent returns null when it is absent.
            MonsterManticoreBoss manticoreObj = bossBattleAreaMonsterObj.monsterObj.GetComponent<MonsterManticoreBoss>();
            // The preset is set before the boss is handed to addBossToAppearAtBattleAreaNumber
            // below.
            manticoreObj.preset = MonsterManticoreBoss.Preset.Bonebreaker;
        }
        // Registers whichever boss was chosen at area 6, the last area with enemy lists, with 2 as
        // the final argument.
        addBossToAppearAtBattleAreaNumber(bossBattleAreaMonsterObj, 6, 2);
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		// Adds no per-frame behaviour beyond the base scene's Update.
		base.Update();
	} // End of Update
}
