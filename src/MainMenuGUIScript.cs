/*
 * Runs the home menu scene. Awake makes sure a player class and a saved profile exist, falling
 * back to a guest playing the rogue assassin class, and sends a render-texture camera's output to
 * a raw image. Start finds the MainGameScene, then either reopens a menu requested through the
 * "OpenGameMenuOnHomeMenuLoad" PlayerPrefs key or lands the player, and finally turns on the quest
 * GUI and the home music. showMenu and closeMenu call the menu's BaseMenuGUI and then
 * menuActionWasPerformed, which swaps the live player camera for the scene image and back, while
 * the quest GUI stays hidden until every menu is closed. Quest menu changes arrive as
 * PixelCrushers messages, GUI refreshes start eligible tutorials, and test actions give the active
 * character resources and save it.
 */
using System;
using System.IO;
using HardCodeLab;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Implements PixelCrushers.IMessageHandler so that OnMessage receives the messages registered in
/// OnEnable.
/// </summary>
public class MainMenuGUIScript : BaseMenuGUI, PixelCrushers.IMessageHandler
{
	/// <summary>
	/// Start scans these menus to reopen a requested one, and closeMenu scans them to decide
	/// whether any menu is still open. Every entry needs a BaseMenuGUI, because closeMenu reads
	/// menuIsOpen from each one directly.
	/// </summary>
	public GameObject[] allMenus;

	[NonSerialized]
	public MainGameScene mainGameScene;

	private GameObject playerCam;

	/// <summary>
	/// Holds the pending 0.3 s step that turns off the player camera after a menu opens, so that a
	/// close arriving first can stop it.
	/// </summary>
	private Coroutine menuOpenDelayRoutine;

	/// <summary>
	/// Raw image that shows the render camera's output while a non-full-screen menu is open and the
	/// player camera is off.
	/// </summary>
	public GameObject sceneRenderImageObj;

	public CnControls.SimpleJoystick joystick;

	public GameObject gameSceneGUIElementsHolder;

	[NonSerialized]
	public RenderTexture camRenderTxtr;

	private StorylineDialogGUI storylineDialogCTRL;

	public QuestSystemControl questControl;

	[Header("Audio")]
	public string homeTown_AudioID;

	protected override void Awake ()
	{
		base.Awake ();
		Global.refreshGlobalVariables ();

		Debug.Log("Active gc is " + Global.activeGamePlayerClassType);
		//Auto-login as guest if not logged in
		if(Global.activeGamePlayerClassType == GamePlayerClassType.kPlayerClassNone) {
			// With no class chosen, the session becomes a guest playing the rogue assassin class.
			// The guest's save folder under persistentDataPath is created here.
			Global.setActiveGamePlayerClassType(GamePlayerClassType.kPlayerClassRogueAssassin);
			GameAccountManager.isPlayingAsGuest = true;
			GameFileSaveManager.EnsureFolderPathExists(Application.persistentDataPath + GameFileSaveManager.GetSaveFolderForActiveAccount());
		}

		if (!GameAccountManager.CharacterProfileHasBeenCreatedForCharacter (Global.activeGamePlayerClassType)) 
		{
			Debug.Log ("Character info was not yet created. Creating one now for: " + Global.activeGamePlayerClassType);
			// A missing profile gets a default one saved to the device. The active class stays the
			// one the profile was saved for.
			CharacterInformation characterInformation = new CharacterInformation(Global.activeGamePlayerClassType, "DemoCharacter_123");
			GameAccountManager.SavePlayerProfileToDevice (characterInformation);
			Global.setActiveGamePlayerClassType (Global.activeGamePlayerClassType);
		}

		if (Global.playInTestMode) 
		{
			//Turn on the cheats btn if in test mode
			Transform cheatsTr = Extensions.SearchForChildInHeirarchy (transform, "CheatsBtn");
			if (cheatsTr != null) 
			{
				cheatsTr.gameObject.SetActive (true);
			}
		}

		// The texture is half the screen in each dimension, with a 16-bit depth buffer and RGB565
		// colour. For example, a 1920x1080 screen gives a 960x540 texture.
		camRenderTxtr = new RenderTexture (Screen.width / 2, Screen.height / 2, 16, RenderTextureFormat.RGB565);
		playerCam = GameObject.FindGameObjectWithTag ("MainCamera");
		// Needs a MainCamera-tagged object with a child named RenderTextureCam that has a Camera.
		// If either is missing, this line throws a NullReferenceException.
		Camera renderCam = playerCam.transform.Find ("RenderTextureCam").GetComponent<Camera>();
		// A target texture already set on the camera is kept, and the raw image below shows
		// whichever texture the camera renders into.
		if (renderCam.targetTexture == null) 
		{
			renderCam.targetTexture = camRenderTxtr;
		}
		//Show the render texture in the scene image
		sceneRenderImageObj.GetComponent<UnityEngine.UI.RawImage> ().texture = renderCam.targetTexture;
	}

