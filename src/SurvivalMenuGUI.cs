/*
 * Runs the survival level menu: a scrolling list of levels, a detail panel for the selected one, a
 * stone count selector, buff toggles and a timed skip mode. The selection, stone count, buff
 * bitmask and skip mode state live in PlayerPrefs, and refreshGUI rebuilds every panel from them
 * and the active character, so each handler changes state and then calls it. Starting a level
 * deducts stones and crystals and loads that level's scene. While skip mode runs, the selected
 * level can instead be cleared at once for its base gold and XP. Update counts the skip timer down
 * once a second and ends the mode when it runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SurvivalMenuGUI : BaseMenuGUI {

	public Image survivalLevelPreviewImg;
	public Text levelNameTxt;
	public GameStageBuffButton[] stageBuffs;
	/// <summary>
	/// Stones spent per run and the factor applied to rewards. It can hold 0 when the all-stones
	/// option is picked with an empty balance, although the saved preference is at least 1.
	/// </summary>
	public int useNumberOfSaphires = 1;
	public Text levelKillCountTxt;
	public Text levelRankTxt;
	public GameObject[] stageSaphiresBtns;
	public SurvivalLevelSkipProgressBar skipBar;
	public GameObject skipAvailableVFX;
	public GameObject skipActiveBar;
	public Button skipBtn;
	public GameObject skipOrPlayGUI;
	public GameObject skipLevelClearGUI;
	public List<GameObject> rewardPieces;
	
	public Text playerLvlTxt;
	public Text playerRecLvlTxt;
	public Text currencyTxt;
	public Button startBtn;
	public Button startBtnDisabled;

	public SurvivalScrollerItem[] survivalLevelItems;
	public CustomScrollRect scrollRectScript;
	public GameObject rightContent;

	public MainMenuGUIScript mainMenuGUI;
	public NotificationMsgBar notificationBox;

	private SurvivalScrollerItem selectedSurvivalLvl;
	private CharacterInformation playerInfo;
	/// <summary>
	/// Running crystal cost of the selected buffs, rebuilt in showMenu and adjusted by each toggle.
	/// </summary>
	public int totalBuffsCrystalPrice;

	public LevelUpHUD playerLvlUpHUD;
	
	private bool skipModeIsActive;
	private GameTimeInfo gameTimeInfo;

	/// <summary>
	/// 1-based number of the highlighted stone button; 4 means all stones.
	/// </summary>
	private int selectedStonesBtnNum = 1;

	protected void OnEnable(){
		audioObj = AudioController.Play ("Button_Click_HT_Open");
	}
	protected void OnDisable(){
		Destroy (GetComponent<AudioSource>());
		AudioController.Play ("Button_Click_HT_Close");
	}
	
	protected override void Awake () {
		
		base.Awake ();

		playerInfo = ActiveCharacter.getActiveCharacterInformation ();
		gameTimeInfo = GameTimeManager.GetGameTimeInfoForCharacter(playerInfo);

		int selectedLevelNumber = getSelectedLevelNumberPref ();

		foreach (SurvivalScrollerItem survivalLvl in survivalLevelItems) {

			GameStageSurvivalLevelInfo lvl = SurvivalLevelInfoManager.Instance.getSurvivalLevelInfo(playerInfo, survivalLvl.levelNumber);
			// Items start with player level 1 here; refreshGUI passes the real level later.
			survivalLvl.setSurvivalLevelInfo(lvl, 1);

			survivalLvl.onClickCallBack = (SurvivalScrollerItem survivalLvlItm) => {
				survivalLevelItemWasPressed(survivalLvlItm);
			} ;

			// The saved number must match an item, or selectedSurvivalLvl stays null for the
			// refreshGUI calls that read it.
			if (survivalLvl.levelNumber == selectedLevelNumber) {
				selectedSurvivalLvl = survivalLvl;
				survivalLvl.setItemSelected(true);
			}
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	public override void refreshGUI(){
		
		int charPlayerLvl = 1;
		// Turning the panel off and on runs OnEnable again on its children.
		rightContent.SetActive (false);
		rightContent.SetActive (true);
		playerInfo = ActiveCharacter.getActiveCharacterInformation ();

		//update all levels from player info
		
		foreach (SurvivalScrollerItem survivalLvl in survivalLevelItems) {

			GameStageSurvivalLevelInfo lvl = SurvivalLevelInfoManager.Instance.getSurvivalLevelInfo(playerInfo, survivalLvl.levelNumber);
			survivalLvl.setSurvivalLevelInfo(lvl, playerInfo.playerLevel);
		}
		
		//update right stage info
		levelNameTxt.text = selectedSurvivalLvl.displayedSurvivalLvlInfo.levelName;
		survivalLevelPreviewImg.sprite = selectedSurvivalLvl.levelPreviewImg.sprite;
		levelKillCountTxt.text = selectedSurvivalLvl.displayedSurvivalLvlInfo.levelKills.ToString();
		if (levelRankTxt != null) {
			levelRankTxt.text = "Rank: ---";
		}
		
		//update options right side
		useNumberOfSaphires = getPreviousSavedNumberOfSaphiresToUse ();
		
		// Maps the saved count to a button: 1, 2 and 5 select the first three, and anything above
		// 5 selects the fourth; 3 or 4 select none. An empty stone balance forces the first
		// highlight without changing the count.
		if (useNumberOfSaphires == 1) {
			selectSaphireBtnNumber(0);
		}
		if (useNumberOfSaphires == 2) {
			selectSaphireBtnNumber(1);
		}
		if (useNumberOfSaphires == 5) {
			selectSaphireBtnNumber(2);
		}
		if (useNumberOfSaphires > 5) {
			selectSaphireBtnNumber(3);
		}
		if (playerInfo.stonesBalance == 0) {
			selectSaphireBtnNumber(0);
		}
		
		skipModeIsActive = PlayerPrefs.GetInt("SkipModeActive") == 1 ? true : false;
		
		// An active mode hides the skip button and shows the countdown. Otherwise the bar shows
		// the Skip Scrolls held out of the 40 needed, and the button becomes usable at 40.
		if (skipModeIsActive) {
			skipBtn.gameObject.SetActive(false);
			skipAvailableVFX.SetActive(true);
			skipActiveBar.SetActive(true);
			int skipTimeRemaining = gameTimeInfo.timeRemainingForSurvivalSkipMode();
			if(skipTimeRemaining > 0){
				skipBar.setBarTimeRemaining(skipTimeRemaining);
			}
		} else {
			
			int numRequiredForSkipMode = 40;
			int numofItem = 0;
			GameItem itemSupposedToHave = playerInfo.searchInventoryArrayForItemName(InventoryArrayType.kInventoryArrayMaterialItems, "Skip Scroll");
			if(itemSupposedToHave != null){
				numofItem = itemSupposedToHave.identicalNumberOfItems;
			}
			
			skipBar.setBarFillValue(numofItem, numRequiredForSkipMode);
			
			skipBtn.gameObject.SetActive(true);
			
			if (numofItem >= numRequiredForSkipMode) {
				skipBtn.interactable = true;
				skipBtn.transform.Find("BtnGlow").gameObject.SetActive(true);
				skipAvailableVFX.SetActive(true);
				skipActiveBar.SetActive(true);
			} else {
				skipBtn.interactable = false;
				skipBtn.transform.Find("BtnGlow").gameObject.SetActive(false);
				skipAvailableVFX.SetActive(false);
				skipActiveBar.SetActive(false);
			}
		}
		
		//update playerLvl Indicator
		playerLvlTxt.text = "Your Level: " + playerInfo.playerLevel;
		playerRecLvlTxt.text = "Recommended Lv. " + selectedSurvivalLvl.displayedSurvivalLvlInfo.recommendedPlayerLevel;
		currencyTxt.text = playerInfo.stonesBalance.ToString();

		currencyTxt.color = playerInfo.stonesBalance == 0? Color.red : Color.white;

		startBtn.gameObject.SetActive (!selectedSurvivalLvl.isItemLocked);
		startBtnDisabled.gameObject.SetActive (selectedSurvivalLvl.isItemLocked);
		
		base.refreshGUI ();
	}
	
	public override void showMenu(){
		
		base.showMenu ();
		
		// Bit flags: each button whose flag is set is highlighted, and its price is added to a
		// total reset to 0 first, so reopening the menu does not double the cost.
		GameStageBuff buffs = (GameStageBuff)PlayerPrefs.GetInt("GameStageBuffsBitmask");
		totalBuffsCrystalPrice = 0;
		foreach (GameStageBuffButton buffBtn in stageBuffs) {
			if((buffs & buffBtn.stageBuffType) != 0){
				buffBtn.setBuffHighlighted(true);
				totalBuffsCrystalPrice += buffBtn.buffPrice;
			}
		}

		// The flag is cleared before starting, so the replay fires only once.
		if (PlayerPrefs.GetInt ("ReplaySurvivalLevel") == 1) {
			PlayerPrefs.SetInt("ReplaySurvivalLevel", 0);
			this.startButtonWasPressed();
		}
	}
	
	public override void closeMenu(){

		GameAccountManager.GameServerConnect.queueGameFileForSavingToServer(GameSaveFileType.kGameSaveFileTypeUnlockedLevels);
		base.closeMenu ();
	}
		
	public void survivalLevelItemWasPressed(SurvivalScrollerItem survivalLvlItm){
		
		// A press that ends a drag is ignored so scrolling the list does not change the selection;
		// pressing the level already selected does nothing.
		if (scrollRectScript.isDragging) {
			return;
		}
		
		if (selectedSurvivalLvl.levelNumber == survivalLvlItm.levelNumber) {
			return;
		}

		Debug.Log("Survival level item was pressed " + survivalLvlItm.levelNameTxt.text);
		
		foreach (SurvivalScrollerItem survivalLvlItem in survivalLevelItems) {
			if(survivalLvlItem.levelNumber == survivalLvlItm.levelNumber){
				survivalLvlItem.setItemSelected(true);
				selectedSurvivalLvl = survivalLvlItem;
				setSelectedLevelNumberPref(survivalLvlItem.levelNumber);
			}else{
				survivalLvlItem.setItemSelected(false);
			}
		}
				
		refreshGUI ();
	}
	
	private void setSelectedLevelNumberPref(int num){
		PlayerPrefs.SetInt ("SurvivalSelectedLevelNumber", num);
	}
	private int getSelectedLevelNumberPref(){
		int num = 1;
		if (PlayerPrefs.HasKey("SurvivalSelectedLevelNumber")) {
			num = PlayerPrefs.GetInt ("SurvivalSelectedLevelNumber");
		}
		return num;
	}

	public void stageBuffButtonWasPressed(GameStageBuffButton buffBtn){
		
		GameStageBuff buffs = (GameStageBuff)PlayerPrefs.GetInt("GameStageBuffsBitmask");

		foreach (GameStageBuffButton currBuffBtn in stageBuffs) {

			if(currBuffBtn.stageBuffType == buffBtn.stageBuffType){
				// The pressed button flips its highlight, and the new state is read back from
				// highlightedObj. Turning a buff on is accepted only if the running total plus its
				// price fits the crystal balance: with 100 crystals, 60 already committed and a
				// price of 50, 110 exceeds 100, so the highlight is undone.
				buffBtn.setBuffHighlighted(!buffBtn.highlightedObj.activeInHierarchy);
				buffBtn.showBuffDescription(buffBtn.highlightedObj.activeInHierarchy);

				if(buffBtn.highlightedObj.activeInHierarchy){
					
					if(totalBuffsCrystalPrice + buffBtn.buffPrice <= playerInfo.crystalBalance){
						buffs = buffs | buffBtn.stageBuffType;
						PlayerPrefs.SetInt("GameStageBuffsBitmask",(int)buffs);
						totalBuffsCrystalPrice += buffBtn.buffPrice;
					}else{
						notificationBox.activateMessageBoxWithMsg("Insufficient Crystals");
						buffBtn.setBuffHighlighted(false);
						buffBtn.showBuffDescription(false);
					}
				}else{
					// Turning a buff off clears its flag and takes its price back out of the
					// total.
					buffs = buffs & ~buffBtn.stageBuffType;
					PlayerPrefs.SetInt("GameStageBuffsBitmask", (int)buffs);
					totalBuffsCrystalPrice -= buffBtn.buffPrice;
				}
			}else{
					// Every other buff only hides its description.
					currBuffBtn.showBuffDescription(false);
			}
		}
	}
	
	public void stageSaphiresBtnWasPressed(GameObject saphireBtn){
		
		int count = 1;
		foreach (GameObject saphireBtn2 in stageSaphiresBtns) {
			// Buttons are matched by name, so names must be unique, and each needs a Highlighted
			// child.
			if(saphireBtn2.name == saphireBtn.name){
				Transform highligher = saphireBtn2.transform.Find("Highlighted");
				highligher.gameObject.SetActive(true);
				selectedStonesBtnNum = count;
				
				// Buttons 1 to 4 mean 1, 2 or 5 stones, or the whole current balance.
				if(count == 1){
					this.setNumberOfSaphiresToUse(1);
				}
				if(count == 2){
					this.setNumberOfSaphiresToUse(2);
				}
				if(count == 3){
					this.setNumberOfSaphiresToUse(5);
				}
				if(count == 4){
					int useNumberOfSaphires = playerInfo.stonesBalance;
					this.setNumberOfSaphiresToUse(useNumberOfSaphires);
				}
			}else{
				Transform highligher = saphireBtn2.transform.Find("Highlighted");
				highligher.gameObject.SetActive(false);
			}
			count++;
		}
	}
	private void selectSaphireBtnNumber(int indexNum){
		int count = 0;
		foreach (GameObject saphireBtn in stageSaphiresBtns) {
			if(indexNum == count){
				Transform highligher = saphireBtn.transform.Find("Highlighted");
				highligher.gameObject.SetActive(true);
				// The index is 0-based, but selectedStonesBtnNum stays 1-based.
				selectedStonesBtnNum = count+1;
			}else{
				Transform highligher = saphireBtn.transform.Find("Highlighted");
				highligher.gameObject.SetActive(false);
			}
			
			count++;
		}
	}
	
	private void setNumberOfSaphiresToUse(int num){
		
		// The preference never goes below 1, but the field keeps the raw value, so choosing all
		// stones with 0 stones leaves the field at 0, which startButtonWasPressed refuses.
		PlayerPrefs.SetInt ("NumberOfSahpiresToUseInSurvivalLevel", Mathf.Max(1, num));
		useNumberOfSaphires = num;
	}
	private int getPreviousSavedNumberOfSaphiresToUse(){
		int num = 1;
		if (PlayerPrefs.HasKey("NumberOfSahpiresToUseInSurvivalLevel")) {
			num = PlayerPrefs.GetInt ("NumberOfSahpiresToUseInSurvivalLevel");
		}
		return num;
	}

	public void activateSkipMode(){
		
		// Starts the timer and saves it, then reloads the time info so later reads of the
		// remaining time use the saved state.
		gameTimeInfo.activateSkipModeTimer();
		GameTimeManager.SaveGameTimeInfoForActivePlayer(gameTimeInfo);
		gameTimeInfo = GameTimeManager.GetGameTimeInfoForCharacter(playerInfo);
		
		// Reached from the skip button, which refreshGUI enables only with 40 or more scrolls.
		GameItem itemSupposedToHave = playerInfo.searchInventoryArrayForItemName(InventoryArrayType.kInventoryArrayMaterialItems, "Skip Scroll");
		// Deducts 40 Skip Scrolls, removing the stack when none remain. Throws if no scroll is held.
		if(itemSupposedToHave.identicalNumberOfItems > 40){
			itemSupposedToHave.identicalNumberOfItems -= 40;
		}else{
			playerInfo.inventoryGameItemMaterialsDict.Remove(itemSupposedToHave.itemID);
		}
		playerInfo.saveCharacterInformation();
		// Reloads the active character so the refresh below reads it after the save.
		playerInfo = ActiveCharacter.getActiveCharacterInformation();
		
		PlayerPrefs.SetInt("SkipModeActive",1);
		this.refreshGUI();
	}
	public void startButtonWasPressed(){
		
		bool canStart = true;
		CharacterInformation info = playerInfo;
		int availableInventorySpace = info.inventoryCapacity - info.inventoryGameItemsDict.Count;
		// Checks run in order: a full inventory (exactly no free slots), too few stones or a count
		// of 0, then too few crystals for the buffs; each one shows a message and stops.
		if(availableInventorySpace == 0){
			notificationBox.activateMessageBoxWithMsg("Your inventory is full");
			canStart = false;
			return;
		}
		if (info.stonesBalance < this.useNumberOfSaphires || this.useNumberOfSaphires == 0) {
			notificationBox.activateMessageBoxWithMsg("Insufficient Stones");
			canStart = false;
			return;
		}
		if (info.crystalBalance < this.totalBuffsCrystalPrice) {
			notificationBox.activateMessageBoxWithMsg("Insufficient Crystals");
			canStart = false;
			return;
		}

		// With skip mode running, the first press only opens the skip-or-play panel; pressing
		// again while it shows goes on to play.
		if (this.skipModeIsActive == true && this.skipOrPlayGUI.activeInHierarchy == false) {
			canStart = false;
			this.skipOrPlayGUI.SetActive(true);
			return;
		}

		if (canStart) {
			info.subtractFromCharacterInformationPropertyWithResult(CharacterInformationProperty.kCharacterInformationPropertyStonesBalance, this.useNumberOfSaphires);
			info.subtractFromCharacterInformationPropertyWithResult(CharacterInformationProperty.kCharacterInformationPropertyCrystalBalance, this.totalBuffsCrystalPrice);

			// After spending all stones, the saved count returns to 1, so refreshGUI next
			// highlights the first button.
			if(selectedStonesBtnNum == 4){
				this.setNumberOfSaphiresToUse(1);
			}

			info.saveCharacterInformation();

			// The scene name is built from the level number, for example SurvivalLevel3 for level
			// 3.
			string stageSceneName = "SurvivalLevel" + selectedSurvivalLvl.displayedSurvivalLvlInfo.levelNumber;
			mainMenuGUI.enterGameStageWithStageSceneName(stageSceneName);
		}
	}

	public void skipBtnWasPressed(){
		
		bool canStart = true;
		
		CharacterInformation info = playerInfo;

		// Stones are deducted up front; a failed deduction stops the skip.
		bool stonesWereDeducted = info.subtractFromCharacterInformationPropertyWithResult (CharacterInformationProperty.kCharacterInformationPropertyStonesBalance, this.useNumberOfSaphires);
		if (!stonesWereDeducted) {
			notificationBox.activateMessageBoxWithMsg("Insufficient Stones");
			canStart = false;
			return;
		}
		
		int usedNumberOfSapphires = this.useNumberOfSaphires;

		if (canStart) {


			this.skipOrPlayGUI.SetActive(false);
			this.skipLevelClearGUI.SetActive(true);

			// Skipped rewards are the stage's base XP and gold times the stone count, without the
			// result screen's multipliers or completion bonus: 500 gold with 3 stones gives 1500.
			int xpFromStage = selectedSurvivalLvl.displayedSurvivalLvlInfo.xpCollectedFromStage * usedNumberOfSapphires;
			rewardPieces[0].transform.Find("ValueTxt").GetComponent<Text>().text = xpFromStage.ToString();
			
			int goldFromLevel = selectedSurvivalLvl.displayedSurvivalLvlInfo.goldCollectedFromStage * usedNumberOfSapphires;

			rewardPieces[1].transform.Find("ValueTxt").GetComponent<Text>().text = goldFromLevel.GetDecimalStyleStringFromInt();


			addGoldAndXPFromStage(playerInfo, goldFromLevel, xpFromStage);

			playerInfo.saveCharacterInformation();
			playerInfo = ActiveCharacter.getActiveCharacterInformation();

			if(selectedStonesBtnNum == 4){
				this.setNumberOfSaphiresToUse(1);
			}
			refreshGUI();

		}
	}
	
	private void addGoldAndXPFromStage(CharacterInformation info, int goldReward, int xpReward)
	{
		// Base stats are read before the XP is added so a level-up can show the gains, for example
		// HP going from 100 to 120 shows +20; the level-up HUD appears after 0.3 s.
		float originalHP = info.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeHP);
		float originalMP = info.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeMP);
		float originalAtk = info.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDamage);
		float originalDef = info.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDefence);
		
		info.addToCharacterInformationProperty(CharacterInformationProperty.kCharacterInformationPropertyCoinBalance, goldReward);
		bool didLevelUp = info.addPlayerXPWithResult(xpReward);
		if (didLevelUp) {
			float newHP = info.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeHP);
			float newMP = info.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeMP);
			float newAtk = info.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDamage);
			float newDef = info.getPlayerBaseAttributeValue(PlayerAttributeType.kPlayerAttributeTypeDefence);
			float delay = 0.3f;
			StartCoroutine(Extensions.DelayWithDurationAndCallback(delay, () => {
				this.playerLvlUpHUD.activateLevelUpHUD(info.playerLevel, newHP - originalHP, newMP - originalMP,newAtk - originalAtk,newDef - originalDef);
			}));
		}
	}
	
	private float timer;
	// Update is called once per frame
	void Update () {
		
		timer -= Time.deltaTime;
		// The work runs once per second. When the skip time is up, the flag and preference are
		// cleared and refreshGUI brings back the scroll progress bar.
		if (timer <= 0) {
			timer = 1f;
			
			if (this.skipModeIsActive) {
				int timeRem = gameTimeInfo.timeRemainingForSurvivalSkipMode();
				if(timeRem > 0){
					skipBar.setBarTimeRemaining(timeRem);
				}else{
					this.skipModeIsActive = false;
					PlayerPrefs.SetInt("SkipModeActive",0);
					refreshGUI();
				}
			}
		}
		
	}
	
}
