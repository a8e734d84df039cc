/*
 * Sets up a stage scene on start: turns the player, chooses and resets the stage record for the
 * requested difficulty, then registers six enemy waves and one boss with the base scene. After
 * base Start, the player's save is asked whether this stage ID was completed at the difficulty
 * from getStageDifficultyMode. A completed stage reuses the saved record; otherwise the manager's
 * record is fetched and given the requested mode. Every enemy is a GameStageBattleAreaEnemyInfo
 * built at level 15, collected per wave into a new list and handed to
 * addEnemyWaveToAppearAtBattleAreaNumber with an area number from 1 to 5.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stage scene tied to gameStage15ID; it declares no fields and does all of its work in Start.
/// </summary>
public class GameStage15 : GameStageScene {
	public GameStage15() {}
	
	protected override void Start() {
		// Comes first so whatever the base scene sets up in Start is done before player is read
		// and gameStageInfo is assigned below.
		base.Start();
		
		// Same target vector as GameStage14, with a y of 0.
		player.rotateToFaceLocation( new Vector3(0.2f, 0f, 1f) );
		
		string stageID = GameStageInfoManager.gameStage15ID;
		GameDifficultyMode requestedDifficultyMode = getStageDifficultyMode();
		
		// The check uses both the stage ID and the difficulty, so finishing the stage on another
		// mode does not count here.
		bool playerCompletedStage = player.characterInfoSave.hasPlayerCompletedGameStage( stageID, requestedDifficultyMode );
		
		if( playerCompletedStage ) {
			gameStageInfo = player.characterInfoSave.getCompletedGameStageWithID( stageID, requestedDifficultyMode );
		}	
		else {
			// Only this branch writes the difficulty; the saved record was already fetched by the
			// requested mode.
			gameStageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID( stageID );
			gameStageInfo.stageDifficultyMode = requestedDifficultyMode;
		}
		
		// Runs on whichever record was picked, including a saved one from an earlier completion.
		gameStageInfo.resetGameStageInfoPropertiesToDefault();
	
		// Every enemy and the boss below are built at this level.
		int gameStageLevel = 15;
		
		#region battle area 1
		
		List<GameStageBattleAreaEnemyInfo> enemyInfoListBA1 = new List<GameStageBattleAreaEnemyInfo>();
		for( int i=0;i<0;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, 3 );
			enemyInfoListBA1.Add( enemyInfoBA1 );
		}
		// Area 1 wave of three: two minataurs with 1, then one magic tortoise.
		for( int i=0;i<2;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, 1 );
			enemyInfoListBA1.Add( enemyInfoBA1 );			
		}
		for( int i=0;i<1;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			// 1 + (i % 2) alternates 1, 2, 1 by index; the loop makes a single pass, so i = 0
			// gives 1.
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, 1 + (i % 2) );
			enemyInfoListBA1.Add( enemyInfoBA1 );
		}
		
		addEnemyWaveToAppearAtBattleAreaNumber( enemyInfoListBA1, 1 );
		#endregion
		
		#region battle area 2
		
		// Four enemies: one troll with 3, two minataurs with 1 and one tortoise with 2.
		List<GameStageBattleAreaEnemyInfo> enemyInfoListBA2 = new List<GameStageBattleAreaEnemyInfo>();
		for( int i=0;i<1;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, 3 );
			enemyInfoListBA2.Add( enemyInfoBA1 );
		}
		for( int i=0;i<2;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, 1 );
			enemyInfoListBA2.Add( enemyInfoBA1 );			
		}
		for( int i=0;i<1;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, 2 );
			enemyInfoListBA2.Add( enemyInfoBA1 );
		}
		
		// Area number 1 again, so area 1 is given two waves, this four-enemy one registered
		// second.
		addEnemyWaveToAppearAtBattleAreaNumber( enemyInfoListBA2, 1 );
		#endregion
		
		#region battle area 3
		
		// Wave of six: trolls at 2, 3, 5, minataurs at 1, 4 and one tortoise at 1.
		List<GameStageBattleAreaEnemyInfo> enemyInfoListBA3 = new List<GameStageBattleAreaEnemyInfo>();
		for( int i=0;i<3;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] arrayOfWatts = new int[]{ 2, 3, 5 };
			// The array is indexed by the loop counter, so its length must be at least the loop
			// count of 3 or the lookup throws IndexOutOfRangeException.
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, arrayOfWatts[i] );
			enemyInfoListBA3.Add( enemyInfoBA1 );
		}
		for( int i=0;i<2;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] arrayOfWatts = new int[]{ 1, 4 };
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, arrayOfWatts[i] );
			enemyInfoListBA3.Add( enemyInfoBA1 );			
		}
		for( int i=0;i<1;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, 1 );
			enemyInfoListBA3.Add( enemyInfoBA1 );
		}
		
		addEnemyWaveToAppearAtBattleAreaNumber( enemyInfoListBA3, 2 );
		#endregion
		
		#region battle area 4
		
		// Five enemies: the troll loop runs for i = 0 and 1, so only 2 and 3 are read from the
		// array, followed by three minataurs at 1.
		List<GameStageBattleAreaEnemyInfo> enemyInfoListBA4 = new List<GameStageBattleAreaEnemyInfo>();
		for( int i=0;i<2;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] arrayOfWatts = new int[]{ 2, 3, 5 };
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, arrayOfWatts[i] );
			enemyInfoListBA4.Add( enemyInfoBA1 );
		}
		for( int i=0;i<3;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, 1 );
			enemyInfoListBA4.Add( enemyInfoBA1 );			
		}
		
		addEnemyWaveToAppearAtBattleAreaNumber( enemyInfoListBA4, 3 );
		#endregion
		
		#region battle area 5
		
		// Seven enemies: trolls at 2, 3, 3, minataurs at 1, 1 and tortoises at 1, 2.
		List<GameStageBattleAreaEnemyInfo> enemyInfoListBA5 = new List<GameStageBattleAreaEnemyInfo>();
		for( int i=0;i<3;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] arrayOfWatts = new int[]{ 2, 3, 3 };
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, arrayOfWatts[i] );
			enemyInfoListBA5.Add( enemyInfoBA1 );
		}
		for( int i=0;i<2;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] arrayOfWatts = new int[]{ 1, 1 };
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, arrayOfWatts[i] );
			enemyInfoListBA5.Add( enemyInfoBA1 );			
		}
		for( int i=0;i<2;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] arrayOfWatts = new int[]{ 1, 2 };
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, arrayOfWatts[i] );
			enemyInfoListBA5.Add( enemyInfoBA1 );
		}
		
		addEnemyWaveToAppearAtBattleAreaNumber( enemyInfoListBA5, 4 );
		#endregion
		
		#region battle area 6
		
		// Six enemies: like the wave above, but the troll loop stops after two, so the trolls get
		// 2 and 3.
		List<GameStageBattleAreaEnemyInfo> enemyInfoListBA6 = new List<GameStageBattleAreaEnemyInfo>();
		for( int i=0;i<2;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] arrayOfWatts = new int[]{ 2, 3, 5 };
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, arrayOfWatts[i] );
			enemyInfoListBA6.Add( enemyInfoBA1 );
		}
		for( int i=0;i<2;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] arrayOfWatts = new int[]{ 1, 1 };
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, arrayOfWatts[i] );
			enemyInfoListBA6.Add( enemyInfoBA1 );			
		}
		for( int i=0;i<2;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] arrayOfWatts = new int[]{ 1, 2 };
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, arrayOfWatts[i] );
			enemyInfoListBA6.Add( enemyInfoBA1 );
		}
		
		// From area 2 onward each wave takes the next area number, ending here at 5.
		addEnemyWaveToAppearAtBattleAreaNumber( enemyInfoListBA6, 5 );
		#endregion
		
		#region boss area
		// A single golem boss at level 15 with 1 as its fourth constructor argument.
		GameStageBattleAreaEnemyInfo bossMonster1 = new GameStageBattleAreaEnemyInfo( this, GameStageMonsterType.kGameStageMonsterTypeGolemBoss, gameStageLevel, 1 );
			// Registered with area number 5, the same area as the last wave; the final argument is
			// 1 here, where GameStage14 passes 2 for each of its bosses.
			addBossToAppearAtBattleAreaNumber( bossMonster1, 5, 1 );
		#endregion
	}
	
	/// <summary>
	/// Only hands the frame on to the base scene.
	/// </summary>
	protected override void Update() {
		base.Update();
	}
	
}
