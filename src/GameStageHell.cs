/*
 * Fills the survival queue for this stage, reading survival level info slot 3 and resetting it
 * before the queue is built. Each of the 500 regular enemies gets a type picked at random from the
 * types whose spawn-index window contains its index. Its level is picked from that type's
 * start-level array. Trolls give way to jungle trolls around index 100. A boss follows the regular
 * enemy at each index (k + 1) * 50 - 5, and avgLvl rises by one after each boss.
 */
using UnityEngine;
using System.Collections.Generic;     // Added to include List<T>.

public class GameStageHell : GameStageSurvivalLevel
{
	/// <summary>
	/// Starts at 25 and reaches 35 after ten bosses; as a field it carries over into any later
	/// call.
	/// </summary>
	private int avgLvl = 25;

	protected override void Start ()
	{
		base.Start();


		// This stage uses survival level info slot 3; the courtyard uses slot 1.
		gameStageSurvivalLevelInfo = SurvivalLevelInfoManager.Instance.getSurvivalLevelInfo(player.characterInfoSave, 3);
		gameStageSurvivalLevelInfo.resetLevelInfoPropertiesToDefault();


		addEnemiesToQueueByAmount(500);
	}

	public override void addEnemiesToQueueByAmount(int amount)
	{
		if (amount > 500)
		{
			Debug.Log("Cannot add over 500 enemies. Setting limit at 500");
			// The cap keeps the boss index at 9 or below, matching the ten entries in bossTypes
			// and bossLvls.
			amount = 500;
		}

		// Enemy types in this level
		GameStageMonsterType trollType1		  = GameStageMonsterType.kGameStageMonsterTypeTroll;
		GameStageMonsterType lavaLeaperType   = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
		GameStageMonsterType darkKnightType	  = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
		GameStageMonsterType trollType2		  = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;

		GameStageMonsterType[] enemyTypes	  = { trollType1, lavaLeaperType, darkKnightType, trollType2 };

		// Starting levels for each respective enemy type
		int[][] startingLevelsForEnemyType = new int[50][];

		//                                       {  START LEV  }
		startingLevelsForEnemyType[(int)enemyTypes[0]]   = new int[]    { 1, 7 };
		// The table is indexed by the enum's integer value, so each type's value must be below 50.
		startingLevelsForEnemyType[(int)enemyTypes[1]]   = new int[]    {1};
		// Each time a dark knight is chosen, one of these start levels is picked.
		startingLevelsForEnemyType[(int)enemyTypes[2]]   = new int[]    {2, 4, 8};		// Dark Knights level 2, 4 and 8
		startingLevelsForEnemyType[(int)enemyTypes[3]]   = new int[]    {1};

		int end = 9999;

		// Level range of enemies that may be summoned
		Dictionary<GameStageMonsterType, Vector2> enemyTypeLvlRange = new Dictionary<GameStageMonsterType, Vector2>();
		// Both bounds are inclusive, so at i = 100 all four types qualify, and from i = 101 trolls
		// no longer spawn.
		enemyTypeLvlRange.Add(enemyTypes[0], new Vector2(  0, 100));
		// Lava leapers cover the whole run, so the allowed list is never empty.
		enemyTypeLvlRange.Add(enemyTypes[1], new Vector2(  0, end));
		// Dark knights join from index 10; before that, only trolls and lava leapers qualify.
		enemyTypeLvlRange.Add(enemyTypes[2], new Vector2( 10, end));
		enemyTypeLvlRange.Add(enemyTypes[3], new Vector2(100, end));


		GameStageMonsterType[] bossTypes = 
		{ 
			GameStageMonsterType.kGameStageMonsterTypeGolemBoss, 
			GameStageMonsterType.kGameStageMonsterTypeManticoreBoss, 
			GameStageMonsterType.kGameStageMonsterTypeWolfBoss, 
			GameStageMonsterType.kGameStageMonsterTypeHydraBoss,
			GameStageMonsterType.kGameStageMonsterTypeGolemBoss, 
			GameStageMonsterType.kGameStageMonsterTypeManticoreBoss, 
			GameStageMonsterType.kGameStageMonsterTypeWolfBoss, 
			GameStageMonsterType.kGameStageMonsterTypeHydraBoss, 
			GameStageMonsterType.kGameStageMonsterTypeGolemBoss, 
			GameStageMonsterType.kGameStageMonsterTypeManticoreBoss
		};

		// Paired by position with bossTypes; for example, the fourth boss is a hydra at level 4.
		int[] bossLvls = { 2, 3, 3, 4, 2, 3, 4, 3, 2, 3 };

		int nextBossIdx = 0;

		for (int i = 0; i < amount; i++)
		{
			// Add enemy type to this list if its within range for this round
			List<GameStageMonsterType> allowedEnemyTypesForRound = new List<GameStageMonsterType>();

			foreach (KeyValuePair<GameStageMonsterType, Vector2> entry in enemyTypeLvlRange)
			{
				// A type is allowed only when x <= i <= y.
				if (i >= entry.Value.x)
				{
					if (i <= entry.Value.y)
					{
						allowedEnemyTypesForRound.Add(entry.Key);
					}
				}
			}


			// The pick uses list indices from 0 to Count - 1.
			GameStageMonsterType enemyType = allowedEnemyTypesForRound[Extensions.GetRandomIntBetween(0, allowedEnemyTypesForRound.Count - 1)];
			int avgEnemyCountForType = startingLevelsForEnemyType[(int)enemyType].Length;
			// The enemy level comes from the chosen type's start-level array.
			int enemyLvl = startingLevelsForEnemyType[(int)enemyType][Extensions.GetRandomIntBetween(0, avgEnemyCountForType - 1)];


			// Every regular enemy carries the current avgLvl, which is 25 up to index 45 and 26
			// from index 46.
			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this,
																					  enemyType,
																					  avgLvl, 
																					  enemyLvl);
			addEnemyToQueue(enemyInfo);
			
			// Add boss to queue
			if (i == ((nextBossIdx + 1) * 50 - 5))
			{
				// Boss k follows the regular enemy at index (k + 1) * 50 - 5, for example 45, then
				// 95, up to 495.
				GameStageBattleAreaEnemyInfo bossEnemyInfo = new GameStageBattleAreaEnemyInfo(this,
																							  bossTypes[nextBossIdx],
																							  avgLvl, 
																							  bossLvls[nextBossIdx]);
				addEnemyToQueue(bossEnemyInfo);
				
				nextBossIdx++;
				
				// This raises the average only after the boss is queued, so each boss shares the
				// average of the regular enemies before it.
				avgLvl++;
			}
		}
	}
}
