/*
 * Sets up a stage scene's enemy schedule when it starts. After the base start-up, it loads or
 * creates the stage's info record for the current difficulty and resets it. It then builds nine
 * lists of enemy entries and passes each to addEnemyWaveToAppearAtBattleAreaNumber with a battle
 * area from 1 to 6. Whether Quest Machine reports "Quest-96716" as active is read once, and it
 * steers two things: the shared monster level (5, or 10 when active) and a boss block that can
 * queue up to four minotaur bosses ahead of the golem boss in area 6.
 */
using UnityEngine;
using System.Collections.Generic;
using PixelCrushers.QuestMachine;

public class GameStage5 : GameStageScene
{

	public GameStage5 ()
	{

	}


	protected override void Start()
	{
		// Runs the base scene's start-up before anything here reads player or writes
		// gameStageInfo.
		base.Start();

		// The null test comes first, so GetState is never called on a missing quest; a missing
		// quest gives false. The flag is read only here, so quest state changes after Start do not
		// alter this set-up.
		bool IsVariantEasy = (QuestMachine.GetQuestInstance("Quest-96716") != null && QuestMachine.GetQuestInstance("Quest-96716").GetState() == QuestState.Active);

		player.rotateToFaceLocation(new Vector3(0.75f, 0,1));

		string gameStageID = GameStageInfoManager.gameStageFiveID;

		GameDifficultyMode difficultyMode = getStageDifficultyMode();
		// Completion is looked up by stage ID and difficulty together, so a completion on another
		// difficulty still leads to the else branch.
		bool hasStageAlreadyBeenCompleted = player.characterInfoSave.hasPlayerCompletedGameStage(gameStageID, difficultyMode);

		// A completed stage reuses the saved record. Only the else path writes the difficulty,
		// since the saved record is already fetched with it.
		if(hasStageAlreadyBeenCompleted){
			gameStageInfo = player.characterInfoSave.getCompletedGameStageWithID(gameStageID, difficultyMode);
		}else{
			gameStageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID(gameStageID);
			gameStageInfo.stageDifficultyMode = difficultyMode;
		}

		// Both paths end here, so the chosen record, including one loaded from the save, is reset
		// to defaults.
		gameStageInfo.resetGameStageInfoPropertiesToDefault();

		// Level shared by every regular enemy; the tortoise in the fifth list and the bosses add
		// offsets to it.
		int monsterLevel = 5;

		// With the quest active every level rises: regular enemies go from 5 to 10, and the boss
		// offsets apply on top (Minturok 10 + 6 = 16).
		if(IsVariantEasy == true)
			monsterLevel = 10;

		// Each list is one wave, filled in the order trolls, minotaurs, tortoises, with the last
		// constructor argument given as a literal or taken from a health array by the loop
		// counter. This first wave holds 2 trolls (3), 1 minotaur (1) and 1 tortoise with 1+(0%2)
		// = 1.
		List< GameStageBattleAreaEnemyInfo> enemyInfoList0 = new List<GameStageBattleAreaEnemyInfo> ();
		for(int i = 0; i < 2; i++){			
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,

				monsterLevel,
				3);
			enemyInfoList0.Add(enemyInfo);
		}
		for(int i = 0; i < 1; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				1);
			enemyInfoList0.Add(enemyInfo);
		}
		for(int i = 0; i < 1; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				1+(i%2));
			enemyInfoList0.Add(enemyInfo);
		}

		addEnemyWaveToAppearAtBattleAreaNumber(enemyInfoList0, 1);

		List< GameStageBattleAreaEnemyInfo> enemyInfoList1 = new List<GameStageBattleAreaEnemyInfo> ();
		for(int i = 0; i < 1; i++){			
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				3);
			enemyInfoList1.Add(enemyInfo);
		}

		for(int i = 0; i < 1; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				1);
			enemyInfoList1.Add(enemyInfo);
		}
		for(int i = 0; i < 2; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				2);
			enemyInfoList1.Add(enemyInfo);
		}

		// This second wave also goes to battle area 1; areas 1, 3 and 5 each receive two waves.
		addEnemyWaveToAppearAtBattleAreaNumber(enemyInfoList1, 1);

		List< GameStageBattleAreaEnemyInfo> enemyInfoList2 = new List<GameStageBattleAreaEnemyInfo> ();
		for(int i = 0; i < 2; i++){			
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			// Only as many elements are read as the loop runs: i stays below 2, so the trolls get
			// 2 and 3 and the trailing 5 is never used. A loop bound above the array length would
			// throw an IndexOutOfRangeException.
			int[] health = {2, 3, 5};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfoList2.Add(enemyInfo);
		}
		for(int i = 0; i < 2; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] health = {1, 4};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfoList2.Add(enemyInfo);
		}
		for(int i = 0; i < 1; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				1);
			enemyInfoList2.Add(enemyInfo);
		}

		// Area 2 gets 2 trolls (2, 3), 2 minotaurs (1, 4) and 1 tortoise (1).
		addEnemyWaveToAppearAtBattleAreaNumber(enemyInfoList2, 2);

		List< GameStageBattleAreaEnemyInfo> enemyInfoList3 = new List<GameStageBattleAreaEnemyInfo> ();
		for(int i = 0; i < 2; i++){			
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] health = {2, 3, 3};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfoList3.Add(enemyInfo);
		}
		for(int i = 0; i < 1; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] health = {1, 1};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfoList3.Add(enemyInfo);
		}

		for(int i = 0; i < 2; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] health = {1, 2};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfoList3.Add(enemyInfo);
		}
		addEnemyWaveToAppearAtBattleAreaNumber(enemyInfoList3, 3);

		List< GameStageBattleAreaEnemyInfo> enemyInfoList4 = new List<GameStageBattleAreaEnemyInfo> ();
		for(int i = 0; i < 2; i++){			
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] health = {2, 3, 5};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfoList4.Add(enemyInfo);
		}

		// With a bound of 0, no minotaur is added to this wave; the body and its array are never
		// reached.
		for(int i = 0; i < 0; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] health = {1, 1};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfoList4.Add(enemyInfo);
		}
		// This single tortoise is built at monsterLevel + 3, which is 8, or 13 with the quest
		// active.
		for(int i = 0; i < 1; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] health = {2, 2};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel+3,
				health[i]);
			enemyInfoList4.Add(enemyInfo);
		}

		for(int i = 0; i < 1; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				1);

			// Strength is set on the entry after construction and before it is queued, so it
			// replaces whatever the constructor left there.
			enemyInfo.monsterStrength = MonsterStrength.kMonsterStrengthStrong;

			enemyInfoList4.Add(enemyInfo);
		}
		// This is queued for area 3 after the previous list, making it that area's second wave: 2
		// trolls, 1 tortoise and the strong jungle troll.
		addEnemyWaveToAppearAtBattleAreaNumber(enemyInfoList4, 3);

		List< GameStageBattleAreaEnemyInfo> enemyInfoList5 = new List<GameStageBattleAreaEnemyInfo> ();
		for(int i = 0; i < 2; i++){			
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] health = {2, 3, 5};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfoList5.Add(enemyInfo);
		}
		for(int i = 0; i < 2; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] health = {1, 1, 1};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfoList5.Add(enemyInfo);
		}
		// Area 4 gets only this wave of 2 trolls and 2 minotaurs.
		addEnemyWaveToAppearAtBattleAreaNumber(enemyInfoList5, 4);

		List< GameStageBattleAreaEnemyInfo> enemyInfoList6 = new List<GameStageBattleAreaEnemyInfo> ();
		for(int i = 0; i < 2; i++){			
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] health = {2, 3, 3};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfoList6.Add(enemyInfo);
		}
		for(int i = 0; i < 1; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] health = {1, 1, 1};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfoList6.Add(enemyInfo);
		}

		for(int i = 0; i < 2; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] health = {1, 2, 2};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfoList6.Add(enemyInfo);
		}
		addEnemyWaveToAppearAtBattleAreaNumber(enemyInfoList6, 5);

		List<GameStageBattleAreaEnemyInfo> enemyInfo7 = new List<GameStageBattleAreaEnemyInfo>();

		for(int i = 0; i < 2; i++){			
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;

			int[] health = {2, 3, 5};
			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfo7.Add(enemyInfo);
		}
		for(int i = 0; i < 1; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] health = {1,1,1};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfo7.Add(enemyInfo);
		}

		// The three tortoises read health[0..2], all 1; the fourth element, 2, is not reached.
		for(int i = 0; i < 3; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] health = {1, 1, 1, 2};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);	
			enemyInfo7.Add(enemyInfo);
		}

		// This list and the next have the same make-up: this one is area 5's second wave, and the
		// next is area 6's only regular wave.
		addEnemyWaveToAppearAtBattleAreaNumber(enemyInfo7, 5);

		List<GameStageBattleAreaEnemyInfo> enemyInfo9 = new List<GameStageBattleAreaEnemyInfo>();

		for(int i = 0; i < 2; i++){			
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;

			int[] health = {2, 3, 5};
			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfo9.Add(enemyInfo);
		}
		for(int i = 0; i < 1; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] health = {1,1,1};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfo9.Add(enemyInfo);
		}

		for(int i = 0; i < 3; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] health = {1, 1, 1, 2};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);	
			enemyInfo9.Add(enemyInfo);
		}

		// Area 6 is also the area the bosses below are attached to.
		addEnemyWaveToAppearAtBattleAreaNumber(enemyInfo9, 6);

		// Order numbers in the boss wave start at 2 and rise by one for each boss actually
		// scheduled, so the golem's slot depends on how many minotaurs precede it.
		int bossWaveNumber = 6;
		int currentBossOrderInWave = 2;

		if(IsVariantEasy == true)
		{
			Quest VariantQuest = QuestMachine.GetQuestInstance("Quest-96716");

			// The array fixes the order of the minotaur bosses, and each name also picks its
			// counter on the quest.
			string[] MinotaurBossOrder = {"Littlehoof", "Zunkan", "Naknak", "Minturok"};

			for(int i = 0; i < MinotaurBossOrder.Length; ++i)
			{
				GameStageBattleAreaEnemyInfo enemyInfoBoss;
				// Each name builds a minotaur boss entry with its own level offset (+2, +4, +4,
				// +6) and preset. The entry is created and its preset set before its counter is
				// checked.
				switch(MinotaurBossOrder[i])
				{
				case "Littlehoof":
				{
					enemyInfoBoss = new GameStageBattleAreaEnemyInfo(this, GameStageMonsterType.kGameStageMonsterTypeMinotaurBoss,
						monsterLevel + 2, 1);

					(enemyInfoBoss.monsterObj.GetComponent<MonsterMinotaurBoss>() as MonsterMinotaurBoss).preset = MonsterMinotaurBoss.Preset.Littlehoof;
					break;
				}
				case "Zunkan":
				{
					enemyInfoBoss = new GameStageBattleAreaEnemyInfo(this, GameStageMonsterType.kGameStageMonsterTypeMinotaurBoss,
						monsterLevel + 4, 1);

					(enemyInfoBoss.monsterObj.GetComponent<MonsterMinotaurBoss>() as MonsterMinotaurBoss).preset = MonsterMinotaurBoss.Preset.Zunkan;

					break;
				}
				case "Naknak":
				{
					enemyInfoBoss = new GameStageBattleAreaEnemyInfo(this, GameStageMonsterType.kGameStageMonsterTypeMinotaurBoss,
						monsterLevel + 4, 1);

					(enemyInfoBoss.monsterObj.GetComponent<MonsterMinotaurBoss>() as MonsterMinotaurBoss).preset = MonsterMinotaurBoss.Preset.Naknak;
					break;
				}
				// Any name other than the first three lands here, which in this array is only
				// Minturok.
				default:
				{
					enemyInfoBoss = new GameStageBattleAreaEnemyInfo(this, GameStageMonsterType.kGameStageMonsterTypeMinotaurBoss,
						monsterLevel + 6, 1);

					(enemyInfoBoss.monsterObj.GetComponent<MonsterMinotaurBoss>() as MonsterMinotaurBoss).preset = MonsterMinotaurBoss.Preset.Minturok;
					break;
				}
				}

				// A boss is scheduled only while its counter is below its maximum, and a skipped
				// boss uses no order slot. Example: Littlehoof's counter is at its maximum and the
				// others are not, so Zunkan takes order 2, Naknak 3 and Minturok 4.
				if(VariantQuest.GetCounter(MinotaurBossOrder[i]).currentValue < VariantQuest.GetCounter(MinotaurBossOrder[i]).maxValue)
				{
					addBossToAppearAtBattleAreaNumber(enemyInfoBoss, bossWaveNumber, currentBossOrderInWave);
					++currentBossOrderInWave;
				}
			}

			// While Minturok's counter is below its maximum, Start returns here and the golem is
			// not added. The golem appears only once that counter reaches its maximum, or when the
			// quest is not active.
			if(VariantQuest.GetCounter("Minturok").currentValue < VariantQuest.GetCounter("Minturok").maxValue)
				return;
		}

		// The golem boss uses plain monsterLevel. Without the quest it takes order 2; otherwise it
		// takes the next order after any minotaurs scheduled.
		GameStageBattleAreaEnemyInfo enemyInfoBoss2 = new GameStageBattleAreaEnemyInfo(this, GameStageMonsterType.kGameStageMonsterTypeGolemBoss,
															monsterLevel, 1);
		(enemyInfoBoss2.monsterObj.GetComponent<MonsterGolemBoss>() as MonsterGolemBoss).preset = MonsterGolemBoss.Preset.Dhaungahk;

		addBossToAppearAtBattleAreaNumber(enemyInfoBoss2, bossWaveNumber, currentBossOrderInWave);
	}

	/// <summary>
	/// Adds no per-frame behaviour; all per-frame work happens in the base scene.
	/// </summary>
	protected override void Update()
	{
		base.Update();
	}
}
