/*
 * Sets up a stage that fights the monster type chosen in the inspector. Start chains to the base
 * scene's Start, turns the player, loads stage one's values, then queues two enemy waves at battle
 * area 1: a strong wave of the chosen type, then a servant wave.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterMakerStage : GameStageScene // explorer stage #1
{
    private List<GameStageBattleAreaEnemyInfo> enemies;
	public GameStageMonsterType monster;


    protected override void Start()
    {
        // The base Start schedules refreshPlayerPets after 0.1 seconds; without it, equipped pets
        // never spawn.
        base.Start(); // NEED this, if we override it

        player.rotateToFaceLocation(new Vector3(1, 0, 0.5f));

		string stage = GameStageInfoManager.gameStageOneID;
        setupStageValuesWithStageID(stage);

		int maxMonsters = 3;
		List<GameStageBattleAreaEnemyInfo> enemies = new List<GameStageBattleAreaEnemyInfo>();
		// The loop runs only for i = 0, so each list holds one entry, built with maxMonsters = 3.
		for (int i = 0; i < 1; ++i)
		{
			GameStageMonsterType currMonsterType = monster;
			GameStageBattleAreaEnemyInfo currMonsterInfo = new GameStageBattleAreaEnemyInfo(this, currMonsterType, maxMonsters, 1);
			currMonsterInfo.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			enemies.Add(currMonsterInfo);
		}
		addEnemyWaveToAppearAtBattleAreaNumber(enemies, 1);


		List<GameStageBattleAreaEnemyInfo> servantEnemies = new List<GameStageBattleAreaEnemyInfo>();
		for (int i = 0; i < 1; ++i)
		{
			GameStageMonsterType servantType = GameStageMonsterType.kGameStageMonsterTypeFairyGirl;
			GameStageBattleAreaEnemyInfo servantInfo = new GameStageBattleAreaEnemyInfo(this, servantType, maxMonsters, 1);
            servantEnemies.Add(servantInfo);
		}
		// Both waves target battle area 1, and the servant wave is queued after the chosen
		// monster's wave.
		addEnemyWaveToAppearAtBattleAreaNumber(servantEnemies, 1);

    }
}
