/*
 * Sets up another stage scene's enemy waves and boss on start, and adds a quest-gated item drop
 * for monster kills. Start runs the base start-up, logs a line and turns the player. It then loads
 * or creates the stage's info record for the current difficulty and resets it. It builds nine
 * lists of enemy entries at a shared level of 6 and passes them to
 * addEnemyWaveToAppearAtBattleAreaNumber for battle areas 1 to 5, then schedules a hydra boss in
 * area 5. manageRewardsForKillingMonster keeps the base rewards and, while the quest it checks is
 * active, may spawn a wood collectable where the monster was.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStage6 : GameStageScene
{

	public GameStage6 ()
	{

	}

	protected override void Start()
	{
		// Runs before player or gameStageInfo is touched here.
		base.Start();

		Debug.Log ("Arboretum has started");
		player.rotateToFaceLocation(new Vector3(-0.25f, 0,-1));

		string gameStageID = GameStageInfoManager.gameStageSixID;

		GameDifficultyMode difficultyMode = getStageDifficultyMode();
		// Completion is looked up by stage ID and difficulty together, so a completion on another
		// difficulty still takes the else path.
		bool hasStageAlreadyBeenCompleted = player.characterInfoSave.hasPlayerCompletedGameStage(gameStageID, difficultyMode);

		// Only the not-completed path writes the difficulty onto the record, since the saved
		// record is already fetched with it.
		if(hasStageAlreadyBeenCompleted){
			gameStageInfo = player.characterInfoSave.getCompletedGameStageWithID(gameStageID, difficultyMode);
		}else{
			gameStageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID(gameStageID);
			gameStageInfo.stageDifficultyMode = difficultyMode;
		}

		// The reset applies to whichever record was chosen, including one loaded from the save.
		gameStageInfo.resetGameStageInfoPropertiesToDefault();

		// This stage has no quest variant: regular enemies use level 6, jungle trolls add 1 (7)
		// and the boss adds 2 (8).
		int monsterLevel = 6;

		List< GameStageBattleAreaEnemyInfo> enemyInfoList0 = new List<GameStageBattleAreaEnemyInfo> ();
		// With a bound of 0, the first wave has no trolls, only 2 minotaurs (1) and 1 tortoise
		// with 1+(0%2) = 1.
		for(int i = 0; i < 0; i++){			
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				3);
			enemyInfoList0.Add(enemyInfo);
		}
		for(int i = 0; i < 2; i++){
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

		for(int i = 0; i < 2; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				1);
			enemyInfoList1.Add(enemyInfo);
		}
		for(int i = 0; i < 1; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				2);
			enemyInfoList1.Add(enemyInfo);
		}

		// This is area 1's second wave: 1 troll (3), 2 minotaurs (1) and 1 tortoise (2).
		addEnemyWaveToAppearAtBattleAreaNumber(enemyInfoList1, 1);

		List< GameStageBattleAreaEnemyInfo> enemyInfoList2 = new List<GameStageBattleAreaEnemyInfo> ();
		for(int i = 0; i < 3; i++){			
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			// Here the loop runs three times, so every element is read and the trolls get 2, 3 and
			// 5. A loop bound above the array length would throw an IndexOutOfRangeException.
			int[] health = {2, 3, 5};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfoList2.Add(enemyInfo);
		}
		for(int i = 0; i < 2; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			// The two minotaurs read 1 and 4.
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

		addEnemyWaveToAppearAtBattleAreaNumber(enemyInfoList2, 2);

		List< GameStageBattleAreaEnemyInfo> enemyInfoList3 = new List<GameStageBattleAreaEnemyInfo> ();
		for(int i = 0; i < 2; i++){			
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			int[] health = {2, 3, 5};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfoList3.Add(enemyInfo);
		}
		for(int i = 0; i < 2; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				1);
			enemyInfoList3.Add(enemyInfo);
		}

		for(int i = 0; i < 1; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel + 1,
				1);
			// Jungle trolls in this stage are built one level up and then marked strong. Strength
			// is set after construction and before the entry joins the list.
			enemyInfo.monsterStrength = MonsterStrength.kMonsterStrengthStrong;

			enemyInfoList3.Add(enemyInfo);
		}
		// Area 2 receives two waves: the previous one, and this one with 2 trolls, 2 minotaurs and
		// the strong jungle troll.
		addEnemyWaveToAppearAtBattleAreaNumber(enemyInfoList3, 2);

		List< GameStageBattleAreaEnemyInfo> enemyInfoList4 = new List<GameStageBattleAreaEnemyInfo> ();
		for(int i = 0; i < 3; i++){			
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			// The three trolls read 2, 3 and 3, so every element is used.
			int[] health = {2, 3, 3};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfoList4.Add(enemyInfo);
		}

		for(int i = 0; i < 2; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] health = {1, 1};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfoList4.Add(enemyInfo);
		}
		for(int i = 0; i < 2; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] health = {1, 2};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfoList4.Add(enemyInfo);
		}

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
			int[] health = {1, 1};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfoList5.Add(enemyInfo);
		}
		for(int i = 0; i < 2; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] health = {1, 2};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfoList5.Add(enemyInfo);
		}

		for(int i = 0; i < 1; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel + 1,
				1);
			enemyInfo.monsterStrength = MonsterStrength.kMonsterStrengthStrong;

			enemyInfoList5.Add(enemyInfo);
		}
		// Area 3's second wave has seven entries (2 trolls, 2 minotaurs, 2 tortoises, 1 jungle
		// troll), the same count as its first wave.
		addEnemyWaveToAppearAtBattleAreaNumber(enemyInfoList5, 3);

		List< GameStageBattleAreaEnemyInfo> enemyInfoList6 = new List<GameStageBattleAreaEnemyInfo> ();
		for(int i = 0; i < 1; i++){		
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;
			// With one pass, only health[0] = 2 is read.
			int[] health = {2, 3, 5};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfoList6.Add(enemyInfo);
		}

		for(int i = 0; i < 3; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] health = {1, 1, 1};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfoList6.Add(enemyInfo);
		}
		for(int i = 0; i < 1; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel + 1,
				1);
			enemyInfo.monsterStrength = MonsterStrength.kMonsterStrengthStrong;

			enemyInfoList6.Add(enemyInfo);
		}
		// This is area 4's first wave: 1 troll, 3 minotaurs and a strong jungle troll.
		addEnemyWaveToAppearAtBattleAreaNumber(enemyInfoList6, 4);

		List<GameStageBattleAreaEnemyInfo> enemyInfo7 = new List<GameStageBattleAreaEnemyInfo>();

		for(int i = 0; i < 1; i++){			
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;

			int[] health = {2, 3, 5};
			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfo7.Add(enemyInfo);
		}
		for(int i = 0; i < 1; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			// A one-element array allows only index 0, which the loop bound of 1 keeps to.
			int[] health = {2};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);	
			enemyInfo7.Add(enemyInfo);
		}
		for(int i = 0; i < 3; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] health = {1,1,1};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfo7.Add(enemyInfo);
		}

		for(int i = 0; i < 1; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel + 1,
				1);
			enemyInfo.monsterStrength = MonsterStrength.kMonsterStrengthStrong;

			enemyInfo7.Add(enemyInfo);
		}
		// This list and the next are built the same way: this one is area 4's second wave, and the
		// next is area 5's only regular wave.
		addEnemyWaveToAppearAtBattleAreaNumber(enemyInfo7, 4);

		List<GameStageBattleAreaEnemyInfo> enemyInfo8 = new List<GameStageBattleAreaEnemyInfo>();

		for(int i = 0; i < 1; i++){			
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeTroll;

			int[] health = {2, 3, 5};
			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfo8.Add(enemyInfo);
		}
		for(int i = 0; i < 1; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
			int[] health = {2};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);	
			enemyInfo8.Add(enemyInfo);
		}
		for(int i = 0; i < 3; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeMinataur;
			int[] health = {1,1,1};

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel,
				health[i]);
			enemyInfo8.Add(enemyInfo);
		}

		for(int i = 0; i < 1; i++){
			GameStageMonsterType monsterType = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;

			GameStageBattleAreaEnemyInfo enemyInfo = new GameStageBattleAreaEnemyInfo(this, monsterType,
				monsterLevel + 1,
				1);
			enemyInfo.monsterStrength = MonsterStrength.kMonsterStrengthStrong;

			enemyInfo8.Add(enemyInfo);
		}
		addEnemyWaveToAppearAtBattleAreaNumber(enemyInfo8, 5);

		// The hydra boss is built at monsterLevel + 2 = 8 with 2 as its last argument. Its
		// component is fetched through transform and its preset set before the boss is scheduled.
		GameStageBattleAreaEnemyInfo enemyInfoBoss = new GameStageBattleAreaEnemyInfo(this, GameStageMonsterType.kGameStageMonsterTypeHydraBoss,
			monsterLevel + 2, 2);
		(enemyInfoBoss.monsterObj.transform.GetComponent<MonsterHydraBoss>() as MonsterHydraBoss).preset = MonsterHydraBoss.Preset.TheSerpentKing;
		// The boss is scheduled in area 5, the area of the last regular wave, at order 2.
		addBossToAppearAtBattleAreaNumber(enemyInfoBoss, 5, 2);	
	}
		
	/// <summary>
	/// Called for each killed monster: the base rewards run first, and the extra drop comes after.
	/// </summary>
	public override void manageRewardsForKillingMonster(Monster mon)
	{
		base.manageRewardsForKillingMonster(mon);
		// The drop roll happens only while QuestSystemManager reports this quest as activated;
		// otherwise a kill yields just the base rewards.
		if(QuestSystemManager.CheckQuestActivation("Quest-103466"))
		{
			// The chance is given to the base helper as a value out of 100; 90 is passed here.
			bool WoodDropped = getSuccessResultFromChanceOutOf100(90.0f);
			if(WoodDropped == true){
				// The drop is placed at the monster's physics body centre, and its rotation is
				// copied through Euler angles so it faces the same way as the monster.
				Vector3 spawnLocation = mon.getLocationFromPhysicsBodyCenter();
				Vector3 originalRotation = mon.transform.rotation.eulerAngles;

				GameObject draggableGoldDrop = (GameObject)Instantiate(generalVFXPrefabRefs.woodDropCollectable);
				draggableGoldDrop.transform.position = spawnLocation;
				draggableGoldDrop.transform.rotation = Quaternion.Euler(originalRotation);
				// Each successful roll creates a new instance, which gets its label and a
				// reference to this scene after it is positioned.
				draggableGoldDrop.GetComponent<WoodDropCollectable>().setDropCollectableText("Wood", this);
			}
		}
	}

	/// <summary>
	/// Adds no per-frame behaviour; all per-frame work happens in the base scene.
	/// </summary>
	protected override void Update()
	{
		base.Update();
	}
}
