/*
 * Runs a timed survival stage. Start collects the spawn points for area 1 and pauses the stage.
 * After 2.2 s it activates the stage and spawns the first 8 queued monsters. Each new kill gives
 * coins and a quarter of the monster's XP, and tops up the battle from monsterQueueList when few
 * enemies remain and no boss is alive. When the queue empties, the overridable
 * addEnemiesToQueueByAmount refills it. Update tracks damage taken and counts the timer down, and
 * the stage is cleared when the timer reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStageSurvivalLevel : GameStageScene {

	/// <summary>
	/// Seconds left. It counts down only while the stage is active and is clamped to 0 when the
	/// stage is cleared.
	/// </summary>
	public float timeRemaining = 90f;
	/// <summary>
	/// Sum of per-frame HP drops. Healing never subtracts from it.
	/// </summary>
	public int damageSufferedByPlayer;

	/// <summary>
	/// Pending enemies. Entries are removed as they are scheduled to spawn.
	/// </summary>
	public List<GameStageBattleAreaEnemyInfo> monsterQueueList;

	List<Transform> battleAreaSpawnPoints;
	/// <summary>
	/// Names of spawn points reserved for 1 s, so monsters spawning close together do not stack on
	/// one point.
	/// </summary>
	List<string> battleAreaUsedSpawnPoints;

	/// <summary>
	/// Starts at 0, so on the first frame 0 - health is negative and no damage is counted.
	/// </summary>
	int prevPlayerHP;

	/// <summary>
	/// Monsters scheduled but not yet spawned. It is counted with living enemies when deciding
	/// whether to add more.
	/// </summary>
	int monstersInDelayBeforeSpawn;

	public GameStageSurvivalLevelInfo gameStageSurvivalLevelInfo {get;set;}

	override protected void Awake() {
			
		base.Awake();

	}

	override protected void Start () {

		base.Start();

		// Stays paused until the 2.2 s delayed callback below activates play and re-enables the
		// joystick.
		gamePlayState = GamePlayState.kGamePlayStatePaused;

		monsterQueueList = new List<GameStageBattleAreaEnemyInfo>();

		battleAreaSpawnPoints = new List<Transform>();
		battleAreaUsedSpawnPoints = new List<string>();
		BattleAreaSpawnPointGroup[] areaPntGroups = gameMap.GetComponentsInChildren<BattleAreaSpawnPointGroup>();
		foreach(BattleAreaSpawnPointGroup areaPntGrp in areaPntGroups) {

			if(areaPntGrp.spawnPointsForBattleAreaNumber == 1) {

				// Enumerating a Transform visits only its direct children, so each child of the
				// group is one spawn point.
				foreach(Transform trns in areaPntGrp.transform) {

					battleAreaSpawnPoints.Add(trns);

				}					

			}

		}

		inGameLayer.joystick.enableJoystick = false;

		StartCoroutine(Extensions.DelayWithDurationAndCallback(2.2f, ()=>{

			gamePlayState = GamePlayState.kGamePlayStateActive;			

			startInitialBattleWave();

			inGameLayer.joystick.enableJoystick = true;

		}));

		inGameLayer.setGUIForSurvivalMode();

	}

	/// <summary>
	/// Registers every AttackableObject found in the scene instead of building battle areas.
	/// </summary>
	override public void addBattleAreas() {

		AttackableObject[] attObjs = FindObjectsOfType(typeof(AttackableObject)) as AttackableObject[];
		foreach(AttackableObject attObj in attObjs) {

			stageAttackableObjects.Add(attObj);

		}

	}

	/// <summary>
	/// A rate of 1 leaves monster stats unscaled in this mode.
	/// </summary>
	override public float calculateMonsterStatIncreaseRateFromGameStage() {

		float rate = 1f;

		return rate;

	}

	override public float calculateMonsterDamageIncreaseRateFromGameStage() {

		float rate = 1f;

		return rate;

	}

	/// <summary>
	/// Example: a base of 30 for a level-10 monster gives 30 * 3 = 90. With goldBonus 20 that
	/// becomes 90 * 1.2 = 108, truncated to int.
	/// </summary>
	override public int calculateCoinsDropValueFromMon(Monster mon) {

		float coinVal = Extensions.GetRandomIntBetween(20, 50);

		//use level scale
		float monLvlIncrease = 1 + (float)mon.monsterLevel / 5f;
		coinVal *= monLvlIncrease;

		coinVal *= (1 + player.goldBonus / 100f);

		return (int)coinVal;

	}

	override public void dropCoinsForKillingMonster(Monster mon) {

		// The coin appears at the monster's body center with its rotation. Its value is added to
		// stage gold right away, not on pickup.
		GameObject coinDrop = (GameObject)Instantiate(generalVFXPrefabRefs.coinDropCollectable);
		coinDrop.transform.position = (Vector3)mon.getLocationFromPhysicsBodyCenter();
		coinDrop.transform.rotation = mon.transform.rotation;

		int coinValue = calculateCoinsDropValueFromMon(mon);

		gameStageSurvivalLevelInfo.goldCollectedFromStage += (int)coinValue;

		CoinDropCollectable coinScript = (CoinDropCollectable)coinDrop.GetComponent<CoinDropCollectable>();
		coinScript.setDropCollectableText(""+(int)coinValue + " Gold", this);

	}

	/// <summary>
	/// Example: 100 XP with xpBonus 50 gives 150. The base attributes are read before adding XP, so
	/// a level-up can report the gains.
	/// </summary>
	override public void addXPToPlayer(int xpAmount) {
					
		float finalXPAmount = xpAmount;
		finalXPAmount *= (1 + player.xpBonus / 100f);

		int finalXPValue = (int)finalXPAmount;

		gameStageSurvivalLevelInfo.xpCollectedFromStage += finalXPValue;

		float originalHP = player.characterInfoSave.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeHP);
		float originalMP = player.characterInfoSave.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeMP);
		float originalAtk = player.characterInfoSave.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDamage);
		float originalDef = player.characterInfoSave.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDefence);

		bool levelUp = player.characterInfoSave.addPlayerXPWithResult(finalXPValue);

		if(levelUp) {

			player.refreshInitialPlayerAttributes();
			
			// The level-up VFX appears after 0.25 s at ground height below the player. The HUD
			// showing the attribute differences appears after 0.4 s.
			StartCoroutine(Extensions.DelayWithDurationAndCallback(0.25f, ()=>{

				GameObject levelUpVFX = (GameObject)Instantiate(generalVFXPrefabRefs.playerLevelUpVFX);
				Vector3 levelUpVFXLoc = player.getLocationFromPhysicsBodyCenter();
				levelUpVFXLoc.y = getGroundHeightFromLocation(levelUpVFXLoc);
				levelUpVFX.transform.position = levelUpVFXLoc;
			}));

			float newHP = player.characterInfoSave.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeHP);
			float newMP = player.characterInfoSave.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeMP);
			float newAtk = player.characterInfoSave.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDamage);
			float newDef = player.characterInfoSave.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDefence);

			float delay = 0.4f;
			StartCoroutine(Extensions.DelayWithDurationAndCallback(delay, ()=>{

				inGameLayer.levelUpHUD.activateLevelUpHUD(player.characterInfoSave.playerLevel, newHP-originalHP, newMP-originalMP, newAtk-originalAtk, newDef-originalDef);
				inGameLayer.refreshGUI();

			}));

		}


		// The second argument is the XP span of the current level: the XP still needed plus the XP
		// already held.
		inGameLayer.playerInfoGUI.setPlayerXP(player.characterInfoSave.playerXP, player.characterInfoSave.getPlayerXPToNextLvl() + player.characterInfoSave.playerXP, player.characterInfoSave.playerLevel);

	}

	override public void manageRewardsForKillingMonster(Monster mon) {

		// Coins drop after 0.05 s and XP is given after 0.2 s.
		bool dropDollars = getSuccessResultFromChanceOutOf100(100);

		if(dropDollars) {

			StartCoroutine(Extensions.DelayWithDurationAndCallback(0.05f, ()=>{

				dropCoinsForKillingMonster(mon);

			}));

		}

		const float collectDelay = 0.2f;

		StartCoroutine(Extensions.DelayWithDurationAndCallback(collectDelay, ()=>{

			//give xp
			int xpValue = calculateXPValueFromMon(mon);
			// Integer division, e.g. 40 becomes 10 and 3 becomes 0.
			xpValue /= 4;
			addXPToPlayer(xpValue);

		}));

		// Adds 1 because monsterWasKilled increments totalEnemiesKilled only after calling this
		// method.
		inGameLayer.survivalKillCountTracker.setKills(totalEnemiesKilled + 1);

	}

	/// <summary>
	/// Freezes the player, monsters and pets. After 1 s it records the kills and shows the clear
	/// screen.
	/// </summary>
	void clearedSurvivalLevel() {

		gamePlayState = GamePlayState.kGamePlayStateCompleted;
		player.currentPlayerState = PlayerState.kPlayerStateIdle;
		player.shouldStopMoving = true;
		inGameLayer.joystick.enableJoystick = false;

		foreach(Monster mon in enemyTeam) {
			mon.monsterState = MonsterState.kMonsterStateInactive;
		}

		foreach(GamePlayer gameP in playerTeam) {

			if(gameP is PetGamePlayer) {
				
				PetGamePlayer petGamePlayer = (PetGamePlayer)gameP;

				petGamePlayer.petPlayerState = PetPlayerState.kPetPlayerStateInactive;

			}

		}

		float delay = 1f;
		StartCoroutine(Extensions.DelayWithDurationAndCallback(delay, ()=>{

			gameStageSurvivalLevelInfo.levelKills = totalEnemiesKilled;

			inGameLayer.showSurvivalLevelClearGUI(this);

		}));


	}
		
	public bool hasSpawnPointBeenUsed(string spawnPntName) {

		string sPntNameString = (string)spawnPntName;

		return battleAreaUsedSpawnPoints.Contains(sPntNameString);

	}

	/// <summary>
	/// The reservation expires by itself after 1 s.
	/// </summary>
	public void setSpawnPointUsed(string spawnPntName) {

		string spawnPointName = (string)spawnPntName;

		battleAreaUsedSpawnPoints.Add(spawnPointName);

		StartCoroutine(Extensions.DelayWithDurationAndCallback(1f, ()=>{

			battleAreaUsedSpawnPoints.Remove(spawnPointName);

		}));

	}
		
	/// <summary>
	/// Partial Fisher–Yates shuffle. Each pass swaps a random not-yet-visited index into slot i and
	/// tests that point, so points are tried in random order without repeats. Setting i to the
	/// count ends the loop on the first free point. If the list is empty or every point is
	/// reserved, the origin is returned.
	/// </summary>
	Vector3 getNextRandomSpawnPoint() {

		Vector3 spawnPoint = new Vector3(0,0,0);

		int spawnPntsCount = battleAreaSpawnPoints.Count;

		int[] spawnPntArr = new int[spawnPntsCount];
		for (int i = 0; i < spawnPntsCount; ++i) {

			spawnPntArr[i] = i;

		}

		System.Random rnd = new System.Random();
		for (int i = 0; i < spawnPntsCount; ++i) {

			int rndValue = rnd.Next(i, spawnPntsCount);
			int temp = spawnPntArr[rndValue];
			spawnPntArr[rndValue] = spawnPntArr[i];
			spawnPntArr[i] = temp;

			Transform randSpawnPnt = battleAreaSpawnPoints[spawnPntArr[i]];

			if(!hasSpawnPointBeenUsed(randSpawnPnt.name)) {

				setSpawnPointUsed(randSpawnPnt.name);
				spawnPoint = new Vector3(randSpawnPnt.position.x, 0, randSpawnPnt.position.z);

				i = spawnPntsCount;
			}

		}

		return spawnPoint;

	}

	public virtual void addEnemiesToQueueByAmount(int amount) {

	}

	public void addEnemyToQueue(GameStageBattleAreaEnemyInfo enemyInfo) {

		monsterQueueList.Add(enemyInfo);

	}

	void startInitialBattleWave() {

		addMonstersToBattleFromQueue(8);

	}

	/// <summary>
	/// Iterates over a copy, so entries can be removed during the loop. Monster i spawns after 0.1
	/// + i * random(0.1, 0.3) s, e.g. i = 3 with 0.2 gives 0.7 s. An amount of 0 or less never
	/// matches i after the increment, so the whole queue is scheduled.
	/// </summary>
	public void addMonstersToBattleFromQueue(int amount) {
		
		int i = 0;
		foreach(GameStageBattleAreaEnemyInfo enemyInfo in monsterQueueList.ToArray()) {

			float delay = 0.1f + i * Extensions.GetRandomFloatBetween(0.1f, 0.3f);

			addMonsterToBattle(enemyInfo, delay);

			monsterQueueList.Remove(enemyInfo);

			i++;

			if(i == amount) {

				return;

			}				

		}
			
	}

	public void addMonsterToBattle(GameStageBattleAreaEnemyInfo enemyInfo, float delay) {
		
		// Incremented now and decremented in the callback, so pending spawns count toward the
		// refill threshold.
		monstersInDelayBeforeSpawn++;

		//monsters spawn here
		StartCoroutine(Extensions.DelayWithDurationAndCallback(delay, ()=>{
			
			// The location is chosen when the delay ends, so a point's reservation applies at
			// actual spawn time.
			Vector3 nextSpawnLoc = getNextRandomSpawnPoint();

			GameObject monObj = enemyInfo.monsterObj;
			Monster mon = monObj.GetComponent<Monster>();
			mon.monsterLevel = enemyInfo.monsterLevel;
			mon.monsterVersion = enemyInfo.monsterVersion;
			mon.monsterStrength = enemyInfo.monsterStrength;
			enemyTeam.Add(mon);
			mon.spawnGamePlayerAtLocation(nextSpawnLoc.x, nextSpawnLoc.z);

			monstersInDelayBeforeSpawn--;

		}));		

	}

	/// <summary>
	/// Handles a kill once per uniqueID. It rewards the kill, removes the monster, refills the
	/// battle or the queue if needed, and counts the kill.
	/// </summary>
	override public void monsterWasKilled(Monster mon) {

		bool hasBeenAdded = false;
		foreach(string uniqueID in enemiesKilledIDArray) {

			if(mon.uniqueID.Equals(uniqueID)) {

				hasBeenAdded = true;

			}

		}
			
		if(!hasBeenAdded) {
			
			enemiesKilledIDArray.Add(mon.uniqueID);

			manageRewardsForKillingMonster(mon);

			if(mon.monsterIsBoss) {

				Instantiate(generalVFXPrefabRefs.bossKillTimeEffect);

			}


			//then remove
			enemyTeam.Remove(mon);
			mon.killGamePlayer();

			bool noMoreBosses = true;

			foreach(Monster monst in enemyTeam) {

				if(monst.monsterIsBoss) {

					noMoreBosses = false;

				}

			}

			if(noMoreBosses) {

				int enemyTeamCount = enemyTeam.Count;
				// Example: 2 alive and 1 pending against a random threshold of 5 gives 3 < 5, so 4
				// to 6 more monsters are scheduled.
				if(enemyTeamCount + monstersInDelayBeforeSpawn < Extensions.GetRandomIntBetween(4, 8)) {

					//add N monsters
					addMonstersToBattleFromQueue(Extensions.GetRandomIntBetween(4, 6));

				}

			}

			if(enemiesKilledIDArray.Count >= 20) {

				// Keeps only the 10 newest IDs once 20 are stored, so the duplicate check covers
				// recent kills only.
				enemiesKilledIDArray.RemoveRange(0, 10);

			}

			if(monsterQueueList.Count == 0) {

				addEnemiesToQueueByAmount(100);

			}

			totalEnemiesKilled ++;


		}


	}

	/// <summary>
	/// Ends the stage on player death. Kills are recorded immediately, the lose screen appears
	/// after 1 s, and the event manager is notified.
	/// </summary>
	override public void playerWasKilled() {
		
		gamePlayState = GamePlayState.kGamePlayStateCompleted;

		inGameLayer.lowHPScreenBloodEffect.SetActive(false);
		inGameLayer.extremeLowHPScreenBloodEffect.SetActive(false);
		//deactivate all mons

		foreach(Monster mon in enemyTeam) {
			
			mon.monsterState = MonsterState.kMonsterStateInactive;
		}

		foreach(GamePlayer gameP in playerTeam) {

			if(gameP is PetGamePlayer) {

				PetGamePlayer petGamePlayer = (PetGamePlayer)gameP;

				petGamePlayer.petPlayerState = PetPlayerState.kPetPlayerStateInactive;

			}

		}

		gameStageSurvivalLevelInfo.levelKills = totalEnemiesKilled;

		float delay = 1f;
		StartCoroutine(Extensions.DelayWithDurationAndCallback(delay, () => {

			inGameLayer.showSurvivalLevelLoseGUI(this);

		}));

		GamePlayerEventManager.Instance.gamePlayerDied(player);

	}

	// Update is called once per frame
	override protected void Update () {

		// Re-applied every frame, so changes to _targetFPS or gameTimeScale take effect on the
		// next frame.
		if (Application.targetFrameRate != _targetFPS) {
			Application.targetFrameRate = _targetFPS;
		}

		if (Time.timeScale != gameTimeScale) {
			Time.timeScale = gameTimeScale;
		}


		// Example: prevPlayerHP 100 and health 85 add 15 to damageSufferedByPlayer.
		int prevTotalDamage = prevPlayerHP - player.health;
		if(prevTotalDamage > 0) {

			damageSufferedByPlayer += prevTotalDamage;
		}

		prevPlayerHP = (int)player.health;

		if(oneSecondTimer > 0) {

			oneSecondTimer -= Time.deltaTime;

		}
		else {

			oneSecondTimer = 1f;
			oneSecondUpdater();

		}


		if(gamePlayState == GamePlayState.kGamePlayStateActive) {

			timeRemaining -= Time.deltaTime;

			inGameLayer.survivalCountdownTimer.setTimeRemaining(timeRemaining);


			if(timeRemaining <= 0) {
				
				clearedSurvivalLevel();

				// Clamped after clearing, so the countdown display is not left negative.
				timeRemaining = 0f;

			}

		}

		// Monsters spawned later by pending delayed callbacks are also made inactive once the
		// stage has ended.
		if(gamePlayState == GamePlayState.kGamePlayStateCompleted ||
		   gamePlayState == GamePlayState.kGamePlayStateInactive) {

			foreach(Monster mon in enemyTeam) {
				if(mon.monsterState != MonsterState.kMonsterStateInactive) {
					if(!mon.gamePlayerIsDead) {
						mon.monsterState = MonsterState.kMonsterStateInactive;
					}					
				}
			}

		}

	}

	public void killAllEnemies() {

		// Iterates over a copy, so changes to enemyTeam during damage do not affect the loop.
		foreach(Monster mon in enemyTeam.ToArray()) {

			mon.sufferDamageFromGamePlayer((GamePlayer)player, 999999);

		}


	}



}
