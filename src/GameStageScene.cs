/*
 * Runs one combat stage. Awake finds the map and in-game GUI and makes sure an audio controller
 * exists. Start builds battle areas from the map's trigger, gate and spawn-point components and
 * starts the theme music. Each frame, Update activates any untriggered area the player walks into,
 * and once a second oneSecondUpdater regenerates health and mana, derives the battle state from
 * the active area, switches music and counts stage time. Kills flow through monsterWasKilled,
 * which hands out coins, XP and items, advances waves, and completes the stage, arming a countdown
 * that ends in leaveGameStage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameStageScene : MainGameScene
{
	/// <summary>
	/// Items dropped during this stage. dropRewardItemInGameWithItemName appends to it and counts
	/// its equipment and gems against free inventory space; playerHasCompletedGameStage hands it to
	/// gameStageInfo.
	/// </summary>
	public List<GameItem> rewardItemsArray = new List<GameItem>();
	/// <summary>
	/// Recomputed every tick by oneSecondUpdater from the active area's monster and boss counts; it
	/// drives which music plays.
	/// </summary>
	public GamePlayBattleState gameBattleState;
	/// <summary>
	/// Armed by playerHasCompletedGameStage and cleared by leaveGameStage, so the countdown can
	/// trigger leaveGameStage only once.
	/// </summary>
	public bool activateLeaveCountdown;
	/// <summary>
	/// Last type passed to playGameStageMusic; the tick compares against it so an already playing
	/// track is not restarted every second.
	/// </summary>
	private GamePlayMusicType currentPlayingBattleMusic;
	private bool activatedBossRageMusic;
	/// <summary>
	/// Counted down by Update; the tick fires on the first frame it is at or below zero and then
	/// resets to a full second, so ticks are never closer than one second apart.
	/// </summary>
	protected float oneSecondTimer = 1f;
	/// <summary>
	/// Seconds of delay after completion, reduced by one per tick; with 5 the victory screen
	/// appears on the fifth tick after the countdown is armed.
	/// </summary>
	public float countdownToLeaveStage = 5f;

	public Transform gameMap { get; set; }

	public List<GameStageBattleArea> battleAreas { get; set; }

	public GameStageBattleArea activeBattleArea { get; set; }

	public GameStageInfo gameStageInfo { get; set; }

	public int gameDurationInSeconds { get; set; }

	public int totalEnemiesKilled { get; set; }

	protected override void Awake()
	{
		// Requires an object tagged GameMap in the scene; addBattleAreas searches only beneath
		// this transform.
		this.gameMap = GameObject.FindGameObjectWithTag("GameMap").transform;
		GameObject inGameGUIObject = GameObject.Find("InGameGUI");
		if (inGameGUIObject != null)
		{
			this.inGameLayer = inGameGUIObject.GetComponent<InGameGUIScript>();
		}
		// Only resets stage info that was already assigned before Awake; otherwise
		// setupStageValuesWithStageID does its own reset.
		if (this.gameStageInfo != null)
		{
			this.gameStageInfo.resetGameStageInfoPropertiesToDefault();
		}
		base.Awake();
		this.setupAudioForScene();
	}

	protected override void Start()
	{
		base.Start();
		// Play starts active with no battle; the first tick recomputes the battle state from the
		// active area.
		this.gamePlayState = GamePlayState.kGamePlayStateActive;
		this.gameBattleState = GamePlayBattleState.kGamePlayBattleStateNone;
		// Must run before the first Update, which iterates battleAreas.
		this.addBattleAreas();
		this.player.rotateToFaceLocation(new Vector3(0f, 0f, 0f));
		this.player.activateGameStageEntryLanding();
		// gameStageInfo must be set before this callback fires, or playGameStageMusic logs and
		// plays nothing.
		base.StartCoroutine(Extensions.DelayWithDurationAndCallback(0.1f, delegate()
		{
			this.playGameStageMusic(GamePlayMusicType.kGamePlayBattleMusicTheme);
		}));
	}

	public virtual void setupAudioForScene()
	{
		GameObject audioControllerObject = GameObject.Find("GameStageAudioCTRL");
		// Unity's object-to-bool conversion is false for a missing or destroyed object, so a
		// controller is instantiated only when none is found by name.
		if (!audioControllerObject)
		{
			audioControllerObject = UnityEngine.Object.Instantiate<GameObject>(this.generalSFXPrefabRefs.audioController);
		}
		this.activatedBossRageMusic = false;
	}

	public virtual void playGameStageMusic(GamePlayMusicType musicType)
	{
		if (this.gameStageInfo == null)
		{
			UnityEngine.Debug.Log("Cannot play music - stageInfo is null");
			return;
		}
		// A request for no music fades out only when something is currently recorded as playing,
		// then records None and returns.
		if (musicType == GamePlayMusicType.kGamePlayMusicNone && this.currentPlayingBattleMusic != GamePlayMusicType.kGamePlayMusicNone)
		{
			UnityEngine.Debug.Log("Fading to no music");
			AudioController.PlayMusic("FadeToNoMusic", 1f, 0f, 0f);
			this.currentPlayingBattleMusic = musicType;
			return;
		}
		int stageNumber = this.gameStageInfo.stageNumber;
		string clip = "Null";
		// Later checks overwrite earlier ones, so the order gives stages 1–7 Mountain, 8–14 Lava,
		// 15–20 Ice and 21 upward Desert; stage 15 passes the 7 and 14 checks but not 20, giving
		// IceWorld_ThemeSong for the theme.
		string musicAreaPrefix = "MountainTheme";
		if (stageNumber > 7)
		{
			musicAreaPrefix = "LavaCaves";
		}
		if (stageNumber > 14)
		{
			musicAreaPrefix = "IceWorld";
		}
		if (stageNumber > 20)
		{
			musicAreaPrefix = "DesertSands";
		}
		if (musicType == GamePlayMusicType.kGamePlayBattleMusicTheme)
		{
			clip = musicAreaPrefix + "_ThemeSong";
		}
		if (musicType == GamePlayMusicType.kGamePlayBattleMusicBattle)
		{
			clip = musicAreaPrefix + "_Battle";
		}
		if (musicType == GamePlayMusicType.kGamePlayBattleMusicBoss)
		{
			// The boss track is the same for every area, unlike theme and battle clips.
			clip = "MountainTheme_Boss";
		}
		if (musicType == GamePlayMusicType.kGamePlayGameOverWin)
		{
			clip = "GameOverWin";
		}
		if (musicType == GamePlayMusicType.kGamePlayGameOverLose)
		{
			clip = "GameOverLose";
		}
		// Recorded before playing so the tick's comparisons see the new type immediately.
		this.currentPlayingBattleMusic = musicType;
		AudioController.PlayMusic(clip, 1f, 0f, 0f);
		UnityEngine.Debug.Log("Current playing music " + this.currentPlayingBattleMusic);
	}

	public void modifyCurrentMusicProperties(float pitchFactor, float animateTime)
	{
		// Pitch is scaled relative to its current value; at pitch 1 a factor of 0.8 animates
		// toward 0.8, and calling again scales from wherever the pitch then is.
		float currentPitch = AudioController.GetCurrentMusic().pitch;
		float targetPitch = currentPitch * pitchFactor;
		base.StartCoroutine(this.animateValue(currentPitch, targetPitch, animateTime, delegate(float lerpValue)
		{
			// The current music is looked up on every frame, so if the track changes mid-animation
			// the new track receives the remaining values.
			AudioController.GetCurrentMusic().pitch = lerpValue;
		}));
	}

	public IEnumerator animateValue(float sValue, float eValue, float animDur, Action<float> callback)
	{
		// i runs from 0 toward 1 at 1/animDur per second; with animDur 2 at 60 fps it rises about
		// 0.0083 per frame, so roughly 120 callbacks.
		float rate = 1f / animDur;
		float i = 0f;
		float retVal = sValue;
		// The loop ends once i reaches 1, so the last value handed to the callback is the lerp at
		// the final i below 1 and can fall slightly short of eValue.
		while (i < 1f)
		{
			retVal = Mathf.Lerp(sValue, eValue, i);
			callback(retVal);
			i += rate * Time.deltaTime;
			yield return 0;
		}
		yield break;
	}

	public void setupStageValuesWithStageID(string stageID)
	{
		GameDifficultyMode stageDifficultyMode = this.getStageDifficultyMode();
		// A previously completed stage reuses the record from the character save; otherwise the
		// stage definition is fetched from the manager and tagged with the current difficulty.
		bool stageWasCompletedBefore = this.player.characterInfoSave.hasPlayerCompletedGameStage(stageID, stageDifficultyMode);
		if (stageWasCompletedBefore)
		{
			this.gameStageInfo = this.player.characterInfoSave.getCompletedGameStageWithID(stageID, stageDifficultyMode);
		}
		else
		{
			this.gameStageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID(stageID);
			this.gameStageInfo.stageDifficultyMode = stageDifficultyMode;
		}
		// Runs in both branches, so per-run counters start from defaults whichever record is used.
		this.gameStageInfo.resetGameStageInfoPropertiesToDefault();
	}

	/// <summary>
	/// Difficulty multiplier for monster stats: Hard 15, Expert 30, any other mode 1. Needs
	/// gameStageInfo to be set.
	/// </summary>
	public virtual float calculateMonsterStatIncreaseRateFromGameStage()
	{
		GameDifficultyMode stageDifficultyMode = this.gameStageInfo.stageDifficultyMode;
		float result = 1f;
		if (stageDifficultyMode == GameDifficultyMode.kGameDifficultyModeHard)
		{
			result = 15f;
		}
		if (stageDifficultyMode == GameDifficultyMode.kGameDifficultyModeExpert)
		{
			result = 30f;
		}
		return result;
	}

	/// <summary>
	/// Same pattern for monster damage: Hard 8, Expert 16, any other mode 1.
	/// </summary>
	public virtual float calculateMonsterDamageIncreaseRateFromGameStage()
	{
		GameDifficultyMode stageDifficultyMode = this.gameStageInfo.stageDifficultyMode;
		float result = 1f;
		if (stageDifficultyMode == GameDifficultyMode.kGameDifficultyModeHard)
		{
			result = 8f;
		}
		if (stageDifficultyMode == GameDifficultyMode.kGameDifficultyModeExpert)
		{
			result = 16f;
		}
		return result;
	}

	protected virtual void oneSecondUpdater()
	{
		// A dead player stops everything here, including the stage timer and the leave countdown.
		if (this.player.gamePlayerIsDead)
		{
			return;
		}
		if (this.gamePlayState == GamePlayState.kGamePlayStateActive)
		{
			if (this.player.health < this.player.maxHealth)
			{
				// Before the tutorial is completed, on Normal stages 1–3, health below half is
				// raised to half first; with maxHealth 200 and health 60 it becomes 100, then
				// regeneration is added.
				if (!Global.HasCompletedTutorial("EquipmentAndSkillsTutorial") && this.gameStageInfo != null && this.gameStageInfo.stageNumber <= 3 && this.gameStageInfo.stageDifficultyMode == GameDifficultyMode.kGameDifficultyModeNormal && this.player.health < this.player.maxHealth / 2)
				{
					this.player.health = this.player.maxHealth / 2;
				}
				// Regeneration is capped at the maximum right after being added.
				this.player.health += this.player.hpRegenPerSecond;
				if (this.player.health > this.player.maxHealth)
				{
					this.player.health = this.player.maxHealth;
				}
			}
			if (this.player.mana < this.player.maxMana)
			{
				this.player.mana += this.player.mpRegenPerSecond;
				if (this.player.mana > this.player.maxMana)
				{
					this.player.mana = this.player.maxMana;
				}
			}
			foreach (GamePlayer teamMember in this.playerTeam)
			{
				if (teamMember is PetGamePlayer && teamMember.health < teamMember.maxHealth)
				{
					// Pets heal a fixed share of their maximum per tick; with maxHealth 300 that
					// is 2 per tick.
					teamMember.health += teamMember.maxHealth / 150;
				}
			}
			// The three checks run in order None, Standard, Boss, so when monsters and bosses are
			// both active the state ends as Boss.
			if (!this.isGameInBattleAgainstMonsters() && !this.isGameInBattleAgainstBoss() && this.gameBattleState != GamePlayBattleState.kGamePlayBattleStateNone)
			{
				this.gameBattleState = GamePlayBattleState.kGamePlayBattleStateNone;
			}
			if (this.isGameInBattleAgainstMonsters() && this.gameBattleState != GamePlayBattleState.kGamePlayBattleStateStandard)
			{
				this.gameBattleState = GamePlayBattleState.kGamePlayBattleStateStandard;
			}
			if (this.isGameInBattleAgainstBoss() && this.gameBattleState != GamePlayBattleState.kGamePlayBattleStateBoss)
			{
				this.gameBattleState = GamePlayBattleState.kGamePlayBattleStateBoss;
			}
			// Music changes only when the wanted type differs from the recorded one, so each
			// switch happens once.
			if (this.gameBattleState == GamePlayBattleState.kGamePlayBattleStateNone && this.currentPlayingBattleMusic != GamePlayMusicType.kGamePlayBattleMusicTheme)
			{
				this.playGameStageMusic(GamePlayMusicType.kGamePlayBattleMusicTheme);
			}
			if (this.gameBattleState == GamePlayBattleState.kGamePlayBattleStateStandard && this.currentPlayingBattleMusic != GamePlayMusicType.kGamePlayBattleMusicBattle)
			{
				this.playGameStageMusic(GamePlayMusicType.kGamePlayBattleMusicBattle);
			}
			if (this.gameBattleState == GamePlayBattleState.kGamePlayBattleStateBoss && this.currentPlayingBattleMusic != GamePlayMusicType.kGamePlayBattleMusicBoss)
			{
				this.playGameStageMusic(GamePlayMusicType.kGamePlayBattleMusicBoss);
			}
		}
		// The timer keeps counting while play is inactive and stops once the stage is completed or
		// the player is killed; the label refreshes only while it is visible.
		if (this.gamePlayState != GamePlayState.kGamePlayStateCompleted)
		{
			this.gameDurationInSeconds++;
			if (this.inGameLayer.timerCounterTxt.gameObject.activeInHierarchy)
			{
				this.inGameLayer.timerCounterTxt.text = Extensions.GetTimeStringFormattedFromSeconds(this.gameDurationInSeconds);
			}
		}
		// Runs only after completion with the countdown armed; leaveGameStage disarms it, so it
		// fires once.
		if (this.gamePlayState == GamePlayState.kGamePlayStateCompleted && this.activateLeaveCountdown)
		{
			this.countdownToLeaveStage -= 1f;
			if (this.countdownToLeaveStage <= 0f)
			{
				this.leaveGameStage();
			}
		}
	}

	/// <summary>
	/// For every trigger area under the map, builds a GameStageBattleArea with the gates that
	/// report its number and the spawn points under groups with that number. Two triggers sharing a
	/// number become two separate areas.
	/// </summary>
	public virtual void addBattleAreas()
	{
		this.battleAreas = new List<GameStageBattleArea>();
		BattleTriggerAreaScript[] triggerAreas = this.gameMap.GetComponentsInChildren<BattleTriggerAreaScript>();
		BattleAreaSpawnPointGroup[] spawnPointGroups = this.gameMap.GetComponentsInChildren<BattleAreaSpawnPointGroup>();
		for (int i = 0; i < triggerAreas.Length; i++)
		{
			BattleTriggerAreaScript triggerArea = triggerAreas[i];
			int battleAreaNumber = triggerArea.battleAreaNumber;
			List<BattleAreaGate> gatesForArea = new List<BattleAreaGate>();
			// All gates are fetched again for each trigger and filtered by
			// isGateForBattleAreaNumber, so a gate can belong to several areas.
			BattleAreaGate[] allGates = this.gameMap.GetComponentsInChildren<BattleAreaGate>();
			for (int j = 0; j < allGates.Length; j++)
			{
				BattleAreaGate gate = allGates[j];
				if (gate.isGateForBattleAreaNumber(battleAreaNumber))
				{
					gatesForArea.Add(gate);
				}
			}
			List<Transform> spawnPoints = new List<Transform>();
			for (int k = 0; k < spawnPointGroups.Length; k++)
			{
				BattleAreaSpawnPointGroup spawnPointGroup = spawnPointGroups[k];
				if (spawnPointGroup.spawnPointsForBattleAreaNumber == battleAreaNumber)
				{
					// Iterating a Transform yields only its direct children, so only first-level
					// children of a matching group become spawn points.
					foreach (Transform spawnPoint in spawnPointGroup.transform)
					{
						spawnPoints.Add(spawnPoint);
					}
				}
			}
			GameStageBattleArea battleArea = new GameStageBattleArea(this, battleAreaNumber, triggerArea, gatesForArea, spawnPoints);
			this.battleAreas.Add(battleArea);
		}
		// Searches the whole scene, not just the map. battleAreas is replaced on each call, but
		// these objects are appended to stageAttackableObjects without clearing it.
		AttackableObject[] attackableObjects = UnityEngine.Object.FindObjectsOfType(typeof(AttackableObject)) as AttackableObject[];
		for (int l = 0; l < attackableObjects.Length; l++)
		{
			AttackableObject attackableObject = attackableObjects[l];
			this.stageAttackableObjects.Add(attackableObject);
		}
	}

	public void addEnemyWaveToAppearAtBattleAreaNumber(List<GameStageBattleAreaEnemyInfo> enemies, int areaNum)
	{
		// Every area with the matching number receives the wave; an unknown number adds nothing
		// and raises no error.
		foreach (GameStageBattleArea battleArea in this.battleAreas)
		{
			if (areaNum == battleArea.battleAreaNumber)
			{
				battleArea.addEnemyWaveToAppearAtBattleArea(enemies);
			}
		}
	}

	public void addBossToAppearAtBattleAreaNumber(GameStageBattleAreaEnemyInfo bossInfo, int areaNum, int waveNum)
	{
		foreach (GameStageBattleArea battleArea in this.battleAreas)
		{
			if (areaNum == battleArea.battleAreaNumber)
			{
				battleArea.addBossToAppearAtBattleArea(bossInfo, waveNum);
			}
		}
	}

	/// <summary>
	/// Sums across all areas, including those not yet triggered, so it counts bosses left in the
	/// whole stage.
	/// </summary>
	public int getAllBossesRemainingInGameStage()
	{
		int remainingBosses = 0;
		foreach (GameStageBattleArea battleArea in this.battleAreas)
		{
			remainingBosses += battleArea.remainingBossesInBattleArea;
		}
		return remainingBosses;
	}

	public bool getIsActiveBossInBattle()
	{
		return this.activeBattleArea != null && this.activeBattleArea.activeBossesInBattle.Count > 0;
	}

	private bool isGameInBattleAgainstMonsters()
	{
		if (this.activeBattleArea != null)
		{
			int activeMonsterCount = this.activeBattleArea.activeMonstersInBattle.Count;
			return activeMonsterCount > 0;
		}
		return false;
	}

	private bool isGameInBattleAgainstBoss()
	{
		if (this.activeBattleArea != null)
		{
			int activeBossCount = this.activeBattleArea.activeBossesInBattle.Count;
			return activeBossCount > 0;
		}
		return false;
	}

	public virtual void playerHasCompletedGameStage()
	{
		UnityEngine.Debug.Log("Player has completed game stage");
		// Completed state stops the timer in oneSecondUpdater and makes Update set every monster
		// inactive.
		this.gamePlayState = GamePlayState.kGamePlayStateCompleted;
		this.gameStageInfo.stageCompletionTime = this.gameDurationInSeconds;
		this.gameStageInfo.addRewardItemNamesFromGame(this.rewardItemsArray);
		// Stage XP goes through addXPToPlayer, so the player's XP bonus applies and it is added to
		// xpCollectedFromStage.
		this.addXPToPlayer(this.gameStageInfo.xpRewardFromStage);
		this.activateLeaveCountdown = true;
		// The message is sent twice, once carrying the stage ID and once with an empty parameter,
		// so listeners can match either this stage or any stage.
		PixelCrushers.MessageSystem.SendMessage(this, "Cleared Stage", this.gameStageInfo.stageID, new object[0]);
		UnityEngine.Debug.Log("Cleared Stage: " + this.gameStageInfo.stageID);
		PixelCrushers.MessageSystem.SendMessage(this, "Cleared Stage", string.Empty, new object[0]);
	}

	public void leaveGameStage()
	{
		this.activateLeaveCountdown = false;
		// Freezes remaining monsters before the victory screen is shown.
		foreach (Monster monster in this.enemyTeam)
		{
			monster.monsterState = MonsterState.kMonsterStateInactive;
		}
		this.inGameLayer.showGameVictoryScreenWithStageInfo(this.gameStageInfo);
		this.playGameStageMusic(GamePlayMusicType.kGamePlayGameOverWin);
	}

	public override void setActiveGamePlay(bool gamePlayOn, bool joystickOn, bool playerAtkOn)
	{
		if (this.player != null)
		{
			// The player is frozen when the joystick is off, and is set idle in every case.
			this.player.shouldStopMoving = !joystickOn;
			this.player.currentPlayerState = PlayerState.kPlayerStateIdle;
		}
		foreach (Monster monster in this.enemyTeam)
		{
			// Monsters go inactive when play is off, or are set to move toward the player when it
			// is on, whatever state they had before.
			monster.monsterState = ((!gamePlayOn) ? MonsterState.kMonsterStateInactive : MonsterState.kMonsterStateMovingToPlayer);
		}
		foreach (GamePlayer teamMember in this.playerTeam)
		{
			if (teamMember is PetGamePlayer)
			{
				PetGamePlayer pet = (PetGamePlayer)teamMember;
				pet.petPlayerState = ((!gamePlayOn) ? PetPlayerState.kPetPlayerStateInactive : PetPlayerState.kPetPlayerStateFollowing);
			}
		}
		if (this.inGameLayer != null)
		{
			this.inGameLayer.joystick.enableJoystick = joystickOn;
		}
		if (this.inGameLayer != null)
		{
			// Turning attacks off also clears any held attack press and pending combo before the
			// button is disabled.
			if (!playerAtkOn)
			{
				this.inGameLayer.atkBtn.isPressedDown = false;
				this.player.shouldActivateAttackCombo = false;
			}
			this.inGameLayer.atkBtn.enabled = playerAtkOn;
		}
		this.gamePlayState = ((!gamePlayOn) ? GamePlayState.kGamePlayStateInactive : GamePlayState.kGamePlayStateActive);
	}

	public void dropRewardItemInGameWithItemName(GameItem item, Monster killedMon)
	{
		// Only equipment and gems need inventory room; materials and other items always drop.
		if (item.itemType == GameItemType.kGameItemTypeEquipment || item.itemType == GameItemType.kGameItemTypeEnchantmentGem)
		{
			int uncollectedEquipmentAndGems = 0;
			foreach (GameItem rewardItem in this.rewardItemsArray)
			{
				if (rewardItem.itemType == GameItemType.kGameItemTypeEquipment || rewardItem.itemType == GameItemType.kGameItemTypeEnchantmentGem)
				{
					uncollectedEquipmentAndGems++;
				}
			}
			// Free slots are capacity minus saved items minus equipment and gems already dropped
			// this stage; capacity 30 with 27 saved and 2 dropped leaves 1, so the item drops,
			// while 3 dropped leaves 0 and it is refused.
			int freeInventorySlots = this.player.characterInfoSave.inventoryCapacity - this.player.characterInfoSave.inventoryGameItemsDict.Count - uncollectedEquipmentAndGems;
			if (freeInventorySlots < 1)
			{
				UnityEngine.Debug.Log("Inventory is full! Cannot drop item " + item.itemName);
				return;
			}
			if (item.itemStarRating == 2)
			{
				AudioController.Play("StarRating_2", base.transform.position, null);
			}
			if (item.itemStarRating == 3)
			{
				AudioController.Play("StarRating_3", base.transform.position, null);
			}
			if (item.itemStarRating == 4)
			{
				AudioController.Play("StarRating_4", base.transform.position, null);
			}
			if (item.itemStarRating == 5)
			{
				AudioController.Play("StarRating_5", base.transform.position, null);
			}
		}
		// Adding to the list before spawning means later drops in this stage count this item
		// against inventory.
		this.rewardItemsArray.Add(item);
		GameObject itemDropObject = UnityEngine.Object.Instantiate<GameObject>(this.generalVFXPrefabRefs.gameItemDropCollectable);
		itemDropObject.transform.position = killedMon.getLocationFromPhysicsBodyCenter();
		// The collectable faces the monster's yaw plus a random offset of up to 90 degrees either
		// way.
		itemDropObject.transform.rotation = Quaternion.Euler(0f, killedMon.transform.rotation.eulerAngles.y + Extensions.GetRandomFloatBetween(-90f, 90f), 0f);
		itemDropObject.GetComponent<GameItemDropCollectable>().setDropCollectableGameItem(item, this);
		if (item.itemType == GameItemType.kGameItemTypeEnchantmentGem)
		{
			AudioController.Play("Item_Gem", base.transform.position, null);
		}
		if (item.itemType == GameItemType.kGameItemTypeMaterial)
		{
			AudioController.Play("Item_Material", base.transform.position, null);
		}
		if (item.itemType == GameItemType.kGameItemTypeEquipment)
		{
			if (item.itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeNecklace)
			{
				AudioController.Play("Item_Necklace", base.transform.position, null);
			}
			else if (item.itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeRing)
			{
				AudioController.Play("Item_Ring", base.transform.position, null);
			}
			else if (item.itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeWings)
			{
				AudioController.Play("Item_Wings", base.transform.position, null);
			}
			else
			{
				AudioController.Play("Item_Armour", base.transform.position, null);
			}
		}
	}

	public virtual int calculateCoinsDropValueFromMon(Monster mon)
	{
		// Gold is a random base times (1 + level/5) times (1 + goldBonus/100), then doubled on
		// Hard or tripled on Expert; a roll of 30 at level 10 gives 90, 20 percent bonus gives
		// 108, Hard gives 216.
		float goldAmount = Extensions.GetRandomIntBetween(20, 50);
		float levelMultiplier = 1f + (float)mon.monsterLevel / 5f;
		goldAmount *= levelMultiplier;
		goldAmount *= 1f + this.player.goldBonus / 100f;
		GameDifficultyMode stageDifficultyMode = this.getStageDifficultyMode();
		if (stageDifficultyMode == GameDifficultyMode.kGameDifficultyModeHard)
		{
			goldAmount *= 2f;
		}
		if (stageDifficultyMode == GameDifficultyMode.kGameDifficultyModeExpert)
		{
			goldAmount *= 3f;
		}
		// The cast truncates, so 215.9 becomes 215.
		return (int)goldAmount;
	}

	public virtual void dropCoinsForKillingMonster(Monster mon)
	{
		Vector3 dropLocation = mon.getLocationFromPhysicsBodyCenter();
		Vector3 monsterEulerAngles = mon.transform.rotation.eulerAngles;
		GameObject coinDropObject = UnityEngine.Object.Instantiate<GameObject>(this.generalVFXPrefabRefs.coinDropCollectable);
		coinDropObject.transform.position = dropLocation;
		coinDropObject.transform.rotation = Quaternion.Euler(monsterEulerAngles);
		int coinAmount = this.calculateCoinsDropValueFromMon(mon);
		// Coins are credited to the stage record when the pickup spawns, not when it is collected.
		this.gameStageInfo.coinsCollectedFromStage += coinAmount;
		coinDropObject.GetComponent<CoinDropCollectable>().setDropCollectableText(coinAmount + " Gold", this);
	}

	public bool getSuccessResultFromChanceOutOf100(float chanceValue)
	{
		// chanceValue is a percentage; 25 succeeds when the roll lands below 25, and 0 or less
		// never succeeds.
		float roll = Extensions.GetRandomFloatBetween(0f, 100f);
		return roll < chanceValue;
	}

	public GameItem getRandomGameItemFromKillingMonster(Monster mon)
	{
		// Starts at 50, minus 5 on Hard or 10 on Expert, minus monster level/5 and player level/10
		// using integer division; Expert, monster level 12 and player level 25 give 50 − 10 − 2 −
		// 2 = 36.
		int dropChance = 50;
		GameDifficultyMode stageDifficultyMode = this.getStageDifficultyMode();
		if (stageDifficultyMode == GameDifficultyMode.kGameDifficultyModeHard)
		{
			dropChance -= 5;
		}
		if (stageDifficultyMode == GameDifficultyMode.kGameDifficultyModeExpert)
		{
			dropChance -= 10;
		}
		dropChance -= mon.monsterLevel / 5;
		dropChance -= this.player.characterInfoSave.playerLevel / 10;
		// maxEquipmentQuality ends one higher than the number of rolls it took to succeed. Success
		// on the first roll gives 2, and the highest is 101. A lower chance therefore allows higher
		// equipment quality.
		int maxEquipmentQuality = 1;
		for (int i = 0; i < 100; i++)
		{
			bool rollSucceeded = this.getSuccessResultFromChanceOutOf100((float)dropChance);
			if (rollSucceeded)
			{
				// Setting i to 100 ends the loop after this pass's increment.
				i = 100;
			}
			maxEquipmentQuality++;
		}
		List<GameItem> candidateItems = new List<GameItem>();
		string[] namedItemNames = new string[]
		{
			"Gold",
			"Pet Food",
			"Skip Scroll",
			"Pet Evolution Stone",
			"Crystals"
		};
		foreach (GameItem gameItem in GameItemManager.Instance.allGameItemsArray)
		{
			// All equipment up to the rolled quality is eligible without a further roll, so
			// equipment usually makes up most of the candidates.
			if (gameItem.itemType == GameItemType.kGameItemTypeEquipment && gameItem.itemEquipmentQuality <= maxEquipmentQuality)
			{
				candidateItems.Add(gameItem);
			}
			// Gems and the named items use chance 80 − dropChance. With dropChance 46 that is a 34%
			// roll for each gem or named item.
			if (gameItem.itemType == GameItemType.kGameItemTypeEnchantmentGem && this.getSuccessResultFromChanceOutOf100(80f - (float)dropChance))
			{
				candidateItems.Add(gameItem);
			}
			for (int j = 0; j < namedItemNames.Length; j++)
			{
				if (gameItem.itemName.Equals(namedItemNames[j]) && this.getSuccessResultFromChanceOutOf100(80f - (float)dropChance))
				{
					candidateItems.Add(gameItem);
				}
			}
		}
		// Each candidate has an equal chance; candidates come from the manager's templates, and a
		// fresh item is generated from the picked name.
		int pickedIndex = Extensions.GetRandomIntBetween(0, candidateItems.Count - 1);
		return GameItemManager.Instance.generateNewItemFromItemName(candidateItems[pickedIndex].itemName);
	}

	public virtual void manageRewardsForKillingMonster(Monster mon)
	{
		bool shouldDropCoins = this.getSuccessResultFromChanceOutOf100(100f);
		if (shouldDropCoins)
		{
			// Coins drop after 0.05 seconds and XP arrives after 0.2 seconds, both after
			// monsterWasKilled has finished its wave bookkeeping.
			base.StartCoroutine(Extensions.DelayWithDurationAndCallback(0.05f, delegate
			{
				this.dropCoinsForKillingMonster(mon);
			}));
		}
		base.StartCoroutine(Extensions.DelayWithDurationAndCallback(0.2f, delegate
		{
			int xpAmount = this.calculateXPValueFromMon(mon);
			this.addXPToPlayer(xpAmount);
		}));
		bool stageWasCompletedBefore = this.player.characterInfoSave.hasPlayerCompletedGameStage(this.gameStageInfo.stageID, this.gameStageInfo.stageDifficultyMode);
		if (mon.monsterIsBoss)
		{
			// monsterWasKilled calls this before bossWasKilled, so the count still includes this
			// boss; 1 means it is the last boss in the stage, and only that kill rolls the stage
			// rewards. The coin and XP coroutines already started still run.
			if (this.getAllBossesRemainingInGameStage() != 1)
			{
				return;
			}
			foreach (PossibleGameRewardItem possibleReward in this.gameStageInfo.possibleRewardItems)
			{
				// Only rewards for the current difficulty are rolled, each independently, so
				// several can drop at once; uncompleted stages use the uncompleted-stage chance
				// instead.
				if (possibleReward.itemForGameDifficultyMode == this.gameStageInfo.stageDifficultyMode)
				{
					float dropChance = possibleReward.percentChanceToGetItem;
					if (!stageWasCompletedBefore)
					{
						dropChance = possibleReward.getPercentChanceForUncompletedStage();
					}
					bool rewardRollSucceeded = this.getSuccessResultFromChanceOutOf100(dropChance);
					if (rewardRollSucceeded)
					{
						GameItem rewardItem = GameItemManager.Instance.generateNewItemFromItemName(possibleReward.rewardItemName);
						rewardItem.identicalNumberOfItems = possibleReward.itemCount;
						this.dropRewardItemInGameWithItemName(rewardItem, mon);
					}
				}
			}
		}
		else
		{
			// Ordinary monsters have a 5 percent chance at one random item.
			bool shouldDropRandomItem = this.getSuccessResultFromChanceOutOf100(5f);
			if (shouldDropRandomItem)
			{
				this.dropRewardItemInGameWithItemName(this.getRandomGameItemFromKillingMonster(mon), mon);
			}
		}
	}

	protected int calculateXPValueFromMon(Monster mon)
	{
		// XP is a random base times (1 + level/2) plus the level, doubled on Hard or tripled on
		// Expert; a roll of 8 at level 4 gives 8 × 3 + 4 = 28, or 56 on Hard.
		float xpAmount = Extensions.GetRandomIntBetween(5, 10);
		float levelMultiplier = 1f + (float)mon.monsterLevel / 2f;
		xpAmount = xpAmount * levelMultiplier + (float)mon.monsterLevel;
		GameDifficultyMode stageDifficultyMode = this.getStageDifficultyMode();
		if (stageDifficultyMode == GameDifficultyMode.kGameDifficultyModeHard)
		{
			xpAmount *= 2f;
		}
		if (stageDifficultyMode == GameDifficultyMode.kGameDifficultyModeExpert)
		{
			xpAmount *= 3f;
		}
		return (int)xpAmount;
	}

	public virtual void addXPToPlayer(int xpAmount)
	{
		// The XP bonus is a percentage; 28 XP with a 25 percent bonus is 35, and the cast
		// truncates fractions.
		float boostedXP = (float)xpAmount;
		boostedXP *= 1f + this.player.xpBonus / 100f;
		int xpGained = (int)boostedXP;
		this.gameStageInfo.xpCollectedFromStage += xpGained;
		// Base attributes are captured before XP is added so the level-up HUD can show how much
		// each stat rose.
		float originalHP = this.player.characterInfoSave.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeHP);
		float originalMP = this.player.characterInfoSave.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeMP);
		float originalAtk = this.player.characterInfoSave.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDamage);
		float originalDef = this.player.characterInfoSave.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDefence);
		bool playerLeveledUp = this.player.characterInfoSave.addPlayerXPWithResult(xpGained);
		if (playerLeveledUp)
		{
			this.player.refreshInitialPlayerAttributes();
			base.StartCoroutine(Extensions.DelayWithDurationAndCallback(0.25f, delegate
			{
				GameObject levelUpVFXObject = UnityEngine.Object.Instantiate<GameObject>(this.generalVFXPrefabRefs.playerLevelUpVFX);
				Vector3 vfxLocation = this.player.getLocationFromPhysicsBodyCenter();
				// The level-up effect is placed on the ground beneath the player's body center, a
				// quarter second after the level-up.
				vfxLocation.y = this.getGroundHeightFromLocation(vfxLocation);
				levelUpVFXObject.transform.position = vfxLocation;
			}));
			float newHP = this.player.characterInfoSave.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeHP);
			float newMP = this.player.characterInfoSave.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeMP);
			float newAtk = this.player.characterInfoSave.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDamage);
			float newDef = this.player.characterInfoSave.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDefence);
			float hudDelay = 0.4f;
			base.StartCoroutine(Extensions.DelayWithDurationAndCallback(hudDelay, delegate
			{
				// The HUD shows after 0.4 seconds, using the level and stat gains captured when XP
				// was added.
				this.inGameLayer.levelUpHUD.activateLevelUpHUD(this.player.characterInfoSave.playerLevel, newHP - originalHP, newMP - originalMP, newAtk - originalAtk, newDef - originalDef);
				this.inGameLayer.refreshGUI();
			}));
		}
		// The bar's maximum is current XP plus XP still needed, i.e. the total for this level; 40
		// earned with 60 to go shows 40 of 100.
		this.inGameLayer.playerInfoGUI.setPlayerXP(this.player.characterInfoSave.playerXP, this.player.characterInfoSave.getPlayerXPToNextLvl() + this.player.characterInfoSave.playerXP, this.player.characterInfoSave.playerLevel);
	}

	public override void monsterWasKilled(Monster mon)
	{
		bool alreadyKilled = false;
		// Repeat kill reports for the same unique ID are ignored until the list is cleared when an
		// area is finished.
		foreach (string killedID in this.enemiesKilledIDArray)
		{
			if (mon.uniqueID.Equals(killedID))
			{
				alreadyKilled = true;
			}
		}
		if (!alreadyKilled)
		{
			this.enemiesKilledIDArray.Add(mon.uniqueID);
			// Rewards run before bossWasKilled so the last-boss check in
			// manageRewardsForKillingMonster still counts this boss.
			this.manageRewardsForKillingMonster(mon);
			if (mon.monsterIsBoss)
			{
				this.activeBattleArea.bossWasKilled(mon);
				UnityEngine.Object.Instantiate<GameObject>(this.generalVFXPrefabRefs.bossKillTimeEffect);
				base.StartCoroutine(Extensions.DelayWithDurationAndCallback(1f, delegate
				{
					// Music fades to nothing a second after any boss kill.
					this.playGameStageMusic(GamePlayMusicType.kGamePlayMusicNone);
				}));
			}
			else
			{
				this.activeBattleArea.monsterWasKilled(mon);
			}
			mon.killGamePlayer();
			this.enemyTeam.Remove(mon);
			// Requires activeBattleArea to be set; it is read here after the kill has been
			// recorded in it.
			int monstersRemainingInCurrentWave = this.activeBattleArea.getMonstersRemainingInCurrentWave();
			int totalEnemyWaves = this.activeBattleArea.totalEnemyWaves;
			bool waveIsCleared = monstersRemainingInCurrentWave == 0;
			bool allWavesCleared = this.activeBattleArea.currentEnemyWave >= totalEnemyWaves && waveIsCleared;
			int remainingBossesInBattleArea = this.activeBattleArea.remainingBossesInBattleArea;
			int allBossesRemainingInGameStage = this.getAllBossesRemainingInGameStage();
			if (waveIsCleared)
			{
				// An area ends only when its last wave is cleared and it has no bosses left; gates
				// unlock, the kill list resets and no area is active until another trigger fires.
				if (allWavesCleared && remainingBossesInBattleArea == 0)
				{
					this.activeBattleArea.shouldLockGates(false);
					this.enemiesKilledIDArray.Clear();
					this.activeBattleArea = null;
				}
				else
				{
					this.activeBattleArea.startNextBattleWave();
				}
			}
			// Completion needs no bosses left in any area and a cleared wave; if the stage has no
			// bosses, the first cleared wave completes it.
			if (allBossesRemainingInGameStage == 0 && waveIsCleared)
			{
				this.playerHasCompletedGameStage();
			}
			this.totalEnemiesKilled++;
		}
	}

	public override void playerWasKilled()
	{
		// Completed state stops the timer and regeneration and makes Update freeze all monsters;
		// the lose screen appears after two seconds.
		this.gamePlayState = GamePlayState.kGamePlayStateCompleted;
		float loseScreenDelay = 2f;
		base.StartCoroutine(Extensions.DelayWithDurationAndCallback(loseScreenDelay, delegate
		{
			this.inGameLayer.showGameLoseScreen();
		}));
		GamePlayerEventManager.Instance.gamePlayerDied(this.player);
		base.playerWasKilled();
	}

	protected override void Update()
	{
		foreach (GameStageBattleArea battleArea in this.battleAreas)
		{
			// Each area triggers only once; entering a new area replaces activeBattleArea even if
			// another area's fight is still running.
			if (battleArea.playerIsInTriggerArea() && !battleArea.hasBeenTriggered)
			{
				this.activeBattleArea = battleArea;
				battleArea.hasBeenTriggered = true;
				battleArea.startNextBattleWave();
			}
		}
		if (this.oneSecondTimer > 0f)
		{
			this.oneSecondTimer -= Time.deltaTime;
		}
		else
		{
			this.oneSecondTimer = 1f;
			this.oneSecondUpdater();
		}
		// While play is completed or inactive, any monster that becomes active again is set back
		// to inactive every frame.
		if (this.gamePlayState == GamePlayState.kGamePlayStateCompleted || this.gamePlayState == GamePlayState.kGamePlayStateInactive)
		{
			foreach (Monster monster in this.enemyTeam)
			{
				if (monster.monsterState != MonsterState.kMonsterStateInactive)
				{
					monster.monsterState = MonsterState.kMonsterStateInactive;
				}
			}
		}
		if (this.resetStoryDialog)
		{
			// The flag is cleared after the reset so the stage's dialogs are reset once per
			// request.
			this.resetDialogsForThisStage();
			this.resetStoryDialog = false;
		}
		base.Update();
	}

	private void resetDialogsForThisStage()
	{
		// Marks every storyline dialog for this stage number as not completed so it can play
		// again.
		StorylineDialogData[] stageDialogs = StorylineDialogDatabase.Instance.GetAllDialogsForStageNumber(this.gameStageInfo.stageNumber);
		for (int i = 0; i < stageDialogs.Length; i++)
		{
			StorylineDialogData dialog = stageDialogs[i];
			StorylineDialogManager.SetCompletedStoryDialogID(false, dialog.getUniqueIDString());
		}
	}
}
