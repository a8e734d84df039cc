/*
 * Runs one battle area of a stage: enemy waves and bosses are registered up front under numbered
 * string keys, then released one wave at a time into the scene's enemy team. Each wave locks the
 * area's gates and spawns its monsters after staggered coroutine delays, at shuffled spawn points
 * not yet used in that wave; a boss registered for that wave appears at the first spawn point.
 * Deaths reported through monsterWasKilled shrink the current wave's list, and
 * getMonstersRemainingInCurrentWave counts what is left of it. The second class pairs a monster
 * type, level and version with a scene instance that its constructor creates from the scene's
 * prefab references.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GameStageBattleArea{

	private GameStageScene gameScene;	//reference to the GameScence this level is a part of
	
	public int battleAreaNumber;
	
	//battle area component references
	private BattleTriggerAreaScript battleAreaTriggerScript;
	private List<BattleAreaGate> battleAreaGates;
	private List<Transform> battleAreaSpawnPoints;
	/// <summary>
	/// Entries have the form "&lt;spawn point name&gt;ForWave&lt;n&gt;", for example
	/// "Point1ForWave3", so two spawn points with the same name share one entry.
	/// </summary>
	private List<string> battleAreaUsedSpawnPoints;			//list of enemy spawn points used for a particular wave
	
	
	//battle area state references
	public bool hasBeenTriggered;
	public bool gatesAreLocked;
	/// <summary>
	/// Stays 0 until the first wave starts; startNextBattleWave increments it before building its
	/// key, so waves are numbered from 1, matching the keys made by
	/// addEnemyWaveToAppearAtBattleArea.
	/// </summary>
	public int currentEnemyWave;
	public int totalEnemyWaves;
	
	
	//battle enemy wave references
	protected Dictionary<string, List<GameStageBattleAreaEnemyInfo>> battleEnemyWavesDict;		
	//key-name of particular battle wave, value-list of enemies to be used in that wave
	protected Dictionary<string, GameStageBattleAreaEnemyInfo> battleWaveBossesDict;			
	//key-name of enemy wave to spawn boss on (i.e. "BossAtWave2"), value-reference to that boss
	public int totalBossesInBattleArea;
	/// <summary>
	/// Goes up with each boss registration and down in bossWasKilled.
	/// </summary>
	public int remainingBossesInBattleArea;
	
	/// <summary>
	/// Holds only regular monsters; bosses go into activeBossesInBattle.
	/// </summary>
	public List<Monster> activeMonstersInBattle;
	public List<Monster> activeBossesInBattle;
	
	
	
	
	/// <summary>
	/// The gate and spawn point lists are stored by reference, not copied, so later changes made by
	/// the caller show up here.
	/// </summary>
	public GameStageBattleArea(GameStageScene scene, int battleAreaNum, BattleTriggerAreaScript battleTrigArea, List<BattleAreaGate> gates, List<Transform> spawnPoints){

		gameScene = scene;
		
		battleAreaNumber = battleAreaNum;
		
		battleAreaTriggerScript = battleTrigArea;
		battleAreaGates = gates;
		battleAreaSpawnPoints = spawnPoints;
		battleAreaUsedSpawnPoints = new List<string>();
		
		battleEnemyWavesDict = new Dictionary<string, List<GameStageBattleAreaEnemyInfo>>();
		battleWaveBossesDict = new Dictionary<string, GameStageBattleAreaEnemyInfo>();
		
		activeMonstersInBattle = new List<Monster>();
		activeBossesInBattle = new List<Monster>();
		
		hasBeenTriggered = false;
		
		gatesAreLocked = false;
		
		currentEnemyWave = 0;
		totalEnemyWaves = 0;
		
		totalBossesInBattleArea = 0;
		remainingBossesInBattleArea = 0;
	}
	
	
	/// <summary>
	/// Builds the same composite key as setSpawnPointUsedForWaveNum and does a linear search of the
	/// list.
	/// </summary>
	public bool hasSpawnPointBeenUsedForWave(int waveNum, string spawnPntName){
		string usedEntryName = spawnPntName +"ForWave"+waveNum;
		if(battleAreaUsedSpawnPoints.Contains(usedEntryName)){
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Nothing checks for duplicates, so marking the same point twice adds two identical entries.
	/// </summary>
	public void setSpawnPointUsedForWaveNum(int waveNum, string spawnPntName){
		string usedEntryName = spawnPntName +"ForWave"+waveNum;
		battleAreaUsedSpawnPoints.Add(usedEntryName);
	}
	
	
	/// <summary>
	/// Walks the spawn points in random order and returns the position of the first one not yet
	/// used for currentEnemyWave, marking it used as it goes.
	/// </summary>
	private Vector3 getNextRandomSpawnPoint(){
		Vector3 spawnLocation = new Vector3(0.0f, 0.0f, 0.0f);
		
		
		// With no spawn points, both loops are skipped and the origin is returned.
		int numOfSpawnPoints = battleAreaSpawnPoints.Count();
		int[] randomSpawnPointArray = new int[numOfSpawnPoints];

		for(int pointChoice=0; pointChoice<numOfSpawnPoints; pointChoice++)
	  	{
	    	randomSpawnPointArray[pointChoice] = pointChoice;
	  	}

		System.Random pointChoiceRandomizer = new System.Random();		
		for(int spawnPoint=0; spawnPoint<numOfSpawnPoints; spawnPoint++)
		{
			//Randomly switch out the amounts set in our array, to produce a random array
			//every time a new wave is created.
			int pointChoice = pointChoiceRandomizer.Next(spawnPoint, numOfSpawnPoints);
			// Swap step of a Fisher-Yates-style shuffle: the slot at spawnPoint takes a random
			// index, so each pass tests one newly drawn spawn point. Because pointChoice is drawn
			// from spawnPoint onward, every point is tested exactly once in a single call.
			int randomPointValue = randomSpawnPointArray[pointChoice];
			randomSpawnPointArray[pointChoice] = randomSpawnPointArray[spawnPoint];
			randomSpawnPointArray[spawnPoint] = randomPointValue;
			
			Transform randSpawnPoint = battleAreaSpawnPoints[randomSpawnPointArray[spawnPoint]];
			if(!hasSpawnPointBeenUsedForWave(currentEnemyWave, randSpawnPoint.name)){	//found a random spawn point that has not yet been used for this wave
				
				//Mark spawn point as having been used in this wave
				setSpawnPointUsedForWaveNum(currentEnemyWave, randSpawnPoint.name);
				
				spawnLocation = new Vector3(randSpawnPoint.position.x, randSpawnPoint.position.y, randSpawnPoint.position.z);
				// Setting the index to the count makes the loop's increment push it past the
				// bound, so the loop ends after this pass.
				spawnPoint = numOfSpawnPoints;								//break out of 'for' loop
			}
		}
		

		// If every spawn point has already been used for this wave, nothing is marked and the
		// origin (0,0,0) is returned.
		return spawnLocation;
	}
	
	/// <summary>
	/// Bosses always use index 0, and an empty spawn list throws here. The point is marked used for
	/// the current wave whether or not it already was, so random picks later in the same wave skip
	/// it.
	/// </summary>
	private Vector3 getFirstSpawnPoint(){
		Vector3 spawnLocation = new Vector3(0.0f, 0.0f, 0.0f);

		Transform firstSpawnPoint = battleAreaSpawnPoints[0];
		setSpawnPointUsedForWaveNum(currentEnemyWave, firstSpawnPoint.name);
		
		spawnLocation = new Vector3(firstSpawnPoint.position.x, firstSpawnPoint.position.y, firstSpawnPoint.position.z);
		
		return spawnLocation;
	}
	
	public void addMonsterToBattle(GameStageBattleAreaEnemyInfo enemyInfo, float delay){

		// The coroutine runs on the scene's MonoBehaviour because this class has none of its own.
		// The spawn point is chosen when the delay ends, using currentEnemyWave as it stands at
		// that moment, not when this method was called.
		gameScene.StartCoroutine(Extensions.DelayWithDurationAndCallback(delay, 
		                                                      	delegate() {

			//determine the next available spawn location we can use for this wave
			Vector3 monSpawnLocation = getNextRandomSpawnPoint();
	
			//add this monster to our enemy team
			GameObject newMonsterObj = enemyInfo.monsterObj;
			// monsterObj was already instantiated by the enemy info constructor; this step only
			// sets its stats and places it.
			Monster monScript = newMonsterObj.GetComponent<Monster>();
			
			monScript.monsterLevel = enemyInfo.monsterLevel;
			monScript.monsterVersion = enemyInfo.monsterVersion;
			monScript.monsterStrength = enemyInfo.monsterStrength;

			// The monster joins both the scene-wide enemy team and this area's active list.
			gameScene.enemyTeam.Add(monScript);
			activeMonstersInBattle.Add(monScript);
			
			//position new monster in scene
			monScript.spawnGamePlayerAtLocation(monSpawnLocation.x, monSpawnLocation.z);
			return;
			}
		));
		
	}
	
	public void addMonsterBossToBattle(GameStageBattleAreaEnemyInfo enemyInfo, float delay){

		// Works like addMonsterToBattle but uses the fixed first spawn point and tracks the
		// monster in the boss list.
		gameScene.StartCoroutine(Extensions.DelayWithDurationAndCallback(delay, 
		                                                      	delegate() {

			//determine spawn location for the boss
			Vector3 monSpawnLocation = getFirstSpawnPoint();
	
			//add this boss to our enemy team
			GameObject newMonsterObj = enemyInfo.monsterObj;
			Monster monScript = newMonsterObj.GetComponent<Monster>();
			
			monScript.monsterLevel = enemyInfo.monsterLevel;
			monScript.monsterVersion = enemyInfo.monsterVersion;

			gameScene.enemyTeam.Add(monScript);
			activeBossesInBattle.Add(monScript);
			
			//position new boss in scene
			monScript.spawnGamePlayerAtLocation(monSpawnLocation.x, monSpawnLocation.z);
			return;
			}
		));
		
	}
	
	
	/// <summary>
	/// Removes the monster from the active list by reference, then from the current wave's
	/// registered list by matching uniqueID. That second list is what
	/// getMonstersRemainingInCurrentWave counts.
	/// </summary>
	public virtual void monsterWasKilled(Monster mon){
		
		//monster that died was NOT a boss
		//remove this monster from the active monsters in battle
		activeMonstersInBattle.Remove(mon);
		
		
		// Only the current wave's list is searched, so a monster from an earlier wave that dies
		// after the wave has advanced stays in its old list.
		string waveToCheck = "BattleEnemyWave"+currentEnemyWave;
		if(battleEnemyWavesDict.ContainsKey(waveToCheck)){
			
			List<GameStageBattleAreaEnemyInfo> enemiesForWave = battleEnemyWavesDict[waveToCheck];
			
			// Iterating over an array copy lets entries be removed from the list inside the loop;
			// removing from a List while a foreach runs over it throws InvalidOperationException.
			foreach(GameStageBattleAreaEnemyInfo monForWave in enemiesForWave.ToArray()){
				Monster monScript = monForWave.monsterObj.GetComponent<Monster>();
				
				if(monScript.uniqueID.Equals(mon.uniqueID)){
					enemiesForWave.Remove(monForWave);
				}
			}
		}
		
	}
	
	/// <summary>
	/// Removes the boss by reference and lowers the remaining count once per call.
	/// </summary>
	public void bossWasKilled(Monster boss){
		activeBossesInBattle.Remove(boss);
		remainingBossesInBattleArea--;
	}
	
	
	/// <summary>
	/// True only while a boss is still registered for the current wave number; startNextBattleWave
	/// removes the entry once the boss is spawned.
	/// </summary>
	public bool shouldAddBossToThisEnemyWave(){
		
		string waveToAddTo = "BossAtWave"+currentEnemyWave;
		if(battleWaveBossesDict.ContainsKey(waveToAddTo)){
			return true;
		}
		
		return false;
	}
	
	
	
	public virtual void startNextBattleWave(){
		// Example: the first call moves the wave from 0 to 1 and looks up "BattleEnemyWave1".
		currentEnemyWave++;
		
		//add each enemy in wave to our enemy team
		string waveToAdd = "BattleEnemyWave"+currentEnemyWave;
		if(battleEnemyWavesDict.ContainsKey(waveToAdd)){
			List<GameStageBattleAreaEnemyInfo> enemiesForThisWave = battleEnemyWavesDict[waveToAdd];
			
			// The gates are locked only when the wave actually has registered enemies or a boss,
			// so a wave number with neither leaves them as they were.
			if(!gatesAreLocked){
				shouldLockGates(true);
			}
			
			int monCount = 0;
			foreach(GameStageBattleAreaEnemyInfo enemyForWave in enemiesForThisWave){

				// Each monster draws its own random factor. Monster 0 always waits 0.1s; with a
				// factor of 0.5, monster 2 waits 0.1 + 2 * 0.5 = 1.1s. Ranges overlap (monster 1:
				// 0.35 to 1.1s, monster 2: 0.6 to 2.1s), so spawn order is not guaranteed.
				float monDelay = 0.1f + (monCount * Extensions.GetRandomFloatBetween(0.25f, 1.0f));
				addMonsterToBattle(enemyForWave, monDelay);
				
				monCount ++;
			}
		}
		
		//check if we should add a boss to this enemy wave
		if(shouldAddBossToThisEnemyWave()){
			string waveToAddTo = "BossAtWave"+currentEnemyWave;
			GameStageBattleAreaEnemyInfo bossForThisWave = battleWaveBossesDict[waveToAddTo];
			
			if(!gatesAreLocked){
				shouldLockGates(true);
			}

			addMonsterBossToBattle(bossForThisWave, 0.25f);
			
			// Removing the entry makes shouldAddBossToThisEnemyWave false for this wave from now
			// on.
			battleWaveBossesDict.Remove(waveToAddTo);	//remove this boss from our boss dictionary now that we've instantiated them in the battle wave
		}

	}
	
	
	/// <summary>
	/// Sets the flag and passes the same value to every gate, so true activates all gates and false
	/// deactivates them.
	/// </summary>
	public void shouldLockGates(bool shouldLock){
		gatesAreLocked = shouldLock;
		
		foreach(BattleAreaGate battleGate in battleAreaGates){
			battleGate.setGateActive(shouldLock);
		}
		
	}
	
	/// <summary>
	/// Reads the trigger script's own flag, not this class's hasBeenTriggered field.
	/// </summary>
	public bool playerIsInTriggerArea(){
		return battleAreaTriggerScript.hasBeenTriggered;
	}
	
	
	/// <summary>
	/// Waves are numbered 1, 2, 3 in call order. The list is stored by reference, and
	/// monsterWasKilled later removes entries from it.
	/// </summary>
	public void addEnemyWaveToAppearAtBattleArea(List<GameStageBattleAreaEnemyInfo> enemies){
		totalEnemyWaves++;
		string enemyWaveString = "BattleEnemyWave"+totalEnemyWaves;
		battleEnemyWavesDict.Add(enemyWaveString, enemies);
	}
	
	/// <summary>
	/// Dictionary.Add throws ArgumentException if a boss is already registered for the same wave,
	/// and it does so before either counter is changed.
	/// </summary>
	public void addBossToAppearAtBattleArea(GameStageBattleAreaEnemyInfo bossEnemyInfo, int atWaveNum){
		string bossWaveString = "BossAtWave"+atWaveNum;
		battleWaveBossesDict.Add(bossWaveString, bossEnemyInfo);
		
		totalBossesInBattleArea++;
		remainingBossesInBattleArea++;
	}
	
	
	/// <summary>
	/// Returns 0 before the first wave, after the last registered wave, or once every monster in
	/// the current wave has been removed.
	/// </summary>
	public int getMonstersRemainingInCurrentWave(){
		int numMonstersInWave = 0;
		
		string currEnemyWaveString = "BattleEnemyWave"+currentEnemyWave;
		if(battleEnemyWavesDict.ContainsKey(currEnemyWaveString)){
			numMonstersInWave = battleEnemyWavesDict[currEnemyWaveString].Count();
		}
		
		return numMonstersInWave;
	}
}

/// <summary>
/// Describes one enemy to spawn. Building it creates the scene instance at once, so the monster
/// exists before its wave starts and is only positioned when spawned.
/// </summary>
public class GameStageBattleAreaEnemyInfo{
	public GameObject monsterObj;
	private GameStageMonsterType monsterType;
	public int monsterLevel;
	public int monsterVersion;
	/// <summary>
	/// Defaults to normal in the constructor; because the field is public, callers may change it
	/// before the monster spawns, since addMonsterToBattle copies it then.
	/// </summary>
	public MonsterStrength monsterStrength;
	
	/// <summary>
	/// createMonster must run after monsterType is assigned, because it picks the prefab from that
	/// field.
	/// </summary>
	public GameStageBattleAreaEnemyInfo(GameStageScene gameScene, GameStageMonsterType monType, int monLvl, int monVersion){
		monsterType = monType;
		monsterLevel = monLvl;
		monsterVersion = monVersion;
		monsterStrength = MonsterStrength.kMonsterStrengthNormal;
		monsterObj = createMonster(gameScene);
		
		Monster monScript = monsterObj.GetComponent<Monster>();
		monScript.setMonsterLevelAndVersion(monLvl, monVersion);
	}
	
	
	/// <summary>
	/// Each type is checked in turn against the scene's prefab references; if no branch matches,
	/// the prefab stays null and Instantiate fails.
	/// </summary>
	private GameObject createMonster(GameStageScene gameScene){
		GameObject newMonsterObj = null;

		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeSkeleton){
			newMonsterObj = gameScene.monsterPrefabRefs.skeleton;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeSkeletonDualWield){
			newMonsterObj = gameScene.monsterPrefabRefs.skeletonDualWield;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeSkeletonBig){
			newMonsterObj = gameScene.monsterPrefabRefs.skeletonBig;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeSkeletonArcher){
			newMonsterObj = gameScene.monsterPrefabRefs.skeletonArcher;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeTroll){
			newMonsterObj = gameScene.monsterPrefabRefs.troll;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeDarkKnight){
			newMonsterObj = gameScene.monsterPrefabRefs.darkKnight;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeFish){
			newMonsterObj = gameScene.monsterPrefabRefs.fish;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeFatFish){
			newMonsterObj = gameScene.monsterPrefabRefs.fatFish;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeSpiderCrab){
			newMonsterObj = gameScene.monsterPrefabRefs.spiderCrab;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeCrabMan){
			newMonsterObj = gameScene.monsterPrefabRefs.crabMan;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeFishBeast){
			newMonsterObj = gameScene.monsterPrefabRefs.fishBeast;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypePlatypusSniper){
			newMonsterObj = gameScene.monsterPrefabRefs.platypusSniper;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeFishWarrior){
			newMonsterObj = gameScene.monsterPrefabRefs.fishWarrior;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeAmphisbaena){
			newMonsterObj = gameScene.monsterPrefabRefs.amphisbaena;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeFairyGirl){
			newMonsterObj = gameScene.monsterPrefabRefs.fairyGirl;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeGiantSpiderWoman){
			newMonsterObj = gameScene.monsterPrefabRefs.giantSpiderWoman;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeVulture){
			newMonsterObj = gameScene.monsterPrefabRefs.vulture;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeJungleTroll){
			newMonsterObj = gameScene.monsterPrefabRefs.jungleTroll;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeTrollBeserker){
			newMonsterObj = gameScene.monsterPrefabRefs.trollBeserker;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeManticore){
			newMonsterObj = gameScene.monsterPrefabRefs.manticore;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeMinataur){
			newMonsterObj = gameScene.monsterPrefabRefs.minataur;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeScorpionMan){
			newMonsterObj = gameScene.monsterPrefabRefs.scorpionMan;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeStoneMan){
			newMonsterObj = gameScene.monsterPrefabRefs.stoneman;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeMagicTortoise){
			newMonsterObj = gameScene.monsterPrefabRefs.magicTortoise;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeGiantBat){
			newMonsterObj = gameScene.monsterPrefabRefs.giantBat;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeLavaLeaper){
			newMonsterObj = gameScene.monsterPrefabRefs.lavaLeaper;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeTiger){
			newMonsterObj = gameScene.monsterPrefabRefs.tiger;
		}
		
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeWolf){
			newMonsterObj = gameScene.monsterPrefabRefs.wolf;
		}

		
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeGolemBoss){
			newMonsterObj = gameScene.monsterPrefabRefs.golemBoss;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeManticoreBoss){
			newMonsterObj = gameScene.monsterPrefabRefs.manticoreBoss;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeMinotaurBoss){
			newMonsterObj = gameScene.monsterPrefabRefs.minotaurBoss;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeHydraBoss){
			newMonsterObj = gameScene.monsterPrefabRefs.hydraBoss;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeWolfBoss){
			newMonsterObj = gameScene.monsterPrefabRefs.wolfBoss;
		}
		if(monsterType == GameStageMonsterType.kGameStageMonsterTypeVultureBoss){
			newMonsterObj = gameScene.monsterPrefabRefs.vultureBoss;
		}

		// A new copy of the prefab is made, so the shared prefab reference itself is never placed
		// in the scene.
		newMonsterObj = GameObject.Instantiate<GameObject>(newMonsterObj);
		if(gameScene.monsterHolder != null){
			// Passing true keeps the instance's world position when it is moved under the holder.
			newMonsterObj.transform.SetParent(gameScene.monsterHolder.transform, true);
		}
		
		return newMonsterObj;
	}
	
}
