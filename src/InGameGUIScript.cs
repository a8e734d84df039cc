/*
 * Drives the in-battle HUD: it binds the player's skills to the skill buttons, turns button
 * presses into queued skills or attack combos, and spawns health bars, pet HUDs and floating texts
 * for other scene objects. Start looks up the tagged player and scene manager, which every later
 * method uses. Update runs each frame to limit the attack rate, switch the low-health overlays,
 * refresh skill availability and move the first-stage tutorial forward. The remaining methods are
 * entry points called from outside this class. They show win, lose and survival results, pause or
 * resume time, apply stored stage buffs and leave the scene.
 */
using System;
using System.Collections.Generic;
using CnControls;
using HardCodeLab.TutorialMaster;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class InGameGUIScript : MonoBehaviour {
	public SimpleJoystick joystick;
	public AttackButtonScript atkBtn;
	public PlayerInfoHUD playerInfoGUI;
	public Text timerCounterTxt;
	public GamePlaySkillIcon[] skillActivationButtons;
	public GamePlayRapidButtonMasher rapidButtonMasherGUI;
	public ScreenOverlayAuraGUI screenOverlayAuraGUI;
	public GameObject gameSceneGUIElementsHolder;
	
	private MainPlayerCharacter player;
	private GameStageScene gameScene;
	public Transform petPlayerHUDHolder;
	public GameObject petPlayerInfoHUDRef;
	public GameObject enemyHPBarRef;
	public GameObject bossEnemyHPBarRef;
	public GameObject lowHPScreenBloodEffect;
	public GameObject extremeLowHPScreenBloodEffect;
	public GameObject gameSceneText;
	public GameObject itemLootedNotificationTxtBox;
	/// <summary>
	/// Holds the one looted-item notice on screen; showItemLootedNotification destroys the old one
	/// before making a new one.
	/// </summary>
	private GameObject activeItemLootedNotificationTxtBox;
	public LevelUpHUD levelUpHUD;    
	public GameOverVictoryGUI gameOverVictoryGUI;
	public GameOverLoseGUI gameOverLoseGUI;

	public GameObject survivalModeGUIObj;
	public GameObject survivalLevelStartHUD;
	public GamePlayCountdownTimer survivalCountdownTimer;
	public GamePlayKillCountHUD survivalKillCountTracker;
	public Text survivalNameTxt;
	public SurvivalLevelFinishedGUI survivalFinishGUI;

	public GamePlayComboHitsHUD comboHitsCounterHUD;
	
	private StorylineDialogGUI storylineDialogCTRL;
	
	public GameObject loadingScreenGUI;
	
	public NotificationMsgBar notificationBox;
	
	/// <summary>
	/// HP bar lists are matched to monsters by uniqueID on removal; boss bars are kept apart so the
	/// two kinds are searched separately.
	/// </summary>
	private List<GameObject> petPlayerInfoHUDs = new List<GameObject>();
	private List<GameObject> monsterHPBars = new List<GameObject>();
	public List<GameObject> bossMonsterHPBars = new List<GameObject>();
	
	/// <summary>
	/// Set only by pauseGame and read by resumeGame, so a resume gives back the time scale saved by
	/// the last pause.
	/// </summary>
	private float originalTimeScale;
	
	/// <summary>
	/// Counts down to zero in Update; a new attack combo can be requested only once it reaches
	/// zero, at most once every atkInterval (0.2) of scaled time.
	/// </summary>
	private float atkDelayTimer;
	private float atkInterval = 0.2f;

	void Awake() {
		
	}

	// Use this for initialization
	void Start () {
		// Start needs objects tagged "Player" and "GameSceneManager" in the scene; the player and
		// gameScene references set here are used by nearly every other method.
		GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
		player = playerObj.GetComponent<MainPlayerCharacter>();

		gameScene = GameObject.FindGameObjectWithTag("GameSceneManager").GetComponent<GameStageScene>();

		if (gameScene.questControl != null) {
			gameScene.questControl.enableQuestGUI(true);
		}
		
		// Skill numbers are 1-based, so skill 1 fills skillActivationButtons[0]; a skill number of
		// 0 or above the array length would throw.
		foreach (PlayerSkill skill in player.playerActiveSkills) {
			int skillNum = skill.skillNumber;
			GamePlaySkillIcon icon = skillActivationButtons[skillNum-1];
			PlayerSkillInformation info = skill.skillInfo;
			Debug.Log("Skill info id " + info.skillID + " for skill number : " + skillNum);
			icon.setDisplayedPlayerSkill(info, skillNum-1);
		}

		// The dialog lookup and tutorial check wait 1.5 seconds. If a story dialog is showing, the
		// tutorial check is deferred to its finished callback so the two don't overlap.
		this.StartCoroutine(Extensions.DelayWithDurationAndCallback(1.5f, delegate {
			storylineDialogCTRL = gameObject.GetComponentInChildren<StorylineDialogGUI>();
			
			if (StorylineDialogManager.StoryDialogIsActive) {
				storylineDialogCTRL.activeDialogFinishedCallback = delegate { Debug.Log("Dialog finished and can start tutorial");
				checkIfShouldStartTutorial(); };
				
			}else {
				Debug.Log("Starting tutorial");
				checkIfShouldStartTutorial();
			}

			// The pause button is hidden on normal-difficulty stages 1 to 3 until the
			// equipment-and-skills tutorial is done.
			if (!Global.HasCompletedTutorial("EquipmentAndSkillsTutorial") && gameScene.gameStageInfo != null && gameScene.gameStageInfo.stageNumber <= 3 && gameScene.gameStageInfo.stageDifficultyMode == GameDifficultyMode.kGameDifficultyModeNormal) {
				Transform pauseBtn = Extensions.SearchForChildInHeirarchy(this.transform, "PauseBtn");
				pauseBtn.gameObject.SetActive(false);
			}
		}));

		// Runs at once, before the delayed block above, so skill icons and XP are shown from the
		// first frame.
		refreshGUI();
	}

	public void setGUIForSurvivalMode() {
		// The cast throws InvalidCastException unless the scene manager is a
		// GameStageSurvivalLevel, so this is only for survival stages.
		GameStageSurvivalLevel survivalStage = (GameStageSurvivalLevel)gameScene;
		survivalModeGUIObj.SetActive(true);

		timerCounterTxt.transform.parent.gameObject.SetActive(false);

		// Buffs are applied at 0.2 seconds and the start banner appears at 0.25 seconds.
		this.StartCoroutine(Extensions.DelayWithDurationAndCallback(0.25f, delegate { 
			survivalLevelStartHUD.SetActive(true); 
			survivalNameTxt.text = survivalStage.gameStageSurvivalLevelInfo.levelName;
		}));

		this.StartCoroutine(Extensions.DelayWithDurationAndCallback(0.2f, delegate {
			addGameStageBuffs();
		}));
	}

	public void addGameStageBuffs() {
		Debug.Log("Adding buffs to player");
		// Buffs come from a bit mask in PlayerPrefs, and each set flag is applied on its own. For
		// example, a health boost on maxHealth 500 adds (int)(500*0.20) = 100, giving 600, and
		// health is refilled to 600; the int cast drops fractions.
		GameStageBuff buffs = (GameStageBuff)PlayerPrefs.GetInt("GameStageBuffsBitmask");
		// 60 * 60 = 3600, passed as the duration to every timed buff below.
		int duration = 60 * 60;
		
		if ((buffs & GameStageBuff.kGameStageBuffHealthBoost) != 0) {
			player.maxHealth += (int)(player.maxHealth*0.20f);
			player.health = player.maxHealth;
			playerInfoGUI.playerBuffsHolder.Find("HPBuffIcon").gameObject.SetActive(true);
		}
		if ((buffs & GameStageBuff.kGameStageBuffManaBoost) != 0) {
			player.maxMana += (int)(player.maxMana*0.30f);
			player.mana = player.maxMana;
			playerInfoGUI.playerBuffsHolder.Find("MPBuffIcon").gameObject.SetActive(true);
		}
		if ((buffs & GameStageBuff.kGameStageBuffDamageBoost) != 0) {
			playerInfoGUI.playerBuffsHolder.Find("AtkBuffIcon").gameObject.SetActive(true);
			player.addAttributeBuffWithDuration(new PlayerAttribute(PlayerAttributeType.kPlayerAttributeTypeDamage, player.attackDamage*0.20f), duration);
		}
		// The critical boost adds 10% of the current chance and of the current damage rate as two
		// separate timed buffs.
		if ((buffs & GameStageBuff.kGameStageBuffCriticalBoost) != 0) {
			playerInfoGUI.playerBuffsHolder.Find("CritBuffIcon").gameObject.SetActive(true);
			player.addAttributeBuffWithDuration(new PlayerAttribute(PlayerAttributeType.kPlayerAttributeTypeCriticalChance, player.criticalChance*0.1f), duration);
			player.addAttributeBuffWithDuration(new PlayerAttribute(PlayerAttributeType.kPlayerAttributeTypeCriticalDamageRate, player.criticalDamageRate*0.1f), duration);

		}
		if ((buffs & GameStageBuff.kGameStageBuffReviveChance) != 0) {
			playerInfoGUI.playerBuffsHolder.Find("ReviveBuffIcon").gameObject.SetActive(true);
			player.addAttributeBuffWithDuration(new PlayerAttribute(PlayerAttributeType.kPlayerAttributeTypeReviveChance, 50F), duration);
		}
	}

	/// <summary>
	/// Does nothing in test mode. It starts every tutorial whose conditions pass; as
	/// conditionsAreMetForTutorialID stands, that can only be tutorial 0.
	/// </summary>
	private void checkIfShouldStartTutorial() {
		if (gameScene.playingInTestMode) {
			return;
		}
		Global.refreshGlobalVariables();
		if (Global.tutorialIsOn && TutorialMaster.tutorial.tmObject != null) {
			for (int i = 0; i < TutorialMaster.tutorial.tmObject.myTutorials.Count; i++) {
				string questName = TutorialMaster.tutorial.tmObject.myTutorials[i].tutorialName;
				if (conditionsAreMetForTutorialID(i)) {
					Debug.Log ("Starting tutorial ID " + i);
					TutorialMaster.tutorial.Start(i, false);
					Global.activeTutorialName = questName;
				}
			}
		}
		
		
	}
	
	private bool conditionsAreMetForTutorialID(int id) {
		// True only for tutorial index 0, when it is not yet completed, the player is level 1 and
		// the stage is stage 1 on normal difficulty.
		if (!Global.HasCompletedTutorial(TutorialMaster.tutorial.tmObject.myTutorials[id].tutorialName) && id == 0
		    && player.characterInfoSave.playerLevel == 1 
		    && gameScene.gameStageInfo.stageNumber == 1 
		    && gameScene.gameStageInfo.stageDifficultyMode == GameDifficultyMode.kGameDifficultyModeNormal) {
			return true;
		}
		return false;
	}
	
	public void completedCurrentTutorialStep() {
		TutorialMaster.frame.Next();
	}
	
	public void activateTutorialStep(int step) {
		// Steps are 1-based but frame ids are 0-based, so activateTutorialStep(4) goes to frame 3.
		TutorialMaster.frame.Goto(step-1);
	}
	
	public void refreshGUI() {
		CharacterInformation charInfo = player.characterInfoSave;
		
		// refresh skill icons
		foreach (PlayerSkill skill in player.playerActiveSkills) {
			GamePlaySkillIcon icon = skillActivationButtons[skill.skillNumber-1];
			if (skill.skillInfo.skillIsLocked && charInfo.playerLevel >= skill.skillInfo.levelRequiredToUnlockSkill) {
				charInfo.unlockPlayerSkillWithSkillID(icon.skillInfoID);
				skill.skillInfo = charInfo.getPlayerActiveSkillNumber(skill.skillNumber);
			}

			icon.setDisplayedPlayerSkill(skill.skillInfo, (skill.skillNumber-1));

		}
		// The second argument is the XP total for the next level: with 300 XP and 200 still
		// needed, the bar gets 300 of 500.
		playerInfoGUI.setPlayerXP(charInfo.playerXP, charInfo.getPlayerXPToNextLvl()+charInfo.playerXP, charInfo.playerLevel);
		
	}

	public void addMonsterHPBarForMonster(Monster mon) {
		if (mon.monsterIsBoss) {
			// Boss bars stay in their sibling order and are not resized; only regular bars below
			// are sent behind their siblings and scaled by strength.
			GameObject newMonHPBar = (GameObject)Instantiate(bossEnemyHPBarRef);		
			newMonHPBar.transform.SetParent(gameSceneGUIElementsHolder.transform, false);
			EnemyHPBarScript enableBar = newMonHPBar.GetComponent<EnemyHPBarScript>();
			enableBar.targetMonster = mon;
			bossMonsterHPBars.Add (newMonHPBar);
		}else {
			GameObject newMonHPBar = (GameObject)Instantiate(enemyHPBarRef);		
			newMonHPBar.transform.SetParent(gameSceneGUIElementsHolder.transform, false);
			EnemyHPBarScript enableBar = newMonHPBar.GetComponent<EnemyHPBarScript>();
			enableBar.targetMonster = mon;
			// Moving the bar to first sibling draws it beneath other elements in the same holder.
			newMonHPBar.transform.SetAsFirstSibling();
			RectTransform hpBarRect = newMonHPBar.GetComponent<RectTransform>();
			// Strong monsters get a 1.25x wider, 1.05x taller bar, and elites 1.5x by 1.25x; for
			// example, a 100x10 bar becomes 125x10.5 or 150x12.5.
			if (mon.monsterStrength == MonsterStrength.kMonsterStrengthStrong) {
				hpBarRect.sizeDelta = new Vector2(hpBarRect.sizeDelta.x*1.25f, hpBarRect.sizeDelta.y*1.05f);	
			}
			if (mon.monsterStrength == MonsterStrength.kMonsterStrengthElite) {
				hpBarRect.sizeDelta = new Vector2(hpBarRect.sizeDelta.x*1.5f, hpBarRect.sizeDelta.y*1.25f);	
			}
			monsterHPBars.Add (newMonHPBar);
		}
		
	}

	public void removeMonsterHPBarForMonster(Monster mon) {
		if (mon.monsterIsBoss) {
			// Looping over a ToArray copy lets Remove run inside the loop, and every bar whose
			// uniqueID matches is removed. SetActive(false) hides the bar at once, since Destroy
			// only takes effect at the end of the frame.
			foreach (GameObject temp in bossMonsterHPBars.ToArray()) {
				EnemyHPBarScript hpBar = temp.GetComponent<EnemyHPBarScript>();
				if (hpBar.targetMonster.uniqueID.Equals(mon.uniqueID)) {
					temp.SetActive(false);
					Destroy(temp);
					bossMonsterHPBars.Remove (temp);
				}
			}
		}else {
			foreach (GameObject temp in monsterHPBars.ToArray()) {
				EnemyHPBarScript hpBar = temp.GetComponent<EnemyHPBarScript>();
				if (hpBar.targetMonster.uniqueID.Equals(mon.uniqueID)) {
					temp.SetActive(false);
					Destroy(temp);
					monsterHPBars.Remove (temp);
				}
			}
		}
	}

	public void addPetPlayerInfoHUD(PetGamePlayer pet) {
		GameObject newPetHUD = (GameObject)Instantiate(petPlayerInfoHUDRef);		
		newPetHUD.transform.SetParent(petPlayerHUDHolder.transform, false);
		PetPlayerInfoHUD hud = newPetHUD.GetComponent<PetPlayerInfoHUD>();
		hud.targetPetPlayer = pet;
		petPlayerInfoHUDs.Add(newPetHUD);
	}
	
	public void skillIconButtonWasPressed(GamePlaySkillIcon skillIcon) {

		// The checks run in a fixed order. The rapid-mash route comes before the player-state
		// check, so mashing still counts while a skill is in use. The locked and cooldown checks
		// are skipped in test mode, but the mana check is not.
		if (skillIcon.skillInfoID == null) {
			Debug.Log("Cannot activate skill becuase button has not been set up.");
			return;
		}
		
		if (skillIcon.skillHasRapidMashFeature && rapidButtonMasherGUI.mashingIsActive) {
			// handle rapid mashing skill
			rapidButtonMasherGUI.mashButtonWasPressed();
			return;	
		}
		

		PlayerSkillInformation skillInfo = gameScene.player.characterInfoSave.getPlayerSkillInformationByID(skillIcon.skillInfoID);

		bool enoughMana = true;
		string errorMsg = string.Empty;

		if (player.currentPlayerState == PlayerState.kPlayerStateUsingSkill || player.currentPlayerState == PlayerState.kPlayerStateKnockBackFromAttack) {
			return;
		}

		if (skillInfo.skillIsLocked && !gameScene.playingInTestMode) {
			userAttemptedToActivateLockedSkill(skillIcon.skillInfoID);
			return;
		}

		if (skillInfo.manaCost > player.mana) {
			enoughMana = false;
			errorMsg = "Not enough mana.";
		}

		if (skillIcon.skillIconCoolingDown && gameScene.playingInTestMode == false) {
			enoughMana = false;
			errorMsg = "Skill is cooling down.";
		}
		
		
		if (!enoughMana) {
			return;
		}


		// queueSkillForActivation is indexed by position in playerActiveSkills, not by skill
		// number, so the index is counted along the same array.
		int skillArrayIndex = 0;
		foreach (PlayerSkill skill  in player.playerActiveSkills) {
			if (skillIcon.skillInfoID.Equals(skill.skillInfo.skillID)) {
				player.queueSkillForActivation[skillArrayIndex] = true;
			}
			skillArrayIndex++;
		}
	}
	
	public void activateSkillCooldownForSkillInfo(PlayerSkillInformation skillInfo) {
		if (gameScene.playingInTestMode) {
			return;
		}
		
		foreach (GamePlaySkillIcon icon in skillActivationButtons) {
			// Icons with the rapid-mash flag never get a cooldown; nothing in this class clears
			// that flag once activateRapidMashGUI sets it.
			if (skillInfo.skillID.Equals(icon.skillInfoID)  && !icon.skillHasRapidMashFeature) {
					icon.activateCooldownWithDuration(skillInfo.cooldownDuration);
			}
		}
	}
	
	private void userAttemptedToActivateLockedSkill(string skillID) {
		

	}
	
	public void activateRapidMashGUI(PlayerSkillInformation skillInfo, float timerDur) {
		GamePlaySkillIcon iconWithMashFeature = null;
		
		// If several icons match, the last one is passed on; if none match, the masher gets null.
		foreach (GamePlaySkillIcon icon in skillActivationButtons) {
			if (skillInfo.skillID.Equals(icon.skillInfoID)) {
				icon.skillHasRapidMashFeature = true;
				iconWithMashFeature = icon;
			}
		}
		
		rapidButtonMasherGUI.activateRapidButtonMashingWithTimer(iconWithMashFeature, skillInfo, timerDur);
	}

	public void addPlayerAttributeBuffTextInScene(Vector3 txtLoc, PlayerAttribute attrBuff) {
		string valStr = "+" + attrBuff.getAttributeValueString();
		// The sign is chosen here from attributeValue: "+" unless the value is negative.
		if (attrBuff.attributeValue < 0) {
			valStr = "-" + attrBuff.getAttributeValueString();
		}
		addPlayerAttributeBuffWithStringInScene(valStr, txtLoc, attrBuff);
	}

	public void addPlayerAttributeBuffWithStringInScene(string txtStr, Vector3 txtLoc, PlayerAttribute attrBuff) {
		GameObject textObj = (GameObject)Instantiate(gameSceneText);
		
		textObj.transform.SetParent(gameSceneGUIElementsHolder.transform, false);
		// Like the regular HP bars, floating texts are made first siblings so they sit beneath the
		// other elements in the holder.
		textObj.transform.SetAsFirstSibling();
		Sprite sprite = gameScene.spriteAssetsPrefabRefs.getAttributeIconForAttributeType(attrBuff.attributeType);
		
		GameSceneTxt txt = textObj.GetComponent<GameSceneTxt>();
		txt.activatePlayerAttributeBuffTextAnimation(txtStr, txtLoc, attrBuff, sprite);
		// followWorldLoc is set to false after the animation call.
		txt.followWorldLoc = false;
	}
	
	
	public void addTextInGameSceneWorld(Vector3 txtLoc, string txtStr, GameSceneWorldTextType txtType) {
		GameObject textObj = (GameObject)Instantiate(gameSceneText);

		textObj.transform.SetParent(gameSceneGUIElementsHolder.transform, false);
		textObj.transform.SetAsFirstSibling();

		GameSceneTxt txt = textObj.GetComponent<GameSceneTxt>();
		// Each text type picks one animation; the checks are independent ifs on distinct enum
		// values, so at most one runs.
		if (txtType == GameSceneWorldTextType.kGameSceneWorldTextTypeDefault) {
			txt.activateDefaultTextAnimation(txtLoc, txtStr);	
		}
		if (txtType == GameSceneWorldTextType.kGameSceneWorldTextTypeDamageToEnemy) {
			txt.activateDamageTextAnimation(txtLoc, txtStr);	
		}
		if (txtType == GameSceneWorldTextType.kGameSceneWorldTextTypeCriticalDamageToEnemy) {
			txt.activateCriticalDamageTextAnimation(txtLoc, txtStr);	
		}
		if (txtType == GameSceneWorldTextType.kGameSceneWorldTextTypeDamageToPlayer) {
			txt.activateDamageToPlayerTextAnimation(txtLoc, txtStr);	
		}
		if (txtType == GameSceneWorldTextType.kGameSceneWorldTextTypeCollectedCoins) {
			txt.activateCollectedCoinsTextAnimation(txtLoc, txtStr);	
		}
		if (txtType == GameSceneWorldTextType.kGameSceneWorldTextTypeBossRageMode) {
			txt.activateBossRageTextAnimation(txtLoc, txtStr);	
		}
	}

	public void showItemLootedNotification(GameItem item) {
		if (activeItemLootedNotificationTxtBox != null) {
			Destroy(activeItemLootedNotificationTxtBox);
			activeItemLootedNotificationTxtBox = null;
		}

		activeItemLootedNotificationTxtBox = (GameObject)Instantiate(itemLootedNotificationTxtBox);
		activeItemLootedNotificationTxtBox.transform.SetParent(this.transform, false);
		// The default color is for any rarity not listed below; the text uses Unity rich-text
		// color tags around the item name.
		string itemColor = "#EB6EFFFF";
		if (item.getItemRarityFromStarRating() == GameItemRarity.kGameItemRarityBlue) {
			itemColor = "#2BCAFFFF";
		}
		if (item.getItemRarityFromStarRating() == GameItemRarity.kGameItemRarityGreen) {
			itemColor = "#00FF21FF";
		}
		if (item.getItemRarityFromStarRating() == GameItemRarity.kGameItemRarityOrange) {
			itemColor = "#FF7A1DFF";
		}
		Text targetTxt = activeItemLootedNotificationTxtBox.GetComponentInChildren<Text>();
		targetTxt .text = "Looted: <color="+itemColor+">" + item.itemName + "</color>";
	}

	public void showGameVictoryScreenWithStageInfo(GameStageInfo stageInfo) {
		// The victory GUI is given a callback that leads to showCardSelectGUI, which in turn
		// returns to the main menu. The joystick is disabled so the player can't move behind the
		// result screen.
		gameOverVictoryGUI.showVictoryGUIWithStageInfo(stageInfo, gameScene, () => showCardSelectGUI(stageInfo));
		joystick.enableJoystick = false;
	}

	public void showGameLoseScreen() {
		// Both blood overlays are turned off so they don't stay over the lose screen.
		lowHPScreenBloodEffect.SetActive(false);
		extremeLowHPScreenBloodEffect.SetActive(false);
		gameOverLoseGUI.showLoseGUI(() => returnToMainMenu());
		joystick.enableJoystick = false;
		// The "CPValue" child of the lose GUI shows the stage's energy cost.
		Text energyCostTxt = Extensions.SearchForChildInHeirarchy(gameOverLoseGUI.transform, "CPValue").GetComponent<Text>();
		energyCostTxt.text = gameScene.gameStageInfo.stageEnergyCost.ToString();
	}


	public void showCardSelectGUI(GameStageInfo stageInfo) {
		returnToMainMenu();
	}

	public void showSurvivalLevelClearGUI(GameStageSurvivalLevel lvlStage) {
		survivalCountdownTimer.gameObject.SetActive(false);
		joystick.enableJoystick = false;
		survivalFinishGUI.showLevelFinishedGUI(true, lvlStage);
	}

	public void showSurvivalLevelLoseGUI(GameStageSurvivalLevel lvlStage) {
		survivalCountdownTimer.gameObject.SetActive(false);
		joystick.enableJoystick = false;
		survivalFinishGUI.showLevelFinishedGUI(false, lvlStage);
	}

	/// <summary>
	/// Both survival buttons write the same menu flag and differ only in "ReplaySurvivalLevel" (0
	/// or 1), which is stored in PlayerPrefs before HomeTown loads.
	/// </summary>
	public void selectSurvivalLvlBtnWasPressed() {
		PlayerPrefs.SetInt("OpenGameMenuOnHomeMenuLoad", 3);
		PlayerPrefs.SetInt("ReplaySurvivalLevel", 0);
		gameScene.loadGameScene("HomeTown");
	}

	public void replaySurvivalLvlBtnWasPressed() {
		PlayerPrefs.SetInt("OpenGameMenuOnHomeMenuLoad", 3);
		PlayerPrefs.SetInt("ReplaySurvivalLevel", 1);
		gameScene.loadGameScene("HomeTown");
	}

	public void pauseGame() {
		// Both the scene's own time scale and Unity's Time.timeScale are set to zero. The old
		// scene value is saved first so resumeGame can restore it.
		originalTimeScale = player.gameScene.gameTimeScale;
		player.gameScene.gameTimeScale = 0F;
		Time.timeScale = 0F;

		gameScene.gamePlayState = GamePlayState.kGamePlayStatePaused;
	}

	public void resumeGame() {
		// Restores both scales from the value saved by pauseGame, so a pause must come before each
		// resume.
		player.gameScene.gameTimeScale = originalTimeScale;
		Time.timeScale = originalTimeScale;
		gameScene.gamePlayState = GamePlayState.kGamePlayStateActive;
		AudioController.UnpauseMusic(0.1f);
	}

	public void replayGameStage() {
		Debug.Log("Replaying game stage");
		CharacterInformation charInfo = player.characterInfoSave;

		// The stage's energy cost is taken and saved before the reload, and a low balance only
		// shows a message. For example, a balance of 4 with a cost of 5 shows "Not enough CP" and
		// nothing is deducted.
		bool hasEnoughBattleEnergy = charInfo.battleEnergyBalance >= gameScene.gameStageInfo.stageEnergyCost;

		if (!hasEnoughBattleEnergy) {
			notificationBox.activateMessageBoxWithMsg("Not enough CP");
			return;
		}

		charInfo.subtractFromCharacterInformationPropertyWithResult(CharacterInformationProperty.kCharacterInformationPropertyBattleEnergy, gameScene.gameStageInfo.stageEnergyCost);
		charInfo.saveCharacterInformation();

		if (gameScene.questControl != null) {
			gameScene.questControl.enableQuestGUI(false);
		}

		if (gameScene.minimap != null) {
			gameScene.minimap.gameObject.SetActive(false);
		}
		
		// Reloads the current scene by name; the quest GUI and minimap are disabled first, as
		// returnToMainMenu also does.
		gameScene.loadGameScene(Application.loadedLevelName);
	}
	
	public void toggleSoundMusic(bool toggleOn) {
		Debug.Log("Toggling sound music to: " + toggleOn);
		AudioController.EnableMusic(toggleOn);
	}
	
	public void toggleSoundEffects(bool toggleOn) {
		Debug.Log("Toggling sound effects to: " + toggleOn);
		AudioController.MuteSound(!toggleOn);
	}

	public void quitWasPressed() {
		Transform confirmBox = Extensions.SearchForChildInHeirarchy(this.transform, "ConfirmQuitPopup");
		confirmBox.gameObject.SetActive(true);
	}
	
	public void returnToMainMenu() {
		Debug.Log("Returning to main menu");

		if (gameScene.questControl != null) {
			gameScene.questControl.enableQuestGUI(false);
		}

		if (gameScene.minimap != null) {
			gameScene.minimap.gameObject.SetActive(false);
		}

		gameScene.loadGameScene("HomeTown");
	}
	
	void Update() {
		// While the player is dead, attack input, overlays, skill availability and tutorial
		// tracking all stop updating.
		if (player.gamePlayerIsDead) {
			return;
		}

		if (atkBtn && player) {
			if (atkBtn.isPressedDown) {
				// Holding the button sets the combo flag again each time the delay timer reaches
				// zero, unless the player is using a skill or being knocked back.
				if (player.currentPlayerState != PlayerState.kPlayerStateUsingSkill && player.currentPlayerState != PlayerState.kPlayerStateKnockBackFromAttack && atkDelayTimer <= 0) {
					player.shouldActivateAttackCombo = true;
					atkDelayTimer = atkInterval; 
				}

				if (TutorialMaster.tutorial.isPlaying) {
					if (TutorialMaster.frame.id == 4) {
						completedCurrentTutorialStep();
					}
				}	
			}else {
				// On release, the combo flag is cleared only once the hit number reaches the hit
				// count, so a started combo runs to its end.
				if (player.attackComboHitNumber == player.attackComboHitCount) {
					player.shouldActivateAttackCombo = false;
				}
			}

			if (atkDelayTimer > 0) {
				// Time.deltaTime is scaled, so while paused (timeScale 0) the delay stops
				// counting; the clamp keeps it from going below zero.
				atkDelayTimer -= Time.deltaTime;
				if (atkDelayTimer < 0) {
					atkDelayTimer = 0F;
				}
			}
			
		}	

		// Health under 15% shows only the strong overlay and under 30% only the light one. For
		// example, 40/200 = 0.2 gives the light one and 20/200 = 0.1 the strong one. If both
		// values are zero, the NaN ratio fails both tests and both overlays go off. The
		// activeInHierarchy checks skip SetActive calls when nothing changes.
		if ((float)player.health/(float)player.maxHealth < 0.15F) {
			if (!extremeLowHPScreenBloodEffect.activeInHierarchy) {
				extremeLowHPScreenBloodEffect.SetActive(true);
			}
			if (lowHPScreenBloodEffect.activeInHierarchy) {
				lowHPScreenBloodEffect.SetActive(false);
			}
		}else if ((float)player.health/(float)player.maxHealth < 0.30F) {
			if (extremeLowHPScreenBloodEffect.activeInHierarchy) {
				extremeLowHPScreenBloodEffect.SetActive(false);
			}
			if (!lowHPScreenBloodEffect.activeInHierarchy) {
				lowHPScreenBloodEffect.SetActive(true);
			}
		}else {
			if (extremeLowHPScreenBloodEffect.activeInHierarchy) {
				extremeLowHPScreenBloodEffect.SetActive(false);
			}
			if (lowHPScreenBloodEffect.activeInHierarchy) {
				lowHPScreenBloodEffect.SetActive(false);
			}
		}

		
		int activeSkillCount = 0;
		// Unlike Start, which uses skill numbers, this pairs icon i with playerActiveSkills[i] by
		// position. Icons that are cooling down keep their current state.
		foreach (GamePlaySkillIcon icon in skillActivationButtons) {
			if (!icon.skillIconCoolingDown && player.playerActiveSkills.Length > activeSkillCount) {
				PlayerSkill playerSkill = player.playerActiveSkills[activeSkillCount];
				PlayerSkillInformation skillInfo = playerSkill.skillInfo;
				
				if (player.mana >= skillInfo.manaCost) {
					icon.setSkillAvailable(true);
				}else {
					icon.setSkillAvailable(false);
				}
				
			}
			activeSkillCount++;
		}
		
		
		if (TutorialMaster.tutorial.isPlaying && Global.GetTutorialIsOn()) {
			// Frame 0 advances on any joystick input and keeps the joystick shown each frame.
			if (TutorialMaster.frame.id == 0) {
				// move joystick for player action
				Vector3 moveVec = new Vector3(CnInputManager.GetAxis("Horizontal"), 0f, CnInputManager.GetAxis("Vertical"));
				if (moveVec.x != 0 || moveVec.z != 0) {
					completedCurrentTutorialStep();
				}
				joystick.Hide(false);
			}
			if (TutorialMaster.frame.id == 2) {
				// wait for an enemy to appear, then continue
				bool canContinue = gameScene.enemyTeam.Count > 0;
				if (canContinue) {
					// Jumps from frame 2 to frame 3 (step 4 minus one) once any enemy is in the
					// enemy team.
					activateTutorialStep(4);
				}
			}
			// Before frame 15 the XP bonus is held at 100 each frame.
			if (TutorialMaster.frame.id < 15 && player.xpBonus != 100F) {
				// set xpBonus to 100%
				player.xpBonus = 100F;
			}
			if (TutorialMaster.frame.id == 13) {
				// wait until skill 2 is unlocked
				bool canContinue = false;
				foreach (PlayerSkill skill in player.playerActiveSkills) {
					if (!skill.skillInfo.skillIsLocked && skill.skillNumber == 2) {
						canContinue = true;
					}
				}
				if (canContinue) {
					// Frame 13 moves to frame 14 once skill number 2 is unlocked, which refreshGUI
					// does when the player's level is high enough.
					activateTutorialStep(15);
				}
			}
			
			if (TutorialMaster.frame.id == 16) {
				// wait until boss spawns
				bool canContinue = false;
				foreach (Monster mon in gameScene.enemyTeam) {
					if (mon.monsterIsBoss) {
						canContinue = true;
					}
				}
				if (canContinue) {
					// Frame 16 moves to frame 17 once a boss is in the enemy team.
					activateTutorialStep(18);
				}
			}
			
			
		}
	}
}