	private void Start ()
	{
		// Needs an object tagged GameSceneManager that carries a MainGameScene. Later calls go
		// through it for the player, the pets and scene loading.
		mainGameScene = GameObject.FindGameObjectWithTag ("GameSceneManager").GetComponent<MainGameScene> ();

		refreshGUI ();

		bool shouldLandPlayer = true;
		// The key stores a GameMenuGUI value cast to int. If it holds kGameSurvivalMenuGUI, the
		// loop opens the object whose BaseMenuGUI is a SurvivalMenuGUI and the landing is skipped.
		// If it holds kGameMenuNone, nothing opens and the player still lands.
		if (PlayerPrefs.HasKey ("OpenGameMenuOnHomeMenuLoad")) {
			//Open the menu that was requested before returning to the home menu
			GameMenuGUI menuToOpenType = (GameMenuGUI)PlayerPrefs.GetInt ("OpenGameMenuOnHomeMenuLoad");

			if (menuToOpenType != GameMenuGUI.kGameMenuNone) 
			{
				//Don't land the player because we're going to open a menu
				shouldLandPlayer = false;
			}

			//Traverse the array and find the requested menu and open it
			foreach (GameObject menuObj in allMenus) 
			{
				// Menus are matched by their component class, so every object in allMenus whose
				// class matches the request is opened.
				BaseMenuGUI menuClass = menuObj.GetComponent<BaseMenuGUI> ();
				if (menuToOpenType == GameMenuGUI.kGameSurvivalMenuGUI && menuClass is SurvivalMenuGUI) 
				{
					showMenu (menuObj);
				}
				if (menuToOpenType == GameMenuGUI.kGamePetMenuGUI && menuClass is PetMenuGUI) 
				{
					showMenu (menuObj);
				}
				if (menuToOpenType == GameMenuGUI.kGameWorldMapMenuGUI && menuClass is WorldMapGUIScript) 
				{
					showMenu (menuObj);
				}
				if (menuToOpenType == GameMenuGUI.kGameTreasureMenuGUI && menuClass is TreasureMenuGUI) 
				{
					showMenu (menuObj);
				}
				if (menuToOpenType == GameMenuGUI.kGameInventoryMenuGUI && menuClass is InventoryMenuGUI) 
				{
					showMenu (menuObj);
				}
				if (menuToOpenType == GameMenuGUI.kGameSkillMenuGUI && menuClass is SkillsMenuGUI) 
				{
					showMenu (menuObj);
				}
			}
			//Reset it because we don't want to keep opening this menu
			PlayerPrefs.SetInt ("OpenGameMenuOnHomeMenuLoad", (int)GameMenuGUI.kGameMenuNone);
		}
			
		if (shouldLandPlayer) 
		{
			// Landing runs whenever no menu was requested, and that includes the case where the
			// key was never set.
			mainGameScene.player.activateGameStageEntryLanding ();
		}

		storylineDialogCTRL = GetComponentInChildren<StorylineDialogGUI> ();

		// Takes the quest control from GameManager, replacing any value set in the inspector.
		// Every later quest GUI call checks it for null.
		questControl = GameManager.instance.questSystemControl;
		if (questControl != null)
		{
			questControl.enableQuestGUI(true);
		}
		AudioController.PlayMusic(homeTown_AudioID, 1f, 0f, 0f);
	}

