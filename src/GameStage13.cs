/*
 * Sets up a stage's enemy waves and boss when the scene starts, and adds a quest-gated item drop
 * when monsters die. Start picks a stage info record, resets it, then builds twenty-one lists of
 * enemy entries and registers each list under a battle area number. The boss is registered last,
 * at area 8. Every entry shares one base level value, and each list is created, filled and handed
 * to the inherited registration call within a single block. manageRewardsForKillingMonster runs
 * the inherited reward handling first and then may spawn a shard collectable where the monster
 * died, while Update only forwards to the base class.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Subclass of GameStageScene whose stage-specific behaviour lives in the Start override and the
/// kill-reward override.
/// </summary>
public class GameStage13 : GameStageScene
{
	/// <summary>
	/// Holds no setup of its own; the stage is configured in Start.
	/// </summary>
	public GameStage13()
	{

    }

	/// <summary>
	/// Runs in this order: base setup, player facing, choosing and resetting the stage info, the
	/// waves for areas 1, 2, 3, 103, 4, 5, 6, 7 and 8, and the boss last. Every entry reuses
	/// numBattleAreaWaveEnemiesLevelRangeLow as its third constructor argument, so changing that
	/// one local shifts all waves and the boss together.
	/// </summary>
	protected override void Start ()
	{
		// The inherited Start runs before the stage-specific steps below, which read the inherited
		// player field and call inherited registration methods.
		base.Start ();

		// Make sure we can get the persistent data path
		Debug.Log(Application.persistentDataPath); 

		// Turns the player to face a fixed location given by this literal before any wave is
		// registered.
		player.rotateToFaceLocation(new Vector3(0.5f, 0f, -1f));

		// The stage ID and difficulty together are used twice: once for the completion check and
		// again for fetching the saved record.
		string stageID = GameStageInfoManager.gameStage13ID;
		GameDifficultyMode difficultyOfStageAttempt = getStageDifficultyMode ();
		
		bool playerHasCompletedStageBefore = player.characterInfoSave.hasPlayerCompletedGameStage(stageID, difficultyOfStageAttempt);
		
		// On a repeat clear, the saved record for this ID and difficulty becomes gameStageInfo;
		// otherwise the shared manager supplies the stage's info.
		if(playerHasCompletedStageBefore)
		{
			// If player has already completed stage, want to show info about completion
			// from previous time they completed the stage.
			
			gameStageInfo = player.characterInfoSave.getCompletedGameStageWithID(stageID, difficultyOfStageAttempt);
		}
		else
		{
			// The manager lookup takes only the stage ID, so the attempt's difficulty is written
			// onto the result here. The saved-record branch has no such step because it looked its
			// record up by difficulty.
			gameStageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID(stageID);
			gameStageInfo.stageDifficultyMode = difficultyOfStageAttempt;
		}
		
		// Runs on both branches, after the record is chosen and before any wave is added, so
		// whichever object was selected goes through the same reset.
		gameStageInfo.resetGameStageInfoPropertiesToDefault ();

		// Third constructor argument for every wave entry in this method. The boss uses this value
		// plus 2, so with 14 here the boss gets 16.
		int numBattleAreaWaveEnemiesLevelRangeLow = 14;
		
		
		
		// Wave 1, for battle area 1, has five entries: two Dark Knights, one Lava Leaper, one
		// Minataur and one strong Jungle Troll.
		List<GameStageBattleAreaEnemyInfo> battleAreaEnemies_1 = new List<GameStageBattleAreaEnemyInfo> ();
		// Monsters to appear in only battle area #1.
		
		int[] numDarkKnightsBattle1 = {1, 8}; // 2
		// The loop bound, not the array, sets how many entries are made. Because the loop indexes
		// numDarkKnightsBattle1, the bound must not exceed the array length, or an
		// IndexOutOfRangeException is thrown.
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			
			// Each pass makes one entry and passes the array element as the fourth argument: pass
			// 0 gives 1 and pass 1 gives 8.
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numDarkKnightsBattle1[i] );
			
			battleAreaEnemies_1.Add( battleAreaEnemyInfo );
		}
		
		// 1 Lava Leaper
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_1.Add( battleAreaEnemyInfo );
		}

		// 1 Minataur
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_1.Add( battleAreaEnemyInfo );
		}
		
		// 1 strong Jungle Troll
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			// Strength is set after construction and before the entry is added, so the list holds
			// the strong variant. Entries without this line keep whatever strength the constructor
			// gives.
			battleAreaEnemyInfo.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			
			battleAreaEnemies_1.Add( battleAreaEnemyInfo );
		}
		
		// Registers this list as a wave of area 1. The next list also targets area 1, so area 1
		// receives two waves from this method.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEnemies_1, 1);
		


		
		// Wave 2, also for area 1, has four entries: two Dark Knights with fourth arguments 1 and
		// 8, then one Minataur.
		List<GameStageBattleAreaEnemyInfo> battleAreaEnemies_2 = new List<GameStageBattleAreaEnemyInfo> ();
		// Monsters to appear in only battle area #1.

		// 2 Dark Knights
		int[] numDarkKnightsBattle2 = {1, 8}; // 2
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numDarkKnightsBattle2[i] );
			
			battleAreaEnemies_2.Add( battleAreaEnemyInfo );
		}
		// 1 Minataur
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_2.Add( battleAreaEnemyInfo );
		}
		
		// Second and last registration for area 1.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEnemies_2, 1);


		// Monsters to appear in only battle area #2.
		
		List<GameStageBattleAreaEnemyInfo> battleAreaEnemies_3 = new List<GameStageBattleAreaEnemyInfo> ();
		
		// Wave 3, for area 2, has nine entries: three Dark Knights taking 4, 8 and 8 from this
		// array, four Lava Leapers and two Magic Tortoises.
		int[] numDarkKnightsBattle3 = {4, 8, 8}; // 3
		for(int i = 0; i < 3; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numDarkKnightsBattle3[i] );
			
			battleAreaEnemies_3.Add( battleAreaEnemyInfo );
		}
		
		// 4 Lava Leapers
		for(int i = 0; i < 4; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_3.Add( battleAreaEnemyInfo );
		}
		
		// 2 Magic Tortoise
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_3.Add( battleAreaEnemyInfo );
		}
		
		// First of three waves registered for area 2.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEnemies_3, 2);



		// Monsters to appear in only battle area #2.
		
		List<GameStageBattleAreaEnemyInfo> battleAreaEnemies_4 = new List<GameStageBattleAreaEnemyInfo> ();
		
		// 2 Minataurs
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			// Declared inside the loop body, so a new array is built on each of the two passes.
			// Both elements are 1, so each Minataur entry gets 1 as its fourth argument.
			int[] numMinaturs = {1, 1};
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numMinaturs[i] );
			
			battleAreaEnemies_4.Add( battleAreaEnemyInfo );
		}
		
		
		// 1 Lava Leapers
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_4.Add( battleAreaEnemyInfo );
		}
		
		// Wave 4, with two Minataurs and one Lava Leaper, also goes to area 2.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEnemies_4, 2);




		// Monsters to appear in only battle area #2.
		
		List<GameStageBattleAreaEnemyInfo> battleAreaEnemies_5 = new List<GameStageBattleAreaEnemyInfo> ();
		
		// 1 Dark Knight
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			// The loop runs once, so only index 0 is read and the Dark Knight entry gets 2.
			int[] numDarkKnights = {2, 2, 4};
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numDarkKnights[i] );
			
			battleAreaEnemies_5.Add( battleAreaEnemyInfo );
		}
		
		// 1 Minataur
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_5.Add( battleAreaEnemyInfo );
		}
		
		// 1 Jungle Troll
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_5.Add( battleAreaEnemyInfo );
		}


		// Third and last wave for area 2: one Dark Knight, one Minataur and one Jungle Troll at
		// the constructor's default strength.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEnemies_5, 2);
		


		// Wave 6 opens area 3 with two Dark Knights taking 1 and 4, one Lava Leaper and one Magic
		// Tortoise.
		List<GameStageBattleAreaEnemyInfo> battleAreaEnemies_6 = new List<GameStageBattleAreaEnemyInfo> ();
		// Monsters to appear in only battle area #3.
		
		// 2 Dark Knights
		int[] numDarkKnightsBattle6 = {1, 4}; // 2
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numDarkKnightsBattle6[i] );
			
			battleAreaEnemies_6.Add( battleAreaEnemyInfo );
		}
		// 1 Lava Leapers
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_6.Add( battleAreaEnemyInfo );
		}

		// 1 Magic Tortoise
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			// The loop makes a single pass, so index 0 gives the tortoise entry 1.
			int[] numMagicTortoise = {1, 2};
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numMagicTortoise[i] );
			
			battleAreaEnemies_6.Add( battleAreaEnemyInfo );
		}
		
		// First of three waves for area 3.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEnemies_6, 3);

		

		List<GameStageBattleAreaEnemyInfo> battleAreaEnemies_7 = new List<GameStageBattleAreaEnemyInfo> ();
		
		// 1 Dark Knight
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			// The loop makes one pass and reads index 0, so the fourth argument is 1.
			int[] numDarkKnights = {1, 4, 8};
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numDarkKnights[i] );
			
			battleAreaEnemies_7.Add( battleAreaEnemyInfo );
		}

		// 1 Lava Leaper
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_7.Add( battleAreaEnemyInfo );
		}

		// 1 Magic Tortoise
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			
			// The loop makes one pass and reads index 0, so the tortoise entry gets 2.
			int[] numMagicTortoises = {2, 2};
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numMagicTortoises[i] );
			
			battleAreaEnemies_7.Add( battleAreaEnemyInfo );
		}
			

		// Wave 7 also targets area 3.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEnemies_7, 3);




		// Wave 8, for area 3, is made only of three Jungle Trolls at default strength, each with
		// fourth argument 1.
		List<GameStageBattleAreaEnemyInfo> battleAreaEnemies_8 = new List<GameStageBattleAreaEnemyInfo> ();
		
		// 3 Jungle Trolls
		for(int i = 0; i < 3; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_8.Add( battleAreaEnemyInfo );
		}


		// Third and last registration for area 3.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEnemies_8, 3);




		// Wave 9 has two Dark Knights taking 1 and 4, one Lava Leaper and one Magic Tortoise
		// taking 1.
		List<GameStageBattleAreaEnemyInfo> battleAreaEnemies_9 = new List<GameStageBattleAreaEnemyInfo> ();
		
		// 2 Dark Knights
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] numDarkKnights = {1, 4};
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numDarkKnights[i] );
			
			battleAreaEnemies_9.Add( battleAreaEnemyInfo );
		}
		
		// 1 Lava Leaper
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_9.Add( battleAreaEnemyInfo );
		}
		
		// 1 Magic Tortoise
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			
			int[] numMagicTortoises = {1, 2};
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numMagicTortoises[i] );
			
			battleAreaEnemies_9.Add( battleAreaEnemyInfo );
		}


		// Passes 103 as the area number, outside the 1 to 8 run used by the other calls. Wave 10
		// passes the same value, so both waves are registered under one number.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEnemies_9, 103);






		// Wave 10 has one Dark Knight with 1, one Lava Leaper and one Magic Tortoise with 2.
		List<GameStageBattleAreaEnemyInfo> battleAreaEnemies_10 = new List<GameStageBattleAreaEnemyInfo> ();
		
		// 1 Dark Knight
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] numDarkKnights = {1, 4, 8};
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numDarkKnights[i] );
			
			battleAreaEnemies_10.Add( battleAreaEnemyInfo );
		}
		
		// 1 Lava Leaper
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_10.Add( battleAreaEnemyInfo );
		}
		
		// 1 Magic Tortoise
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			
			int[] numMagicTortoises = {2, 2};
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numMagicTortoises[i] );
			
			battleAreaEnemies_10.Add( battleAreaEnemyInfo );
		}
		
		
		// Second wave registered under 103.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEnemies_10, 103);



		// Wave 11, for area 4, has two Dark Knights and one Lava Leaper.
		List<GameStageBattleAreaEnemyInfo> battleAreaEnemies_11 = new List<GameStageBattleAreaEnemyInfo> ();
		
		// 2 Dark Knights
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			// The two passes read indices 0 and 1, giving 2 and then 4.
			int[] numDarkKnights = {2, 4, 8};
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numDarkKnights[i] );
			
			battleAreaEnemies_11.Add( battleAreaEnemyInfo );
		}
		
		// 1 Lava Leaper
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_11.Add( battleAreaEnemyInfo );
		}
		
		// First of two waves for area 4.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEnemies_11, 4);



		List<GameStageBattleAreaEnemyInfo> battleAreaEnemies_12 = new List<GameStageBattleAreaEnemyInfo> ();
		
		// 2 Dark Knights
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			
			// Both Dark Knight entries here pass a literal 1 rather than reading an array.
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_12.Add( battleAreaEnemyInfo );
		}

		// 2 Trolls
		for(int i = 0; i < 2; i++)
		{
			// This type is kGameStageMonsterTypeTroll, not the Jungle Troll type used elsewhere.
			// The two passes give 1 and then 7.
			int[] numTrolls = {1, 7};
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numTrolls[i] );
			
			battleAreaEnemies_12.Add( battleAreaEnemyInfo );
		}
		
		// 1 Minataur
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			
			int[] numMinataurs = {1, 1};
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numMinataurs[i] );
			
			battleAreaEnemies_12.Add( battleAreaEnemyInfo );
		}
		
		// Wave 12 has two Dark Knights, two Trolls and one Minataur, and is registered as the
		// second wave for area 4.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEnemies_12, 4);




		// Wave 13, for area 5, has one Dark Knight with 1, two Lava Leapers and two Magic
		// Tortoises.
		List<GameStageBattleAreaEnemyInfo> battleAreaEnemies_13 = new List<GameStageBattleAreaEnemyInfo> ();
		
		// 1 Dark Knight
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] numDarkKnights = {1, 4, 8};
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numDarkKnights[i] );
			
			battleAreaEnemies_13.Add( battleAreaEnemyInfo );
		}
		
		// 2 Lava Leaper
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_13.Add( battleAreaEnemyInfo );
		}
		
		// 2 Magic Tortoises
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			
			int[] numMagicTortoises = {1, 2};
			// The two passes read 1 and then 2.
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numMagicTortoises[i] );
			
			battleAreaEnemies_13.Add( battleAreaEnemyInfo );
		}
		
		// First of two waves for area 5.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEnemies_13, 5);



		// Wave 14, for area 5, has one strong Jungle Troll, one Lava Leaper and two Minataurs,
		// each with fourth argument 1.
		List<GameStageBattleAreaEnemyInfo> battleAreaEnemies_14 = new List<GameStageBattleAreaEnemyInfo> ();

		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			battleAreaEnemyInfo.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			
			battleAreaEnemies_14.Add( battleAreaEnemyInfo );
		}

		// 1 Lava Leaper
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_14.Add( battleAreaEnemyInfo );
		}
		
		// 2 Minataurs
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			
			int[] numMinataurs = {1, 1};
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numMinataurs[i] );
			
			battleAreaEnemies_14.Add( battleAreaEnemyInfo );
		}
		
		// Second and last wave for area 5.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEnemies_14, 5);
		


		// Wave 15, for area 6, matches wave 13 entry for entry: one Dark Knight with 1, two Lava
		// Leapers, and two Magic Tortoises with 1 and 2.
		List<GameStageBattleAreaEnemyInfo> battleAreaEnemies_15 = new List<GameStageBattleAreaEnemyInfo> ();
		
		// 1 Dark Knight
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] numDarkKnights = {1, 4, 8};
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numDarkKnights[i] );
			
			battleAreaEnemies_15.Add( battleAreaEnemyInfo );
		}

		// 2 Lava Leapers
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_15.Add( battleAreaEnemyInfo );
		}
		
		// 2 Magic Tortoises
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] numMagicTortoises = {1, 2};
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numMagicTortoises[i] );
			
			battleAreaEnemies_15.Add( battleAreaEnemyInfo );
		}
		
		// First of two waves for area 6.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEnemies_15, 6);




		// Wave 16 has one Dark Knight, two Lava Leapers and one strong Jungle Troll.
		List<GameStageBattleAreaEnemyInfo> battleAreaEnemies_16 = new List<GameStageBattleAreaEnemyInfo> ();
		
		// 1 Dark Knight
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] numDarkKnights = {1, 1, 4, 8};
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numDarkKnights[i] );
			
			battleAreaEnemies_16.Add( battleAreaEnemyInfo );
		}

		// 2 Lava Leapers
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_16.Add( battleAreaEnemyInfo );
		}
		
		// 1 Strong Jungle Troll
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			battleAreaEnemyInfo.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			
			battleAreaEnemies_16.Add( battleAreaEnemyInfo );
		}
		
		// Second and last wave for area 6.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEnemies_16, 6);



		// Wave 17, for area 7, is the smallest list: one Lava Leaper and one strong Jungle Troll.
		List<GameStageBattleAreaEnemyInfo> battleAreaEnemies_17 = new List<GameStageBattleAreaEnemyInfo> ();

		// 1 Lava Leaper
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_17.Add( battleAreaEnemyInfo );
		}
		
		// 1 Strong Jungle Troll
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			battleAreaEnemyInfo.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			
			battleAreaEnemies_17.Add( battleAreaEnemyInfo );
		}
		
		// First of two waves for area 7.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEnemies_17, 7);




		// Wave 18 has one Dark Knight, one Lava Leaper and two strong Jungle Trolls. The Dark
		// Knight reads index 0 of its array, so it gets 1.
		List<GameStageBattleAreaEnemyInfo> battleAreaEnemies_18 = new List<GameStageBattleAreaEnemyInfo> ();
		
		// 1 Dark Knight
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] numDarkKnights = {1, 1, 4, 8};
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numDarkKnights[i] );
			
			battleAreaEnemies_18.Add( battleAreaEnemyInfo );
		}

		// 1 Lava Leaper
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_18.Add( battleAreaEnemyInfo );
		}
		
		// 2 Strong Jungle Trolls
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			// Set inside the loop, so both troll entries are strong.
			battleAreaEnemyInfo.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			
			battleAreaEnemies_18.Add( battleAreaEnemyInfo );
		}
		
		// Second and last wave for area 7.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEnemies_18, 7);




		// Wave 19, for area 8, has six entries: two Dark Knights taking 2 and 4, one Lava Leaper,
		// one Magic Tortoise with 2 and two strong Jungle Trolls.
		List<GameStageBattleAreaEnemyInfo> battleAreaEnemies_19 = new List<GameStageBattleAreaEnemyInfo> ();
		
		// 2 Dark Knights
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] numDarkKnights = {2, 4, 4};
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numDarkKnights[i] );
			
			battleAreaEnemies_19.Add( battleAreaEnemyInfo );
		}

		// 1 Lava Leaper
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_19.Add( battleAreaEnemyInfo );
		}
		
		// 1 Magic Tortoise
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] numMagicTortoises = {2, 2};
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numMagicTortoises[i] );
			
			battleAreaEnemies_19.Add( battleAreaEnemyInfo );
		}
		
		
		// 2 Strong Jungle Trolls
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			battleAreaEnemyInfo.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			
			battleAreaEnemies_19.Add( battleAreaEnemyInfo );
		}
		
		// First of three waves for area 8, which also receives the boss below.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEnemies_19, 8);
		



		// Wave 20 has two Dark Knights with 2 and 4, three Lava Leapers and one strong Jungle
		// Troll.
		List<GameStageBattleAreaEnemyInfo> battleAreaEnemies_20 = new List<GameStageBattleAreaEnemyInfo> ();
		
		// 2 Dark Knights
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] numDarkKnights = {2, 4, 4};
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numDarkKnights[i] );
			
			battleAreaEnemies_20.Add( battleAreaEnemyInfo );
		}
		
		// 3 Lava Leapers
		for(int i = 0; i < 3; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			
			battleAreaEnemies_20.Add( battleAreaEnemyInfo );
		}
		

		// 1 Strong Jungle Troll
		for(int i = 0; i < 1; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			battleAreaEnemyInfo.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			
			battleAreaEnemies_20.Add( battleAreaEnemyInfo );
		}
		
		// Second wave for area 8.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEnemies_20, 8);




		// Wave 21 has two Dark Knights, taking 1 and 4 from the first two elements, and three
		// strong Jungle Trolls.
		List<GameStageBattleAreaEnemyInfo> battleAreaEnemies_21 = new List<GameStageBattleAreaEnemyInfo> ();
		
		// 2 Dark Knights
		for(int i = 0; i < 2; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			int[] numDarkKnights = {1, 4, 4, 8};
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, numDarkKnights[i] );
			
			battleAreaEnemies_21.Add( battleAreaEnemyInfo );
		}
		
		// 3 Strong Jungle Trolls
		for(int i = 0; i < 3; i++)
		{
			GameStageMonsterType monType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			
			GameStageBattleAreaEnemyInfo battleAreaEnemyInfo = new GameStageBattleAreaEnemyInfo(this, monType, numBattleAreaWaveEnemiesLevelRangeLow, 1 );
			battleAreaEnemyInfo.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			
			battleAreaEnemies_21.Add( battleAreaEnemyInfo );
		}
		
		// Last wave. All three area 8 waves are registered before the boss call.
		addEnemyWaveToAppearAtBattleAreaNumber(battleAreaEnemies_21, 8);



		// The boss entry uses the Golem boss type, with third argument 14 + 2 = 16 and fourth
		// argument 2.
		GameStageBattleAreaEnemyInfo playerEnemy_1 = new GameStageBattleAreaEnemyInfo (this, GameStageMonsterType.kGameStageMonsterTypeGolemBoss,
		                                                                                      numBattleAreaWaveEnemiesLevelRangeLow + 2, 2 );
		
		// Registers the boss for area 8, the same area as the last three waves. The extra argument
		// 3 is interpreted by the inherited method.
		addBossToAppearAtBattleAreaNumber (playerEnemy_1, 8, 3);
	}

	/// <summary>
	/// Called with the monster that died. The base handling always runs first. The shard drop below
	/// happens only while the quest with the given ID is active and the chance roll succeeds; with
	/// the quest inactive, this method behaves like the base one.
	/// </summary>
	public override void manageRewardsForKillingMonster (Monster mon)
	{
		base.manageRewardsForKillingMonster (mon);

		// The quest check runs on every kill, and nothing in this class records earlier drops, so
		// each kill during the quest gets its own roll.
		if (QuestSystemManager.CheckQuestActivation ("Quest-122608")) {

			// Passes 50 to the inherited chance helper. A false result ends the method with no
			// drop.
			bool questShardDrop = getSuccessResultFromChanceOutOf100 (50f);
			if(questShardDrop)
			{
				// The position comes from the monster's physics body center and the rotation from
				// its transform's Euler angles. Both are read before spawning so the shard appears
				// where the monster was.
				Vector3 monLocation = mon.getLocationFromPhysicsBodyCenter();
				Vector3 monRotation = mon.transform.rotation.eulerAngles;

				// Clones the shard prefab from the shared prefab references. Instantiate returns
				// an Object, hence the cast to GameObject.
				GameObject shardCollectable = (GameObject)GameObject.Instantiate(generalVFXPrefabRefs.shardDropCollectable);

				shardCollectable.transform.position = monLocation;
				// Converts the Euler angles back into a Quaternion, so the clone's rotation
				// matches the monster's.
				shardCollectable.transform.rotation = Quaternion.Euler(monRotation);
				
				// The prefab must carry a ShardDropCollectable component. If GetComponent finds
				// none it returns null and this call throws. The scene itself is passed along with
				// the "Shard" text.
				shardCollectable.GetComponent<ShardDropCollectable>().setDropCollectableText("Shard", this);
			}
		}
	}

	/// <summary>
	/// Adds nothing per frame beyond the inherited Update.
	/// </summary>
	protected override void Update ()
	{
		base.Update();
	}
}
