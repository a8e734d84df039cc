/*
 * Prepares a stage scene when it starts: logs a message, turns the player, selects and resets the
 * stage record for the requested difficulty, then registers six enemy waves and one boss. After
 * base Start, the player's save is asked whether this stage ID was finished at the difficulty from
 * getStageDifficultyMode. It reuses that saved record if so; otherwise it takes the manager's
 * record and writes the requested mode onto it. Each wave is a new list of
 * GameStageBattleAreaEnemyInfo objects at level 16, given to
 * addEnemyWaveToAppearAtBattleAreaNumber with area numbers 1 through 6 in order. A golem boss then
 * goes to area 6.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stage scene tied to gameStage16ID; it has no fields of its own and does all of its setup in
/// Start.
/// </summary>
public class GameStage16 : GameStageScene {
	public GameStage16() {}
	
	protected override void Start() {
		// Called first so the base scene finishes its own Start work before player is read and
		// gameStageInfo is set here.
		base.Start();
		
		// Writes a fixed line to the Unity console each time this scene's Start runs.
		Debug.Log( "Azure Hills has started" );
		
		// Unlike the vector used by GameStage14 and GameStage15, this target has a negative x; y
		// is still 0.
		player.rotateToFaceLocation( new Vector3(-1f, 0f, 0.5f) );
		
		string stageID = GameStageInfoManager.gameStage16ID;
		GameDifficultyMode requestedDifficultyMode = getStageDifficultyMode();
		
		// Checked per difficulty, so a completion on a different mode leads to the else branch.
		bool playerCompletedStage = player.characterInfoSave.hasPlayerCompletedGameStage( stageID, requestedDifficultyMode );
		
		if( playerCompletedStage ) {
			gameStageInfo = player.characterInfoSave.getCompletedGameStageWithID( stageID, requestedDifficultyMode );
		}	
		else {
			gameStageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID( stageID );
			// The saved record in the first branch was already found by this mode, so only the
			// manager's record needs it written.
			gameStageInfo.stageDifficultyMode = requestedDifficultyMode;
		}
		
		// Applies to either record, so a saved record is reset too before the stage uses it.
		gameStageInfo.resetGameStageInfoPropertiesToDefault();
	
		// Shared by every enemy and the boss built in this method.
		int gameStageLevel = 16;
		
		#region battle area 1
		
		List<GameStageBattleAreaEnemyInfo> enemyInfoListBA1 = new List<GameStageBattleAreaEnemyInfo>();
		for( int i=0;i<0;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, 3 );
			enemyInfoListBA1.Add( enemyInfoBA1 );
		}
		// Area 1 wave of three: two minataurs with 1 and one magic tortoise.
		for( int i=0;i<2;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, 1 );
			enemyInfoListBA1.Add( enemyInfoBA1 );			
		}
		for( int i=0;i<1;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			// With a single pass, i = 0 and 1 + (0 % 2) gives 1; more passes would alternate 2, 1,
			// 2.
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, 1 + (i % 2) );
			enemyInfoListBA1.Add( enemyInfoBA1 );
		}
		
		addEnemyWaveToAppearAtBattleAreaNumber( enemyInfoListBA1, 1 );
		#endregion
		
		#region battle area 2
		
		// Four enemies for area 2: one troll with 3, two minataurs with 1 and one tortoise with 2.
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
		
		addEnemyWaveToAppearAtBattleAreaNumber( enemyInfoListBA2, 2 );
		#endregion
		
		#region battle area 3
		
		// Six enemies: the three trolls read 2, 3 and 5 by index, the two minataurs 1 and 4, and
		// one tortoise gets 1.
		List<GameStageBattleAreaEnemyInfo> enemyInfoListBA3 = new List<GameStageBattleAreaEnemyInfo>();
		for( int i=0;i<3;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] arrayOfWatts = new int[]{ 2, 3, 5 };
			// Each loop's count must not exceed its array's length, since arrayOfWatts[i] throws
			// IndexOutOfRangeException past the end.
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
		
		addEnemyWaveToAppearAtBattleAreaNumber( enemyInfoListBA3, 3 );
		#endregion
		
		#region battle area 4
		
		// Five enemies: the troll loop runs for i = 0 and 1 only, so the trolls get 2 and 3, then
		// three minataurs follow at 1.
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
		
		addEnemyWaveToAppearAtBattleAreaNumber( enemyInfoListBA4, 4 );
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
		
		addEnemyWaveToAppearAtBattleAreaNumber( enemyInfoListBA5, 5 );
		#endregion
		
		#region battle area 6
		
		// Six enemies: same as the wave above except that only two trolls are made, reading 2 and
		// 3.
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
		
		// Each of the six waves has its own area number, so this last one goes to area 6.
		addEnemyWaveToAppearAtBattleAreaNumber( enemyInfoListBA6, 6 );
		#endregion		
		
		#region boss area
		// A single golem boss at level 16 with 1 as its fourth constructor argument.
		GameStageBattleAreaEnemyInfo bossMonster1 = new GameStageBattleAreaEnemyInfo( this, GameStageMonsterType.kGameStageMonsterTypeGolemBoss, gameStageLevel, 1 );
			// Placed at area 6 alongside the last wave, with 1 as the final argument.
			addBossToAppearAtBattleAreaNumber( bossMonster1, 6, 1 );
		#endregion
	}
	
	/// <summary>
	/// Leaves per-frame behaviour entirely to the base scene.
	/// </summary>
	protected override void Update() {
		base.Update();
	}
	
}