	private void OnEnable ()
	{
		// Listens for "ShowedMenu" messages only while this object is enabled, because OnDisable
		// removes every registration this object holds.
		PixelCrushers.MessageSystem.AddListener (this, "ShowedMenu", string.Empty);
	}

	private void OnDisable ()
	{
		PixelCrushers.MessageSystem.RemoveListener (this);
	}

	public void OnMessage (PixelCrushers.MessageArgs messageArgs)
	{
		// Only the "QuestMenuGUI" parameter is handled. An intValue of 1 means the quest menu
		// opened, and any other value means it closed.
		string messageStr = messageArgs.parameter;
		if (messageStr == "QuestMenuGUI") {
			int result = messageArgs.intValue;
			bool opened = (result == 1 ? true : false);
			questMenuWasChanged (opened);
		}
	}

	public override void oneSecondUpdater ()
	{
		// Runs refreshGUI again on each call, so tutorial eligibility is checked repeatedly and
		// not only when the scene loads.
		refreshGUI ();
	}

	public override void refreshGUI ()
	{
		Global.refreshGlobalVariables ();

		bool tutIsOn = Global.tutorialIsOn;

		// Tutorials are checked only while none is playing, so a tutorial that is running blocks
		// any other from starting.
		if (!TutorialMaster.tutorial.isPlaying) 
		{
			checkIfShouldStartTutorial ();
		}
	}

	public void enterGameStageWithStageSceneName(string sceneNameStr) 
	{
		Debug.Log ("Entering game " + sceneNameStr);
		// The menu request is cleared before loading, so a later return to the home menu lands the
		// player instead of reopening a menu.
		PlayerPrefs.SetInt ("OpenGameMenuOnHomeMenuLoad", (int)GameMenuGUI.kGameMenuNone);
		PlayerPrefs.SetInt ("ReplaySurvivalLevel", 0);
		mainGameScene.loadGameScene (sceneNameStr);
	}

	/// <summary>
	/// Opening a menu hides the in-game GUI at once. After 0.3 s it turns off the player camera
	/// and, for non-full-screen menus, shows the scene image. Closing a menu cancels that step if
	/// it has not run yet, turns the camera back on, hides the image 0.1 s later for
	/// non-full-screen menus, refreshes the player's equipment, and turns the joystick and the GUI
	/// back on.
	/// </summary>
	public void menuActionWasPerformed(bool opened, bool isFullScreenMenu) 
	{
		if (opened) 
		{
			gameSceneGUIElementsHolder.SetActive (false);

			// The handle is kept so that a close within the 0.3 s window can stop this step.
			// Otherwise the camera would be switched off after the menu had already closed.
			menuOpenDelayRoutine = StartCoroutine(Extensions.DelayWithDurationAndCallback(0.3f, delegate {
				playerCam.SetActive(false);
				if (!isFullScreenMenu) 
				{
					sceneRenderImageObj.SetActive(true);
				}
			}));
		} 
		else 
		{
			if (menuOpenDelayRoutine != null) 
			{
				StopCoroutine(menuOpenDelayRoutine);
				menuOpenDelayRoutine = null;
			}
			playerCam.SetActive(true);
			if (!isFullScreenMenu) 
			{
				// The scene image stays visible for 0.1 s after the player camera is back on.
				StartCoroutine(Extensions.DelayWithDurationAndCallback(0.1f, delegate {
					sceneRenderImageObj.SetActive(false);
				}));
			}

			mainGameScene.player.refreshPlayerEquipment();
			joystick.enableJoystick = true;
			gameSceneGUIElementsHolder.SetActive (true);
		}
	}

	public void showMenu(GameObject menu) 
	{
		joystick.enableJoystick = false;
		// The joystick is disabled before the lookup. If the object has no BaseMenuGUI, opened
		// stays false, so the close path below runs and turns the joystick back on. A menu whose
		// showMenu leaves menuIsOpen false takes the same close path.
		BaseMenuGUI menuClass = menu.GetComponent<BaseMenuGUI>();
		bool opened = false;
		bool isFullScreenMenu = false;
		if (menuClass != null) 
		{
			menuClass.showMenu();
			opened = menuClass.menuIsOpen;
			isFullScreenMenu = menuClass.isFullScreenMenu;
		}
		menuActionWasPerformed(opened, isFullScreenMenu);
		if (questControl != null)
		{
			questControl.enableQuestGUI(false);
		}
	}

