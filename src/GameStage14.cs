/*
 * Sets up one playable stage when its scene starts: turns the player toward a fixed point, picks
 * the stage record for the requested difficulty and resets it, then registers enemy waves and
 * bosses with the base scene. Start first runs the base class Start, then asks the player's save
 * whether this stage ID was completed at the difficulty from getStageDifficultyMode. It takes the
 * saved record if so and the manager's record otherwise. Each wave is a fresh list of
 * GameStageBattleAreaEnemyInfo objects built at level 14 and handed to
 * addEnemyWaveToAppearAtBattleAreaNumber with an area number. Three bosses then go to
 * addBossToAppearAtBattleAreaNumber.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stage scene tied to gameStage14ID; it declares no fields of its own, and all of its setup
/// happens inside Start.
/// </summary>
public class GameStage14 : GameStageScene {
	public GameStage14() {}
	
	protected override void Start() {
		// Runs before anything else so the base scene's own Start work is done before this method
		// reads player or assigns gameStageInfo.
		base.Start();
		
		// The target vector has a y of 0; GameStage15 passes the same vector.
		player.rotateToFaceLocation( new Vector3(0.2f, 0f, 1f) );
		
		string stageID = GameStageInfoManager.gameStage14ID;
		GameDifficultyMode requestedDifficultyMode = getStageDifficultyMode();
		
		// Completion is checked per difficulty, so a stage finished on one mode still takes the
		// else branch when a different mode is requested.
		bool playerCompletedStage = player.characterInfoSave.hasPlayerCompletedGameStage( stageID, requestedDifficultyMode );
		
		if( playerCompletedStage ) {
			gameStageInfo = player.characterInfoSave.getCompletedGameStageWithID( stageID, requestedDifficultyMode );
		}	
		else {
			// The manager's record has the requested mode written onto it; the saved record in the
			// other branch was already looked up by that mode.
			gameStageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID( stageID );
			gameStageInfo.stageDifficultyMode = requestedDifficultyMode;
		}
		
		// Called on whichever record was chosen, so a saved record from an earlier completion is
		// reset as well, not only a fresh one from the manager.
		gameStageInfo.resetGameStageInfoPropertiesToDefault();
		
		// Passed to every enemy constructor below; the hydra boss alone uses this plus 3, which is
		// 17.
		int gameStageLevel = 14;
		
		#region battle area 1
		
		// Area 1 wave: the first loop adds two dark knights, each with 5 as the fourth constructor
		// argument.
		List<GameStageBattleAreaEnemyInfo> enemyInfoListBA1 = new List<GameStageBattleAreaEnemyInfo>();
		for( int i=0;i<2;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, 5 );
			enemyInfoListBA1.Add( enemyInfoBA1 );
		}
		for( int i=0;i<0;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, 1 );
			enemyInfoListBA1.Add( enemyInfoBA1 );			
		}
		for( int i=0;i<0;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, 1 + (i % 2) );
			enemyInfoListBA1.Add( enemyInfoBA1 );
		}
		
		addEnemyWaveToAppearAtBattleAreaNumber( enemyInfoListBA1, 1 );
		#endregion
		
		#region battle area 2
		
		// Wave of six for area 2: three trolls, two minataurs and one magic tortoise.
		List<GameStageBattleAreaEnemyInfo> enemyInfoListBA2 = new List<GameStageBattleAreaEnemyInfo>();
		for( int i=0;i<3;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			// Index i picks the fourth argument, so the trolls get 2, 3 and 5 in that order; the
			// minataur loop below does the same with 1 and 4.
			int[] arrayOfWatts = new int[]{ 2, 3, 5 };
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, arrayOfWatts[i] );
			enemyInfoListBA2.Add( enemyInfoBA1 );
		}
		for( int i=0;i<2;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] arrayOfWatts = new int[]{ 1, 4 };
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, arrayOfWatts[i] );
			enemyInfoListBA2.Add( enemyInfoBA1 );			
		}
		for( int i=0;i<1;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, 1 );
			enemyInfoListBA2.Add( enemyInfoBA1 );
		}
		
		addEnemyWaveToAppearAtBattleAreaNumber( enemyInfoListBA2, 2 );
		#endregion
		
		#region battle area 3
		
		List<GameStageBattleAreaEnemyInfo> enemyInfoListBA3 = new List<GameStageBattleAreaEnemyInfo>();
		// The loop runs for i = 0 and 1 over a three-entry array, so these two trolls get 2 and 3.
		for( int i=0;i<2;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] arrayOfWatts = new int[]{ 2, 3, 5 };
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, arrayOfWatts[i] );
			enemyInfoListBA3.Add( enemyInfoBA1 );
		}
		for( int i=0;i<3;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, 1 );
			enemyInfoListBA3.Add( enemyInfoBA1 );			
		}

		// Area number 2 again, so area 2 is given two waves, this five-enemy one registered
		// second.
		addEnemyWaveToAppearAtBattleAreaNumber( enemyInfoListBA3, 2 );
		#endregion
		
		#region battle area 4
		
		// Seven enemies: trolls at 2, 3, 3, minataurs at 1, 1 and tortoises at 1, 2, each value
		// chosen by i from its loop's array.
		List<GameStageBattleAreaEnemyInfo> enemyInfoListBA4 = new List<GameStageBattleAreaEnemyInfo>();
		for( int i=0;i<3;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] arrayOfWatts = new int[]{ 2, 3, 3 };
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, arrayOfWatts[i] );
			enemyInfoListBA4.Add( enemyInfoBA1 );
		}
		for( int i=0;i<2;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] arrayOfWatts = new int[]{ 1, 1 };
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, arrayOfWatts[i] );
			enemyInfoListBA4.Add( enemyInfoBA1 );			
		}
		for( int i=0;i<2;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] arrayOfWatts = new int[]{ 1, 2 };
			GameStageBattleAreaEnemyInfo enemyInfoBA1 = new GameStageBattleAreaEnemyInfo( this, monsterType, gameStageLevel, arrayOfWatts[i] );
			enemyInfoListBA4.Add( enemyInfoBA1 );
		}

		addEnemyWaveToAppearAtBattleAreaNumber( enemyInfoListBA4, 3 );
		#endregion		
		
		#region battle area 5
		
		// Same make-up as the wave above except that the troll loop stops after two, giving the
		// trolls 2 and 3 and the wave six enemies.
		List<GameStageBattleAreaEnemyInfo> enemyInfoListBA5 = new List<GameStageBattleAreaEnemyInfo>();
		for( int i=0;i<2;i++ ) {
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] arrayOfWatts = new int[]{ 2, 3, 5 };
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
		
		// Area number 3 again, so area 3 receives both the seven-enemy and the six-enemy wave.
		addEnemyWaveToAppearAtBattleAreaNumber( enemyInfoListBA5, 3 );
		#endregion		
		
		#region boss area
		// The two golem bosses differ only in the fourth constructor argument (1 and 3) and in the
		// area number passed (3 and 1); all three bosses pass 2 as the last argument.
		GameStageBattleAreaEnemyInfo bossMonster1 = new GameStageBattleAreaEnemyInfo( this, GameStageMonsterType.kGameStageMonsterTypeGolemBoss, gameStageLevel, 1 );
			addBossToAppearAtBattleAreaNumber( bossMonster1, 3, 2 );
		
		GameStageBattleAreaEnemyInfo bossMonster2 = new GameStageBattleAreaEnemyInfo( this, GameStageMonsterType.kGameStageMonsterTypeGolemBoss, gameStageLevel, 3 );
			addBossToAppearAtBattleAreaNumber( bossMonster2, 1, 2 );
		
		// The hydra is built three levels above the stage, at 14 + 3 = 17.
		GameStageBattleAreaEnemyInfo bossMonster3 = new GameStageBattleAreaEnemyInfo( this, GameStageMonsterType.kGameStageMonsterTypeHydraBoss, gameStageLevel+3, 3 );
		GameObject bossMonsterGameObj3 = bossMonster3.monsterObj;
		// GetComponent returns null when the boss object has no MonsterHydraBoss, and the next
		// line would then throw a NullReferenceException; monsterObj must already be filled in by
		// the constructor above.
		MonsterHydraBoss bossMonsterScript3 = bossMonsterGameObj3.GetComponent<MonsterHydraBoss>();
			bossMonsterScript3.preset = MonsterHydraBoss.Preset.Nasher;
			// The preset is set on the component before the boss is registered here.
			addBossToAppearAtBattleAreaNumber( bossMonster3, 4, 2 );
		#endregion
	}
	
	/// <summary>
	/// Adds nothing to the base scene's per-frame work.
	/// </summary>
	protected override void Update() {
		base.Update();
	}
	
}
