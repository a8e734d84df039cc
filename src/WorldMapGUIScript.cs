/*
 * Runs the world map menu, which shows one chapter page at a time for the chosen difficulty. It
 * works from two pieces of shared state: displayedChapterNumber (1-based) and difficultyMode.
 * showMenu loads the saved difficulty, then after a short delay moves the page scroller to the
 * chapter saved in PlayerPrefs. The scroller's onPageChange, subscribed in Start, updates the
 * chapter and calls refreshGUI. refreshGUI sets each stage button's state, adds up rating-based
 * reward points and passes them to the chest reward bar. Entering a stage or running an auto
 * battle checks the player's level, energy, inventory and clear record first, deducts energy, and
 * saves the character.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class WorldMapGUIScript : BaseMenuGUI {

	public Text chapterNameTxt;
	/// <summary>
	/// 1-based. allMapChapters and the scroller's pages are both indexed with
	/// displayedChapterNumber - 1.
	/// </summary>
	public int displayedChapterNumber = 1;
	public ScrollSnap chapterPageScroller;
	public WorldMapChapter[] allMapChapters;
	public MainMenuGUIScript mainMenuGUI;
	public GameStageIntroHUD gameStageIntroHUD;
	public AutoBattleHUD autoBattleHUD;
	public NotificationMsgBar notificationBox;
	public GameObject topContentObj;
	public WorldMapChestRewards chestRewardsBar;
	public Dropdown difficultyDropdownBtn;
	/// <summary>
	/// showMenu replaces this with the value saved for the active player class, and
	/// difficultyModeChange writes it back to PlayerPrefs.
	/// </summary>
	public GameDifficultyMode difficultyMode = GameDifficultyMode.kGameDifficultyModeNormal;
	/// <summary>
	/// When set, enterBattle skips the level check, and refreshGUI treats stage 20 as last
	/// completed and feeds the chest bar random points.
	/// </summary>
	public bool inTestMode = false;

	protected override void Awake(){
		base.Awake ();
		isFullScreenMenu = true;
	}

	protected void OnEnable() {
		// The clip is kept in audioObj so OnDisable can destroy it and cut it off before the close
		// sound plays.
		audioObj = AudioController.Play("Button_Click_Story_Open");
	}
	
	protected void OnDisable() {
		if (audioObj != null) {	
			Destroy(audioObj.gameObject);	// This version instantly stops playing the audio
		}
		AudioController.Play("Button_Click_Story_Close");
	}

	// Use this for initialization
	void Start () {
		Debug.Log ("WorldMapGUI start was called");
		chapterPageScroller.onPageChange += chapterPageChange;
	}

	private void chapterPageChange(int pageNum){
		// pageNum is 0-based, so page 1 means chapter 2. Skipping the unchanged case avoids a
		// repeated swipe sound and refresh.
		if(displayedChapterNumber != pageNum + 1){
			Debug.Log ("chapterPageChange: " + pageNum);
			displayedChapterNumber = pageNum + 1;
			AudioController.Play("WorldMap_Swipe");
			refreshGUI ();
		}
	}

	public void difficultyModeChange(GameDifficultyMode diffMode){
		Debug.Log ("difficultyChange was called");

		// The mode is stored as its enum int under a key per player class; a class value of 2
		// gives "GameDifficultyModeForPlayer2". The page then jumps to the furthest chapter
		// unlocked by progress in the new mode.
		if(difficultyMode != diffMode){
			Debug.Log ("difficulty mode changed to " + diffMode);

			//Save the change to PlayerPrefs
			string prefsKeyString = "GameDifficultyModeForPlayer" + (int)Global.activeGamePlayerClassType;
			PlayerPrefs.SetInt (prefsKeyString,(int)diffMode);
			PlayerPrefs.Save();

			difficultyMode = diffMode;
			displayedChapterNumber = calculateCorrectChapterToDisplay ();
			chapterPageScroller.ChangePage(displayedChapterNumber - 1);
			refreshGUI ();
		}
	}

	/// <summary>
	/// Returns Normal when nothing has been saved for the active player class.
	/// </summary>
	private GameDifficultyMode getSavedGameDifficultyMode(){

		GameDifficultyMode diffMode = GameDifficultyMode.kGameDifficultyModeNormal;

		string prefsKeyString = "GameDifficultyModeForPlayer" + (int)Global.activeGamePlayerClassType;
		if(PlayerPrefs.HasKey (prefsKeyString)){
			diffMode = (GameDifficultyMode)PlayerPrefs.GetInt(prefsKeyString);
		}

		return diffMode;
	}

	/// <summary>
	/// Checks run in order: level (skipped in test mode), then battle energy, then inventory space.
	/// Energy is deducted and saved only after all of them pass. The open chapter is saved before
	/// the scene change so that reopening the menu returns to it.
	/// </summary>
	public void enterBattle(GameStageIntroHUD introHUD){
		AudioObject sfx = AudioController.Play ("Button_Click_Enter_Stage");
		DontDestroyOnLoad (sfx);

		CharacterInformation playerchar = ActiveCharacter.getActiveCharacterInformation ();
		GameStageInfo toEnterStage = GameStageInfoManager.Instance.getGameStageInfoForStageID (introHUD.targetGameStageID);
		if(toEnterStage == null){
			Debug.Log("stageInfo is null");
		}

		if(!inTestMode){
			if(playerchar.playerLevel < toEnterStage.minimumLevelRequired){
				notificationBox.activateMessageBoxWithMsgAndDuration ("Requires level " + toEnterStage.minimumLevelRequired.ToString() + ".", 1.5f);
				return;
			}
		}
		
		bool hasEnoughCP = playerchar.battleEnergyBalance >= toEnterStage.stageEnergyCost;
		if(!hasEnoughCP){
			Debug.Log ("Not enough CP left for this auto battle");
			notificationBox.activateMessageBoxWithMsg("Not enough CP");
			return;
		}

		int availableInventorySpace = playerchar.inventoryCapacity - playerchar.inventoryGameItemsDict.Count;
		// Only a completely full inventory blocks entry; one free slot is enough.
		if(availableInventorySpace == 0){
			notificationBox.activateMessageBoxWithMsg("Your inventory is full");
			return;
		}
		
		playerchar.subtractFromCharacterInformationPropertyWithResult (CharacterInformationProperty.kCharacterInformationPropertyBattleEnergy, toEnterStage.stageEnergyCost);
		playerchar.saveCharacterInformation ();

		string stageSceneName = GameStageInfoManager.Instance.gameSceneNameForStageID(introHUD.targetGameStageID);
		
		saveCurrentOpenedChapterNumberToPrefs ();

		mainMenuGUI.enterGameStageWithStageSceneName (stageSceneName);
	}

	/// <summary>
	/// Auto battles require a cleared stage with an S rating at the current difficulty, unused
	/// attempts below the limit, enough energy and at least one free slot. The used count is raised
	/// and the energy deducted only after rewards are rolled.
	/// </summary>
	public void autoBattleBtnWasPressed(GameStageIntroHUD introHUD){
		autoBattleHUD.gameObject.SetActive (false);

		CharacterInformation playerchar = ActiveCharacter.getActiveCharacterInformation ();
		if(!playerchar.hasPlayerCompletedGameStage (introHUD.targetGameStageID, difficultyMode)){
			Debug.Log ("Player has not completed this stage yet");
			return;
		}

		if(playerchar.getGameStageClearRatingScore(introHUD.targetGameStageID, difficultyMode) != GameVictoryRating.kGameVictoryRating_S){
			Debug.Log ("Player does not have a rating score of S");
			notificationBox.activateMessageBoxWithMsg("Requires score of S");
			return;
		}

		GameStageInfo completedStageInfo = playerchar.getCompletedGameStageWithID (introHUD.targetGameStageID, difficultyMode);

		bool hasMoreAvailableAttempts = completedStageInfo.autoBattlesUsed < completedStageInfo.autoBattleLimit;
		if(!hasMoreAvailableAttempts){
			Debug.Log ("No auto battle attempts remaining");
			notificationBox.activateMessageBoxWithMsg("Reached auto-battle limit");
			return;
		}
		
		bool hasEnoughCP = playerchar.battleEnergyBalance >= completedStageInfo.stageEnergyCost;
		if(!hasEnoughCP){
			Debug.Log ("Not enough CP left for this auto battle");
			notificationBox.activateMessageBoxWithMsg("Not enough CP");
			return;
		}

		//Add item rewards if there is free inventory space
		//Only up to the number of free item slots is given
		
		System.Collections.Generic.List<GameItem> itemRewards = new System.Collections.Generic.List<GameItem>(); 
		int availableInventorySpace = playerchar.inventoryCapacity - playerchar.inventoryGameItemsDict.Count;
		
		if(availableInventorySpace > 0){
			foreach(PossibleGameRewardItem rewardItem in completedStageInfo.possibleRewardItems){
				// The chance roll comes first, so every item is rolled, but an item is added only
				// while slots remain and only if it belongs to the current difficulty. With 2 free
				// slots and 3 items that all pass their rolls, only the first two are kept.
				if(Extensions.GetSuccessResultFromChanceOutOf100 (rewardItem.percentChanceToGetItem) &&
				   itemRewards.Count < availableInventorySpace &&
				   rewardItem.itemForGameDifficultyMode == difficultyMode){
						GameItem gameItem = GameItemManager.Instance.generateNewItemFromItemName(rewardItem.rewardItemName);
						itemRewards.Add(gameItem);
				}
			}
		}else{
			notificationBox.activateMessageBoxWithMsg("Your inventory is full");
			return;
		}

		playerchar.setGameStageAutoBattlesUsed (completedStageInfo.stageID, difficultyMode, completedStageInfo.autoBattlesUsed + 1);
		playerchar.subtractFromCharacterInformationPropertyWithResult (CharacterInformationProperty.kCharacterInformationPropertyBattleEnergy, completedStageInfo.stageEnergyCost);
		playerchar.saveCharacterInformation ();
		// The stage record is fetched again after saving, so the auto battle HUD shows the new
		// attempt count.
		completedStageInfo = ActiveCharacter.getCompletedGameStageWithID (completedStageInfo.stageID, difficultyMode);
		
		autoBattleHUD.activateAutoBattleGUI (itemRewards.ToArray(), completedStageInfo);

		refreshGUI ();
		gameStageIntroHUD.refreshGUI ();
	}

	public void showGameStageIntroHUD(string stageID){
		WorldMapChapter mapChapter = allMapChapters[displayedChapterNumber - 1];
		GameStageBtn[] gameStageBtns = mapChapter.GetComponentsInChildren<GameStageBtn>();
		CharacterInformation activeChar = ActiveCharacter.getActiveCharacterInformation ();

		bool playerHasCompleted = activeChar.hasPlayerCompletedGameStage (stageID, difficultyMode);
		GameStageInfo stageInfoToDisplay = null;

		// A cleared stage shows the player's own record for that difficulty. An uncleared stage
		// shows the stage template, set to the current difficulty.
		if(playerHasCompleted){
			stageInfoToDisplay = activeChar.getCompletedGameStageWithID(stageID, difficultyMode);
		}else{
			stageInfoToDisplay = GameStageInfoManager.Instance.getGameStageInfoForStageID(stageID);
			// For a stage that has not been cleared, a copy of the stage info is given the current
			// difficulty before it is shown.
			stageInfoToDisplay.stageDifficultyMode = difficultyMode;
		}


		//Get the correct stage number for the intro HUD
		int stageNumToDisplay = 1;
		int i = 1;

		// The displayed stage number counts only ClassicRPGStory buttons in child order; for
		// example, with story, boss, story, a match on the third button gives 2. It stays 1 if no
		// button matches.
		foreach(GameStageBtn stageBtn in gameStageBtns){
			if(stageBtn.gameStageType == GameStageType.kGameStageTypeClassicRPGStory){
				if(stageBtn.gameStageNumber == stageInfoToDisplay.stageNumber){
					stageNumToDisplay = i;
				}
				
				i++;
			}
		}


		
		// Chapters 2 to 4 get their word; any other chapter number keeps "One".
		string chapterNumString = "One";
		
		if(displayedChapterNumber == 2){
			chapterNumString = "Two";
		}
		
		if(displayedChapterNumber == 3){
			chapterNumString = "Three";
		}
		
		if(displayedChapterNumber == 4){
			chapterNumString = "Four";
		}
		
		string stageNameWithNum = "Chapter " + chapterNumString + " - Stage " + stageNumToDisplay;

		gameStageIntroHUD.showGameStageIntroHUDForStageInfo (stageInfoToDisplay, stageNameWithNum, playerHasCompleted);
	}

	public override void refreshGUI(){
		Debug.Log ("Refreshing world map GUI");


		// Turning the object off and on again makes Unity run OnDisable and OnEnable on its active
		// components.
		topContentObj.SetActive (false);
		topContentObj.SetActive (true);

		
		WorldMapChapter mapChapter = allMapChapters[displayedChapterNumber - 1];
		chapterNameTxt.text = "Chapter " + mapChapter.chapterNumber + " - " + mapChapter.chapterName;


		// Each story or boss stage adds 5 to the total whether cleared or not, and each cleared
		// one adds its rating points. Four story stages rated S, A, uncleared and uncleared give 8
		// of 20.
		int totalRewardPoints = 0;
		int rewardPoints = 0;

		CharacterInformation activeChar = ActiveCharacter.getActiveCharacterInformation ();
		int lastCompletedGameStageNum = activeChar.getLastCompletedGameStageNumber (difficultyMode);
		if(inTestMode){
			lastCompletedGameStageNum = 20;
		}

			GameStageBtn[] gameStageBtns = mapChapter.GetComponentsInChildren<GameStageBtn>();
			int gameStageOrderNum = 1;
			foreach(GameStageBtn stageBtn in gameStageBtns){
				if(stageBtn.gameStageType == GameStageType.kGameStageTypeClassicRPGStory){
					// Labels count only story stages, so the third story button in chapter 2 reads
					// "2 - 3".
					stageBtn.stageNameTxt.text = displayedChapterNumber + " - " + gameStageOrderNum++;
				}
				bool hasPlayerCompletedGameStage = activeChar.hasPlayerCompletedGameStage(stageBtn.gameStageID, difficultyMode);

				if(hasPlayerCompletedGameStage){
					GameVictoryRating ratingScore = activeChar.getGameStageClearRatingScore(stageBtn.gameStageID, difficultyMode);
					stageBtn.setStageBtnCompletedWithRatingScore (ratingScore);
					if(stageBtn.gameStageType == GameStageType.kGameStageTypeClassicRPGStory || stageBtn.gameStageType == GameStageType.kGameStageTypeMainStoryBoss){
						rewardPoints = rewardPoints + calculateRewardPointsFromRatingScore(ratingScore);
					}
				}else{
					// The story or boss stage right after the last completed stage number is
					// highlighted. Other uncleared buttons unlock once the last completed number
					// reaches their requiredStageNumberCompletion.
					if(stageBtn.gameStageNumber == lastCompletedGameStageNum + 1 &&
					   (stageBtn.gameStageType == GameStageType.kGameStageTypeClassicRPGStory || stageBtn.gameStageType == GameStageType.kGameStageTypeMainStoryBoss)){
						stageBtn.setStageBtnHighlighted();
					}else if(lastCompletedGameStageNum >= stageBtn.requiredStageNumberCompletion){
						stageBtn.setStageBtnLocked(false);
					}else{
						stageBtn.setStageBtnLocked(true);
					}
				}

				// Boss stages count toward the total here, but the label numbering above counts
				// story stages only.
				if(stageBtn.gameStageType == GameStageType.kGameStageTypeClassicRPGStory || stageBtn.gameStageType == GameStageType.kGameStageTypeMainStoryBoss){
					totalRewardPoints = totalRewardPoints + 5;
				}

				stageBtn.questActiveIcon.SetActive( hasQuestInStage (stageBtn.gameStageID) );
			}

			WorldMapTrailPathPiece[] trailPathPieces = mapChapter.GetComponentsInChildren<WorldMapTrailPathPiece>();
			
			foreach(WorldMapTrailPathPiece pathPiece in trailPathPieces){
				// Trail pieces follow the same rule as locked stage buttons, comparing against
				// requiredStageNumCompletionForUnlock.
				if(lastCompletedGameStageNum >= pathPiece.requiredStageNumCompletionForUnlock){
					pathPiece.setPathPieceLocked(false);
				}else{
					pathPiece.setPathPieceLocked(true);
				}
			}

		if(inTestMode){
			chestRewardsBar.updateWithPoints (Extensions.GetRandomIntBetween(5, 100), totalRewardPoints, activeChar, displayedChapterNumber, difficultyMode);
		}else{
			chestRewardsBar.updateWithPoints (rewardPoints, totalRewardPoints, activeChar, displayedChapterNumber, difficultyMode);
		}


		base.refreshGUI ();
	}

	/// <summary>
	/// S=5, A=3, B=2, C=1; any other rating earns 0. An all-S chapter therefore reaches the full
	/// total of 5 per stage.
	/// </summary>
	private int calculateRewardPointsFromRatingScore(GameVictoryRating rating){
		if(rating == GameVictoryRating.kGameVictoryRating_S){
			return 5;
		}else if (rating == GameVictoryRating.kGameVictoryRating_A){
			return 3;
		}else if(rating == GameVictoryRating.kGameVictoryRating_B){
			return 2;
		}else if(rating == GameVictoryRating.kGameVictoryRating_C){
			return 1;
		}else{
			//Rating D
			return 0;
		}
	}

	/// <summary>
	/// Maps progress in the current difficulty to a chapter: 6 or more completed opens chapter 2,
	/// 13 or more opens 3, and 20 or more opens 4. For example, 12 completed gives chapter 2.
	/// </summary>
	private int calculateCorrectChapterToDisplay(){
		CharacterInformation activeChar = ActiveCharacter.getActiveCharacterInformation(); 
		int lastCompletedGameStageNum = activeChar.getLastCompletedGameStageNumber (difficultyMode);

		int displayChapterNum = 1;

		if(lastCompletedGameStageNum >= 6){
			displayChapterNum = 2;
		}
		if(lastCompletedGameStageNum >= 13){
			displayChapterNum = 3;
		}
		if(lastCompletedGameStageNum >= 20){
			displayChapterNum = 4;
		}

		return displayChapterNum;
	}

	private int getPreviousOpenedChapterToDisplay(){
		int prevOpenedChapter = 1;

		// Unlike the difficulty key, this key is shared by all player classes. It defaults to
		// chapter 1.
		if(PlayerPrefs.HasKey("GameCampaignPreviousOpenedChapterNumber")){
			prevOpenedChapter = PlayerPrefs.GetInt("GameCampaignPreviousOpenedChapterNumber");
		}

		return prevOpenedChapter;
	}

	private void saveCurrentOpenedChapterNumberToPrefs(){
		PlayerPrefs.SetInt("GameCampaignPreviousOpenedChapterNumber", displayedChapterNumber);
		PlayerPrefs.Save ();
	}

	public bool hasQuestInStage(string stageID) {
		// Returns true at the first active quest whose portal stage ID matches.
		if (GameManager.instance.questSystemControl == null) return false;

		foreach (PixelCrushers.QuestMachine.Quest q in GameManager.instance.questSystemControl.playerJournal.questList) {
			QuestDataContent qcont = QuestSystemManager.GetQuestDataFromQuest(q);

			if( (q.GetState() == PixelCrushers.QuestMachine.QuestState.Active) &&
				           qcont.portalStageID.value.Equals(stageID) ) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns null when there is no quest system, and an empty string when no active quest
	/// matches. Otherwise it returns the title of the last matching active quest in journal order.
	/// </summary>
	public string hasQuestNameInStage(string stageID) {
		if (GameManager.instance.questSystemControl == null) return null;

		string result = string.Empty;

		foreach (PixelCrushers.QuestMachine.Quest q in GameManager.instance.questSystemControl.playerJournal.questList) {
			QuestDataContent qcont = QuestSystemManager.GetQuestDataFromQuest(q);

			if( (q.GetState() == PixelCrushers.QuestMachine.QuestState.Active) &&
				qcont.portalStageID.value.Equals(stageID) ) {
				
				result = q.title.value;
				
			}
		}

		return result;
	}

	public override void showMenu(){
		base.gameObject.SetActive (true);
		menuIsOpen = true;

		difficultyMode = getSavedGameDifficultyMode ();

		// The dropdown index is assumed to equal the enum's int value, and it is only written when
		// it differs.
		if(difficultyDropdownBtn.value != (int)difficultyMode){
			difficultyDropdownBtn.value = (int)difficultyMode;
		}

		// After a 0.02 second delay, the saved chapter is compared with the scroller's page. Only
		// the matching case refreshes here; otherwise ChangePage is called and the refresh is left
		// to the onPageChange subscription.
		StartCoroutine (Extensions.DelayWithDurationAndCallback (0.02f, () => {
			int prevOpenedChapter = getPreviousOpenedChapterToDisplay();
			if(prevOpenedChapter - 1 != chapterPageScroller.CurrentPage()){
				Debug.Log ("Opened menu on page: " + (chapterPageScroller.CurrentPage() + 1) + " instead of correct page: " + prevOpenedChapter);
				chapterPageScroller.ChangePage(prevOpenedChapter - 1);
			}else{
				refreshGUI();
			}
		}));

	}

	public override void closeMenu(){
		// The chapter is saved before the base close, so the next showMenu opens on it.
		saveCurrentOpenedChapterNumberToPrefs ();
		base.closeMenu ();
	}

	/// <summary>
	/// Resets the used-attempt count to 0 for every stage button in the displayed chapter at the
	/// current difficulty, then saves. The view is not refreshed.
	/// </summary>
	public void resetAutobattlesForTesting(){
		CharacterInformation activeChar = ActiveCharacter.getActiveCharacterInformation ();
		WorldMapChapter mapChapter = allMapChapters[displayedChapterNumber - 1];
		GameStageBtn[] gameStageBtns = mapChapter.GetComponentsInChildren<GameStageBtn>();
		foreach(GameStageBtn stageBtn in gameStageBtns){
			activeChar.setGameStageAutoBattlesUsed(stageBtn.gameStageID, difficultyMode, 0);
		}

		activeChar.saveCharacterInformation ();
	}

	private void completeDisplayedChapterForTesting(){
		Debug.Log ("completeDisplayedChapterForTesting was called with game difficulty " + difficultyMode + " displayedChapterNum " + displayedChapterNumber);
		WorldMapChapter mapChapter = allMapChapters[displayedChapterNumber - 1];

		CharacterInformation activeChar = ActiveCharacter.getActiveCharacterInformation ();
		GameStageBtn[] gameStageBtns = mapChapter.GetComponentsInChildren<GameStageBtn>();
		// Cleared story and boss stages are re-marked from the player's stored record. Uncleared
		// ones are marked from the template set to the current difficulty, and the character is
		// saved once at the end.
		foreach(GameStageBtn stageBtn in gameStageBtns){
			if(stageBtn.gameStageType == GameStageType.kGameStageTypeClassicRPGStory || stageBtn.gameStageType == GameStageType.kGameStageTypeMainStoryBoss){
				//Determine whether complete or incomplete
				if(activeChar.hasPlayerCompletedGameStage(stageBtn.gameStageID, difficultyMode)){
					//Completed
					GameStageInfo stageInfo = activeChar.getCompletedGameStageWithID(stageBtn.gameStageID, difficultyMode);
					activeChar.setGameStageCompleted(stageInfo);
				}else{
					//Incomplete
					
					GameStageInfo stageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID(stageBtn.gameStageID);
					stageInfo.stageDifficultyMode = difficultyMode;

					activeChar.setGameStageCompleted(stageInfo);
				}
			}

		}

		activeChar.saveCharacterInformation ();
		refreshGUI ();
	}

	/// <summary>
	/// Completes only the first uncleared story or boss stage in child order, then saves and
	/// refreshes. It does nothing when every such stage is already cleared.
	/// </summary>
	public void completeNextStageForTesting(){
		Debug.Log ("completeNextStageForTesting was called with game difficulty " + difficultyMode + " displayedChapterNum " + displayedChapterNumber);
		WorldMapChapter mapChapter = allMapChapters[displayedChapterNumber - 1];
		
		CharacterInformation activeChar = ActiveCharacter.getActiveCharacterInformation ();
		GameStageBtn[] gameStageBtns = mapChapter.GetComponentsInChildren<GameStageBtn>();
		foreach(GameStageBtn stageBtn in gameStageBtns){
			if(stageBtn.gameStageType == GameStageType.kGameStageTypeClassicRPGStory || stageBtn.gameStageType == GameStageType.kGameStageTypeMainStoryBoss){
				//Determine whether complete or incomplete
				if(!activeChar.hasPlayerCompletedGameStage(stageBtn.gameStageID, difficultyMode)){
					//Incomplete
					
					GameStageInfo stageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID(stageBtn.gameStageID);
					stageInfo.stageDifficultyMode = difficultyMode;
					
					activeChar.setGameStageCompleted(stageInfo);
					activeChar.saveCharacterInformation ();
					refreshGUI ();
					return;
				}
			}
			
		}

		return;
	}

}
