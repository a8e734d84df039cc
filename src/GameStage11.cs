/*
 * Sets up stage 11 when its scene starts. After the base setup, the player is turned. The stage
 * record then comes from the save if this stage was already completed at the current difficulty,
 * or otherwise from GameStageInfoManager with the difficulty set by hand, and either record is
 * reset to its defaults. Start then builds thirteen enemy waves across five battle areas, each a
 * fresh list of GameStageBattleAreaEnemyInfo handed to addEnemyWaveToAppearAtBattleAreaNumber, and
 * ends by placing the Manticore boss in area 5. Every enemy starts from the shared base in
 * monsterLevel, and a few are raised by one to three.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The class declares no fields of its own, so everything Start sets up goes into state it inherits
/// from GameStageScene, such as player and gameStageInfo.
/// </summary>
public class GameStage11 : GameStageScene
{
	public GameStage11()
	{
	}

	/// <summary>
	/// Runs once per scene start and does all of the stage layout in one pass: record selection
	/// first, then the waves in area order, then the boss.
	/// </summary>
	protected override void Start()
	{
		// The base setup runs before anything here reads player or asks for the stage difficulty.
		base.Start ();

		// The turn does not depend on the stage record, so it can happen before the record is
		// chosen.
		player.rotateToFaceLocation(new Vector3(-0.5f,0,-1.0f));

		// The same ID and difficulty pair is used both for the completion check and for fetching
		// the saved record, so the two lookups always agree on which record they mean.
		string gameStageID = GameStageInfoManager.gameStage11ID;

		GameDifficultyMode stageDifficultyMode = getStageDifficultyMode ();
		// Completion is tracked per difficulty, so clearing this stage on one difficulty does not
		// make the saved branch run on another.
		bool hasPlayerCompletedGameStage = player.characterInfoSave.hasPlayerCompletedGameStage(gameStageID,stageDifficultyMode);

		if(hasPlayerCompletedGameStage)
		{
			// The saved record is used as it stands, and its difficulty is not touched here.
			gameStageInfo = player.characterInfoSave.getCompletedGameStageWithID (gameStageID, stageDifficultyMode);
		}
		else
		{
			// A stage that has not been completed gets a copy of the stage definition, and this
			// branch sets its difficulty by hand. The saved record already carries its own difficulty.
			gameStageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID (gameStageID);
			//set the difficulty of the level
			gameStageInfo.stageDifficultyMode = stageDifficultyMode;
		}
		// The reset is applied to whichever record was chosen, so a saved record from an earlier
		// run is reset as well, not only the fresh copy.
		gameStageInfo.resetGameStageInfoPropertiesToDefault();

		// Base level passed as the third constructor argument to every enemy and to the boss.
		// Changing it shifts the whole stage, and the few enemies given monsterLevel + n keep
		// their offset above it.
		int monsterLevel = 12;

		//-BattleArea 1 ENEMY WAVE 1-

		//ADD ENEMIES TO NEXT ENEMY WAVE
		List<GameStageBattleAreaEnemyInfo> enemiesToAddToBattleAreaWave1 = new List<GameStageBattleAreaEnemyInfo>();

		//ADD DARK KNIGHT
		int numberOfDarkKnights = 1;
		// Every enemy block follows the same pattern: a count drives the loop, and when the last
		// constructor argument varies per enemy, it is read from an array at index i. If a count
		// is raised, its array must grow with it. Index i runs up to count - 1, so an array that
		// is too short throws IndexOutOfRangeException before the wave is handed over.
		for(int i = 0 ; i < numberOfDarkKnights; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			// The array is rebuilt on each pass and read at index i. With one knight, i is only 0,
			// so this knight gets 2.
			int[] monsterLevelsArray = {2,8};
			GameStageBattleAreaEnemyInfo darkKnightInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, monsterLevelsArray[i]);
			enemiesToAddToBattleAreaWave1.Add (darkKnightInfo);
		}

		//ADD LAVA LEAPERS
		int numberOfLavaLeapers = 2;
		for(int i = 0 ; i < numberOfLavaLeapers; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			// Both leapers get the fixed last argument 1 rather than a value read from an array.
			GameStageBattleAreaEnemyInfo lavaLeaperInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, 1);
			enemiesToAddToBattleAreaWave1.Add (lavaLeaperInfo);
		}

		//ADD MINATAURS
		int numberOfMinataurs = 1;
		for(int i = 0 ; i < numberOfMinataurs; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo minataurInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, 1);
			enemiesToAddToBattleAreaWave1.Add (minataurInfo);
		}

		// Area 1, first wave: one knight, two leapers and one minataur, four enemies in all.
		addEnemyWaveToAppearAtBattleAreaNumber(enemiesToAddToBattleAreaWave1,1);

		//BattleArea 1 ENEMY WAVE 2
		List<GameStageBattleAreaEnemyInfo> enemiesToAddToBattleAreaWave2 = new List<GameStageBattleAreaEnemyInfo>();

		//ADD DARK KNIGHT
		int[] darkKnightMonsterLevels = new int[2]{1,8};
		// numberOfDarkKnights is still 1 from the first wave, so this loop reads only index 0 and
		// the knight gets 1.
		for(int i = 0 ; i < numberOfDarkKnights; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			GameStageBattleAreaEnemyInfo darkKnightInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, darkKnightMonsterLevels[i]);
			enemiesToAddToBattleAreaWave2.Add (darkKnightInfo);
		}

		//ADD MINATAURS
		for(int i = 0 ; i < numberOfMinataurs; ++i)
		{
			// numberOfMinataurs keeps its value of 1 from the first wave. It is never reassigned,
			// so every later loop bound by it also adds exactly one minataur.
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo minataurInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, 1);
			enemiesToAddToBattleAreaWave2.Add (minataurInfo);
		}

		//ADD JUNGLE TROLL
		for(int i = 0 ; i < 1; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			// The troll's level is monsterLevel + 2, which is 14 with the base of 12.
			GameStageBattleAreaEnemyInfo jungleTroleInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel + 2, 1);
			// This is the only enemy in the stage whose monsterStrength is set here. Every other
			// enemy keeps whatever strength the constructor gives it.
			jungleTroleInfo.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			enemiesToAddToBattleAreaWave2.Add (jungleTroleInfo);
		}

		//Add ENEMY WAVE to appear at battle area 1
		addEnemyWaveToAppearAtBattleAreaNumber(enemiesToAddToBattleAreaWave2,1);


		//-BATTLEAREA 2/ENEMYWAVE 1- ADD ENEMIES TO NEXT ENEMY WAVE
		List<GameStageBattleAreaEnemyInfo> enemiesToAddToBattleAreaWave21 = new List<GameStageBattleAreaEnemyInfo>();

		//ADD ANOTHER DARK KNIGHT
		numberOfDarkKnights = 1;
		// The variable is pointed at a new array before each reuse, so values from an earlier wave
		// never carry over. With a count of 1, this knight gets 4.
		darkKnightMonsterLevels = new int[2]{4,8};
		for(int i = 0 ; i < numberOfDarkKnights; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			GameStageBattleAreaEnemyInfo darkKnightInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, darkKnightMonsterLevels[i]);
			enemiesToAddToBattleAreaWave21.Add (darkKnightInfo);
		}

		//ADD ANOTHER LAVA LEAPER
		numberOfLavaLeapers = 2;
		for(int i = 0 ; i < numberOfLavaLeapers; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo lavaLeaperInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, 1);
			enemiesToAddToBattleAreaWave21.Add (lavaLeaperInfo);
		}

		//ADD MAGIC TORTOISE
		for(int i = 0 ; i < 1; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			GameStageBattleAreaEnemyInfo magicTortoreInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, 1);
			enemiesToAddToBattleAreaWave21.Add (magicTortoreInfo);
		}

		// Area 2, first wave: one knight, two leapers and one tortoise.
		addEnemyWaveToAppearAtBattleAreaNumber(enemiesToAddToBattleAreaWave21, 2);

		//-BattleArea 2 ENEMY WAVE 2
		List<GameStageBattleAreaEnemyInfo> enemiesToAddToBattleAreaWave22 = new List<GameStageBattleAreaEnemyInfo>();

		//ADD MINATAURS
		int minataurBattleLevel = 1;
		// This loop has a fixed bound of 2 and does not use numberOfMinataurs, so this wave gets
		// two minataurs. minataurBattleLevel is 1 here and is reused for the single minataur in
		// the next wave.
		for(int i = 0 ; i < 2; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo minataurInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, minataurBattleLevel);
			enemiesToAddToBattleAreaWave22.Add (minataurInfo);
		}
		
		//ADD ANOTHER LAVA LEAPER
		numberOfLavaLeapers = 1;
		for(int i = 0 ; i < numberOfLavaLeapers; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo lavaLeaperInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, 1);
			enemiesToAddToBattleAreaWave22.Add (lavaLeaperInfo);
		}

		//Add ENEMY WAVE to appear at battle area 2
		addEnemyWaveToAppearAtBattleAreaNumber(enemiesToAddToBattleAreaWave22,2);

		//-BattleArea 2 WAVE 3
		//ADD ENEMIES TO NEXT ENEMY WAVE
		List<GameStageBattleAreaEnemyInfo> enemiesToAddToBattleAreaWave23 = new List<GameStageBattleAreaEnemyInfo>();
		
		//ADD ANOTHER DARK KNIGHT
		numberOfDarkKnights = 1;
		// The array has three entries, but the count is 1, so only index 0 is read and the knight
		// gets 2.
		darkKnightMonsterLevels = new int[3]{2,2,4};
		for(int i = 0 ; i < numberOfDarkKnights; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			GameStageBattleAreaEnemyInfo darkKnightInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, darkKnightMonsterLevels[i]);
			enemiesToAddToBattleAreaWave23.Add (darkKnightInfo);
		}
		
		//ADD MINATAUR
		for(int i = 0 ; i < numberOfMinataurs; ++i)
		{
			// One minataur, because the bound is still numberOfMinataurs = 1. It takes
			// minataurBattleLevel from the previous wave, which is 1.
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo minataurInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, minataurBattleLevel);
			enemiesToAddToBattleAreaWave23.Add (minataurInfo);
		}
		
		//ADD JUNGLE TROLL
		for(int i = 0 ; i < 1; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			// This troll is one level lower than the area 1 troll: 12 + 1 = 13.
			GameStageBattleAreaEnemyInfo jungleTroleInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel + 1, 1);
			enemiesToAddToBattleAreaWave23.Add (jungleTroleInfo);
		}
		
		//Add ENEMY WAVE to appear at battle area 2
		addEnemyWaveToAppearAtBattleAreaNumber(enemiesToAddToBattleAreaWave23,2);


		//-BattleArea 3 WAVE 1
		List<GameStageBattleAreaEnemyInfo> enemiesToAddToBattleAreaWave31 = new List<GameStageBattleAreaEnemyInfo>();

		//ADD ANOTHER DARK KNIGHT
		numberOfDarkKnights = 2;
		// Two knights read both entries: i = 0 gives 1, and i = 1 gives 4.
		darkKnightMonsterLevels = new int[2]{1,4};
		for(int i = 0 ; i < numberOfDarkKnights; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			GameStageBattleAreaEnemyInfo darkKnightInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, darkKnightMonsterLevels[i]);
			enemiesToAddToBattleAreaWave31.Add (darkKnightInfo);
		}

		//ADD ANOTHER LAVA LEAPER
		numberOfLavaLeapers = 1;
		for(int i = 0 ; i < numberOfLavaLeapers; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			// This leaper alone is raised to 12 + 3 = 15. The other leapers in the stage stay at
			// the base level.
			GameStageBattleAreaEnemyInfo lavaLeaperInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel + 3, 1);
			enemiesToAddToBattleAreaWave31.Add (lavaLeaperInfo);
		}

		//ADD MAGIC TORTOISE
		int[] magicTortoleMonsterLevels = new int[2]{1,2};
		// The bound is fixed at 1, so the tortoise gets index 0, which is 1.
		for(int i = 0 ; i < 1; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			GameStageBattleAreaEnemyInfo magicTortoreInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, magicTortoleMonsterLevels[i]);
			enemiesToAddToBattleAreaWave31.Add (magicTortoreInfo);
		}
		
		//Add ENEMY WAVE to appear at battle area 3
		addEnemyWaveToAppearAtBattleAreaNumber(enemiesToAddToBattleAreaWave31,3);

		//BattleArea 3 ENEMY WAVE 2
		List<GameStageBattleAreaEnemyInfo> enemiesToAddToBattleAreaWave32 = new List<GameStageBattleAreaEnemyInfo>();

		//ADD DARK KNIGHT
		numberOfDarkKnights = 1;
		// Count 1 reads index 0, so the knight gets 1.
		darkKnightMonsterLevels = new int[3]{1,4,8};
		for(int i = 0 ; i < numberOfDarkKnights; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			GameStageBattleAreaEnemyInfo darkKnightInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, darkKnightMonsterLevels[i]);
			enemiesToAddToBattleAreaWave32.Add (darkKnightInfo);
		}
		
		//ADD ANOTHER LAVA LEAPER
		numberOfLavaLeapers = 1;
		for(int i = 0 ; i < numberOfLavaLeapers; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo lavaLeaperInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, 1);
			enemiesToAddToBattleAreaWave32.Add (lavaLeaperInfo);
		}

		
		//ADD MAGIC TORTOISE
		magicTortoleMonsterLevels = new int[2]{2,2};
		// The fixed bound of 1 reads index 0 of the new array, so this tortoise gets 2.
		for(int i = 0 ; i < 1; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			GameStageBattleAreaEnemyInfo magicTortoreInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, magicTortoleMonsterLevels[i]);
			enemiesToAddToBattleAreaWave32.Add (magicTortoreInfo);
		}
		
		//Add ENEMY WAVE to appear at battle area 3
		addEnemyWaveToAppearAtBattleAreaNumber(enemiesToAddToBattleAreaWave32,3);


		//BattleArea 3 ENEMY WAVE 3
		List<GameStageBattleAreaEnemyInfo> enemiesToAddToBattleAreaWave33 = new List<GameStageBattleAreaEnemyInfo>();
		
		//ADD ANOTHER DARK KNIGHT
		numberOfDarkKnights = 1;
		// Count 1 reads index 0, so the knight gets 1.
		darkKnightMonsterLevels = new int[4]{1,1,4,8};
		for(int i = 0 ; i < numberOfDarkKnights; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			GameStageBattleAreaEnemyInfo darkKnightInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, darkKnightMonsterLevels[i]);
			enemiesToAddToBattleAreaWave33.Add (darkKnightInfo);
		}
		
		//ADD JUNGLE TROLL
		for(int i = 0 ; i < 1; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			// This troll is at 12 + 3 = 15, the highest level of any non-boss enemy in the stage.
			GameStageBattleAreaEnemyInfo jungleTroleInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel + 3, 1);
			enemiesToAddToBattleAreaWave33.Add (jungleTroleInfo);
		}
		
		//ADD MAGIC TORTOISE
		magicTortoleMonsterLevels = new int[2]{1,2};
		for(int i = 0 ; i < 1; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			GameStageBattleAreaEnemyInfo magicTortoreInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, magicTortoleMonsterLevels[i]);
			enemiesToAddToBattleAreaWave33.Add (magicTortoreInfo);
		}
		
		//Add ENEMY WAVE to appear at battle area 3
		addEnemyWaveToAppearAtBattleAreaNumber(enemiesToAddToBattleAreaWave33,3);

		//BattleArea 4 ENEMY WAVE 1
		List<GameStageBattleAreaEnemyInfo> enemiesToAddToBattleAreaWave41 = new List<GameStageBattleAreaEnemyInfo>();
		
		//ADD ANOTHER DARK KNIGHT
		numberOfDarkKnights = 2;
		// Two knights get 2 and 4 from indices 0 and 1.
		darkKnightMonsterLevels = new int[3]{2,4,8};
		for(int i = 0 ; i < numberOfDarkKnights; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			GameStageBattleAreaEnemyInfo darkKnightInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, darkKnightMonsterLevels[i]);
			enemiesToAddToBattleAreaWave41.Add (darkKnightInfo);
		}
		
		//ADD ANOTHER LAVA LEAPER
		numberOfLavaLeapers = 1;
		for(int i = 0 ; i < numberOfLavaLeapers; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo lavaLeaperInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, 1);
			enemiesToAddToBattleAreaWave41.Add (lavaLeaperInfo);
		}
		
		//Add ENEMY WAVE to appear at battle area 4
		addEnemyWaveToAppearAtBattleAreaNumber(enemiesToAddToBattleAreaWave41,4);

		//BattleArea 4 ENEMY WAVE 2
		List<GameStageBattleAreaEnemyInfo> enemiesToAddToBattleAreaWave42 = new List<GameStageBattleAreaEnemyInfo>();

		//ADD ANOTHER DARK KNIGHT
		numberOfDarkKnights = 2;
		for(int i = 0 ; i < numberOfDarkKnights; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			// These knights take a constant 1 for the last argument instead of reading
			// darkKnightMonsterLevels, so the array set above has no effect on this wave.
			GameStageBattleAreaEnemyInfo darkKnightInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, 1);
			enemiesToAddToBattleAreaWave42.Add (darkKnightInfo);
		}

		//ADD TROLL
		int[] trollMonsterLevels = new int[2]{3,7};
		// This is the first use of the Troll type, which is separate from the JungleTroll type
		// used earlier. The two trolls get 3 and 7.
		for(int i = 0 ; i < 2; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeTroll;
			GameStageBattleAreaEnemyInfo trollInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, trollMonsterLevels[i]);
			enemiesToAddToBattleAreaWave42.Add (trollInfo);
		}
		
		//ADD MINATAUR
		int[] minataurMonsterLevels = new int[2]{1,1};
		// The fixed bound of 1 reads index 0, so the minataur gets 1. Area 4, second wave, totals
		// five enemies: two knights, two trolls and one minataur.
		for(int i = 0 ; i < 1; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo minataurInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, minataurMonsterLevels[i]);
			enemiesToAddToBattleAreaWave42.Add (minataurInfo);
		}

		//Add ENEMY WAVE to appear at battle area 4
		addEnemyWaveToAppearAtBattleAreaNumber(enemiesToAddToBattleAreaWave42,4);

		//BattleArea 4 WAVE 3
		List<GameStageBattleAreaEnemyInfo> enemiesToAddToBattleAreaWave43 = new List<GameStageBattleAreaEnemyInfo>();

		//ADD DARK KNIGHT
		numberOfDarkKnights = 1;
		for(int i = 0 ; i < numberOfDarkKnights; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			GameStageBattleAreaEnemyInfo darkKnightInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, 1);
			enemiesToAddToBattleAreaWave43.Add (darkKnightInfo);
		}
		
		//ADD ANOTHER LAVA LEAPER
		numberOfLavaLeapers = 2;
		// Two leapers read indices 0 and 1, which gives 2 and 3.
		int[] lavaLeaperMonsterLevelsArray = new int[3]{2,3,5};
		for(int i = 0 ; i < numberOfLavaLeapers; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo lavaLeaperInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, lavaLeaperMonsterLevelsArray[i]);
			// Each leaper gets its value from the array here, instead of the fixed 1 that the
			// other leaper blocks use.
			enemiesToAddToBattleAreaWave43.Add (lavaLeaperInfo);
		}
		
		//ADD MINATAUR
		minataurMonsterLevels = new int[2]{1,1};
		for(int i = 0 ; i < 1; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo minataurInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, minataurMonsterLevels[i]);
			enemiesToAddToBattleAreaWave43.Add (minataurInfo);
		}
		
		//Add ENEMY WAVE to appear at battle area 4
		addEnemyWaveToAppearAtBattleAreaNumber(enemiesToAddToBattleAreaWave43,4);

		//BattleArea 5 ENEMY WAVE 1
		List<GameStageBattleAreaEnemyInfo> enemiesToAddToBattleAreaWave51 = new List<GameStageBattleAreaEnemyInfo>();
		
		//ADD ANOTHER DARK KNIGHT
		numberOfDarkKnights = 2;
		darkKnightMonsterLevels = new int[3]{2,4,8};
		for(int i = 0 ; i < numberOfDarkKnights; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			// Same knight setup as area 4, first wave: two knights with 2 and 4.
			GameStageBattleAreaEnemyInfo darkKnightInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, darkKnightMonsterLevels[i]);
			enemiesToAddToBattleAreaWave51.Add (darkKnightInfo);
		}
		
		//ADD ANOTHER LAVA LEAPER
		numberOfLavaLeapers = 1;
		for(int i = 0 ; i < numberOfLavaLeapers; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo lavaLeaperInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, 1);
			enemiesToAddToBattleAreaWave51.Add (lavaLeaperInfo);
		}
		
		// Area 5, first wave: two knights and one leaper.
		addEnemyWaveToAppearAtBattleAreaNumber(enemiesToAddToBattleAreaWave51,5);


		//BattleArea 5 ENEMY WAVE 2
		List<GameStageBattleAreaEnemyInfo> enemiesToAddToBattleAreaWave52 = new List<GameStageBattleAreaEnemyInfo>();
		
		//ADD ANOTHER DARK KNIGHT
		numberOfDarkKnights = 2;
		for(int i = 0 ; i < numberOfDarkKnights; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			GameStageBattleAreaEnemyInfo darkKnightInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, 1);
			enemiesToAddToBattleAreaWave52.Add (darkKnightInfo);
		}
		
		//ADD TROLL
		trollMonsterLevels = new int[2]{3,7};
		// Same troll values as area 4, second wave. The trolls get 3 and 7 from a freshly built
		// array.
		for(int i = 0 ; i < 2; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeTroll;
			GameStageBattleAreaEnemyInfo trollInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel,trollMonsterLevels[i]);
			enemiesToAddToBattleAreaWave52.Add (trollInfo);
		}
		
		//ADD MINATAUR
		minataurMonsterLevels = new int[2]{1,1};
		for(int i = 0 ; i < 1; ++i)
		{
			GameStageMonsterType monsterType= GameStageMonsterType.kGameStageMonsterTypeMinataur;
			GameStageBattleAreaEnemyInfo minataurInfo = new GameStageBattleAreaEnemyInfo (this, monsterType, monsterLevel, minataurMonsterLevels[i]);
			// One minataur with 1, which makes area 5, second wave, match the makeup of area 4,
			// second wave.
			enemiesToAddToBattleAreaWave52.Add (minataurInfo);
		}
		
		//Add ENEMY WAVE to appear at battle area 5
		addEnemyWaveToAppearAtBattleAreaNumber(enemiesToAddToBattleAreaWave52,5);


		// The boss is built like any other enemy: same base level, with 3 as its last argument. It
		// is added through the boss method, not through a wave list.
		GameStageBattleAreaEnemyInfo bossInfo = new GameStageBattleAreaEnemyInfo (this, GameStageMonsterType.kGameStageMonsterTypeManticoreBoss, monsterLevel, 3);
		// The boss is registered after both area 5 waves have been added. It goes to area 5, and 3
		// is passed as the third argument.
		addBossToAppearAtBattleAreaNumber (bossInfo,5,3);
		
	}

	/// <summary>
	/// Adds no per-frame behavior of its own and defers entirely to GameStageScene.
	/// </summary>
	protected override void Update()
	{	
		base.Update ();
	}


}
