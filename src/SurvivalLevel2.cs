/*
 * Survival level 2. Start loads and resets the stored info for level 2, then queues 500 enemies.
 * The queue mixes three monster types that unlock by queue position, uses a random version per
 * type at level avgLvl, and adds a boss every 50 enemies with avgLvl rising by one per boss.
 */
using UnityEngine;
using System.Collections.Generic;

public class SurvivalLevel2 : GameStageSurvivalLevel {

	/// <summary>
	/// A field, so levels raised by bosses carry over into later refills of the queue.
	/// </summary>
	int avgLvl = 15;

	override protected void Start () {
		
		base.Start ();

		gameStageSurvivalLevelInfo = SurvivalLevelInfoManager.Instance.getSurvivalLevelInfo(player.characterInfoSave, 2);
		gameStageSurvivalLevelInfo.resetLevelInfoPropertiesToDefault();

		addEnemiesToQueueByAmount(500);

	}

	override public void addEnemiesToQueueByAmount(int amount) {

		if(amount > 500) {

			Debug.Log("Cannot add over 500 enemies. Setting limit at 500");
			amount = 500;

		}

		GameStageMonsterType monType01 = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
		GameStageMonsterType monType02 = GameStageMonsterType.kGameStageMonsterTypeTroll;
		GameStageMonsterType monType03 = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
		GameStageMonsterType[] monTypesArr = { monType01, monType02, monType03 };

		// Indexed by each enum's integer value, so the three types used must have values below 50.
		int[][] monsterVersArrByType = new int[50][];
		monsterVersArrByType[(int)monTypesArr[0]] = new int[] { 2 };
		monsterVersArrByType[(int)monTypesArr[1]] = new int[] { 3, 7 };
		monsterVersArrByType[(int)monTypesArr[2]] = new int[] { 2, 4, 6 };


		int maxMonLvl = 9999;
		Dictionary<GameStageMonsterType, Vector2> monRangeDict = new Dictionary<GameStageMonsterType, Vector2>();

		// The x and y values are the first and last queue positions where a type may appear.
		// Trolls appear from position 0, tortoises from 5 and dark knights from 20, and each call
		// restarts at position 0.
		monRangeDict.Add(monTypesArr[0], new Vector2(5, maxMonLvl));
		monRangeDict.Add(monTypesArr[1], new Vector2(0, maxMonLvl));
		monRangeDict.Add(monTypesArr[2], new Vector2(20, maxMonLvl));

		GameStageMonsterType[] bossTypeArr = { 
			GameStageMonsterType.kGameStageMonsterTypeWolfBoss, 
			GameStageMonsterType.kGameStageMonsterTypeHydraBoss, 
			GameStageMonsterType.kGameStageMonsterTypeManticoreBoss,
			GameStageMonsterType.kGameStageMonsterTypeGolemBoss,
			GameStageMonsterType.kGameStageMonsterTypeHydraBoss,
			GameStageMonsterType.kGameStageMonsterTypeWolfBoss,
			GameStageMonsterType.kGameStageMonsterTypeManticoreBoss,
			GameStageMonsterType.kGameStageMonsterTypeGolemBoss,
			GameStageMonsterType.kGameStageMonsterTypeHydraBoss,			
			GameStageMonsterType.kGameStageMonsterTypeManticoreBoss
		};

		int[] bossVersArr = { 4, 3, 2, 2, 2, 2, 3, 1, 1, 4 };

		int bossCounter = 0;
		for (int i = 0; i < amount; i++) {

			List<GameStageMonsterType> monTypesToUse = new List<GameStageMonsterType>();
			foreach(KeyValuePair<GameStageMonsterType, Vector2> entry in monRangeDict) {
				
				if(i >= entry.Value.x) {
					
					if(i <= entry.Value.y) {

						monTypesToUse.Add(entry.Key);

					}

				}

			}
				
			// Before position 5 only trolls are eligible.
			GameStageMonsterType monsType = monTypesToUse[Extensions.GetRandomIntBetween(0, monTypesToUse.Count-1)];
			int versArrLen = monsterVersArrByType[(int)monsType].Length;
			int monVer = monsterVersArrByType[(int)monsType][Extensions.GetRandomIntBetween(0, versArrLen-1)];

			GameStageBattleAreaEnemyInfo eInf = new GameStageBattleAreaEnemyInfo(this, monsType, avgLvl, monVer);
			addEnemyToQueue(eInf);

			// Bosses go in at positions 45, 95, 145 and so on. With the 500 cap, the last one is
			// at 495, which uses the tenth and final table entry.
			if(i == ((bossCounter + 1) * 50) - 5) {

				//add random boss
				GameStageBattleAreaEnemyInfo enemyBossInfo = new GameStageBattleAreaEnemyInfo(this, bossTypeArr[bossCounter], avgLvl, bossVersArr[bossCounter]);
				addEnemyToQueue(enemyBossInfo);

				bossCounter ++;


				avgLvl++;

			}


		}
			
	}

}