	public void closeMenu(GameObject menu)
	{
		BaseMenuGUI menuClass = menu.GetComponent<BaseMenuGUI>();
		if (menuClass != null) 
		{
			menuClass.closeMenu();
			menuActionWasPerformed(false, menuClass.isFullScreenMenu);
		} 
		else 
		{
			Debug.Log ("Could not close menu because it doesn't have BaseMenuGUI script attached");
		}

		// Closing the pet menu makes the scene refresh the player's pets.
		if (menuClass != null && menuClass is PetMenuGUI) 
		{
			mainGameScene.refreshPlayerPets ();
		}

		//Check if all menus are closed
		bool allMenuClosed = true;
		//Traverse the array and find if all menus are closed
		foreach (GameObject menuObj in allMenus) 
		{
			BaseMenuGUI mCls = menuObj.GetComponent<BaseMenuGUI> ();
			if(mCls.menuIsOpen) {
				allMenuClosed = false;
			}
		}
		if (allMenuClosed && questControl != null)
		{
			questControl.enableQuestGUI(true);
		}
	}

	public void showQMQuestJournal()
	{
		if (questControl != null)
		{
			questControl.showQuestJournal(true);
		}
		// The quest journal is treated as a non-full-screen menu, so the scene image replaces the
		// camera after 0.3 s.
		menuActionWasPerformed(true, false);
	}

	public void questMenuWasChanged(bool opened)
	{
		Debug.Log("MainMenu: Quest menu was opened: " + opened);
		if (opened) 
		{
			// Quest menu changes also take the non-full-screen path, showing the scene image while
			// the quest menu is open.
			menuActionWasPerformed(true, false);
		} 
		else 
		{
			menuActionWasPerformed(false, false);
		}
	}

	public void mainMenuButtonWasPressedWithTag(int tag) 
	{
		
	}

	private void Update() {

	}

	private void checkIfShouldStartTutorial() 
	{
		// No tutorial starts in test mode.
		if (mainGameScene.playingInTestMode) 
		{
			return;
		}

		Global.refreshGlobalVariables ();

		//Check if tutorial should be started now
		if (Global.tutorialIsOn && !TutorialMaster.tutorial.isPlaying) 
		{
			// Goes through the tutorials in list order and starts any whose conditions hold.
			// isPlaying is checked again inside the loop, so later entries are skipped once a
			// tutorial is playing.
			for(int i = 0; i < TutorialMaster.tutorial.tmObject.myTutorials.Count; i++) 
			{
				string tutorialLvlIDStr = TutorialMaster.tutorial.tmObject.myTutorials[i].tutorialName;
				if(conditionsAreMetForTutorialID(tutorialLvlIDStr) && !TutorialMaster.tutorial.isPlaying) 
				{
					Debug.Log("Starting tutorial name " + tutorialLvlIDStr + " ID " + i);
					TutorialMaster.tutorial.Start(i, false);
					Global.activeTutorialName = tutorialLvlIDStr;
				}
			}
		}
	}

