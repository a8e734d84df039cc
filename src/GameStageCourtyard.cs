/*
 * Fills the survival queue for this stage with 500 regular enemies and ten bosses. Start loads
 * survival level info slot 1, resets it to its defaults, and then builds the queue. Each regular
 * enemy's type is picked at random from the types whose spawn-index window contains that index.
 * Its level comes from that type's start-level table. A boss follows the regular enemy at index
 * 45, 95 and so on, and each boss raises avgLvl by one.
 */
using UnityEngine;
using System.Collections.Generic;     // Added to include List<T>.

public class GameStageCourtyard : GameStageSurvivalLevel 
{
	/// <summary>
	/// Average level passed to every enemy; it is a field, so a second call to
	/// addEnemiesToQueueByAmount starts from where the last call left it.
	/// </summary>
	private int avgLvl = 5;

	protected override void Start ()
	{
		base.Start();

		// Slot 1 is this stage's survival level info; GameStageHell asks for slot 3.
		gameStageSurvivalLevelInfo = SurvivalLevelInfoManager.Instance.getSurvivalLevelInfo(player.characterInfoSave, 1);
		gameStageSurvivalLevelInfo.resetLevelInfoPropertiesToDefault();

		addEnemiesToQueueByAmount(500);
	}

	public override void addEnemiesToQueueByAmount(int amount)
	{
		// With at most 500 enemies the last boss falls at index 495, which is boss entry 9, so
		// bossTypes and bossLvls are never read past their ten entries.
		if (amount > 500)
		{
			Debug.Log("Cannot add over 500 enemies. Setting limit at 500");
			amount = 500;
		}

		// Enemy types in this level
		GameStageMonsterType mintaurType 	  = GameStageMonsterType.kGameStageMonsterTypeMinataur;
		GameStageMonsterType mTortoiseType 	  = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
		GameStageMonsterType trollType		  = GameStageMonsterType.kGameStageMonsterTypeTroll;

		GameStageMonsterType[] enemyTypes	  = { mintaurType, mTortoiseType, trollType };

		// Starting levels for each respective enemy type
		int[][] startingLevelsForEnemyType = new int[50][];

		//                                       {    START LEVELS    }
		startingLevelsForEnemyType[(int)enemyTypes[0]]   = new int[]    {1};
        // The table is indexed by the enum's integer value, so any type used here must be below
        // 50; types given no entry stay null.
        startingLevelsForEnemyType[(int)enemyTypes[1]]   = new int[]    {1};
		// One of these start levels is picked by index each time a troll is chosen.
		startingLevelsForEnemyType[(int)enemyTypes[2]]   = new int[]    {1, 3, 5};		// Trolls level 1, 3 and 5

		int end = 9999;

		// Level range of enemies that may be summoned
		Dictionary<GameStageMonsterType, Vector2> enemyTypeLvlRange = new Dictionary<GameStageMonsterType, Vector2>();
		// x is the first spawn index and y the last, both inclusive. For example, at i = 3 only
		// trolls qualify, and at i = 10 trolls and tortoises do.
		enemyTypeLvlRange.Add(enemyTypes[0], new Vector2(20, end));
        enemyTypeLvlRange.Add(enemyTypes[1], new Vector2(5, end));
		enemyTypeLvlRange.Add(enemyTypes[2], new Vector2(0, end));

		GameStageMonsterType[] bossTypes = 
		{ 
			GameStageMonsterType.kGameStageMonsterTypeManticoreBoss, 
			GameStageMonsterType.kGameStageMonsterTypeHydraBoss, 
			GameStageMonsterType.kGameStageMonsterTypeWolfBoss, 
			GameStageMonsterType.kGameStageMonsterTypeGolemBoss,
			GameStageMonsterType.kGameStageMonsterTypeHydraBoss, 
			GameStageMonsterType.kGameStageMonsterTypeManticoreBoss, 
			GameStageMonsterType.kGameStageMonsterTypeHydraBoss, 
			GameStageMonsterType.kGameStageMonsterTypeGolemBoss, 
			GameStageMonsterType.kGameStageMonsterTypeManticoreBoss, 
			GameStageMonsterType.kGameStageMonsterTypeHydraBoss
		};

		// Paired by position with bossTypes, so boss entry k gets level bossLvls[k].
		int[] bossLvls = { 1, 1, 1, 1, 2, 2, 3, 2, 3, 3 };

		int nextBossIdx = 0;

		for (int i = 0; i < amount; i++)
		{
			// Add enemy type to this list if its within range for this round
			List<GameStageMonsterType> allowedEnemyTypesForRound = new List<GameStageMonsterType>();

			foreach (KeyValuePair<GameStageMonsterType, Vector2> entry in enemyTypeLvlRange)
			{
				// The troll window starts at 0, so the list always has at least one type; if no
				// window held i, the pick below would index an empty list.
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
			// Despite its name, this is the length of the chosen type's start-level array.
			int avgEnemyCountForType = startingLevelsForEnemyType[(int)enemyType].Length;
			int enemyLvl = startingLevelsForEnemyType[(int)enemyType][Extensions.GetRandomIntBetween(0, avgEnemyCountForType - 1)];


			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this,
																					  enemyType,
																					  avgLvl, 
																					  enemyLvl);
			addEnemyToQueue(enemyInfo);
			
			// Add boss to queue
			if (i == ((nextBossIdx + 1) * 50 - 5))
			{
				// Boss k comes right after the regular enemy at index (k + 1) * 50 - 5. The first
				// boss follows index 45 and uses avgLvl 5; regular enemies from index 46 on use 6.
				GameStageBattleAreaEnemyInfo bossEnemyInfo = new GameStageBattleAreaEnemyInfo(this,
																							  bossTypes[nextBossIdx],
																							  avgLvl, 
																							  bossLvls[nextBossIdx]);
				addEnemyToQueue(bossEnemyInfo);
				
				nextBossIdx++;
				
				// After all ten bosses, avgLvl has gone from 5 to 15.
				avgLvl++;
			}
		}
	}
}
