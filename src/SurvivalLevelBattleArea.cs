/*
 * Survival battle area fixed to area number 1. Each wave increments currentEnemyWave and spawns
 * that wave's listed enemies with staggered delays. If a boss is due, it spawns after 0.25 s, and
 * its key is then removed so it cannot be spawned again.
 */
using UnityEngine;
using System.Collections.Generic;

public class SurvivalLevelBattleArea : GameStageBattleArea {

	public SurvivalLevelBattleArea(GameStageScene scene, BattleTriggerAreaScript battleTrigArea, List<Transform> spawnPoints) : base(scene, 1, battleTrigArea, null, spawnPoints) {
		

	}

	override public void startNextBattleWave() {
		
		currentEnemyWave ++;

		string enemyWaveKey = "BattleEnemyWave"+currentEnemyWave;
		if(battleEnemyWavesDict.ContainsKey(enemyWaveKey)) {
			List<GameStageBattleAreaEnemyInfo> enemyWaveList = battleEnemyWavesDict[enemyWaveKey];

			int i = 0;
			foreach(GameStageBattleAreaEnemyInfo enemyInfo in enemyWaveList) {
				
				// Delay example: the third enemy (i = 2) with a random 0.2 waits 0.1 + 0.4 = 0.5
				// s.
				float delay = 0.1f + i * Extensions.GetRandomFloatBetween(0.1f, 0.3f);
				addMonsterToBattle(enemyInfo, delay);

				i++;

			}

		}

		if(shouldAddBossToThisEnemyWave()) {

			string bossKey = "BossAtWave"+currentEnemyWave;

			GameStageBattleAreaEnemyInfo enemyInfo = battleWaveBossesDict[bossKey];
			addMonsterBossToBattle(enemyInfo, 0.25f);

			battleWaveBossesDict.Remove(bossKey);

		}

	}

}