	private bool conditionsAreMetForTutorialID(String tutName) 
	{
		// A tutorial that is already completed never qualifies. HomeIntroTutorial needs stage one
		// cleared on Normal and all three first novice items in the bag.
		// EquipmentAndSkillsTutorial needs stage two and the other three items.
		// TreasureAndPetsTutorial needs stage three, at least 50000 coins and no pet. Any other
		// uncompleted tutorial name qualifies.
		if (!Global.HasCompletedTutorial (tutName)) 
		{
			if (tutName.Equals ("HomeIntroTutorial")) 
			{
				bool hasReqItemsToCompleateLvl = true;
				string[] reqItems = { "Novice Rags", "Novice Helmet", "Novice Arm Bandages" };
				// One missing item fails the check. For example, holding Novice Rags and Novice
				// Helmet but not Novice Arm Bandages leaves the flag false.
				for (int i = 0; i < 3; i++) 
				{
					GameItem item = mainGameScene.player.characterInfoSave.searchInventoryArrayForItemName(InventoryArrayType.kInventoryArrayInventoryBagItems, reqItems[i]);
					if (item == null) 
					{
						hasReqItemsToCompleateLvl = false;
					}
				}
				bool hasPlayerCompletedLvl = mainGameScene.player.characterInfoSave.hasPlayerCompletedGameStage (GameStageInfoManager.gameStageOneID, GameDifficultyMode.kGameDifficultyModeNormal);
				if (!hasPlayerCompletedLvl || !hasReqItemsToCompleateLvl) 
				{
					return false;
				}
			}

			if (tutName.Equals ("EquipmentAndSkillsTutorial")) 
			{
				bool hasReqItemsToCompleate2ndLvl = true;
				string[] reqItems = { "Novice Boots", "Novice Ring", "Novice Necklace" };
				for (int i = 0; i < 3; i++) 
				{
					GameItem item = mainGameScene.player.characterInfoSave.searchInventoryArrayForItemName(InventoryArrayType.kInventoryArrayInventoryBagItems, reqItems[i]);
					if (item == null) 
					{
						hasReqItemsToCompleate2ndLvl = false;
					}
				}
				bool hasPlayerCompletedLvl = mainGameScene.player.characterInfoSave.hasPlayerCompletedGameStage (GameStageInfoManager.gameStageTwoID, GameDifficultyMode.kGameDifficultyModeNormal);
				if (!hasPlayerCompletedLvl || !hasReqItemsToCompleate2ndLvl) 
				{
					return false;
				}
			}

			if (tutName.Equals ("TreasureAndPetsTutorial")) 
			{
				bool lvl3Completed = mainGameScene.player.characterInfoSave.hasPlayerCompletedGameStage (GameStageInfoManager.gameStageThreeID, GameDifficultyMode.kGameDifficultyModeNormal);
				bool playerHasGold = mainGameScene.player.characterInfoSave.coinBalance >= 50000;
				bool playerHasAPet = mainGameScene.player.characterInfoSave.allOwnedPetIDs.Count > 0;
				// Owning a pet disqualifies the player. For example, stage three cleared with
				// 60000 coins and one pet returns false, and the same case with 49999 coins and no
				// pet also returns false.
				if (!lvl3Completed || !playerHasGold || playerHasAPet)
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	public void completedCurrentTutorialStep() 
	{
		TutorialMaster.frame.Next();
	}

	public void activateTutorialStep(int step) 
	{
		// One is subtracted from the step number, so step 1 becomes Goto(0).
		TutorialMaster.frame.Goto (step - 1);
	}

	public void deleteAllSavedData() 
	{
		// Clears every PlayerPrefs key, deletes the active class's profile file, and deletes the
		// quest save when quest control exists. File.Delete does not throw when the file is
		// already gone.
		PlayerPrefs.DeleteAll ();
		//Delete the saved character profile data
		for (int i = 1; i <= 3; i++) {
			string saveFilePath = GameFileSaveManager.GetFilePathForPlayerProfile (Global.activeGamePlayerClassType);
			File.Delete (saveFilePath);
		}
		if (GameManager.instance.questSystemControl != null) 
		{
			GameManager.instance.questSystemControl.deleteQuestSave ();
		}
	}

	public void doTestActionWithName(String testActionStr) 
	{
		// Each matching label gives the active character one grant. A stackable material is added
		// to an existing stack, or else a new stack of the same size is created. Every label,
		// known or not, ends with a save and a GUI refresh.
		CharacterInformation character = ActiveCharacter.getActiveCharacterInformation ();
		if (testActionStr.Equals ("Add Gold")) 
		{
			character.addToCharacterInformationProperty (CharacterInformationProperty.kCharacterInformationPropertyCoinBalance, 1000000);
		}
		if (testActionStr.Equals ("Add Crystals")) 
		{
			character.addToCharacterInformationProperty (CharacterInformationProperty.kCharacterInformationPropertyCrystalBalance, 1000);
		}
		if (testActionStr.Equals ("Add Stones"))
		{
			character.addToCharacterInformationProperty (CharacterInformationProperty.kCharacterInformationPropertyStonesBalance, 5);
		}
		if (testActionStr.Equals ("Add Pet Food")) 
		{
			Debug.Log ("TestMode: Adding pet food");
			//Search for this item in character's inventory ...
			GameItem petFoodItem = character.searchInventoryArrayForItemName (InventoryArrayType.kInventoryArrayMaterialItems, "Pet Food");
			//If exists add to identical count
			if(petFoodItem != null) {
				petFoodItem.identicalNumberOfItems += 100;
			}
			else {
				//Else generate new one of this item
				GameItem newPetFoodItem = GameItemManager.Instance.generateNewItemFromItemName("Pet Food"); 
				newPetFoodItem.identicalNumberOfItems = 100; 
				character.addGameItemToInventoryWithSuccessResult(newPetFoodItem);
			}
		}
		if (testActionStr.Equals ("Add Pet Evolution Stones")) {
			Debug.Log ("TestMode: Adding pet evolution stones");
			//Search for this item in character's inventory ...
			GameItem petEvoStoneItem = character.searchInventoryArrayForItemName (InventoryArrayType.kInventoryArrayMaterialItems, "Pet Evolution Stone");
			//If exists add to identical count
			if(petEvoStoneItem != null) {
				petEvoStoneItem.identicalNumberOfItems += 100;
			}
			else {
				//Else generate new one of this item
				GameItem newItem = GameItemManager.Instance.generateNewItemFromItemName("Pet Evolution Stone"); 
				newItem.identicalNumberOfItems = 100; 
				character.addGameItemToInventoryWithSuccessResult(newItem);
			}
		}
		if (testActionStr.Equals ("Add Pet Spiritstones"))
		{
			Debug.Log ("TestMode: Adding pet spiritstones");
			//Search for this item in character's inventory ...
			GameItem spiritstoneItem = character.searchInventoryArrayForItemName (InventoryArrayType.kInventoryArrayMaterialItems, "Pet Spiritstone");
			//If exists add to identical count
			if(spiritstoneItem != null) {
				spiritstoneItem.identicalNumberOfItems += 10;
			}
			else {
				//Else generate new one of this item
				GameItem newItem = GameItemManager.Instance.generateNewItemFromItemName("Pet Spiritstone"); 
				newItem.identicalNumberOfItems = 10; 
				character.addGameItemToInventoryWithSuccessResult(newItem);
			}
		}

		if (testActionStr.Equals ("Add CP")) 
		{
			Debug.Log ("TestMode: Adding CP");
			character.addToCharacterInformationProperty (CharacterInformationProperty.kCharacterInformationPropertyBattleEnergy, 50);
		}
		if (testActionStr.Equals ("Level Up")) 
		{
			// Adds the amount that getPlayerXPToNextLvl reports as still needed for the next
			// level.
			character.addPlayerXPWithResult (character.getPlayerXPToNextLvl ());
		}
		if (testActionStr.Equals ("Add All Items")) 
		{
			// Creates one new item for each catalog entry by its name and adds the items one at a
			// time.
			foreach (GameItem item in GameItemManager.Instance.allGameItemsArray) 
			{
				GameItem newItem = GameItemManager.Instance.generateNewItemFromItemName (item.itemName);
				character.addGameItemToInventoryWithSuccessResult (newItem);
			}
		}

		if (testActionStr.Equals ("Add Skip Scrolls")) 
		{
			Debug.Log ("TestMode: Adding skip scrolls");
			//Search for this item in character's inventory ...
			GameItem item = character.searchInventoryArrayForItemName (InventoryArrayType.kInventoryArrayMaterialItems, "Skip Scroll");
			//If exists add to identical count
			if(item != null) {
				item.identicalNumberOfItems += 10;
			}
			else {
				//Else generate new one of this item
				GameItem newItem = GameItemManager.Instance.generateNewItemFromItemName("Skip Scroll"); 
				newItem.identicalNumberOfItems = 10; 
				character.addGameItemToInventoryWithSuccessResult(newItem);
			}
		}

		// Saving here stores whichever grant was applied above.
		character.saveCharacterInformation ();
		refreshGUI ();
	}
}
