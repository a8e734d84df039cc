/*
 * A character-select screen that shows one 3D model per entry in charactersList and lets the
 * player switch between entries with icons, next and previous buttons, or by dragging to rotate
 * the model. From there it creates a profile or loads a game scene. OnEnable collects existing
 * profiles from GameAccountManager into playerProfilesList, wires one icon per entry, and picks
 * the starting entry after a short delay. setCharacterOnDisplay changes selectedChar and calls
 * refreshGUI, which redraws the icons and panels from that list. OnDisable clears the list, so
 * switching the object off and on rebuilds it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

/// <summary>
/// One inspector entry per selectable class: the class it stands for, the name and description text
/// shown for it, and the scene model that is visible only while the entry is selected.
/// </summary>
[System.Serializable]
public class CharacterSelectStruct {
	public GamePlayerClassType playerClass;
	public string characterName;
	public string characterDesc;

	public GameObject character3dModel;
	
}


public class CharacterSelectGUI : MonoBehaviour {
	public GameObject loadingScreenObj;

	public Text characterNameTxt;
	public Text playerUsernameTxt;
	public Text characterDescTxt;
	public Text lvlTxt;
	public XPBarScript playerXPBar;
	public Text goldBalanceTxt;
	public Text crystalBalanceTxt;

	public GameObject playerInfoBox;
	public GameObject playerDescBox;
	public GameObject selectCharBtn;
	public GameObject createCharSetup;
	public InputField nameInputField;
	public GameServerConnect serverConnect;

	/// <summary>
	/// The order here defines the index used by selectedIndex, by the next and previous buttons,
	/// and by icon reuse in OnEnable.
	/// </summary>
	public List<CharacterSelectStruct> charactersList;
	/// <summary>
	/// The entry currently shown. It stays unset until the first setCharacterOnDisplay call with an
	/// index inside the list, which OnEnable schedules 0.05 seconds after enabling.
	/// </summary>
	CharacterSelectStruct selectedChar;
	int selectedIndex;

	public GameObject playerIconPrefab;
	public Transform playerIconsHolderObj;
	/// <summary>
	/// Icons are matched to entries by position when wired and by class when redrawn. OnEnable
	/// reuses the icon at the same index and instantiates one under playerIconsHolderObj when this
	/// list is shorter.
	/// </summary>
	public List<CharSelectPlayerIcon> playerIconsList;

	public NotificationMsgBar msgBar;
	protected GeneralSFXReferences generalSFXPrefabRefs;

	public string sceneSoundtrack_ID;

	/// <summary>
	/// Mouse movement since the previous frame, updated in Update whether or not a button is held.
	/// </summary>
	Vector2 mouseDeltaPos;
	Vector2 mousePrevPos;

	/// <summary>
	/// Profiles that existed when the component was last enabled. refreshGUI and the icons read
	/// from here rather than from GameAccountManager, so the list has to be rebuilt (OnDisable then
	/// OnEnable) after profiles change elsewhere.
	/// </summary>
	private List<CharacterInformation> playerProfilesList = new List<CharacterInformation>();
	/// <summary>
	/// Per-class flag, indexed by the class enum cast to int, recording that the model's equipment
	/// was refreshed once. It is not cleared in OnDisable, so it lasts for the component's
	/// lifetime.
	/// </summary>
	bool[] loadedEquipmentArray = new bool[ 10 ];


	/// <summary>
	/// Resets test mode and finds the prefab references object. It creates a global audio
	/// controller from that prefab only when no object tagged GlobalAudioCTRL exists yet, then
	/// starts this scene's music.
	/// </summary>
	void Awake () {
		Debug.Log("CharacterSelectGUI awake");
		Global.playInTestMode = false;
		Global.refreshGlobalVariables();

		var prefabRefGM = GameObject.Find("PrefabReferences");
		if (prefabRefGM) {
			generalSFXPrefabRefs = prefabRefGM.GetComponent<GeneralSFXReferences>();
		}
		var audioController = GameObject.FindGameObjectWithTag("GlobalAudioCTRL");
		if (!audioController) {
			audioController = GameObject.Instantiate(generalSFXPrefabRefs.globalAudioController) as GameObject;
		}

		AudioController.PlayMusic(sceneSoundtrack_ID, 1f, 0);
	}

	// Use this for initialization
	void Start () {
	}


	/// <summary>
	/// Builds the profile list and the icon wiring for every entry, then defers choosing the
	/// displayed entry by 0.05 seconds.
	/// </summary>
	void OnEnable () {
		Debug.Log("CharacterSelectGUI enabled");
		
		int count = 0;
		foreach (CharacterSelectStruct CSS in charactersList) {

			CharacterInformation profileForCharacter = null;
			// Only classes that already have a profile are added, so playerProfilesList can be
			// shorter than charactersList.
			if (GameAccountManager.CharacterProfileHasBeenCreatedForCharacter(CSS.playerClass)) {
				profileForCharacter = GameAccountManager.GetCharacterInformationForCharacter(CSS.playerClass);
				playerProfilesList.Add(profileForCharacter);
			}

			if (profileForCharacter != null) {
			} else {Debug.Log("NO PROFILE FOR PLAYER!");}


			if (playerIconsList.Count > count) {
				var iconScript = playerIconsList[count];
				iconScript.playerClassType = CSS.playerClass;
				// Each icon callback receives a class, not an index, and goes through
				// setPlayerOnDisplayByClass, which also plays the preview animation.
				iconScript.onClickCallBack = delegate (GamePlayerClassType playerClass) {
					setPlayerOnDisplayByClass(playerClass);
				};
			} else {
				GameObject playerIcon = Instantiate(playerIconPrefab, playerIconsHolderObj) as GameObject;
				CharSelectPlayerIcon script =  playerIcon.GetComponent<CharSelectPlayerIcon>();

				playerIconsList.Add(script);
				script.playerClassType = CSS.playerClass;
				script.onClickCallBack = delegate (GamePlayerClassType playerClass) {
					setPlayerOnDisplayByClass(playerClass);
				};
			}

			count ++;

		}

		// The closure reuses count, so it is reset before the second pass. When the active class
		// is none, entry 0 is shown. Otherwise every entry with a matching class is shown in turn,
		// leaving the last match selected; if nothing matches, nothing is selected here.
		StartCoroutine(Extensions.DelayWithDurationAndCallback(0.05f, () =>
			{
				
			if (Global.activeGamePlayerClassType != GamePlayerClassType.kBaseClassNone) {
				count = 0;
				GamePlayerClassType pType = Global.activeGamePlayerClassType;
				foreach (CharacterSelectStruct CSS in charactersList) {
					if (CSS.playerClass == pType) {
						setCharacterOnDisplay(count);
					}
					count ++;
				}
			} else {
				setCharacterOnDisplay(0);
			}
				


			}));

	}

	/// <summary>
	/// Clearing both the list and the icons' profiles means the next OnEnable starts from empty.
	/// GameLoginGUI relies on this when it toggles this object to reload profiles.
	/// </summary>
	void OnDisable () {
		Debug.Log("CharacterSelectGUI disabled");
		playerProfilesList.Clear();
		foreach (CharSelectPlayerIcon charPlayerIcon in playerIconsList) {
			charPlayerIcon.setPlayerProfile(null);
		}
	}

	/// <summary>
	/// selectedChar is read when the delay ends, not when this is called. If the selection changes
	/// in the meantime, the newer model is animated.
	/// </summary>
	public void activateCharacterPreviewAnimAfterDelay(float delay) {
		StartCoroutine(Extensions.DelayWithDurationAndCallback(delay, () =>
			{
				var pScript = selectedChar.character3dModel.GetComponent<MainPlayerCharacter>();
				pScript.activateCharacterPreviewAnimation();
			}));
	}

	/// <summary>
	/// Finds the index of every entry with this class, shows it, and plays the preview animation
	/// 0.1 seconds later.
	/// </summary>
	void setPlayerOnDisplayByClass(GamePlayerClassType playerClass) {

		int count = 0;
		foreach (CharacterSelectStruct CSS in charactersList) {
			if (CSS.playerClass == playerClass) {
				setCharacterOnDisplay(count);
				activateCharacterPreviewAnimAfterDelay(0.1f);
			}
			count ++;
		}



	}

	/// <summary>
	/// Walks the whole list so that only the entry at index has its model active and every other
	/// model is hidden. An index outside the list hides all models and leaves selectedChar and
	/// selectedIndex unchanged, though refreshGUI still runs.
	/// </summary>
	public void setCharacterOnDisplay(int index) {

		int n = 0;

		foreach (CharacterSelectStruct CSS in charactersList) {
			if (index == n) {
				
				// Toggling an already active box off and on runs its components' disable and
				// enable callbacks again while leaving it visible. An inactive box is left alone.
				if (playerDescBox.activeInHierarchy) {
					playerDescBox.SetActive(false);
					playerDescBox.SetActive(true);
				}

				selectedChar = CSS;
				selectedIndex = index;

				// Makes the selection global, so enterGame, resetPlayerProgress and
				// GameAccountManager.GetActiveCharacterInformation act on this class.
				Global.setActiveGamePlayerClassType(selectedChar.playerClass);

				CSS.character3dModel.SetActive(true);
				characterNameTxt.text = CSS.characterName;
				characterDescTxt.text = CSS.characterDesc;

				// Equipment is loaded into the model only the first time a class is shown.
				// refreshDisplayedPlayer forces a reload later.
				if (!getHasLoadedEquipmentForPlayer()) {
					selectedChar.character3dModel.GetComponent<MainPlayerCharacter>().refreshPlayerEquipment();
					setHasLoadedEquipmentForPlayer();
				}

			} else {
				CSS.character3dModel.SetActive(false);
			}
			n ++;
		}

		refreshGUI();
	}

	/// <summary>
	/// Redraws the icons and panels from selectedChar and playerProfilesList, so selectedChar must
	/// be set before the first call.
	/// </summary>
	void refreshGUI() {

		CharSelectPlayerIcon selectedIcon = null;
		// Marks the icon whose class matches the selection. Every icon gets its profile from the
		// list, or null when the class has none.
		foreach (CharSelectPlayerIcon charPlayerIcon in playerIconsList) {
			if (charPlayerIcon.playerClassType == selectedChar.playerClass) {
				charPlayerIcon.setIconSelected(true);
				selectedIcon = charPlayerIcon;
			} else {
				charPlayerIcon.setIconSelected(false);
			}
			CharacterInformation profileForCharacter = getPlayerProfileFromListByClass(charPlayerIcon.playerClassType);
			if (profileForCharacter != null) {
				charPlayerIcon.setPlayerProfile(profileForCharacter);
			} else {
				charPlayerIcon.setPlayerProfile(null);
			}
		}


		// Without a profile for the selected class, the description and creation form replace the
		// info panel and the tutorial is switched on. That lets a new character's first enterGame
		// take the first-stage branch.
		if (!GameAccountManager.CharacterProfileHasBeenCreatedForCharacter(selectedChar.playerClass)) {

			playerInfoBox.SetActive(false);
			playerDescBox.SetActive(true);
			selectCharBtn.SetActive(false);
			createCharSetup.SetActive(true);
			Global.SetTutorialIsOn(true);

		} else {

			playerInfoBox.SetActive(true);
			playerDescBox.SetActive(false);
			selectCharBtn.SetActive(true);
			createCharSetup.SetActive(false);

			CharacterInformation selectedCharInfo = getPlayerProfileFromListByClass(selectedChar.playerClass);
			if (selectedCharInfo != null) {
				playerUsernameTxt.text = selectedCharInfo.characterUserName+" (Lv. "+selectedCharInfo.playerLevel+")";
				lvlTxt.text = "Lv: "+selectedCharInfo.playerLevel;
				// The bar gets the current XP and the level's total. For example, 300 XP with 200
				// still needed passes 300 and 500.
				playerXPBar.setXPBarFillValue(selectedCharInfo.playerXP, selectedCharInfo.getPlayerXPToNextLvl()+selectedCharInfo.playerXP);
				
				goldBalanceTxt.text = Extensions.GetDecimalStyleStringFromInt(selectedCharInfo.coinBalance);
				crystalBalanceTxt.text = Extensions.GetDecimalStyleStringFromInt(selectedCharInfo.crystalBalance);
				selectedIcon.setPlayerProfile(selectedCharInfo);
			} else {
				Debug.Log("Player file is null. This is BAD!. Our code said the profile is created."+selectedChar.playerClass);
			}
		}

		// TutOn and TutOff are looked up by name below this object; either may be absent and is
		// then skipped.
		Transform objTutOn = Extensions.SearchForChildInHeirarchy(this.transform, "TutOn");
		if (objTutOn != null) {
			objTutOn.gameObject.SetActive(Global.tutorialIsOn);
		}
		Transform objTutOff = Extensions.SearchForChildInHeirarchy(this.transform, "TutOff");
		if (objTutOff != null) {
			objTutOff.gameObject.SetActive(!Global.tutorialIsOn);
		}


	}

	/// <summary>
	/// Linear search that returns the first profile with the class, or null.
	/// </summary>
	CharacterInformation getPlayerProfileFromListByClass(GamePlayerClassType pClass) {
		foreach (CharacterInformation chInfo in playerProfilesList) {
			if (chInfo.playerClassType == pClass) {
				return chInfo;
			}
		}
		return null;
	}

	/// <summary>
	/// Wraps past the end: with four entries, index 3 moves to 0.
	/// </summary>
	public void displayNextCharacter() {

		selectedIndex ++;
		if (selectedIndex >= charactersList.Count) {
			selectedIndex = 0;
		}
		setCharacterOnDisplay(selectedIndex);
		activateCharacterPreviewAnimAfterDelay(0.1f);
	}

	/// <summary>
	/// Wraps below zero: with four entries, index 0 moves to 3.
	/// </summary>
	public void displayPrevCharacter() {

		selectedIndex --;
		if (selectedIndex < 0) {
			selectedIndex = charactersList.Count-1;
		}
		setCharacterOnDisplay(selectedIndex);
		activateCharacterPreviewAnimAfterDelay(0.1f);
	}

	/// <summary>
	/// Forces an equipment reload for the shown model, marks it loaded, animates it and redraws.
	/// Skipped when the selected entry has no model.
	/// </summary>
	public void refreshDisplayedPlayer() {
		if (selectedChar.character3dModel != null) {
			selectedChar.character3dModel.GetComponent<MainPlayerCharacter>().refreshPlayerEquipment();
			setHasLoadedEquipmentForPlayer();
			activateCharacterPreviewAnimAfterDelay(0.1f);
			refreshGUI();
		}
	}

	void setHasLoadedEquipmentForPlayer() {
		loadedEquipmentArray[(int)selectedChar.playerClass] = true;
	}

	bool getHasLoadedEquipmentForPlayer() {
		return loadedEquipmentArray[(int)selectedChar.playerClass];
	}

	/// <summary>
	/// The first stage is chosen only for a level 1 character with 0 XP while the tutorial is on;
	/// any other state loads HomeTown.
	/// </summary>
	public void enterGame() {
		Debug.Log("Entering game with "+Global.activeGamePlayerClassType);

		string gameSceneToLoad = "HomeTown";
		CharacterInformation activeChar = GameAccountManager.GetActiveCharacterInformation();

		if (activeChar.playerLevel == 1 && activeChar.playerXP == 0 && Global.tutorialIsOn) {
			gameSceneToLoad = "GameStage01";
			Debug.Log("New player will go straight into first stage");
		}

		loadGameScene(gameSceneToLoad);
		
	}

	/// <summary>
	/// Validates the typed name and creates and saves a profile for the selected class only when
	/// none exists. It then enters the game in either case.
	/// </summary>
	public void createCharacter() {
		string uName = nameInputField.text;
		// Accepted lengths are 5 to 20 characters inclusive. A 4-character name gets the
		// minimum-length message and a 21-character name the maximum-length one.
		if (string.IsNullOrEmpty(uName)) {
			msgBar.activateMessageBoxWithMsgAndDuration("Please enter a name for your player.", 3f);
			return;
		} else if (uName.Length < 5) {
			msgBar.activateMessageBoxWithMsgAndDuration("Player name must be at least 5 characters long.", 3f);
			return;
		} else if (uName.Length > 20) {
			msgBar.activateMessageBoxWithMsgAndDuration("Player name should be under 20 characters long.", 3f);
			return;
		}

		if (!GameAccountManager.CharacterProfileHasBeenCreatedForCharacter(selectedChar.playerClass)) {
			Debug.Log("No profile for this class. Creating a new one");

			// The new profile is saved on the device and sent to the server before enterGame looks
			// up the active character.
			CharacterInformation charInfoForCharacter = GameAccountManager.CreateCharacterProfileWithUserNameForCharacter(selectedChar.playerClass, uName);

			GameAccountManager.SavePlayerProfileToDevice(charInfoForCharacter);
			serverConnect.savePlayerProfileToServer(charInfoForCharacter);


		}
		enterGame();
	}




	/// <summary>
	/// Shows the loading screen if one is assigned, then starts the asynchronous load.
	/// </summary>
	public void loadGameScene(string sceneName) {

		if (loadingScreenObj != null) {
			loadingScreenObj.SetActive(true);
		}

		StartCoroutine(loadSceneCoroutine(sceneName));
	}

	IEnumerator loadSceneCoroutine(string sceneName) {
		LoadingScreenGUI loadingScreenScript = loadingScreenObj != null ? loadingScreenObj.GetComponent<LoadingScreenGUI>() : null;
		
		AsyncOperation asyncLoad = Application.LoadLevelAsync(sceneName);

		while (!asyncLoad.isDone) {

			if (loadingScreenScript != null) {
				// Progress is scaled so that 0.9 fills the bar; for example, progress 0.45 gives a
				// fill of 0.5.
				loadingScreenScript.setLoadingBarFillPercent(asyncLoad.progress/0.9f);
			}

			// Yields one frame per check, so the bar updates every frame until the load reports
			// done.
			yield return null;
		}
	}



	
	// Update is called once per frame
	void Update () {

		Vector2 mPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		mouseDeltaPos = mPos - mousePrevPos;
		mousePrevPos = mPos;

		// Touch and mouse input are reduced to one phase, position and delta so both share the
		// rotation code below. With two or more touches the phase stays Stationary and nothing
		// rotates.
		TouchPhase phase = TouchPhase.Stationary;
		Vector2 touchPosition = Vector2.zero;
		Vector2 deltaPos = mouseDeltaPos;
		float deltaTime = Time.unscaledDeltaTime;
		if (Input.touchCount == 1) {
			var t0 = Input.GetTouch(0);
			phase = t0.phase;
			touchPosition = t0.position;
			// A touch drag uses the touch's own delta; a mouse drag keeps the per-frame mouse
			// delta.
			deltaPos = t0.deltaPosition;
		}
		
		if (Input.touchCount == 0) {
			if ((bool)Input.GetMouseButtonDown(0)) {
				phase = TouchPhase.Began;
				touchPosition = Input.mousePosition;
			} else if (Input.GetMouseButton(0)) {
				phase = TouchPhase.Moved;
				touchPosition = Input.mousePosition;
			}
			// Checked after the press checks so that a release in the same frame as a press
			// reports Ended.
			if ((bool)Input.GetMouseButtonUp(0)) {
				phase = TouchPhase.Ended;
				touchPosition = Input.mousePosition;
			}
		}

		// Dragging turns the model against the horizontal motion: moving 12 pixels right lowers
		// its local y angle by 12 degrees. The x and z angles are kept.
		if (phase == TouchPhase.Moved) {
			selectedChar.character3dModel.transform.localRotation = Quaternion.Euler(new Vector3(
				selectedChar.character3dModel.transform.localRotation.eulerAngles.x, 
				selectedChar.character3dModel.transform.localRotation.eulerAngles.y-deltaPos.x, 
				selectedChar.character3dModel.transform.localRotation.eulerAngles.z
				));
		}
	}



	/// <summary>
	/// Clears completion of the two intro tutorials, forces storyline dialogs on, and switches the
	/// tutorial flag on.
	/// </summary>
	public void forceTutorialOn() {
		StorylineDialogManager.ForceDialogOnForTesting = true;

		Global.SetCompletedTutorial(false, "GameplayIntroTutorial");
		Global.SetCompletedTutorial(false, "HomeIntroTutorial");
		
		Global.SetTutorialIsOn (true);
	}

	public void switchTutorialOn(bool b) {
		Debug.Log("Setting tutorial "+b);
		Global.SetTutorialIsOn(b);
	}

	/// <summary>
	/// Makes sure the active character owns and wears every Novice-set equipment item of type Both
	/// allowed for its class, removes inventory slot 7, and saves. It then wipes all PlayerPrefs,
	/// deletes the class's profile file and the quest save, and redraws with the tutorial on.
	/// </summary>
	public void resetPlayerProgress() {

		Debug.Log("Deleted player progress for "+Global.activeGamePlayerClassType);

		CharacterInformation activeChar = GameAccountManager.GetActiveCharacterInformation();
		if (activeChar != null) {

			foreach (GameItem itm in GameItemManager.Instance.allGameItemsArray) {
				// Missing items are generated and added; items already owned are reused. Any of
				// them not yet equipped are equipped.
				if (itm.itemType == GameItemType.kGameItemTypeEquipment && itm.equipmentSetName.Equals("Novice") && itm.isAllowedToBeUsedByGamePlayerClassType(activeChar.playerClassType) && itm.itemEquipmentType == GameItemEquipmentType.kGameItemEquipmentTypeBoth) {
					GameItem charContainsWeaponInInventory = activeChar.searchInventoryArrayForItemName(InventoryArrayType.kInventoryArrayAllArrays, itm.itemName);
					if (charContainsWeaponInInventory == null) {
						charContainsWeaponInInventory = GameItemManager.Instance.generateNewItemFromItemName(itm.itemName);
						bool success = activeChar.addGameItemToInventoryWithSuccessResult(charContainsWeaponInInventory);
					}

					if (charContainsWeaponInInventory != null && !activeChar.isGameItemNameEquipped(charContainsWeaponInInventory.itemName)) {
						activeChar.equipItemInInventorySlotWithItemID(charContainsWeaponInInventory.itemID);
					}
				}
			}
			activeChar.removeItemFromInventorySlotNumber(7);

			activeChar.saveCharacterInformation();


		}

		// DeleteAll removes every PlayerPrefs key, including GraphicQualitySettingsGUI's
		// GameQuality value. That class then reseeds it from the current Unity quality level.
		PlayerPrefs.DeleteAll();
		// Re-applies the current active class through its setter after the wipe.
		Global.setActiveGamePlayerClassType(Global.activeGamePlayerClassType);
		
		string profileFolder = GameFileSaveManager.GetFilePathForPlayerProfile(Global.activeGamePlayerClassType);

		System.IO.File.Delete(profileFolder);

		// Iterates over a copy because removing from the list while enumerating the list itself
		// would throw.
		foreach (CharacterInformation chInfo in playerProfilesList.ToArray()) {
			if (chInfo.playerClassType == Global.activeGamePlayerClassType) {
				playerProfilesList.Remove(chInfo);
			}
		}


		switchTutorialOn(true);
		// Shows TutOn and hides TutOff, since the tutorial was just switched on.
		Transform objTutOn = Extensions.SearchForChildInHeirarchy(this.transform, "TutOn");
		objTutOn.gameObject.SetActive(Global.tutorialIsOn);
		Transform objTutOff = Extensions.SearchForChildInHeirarchy(this.transform, "TutOff");
		objTutOff.gameObject.SetActive(!Global.tutorialIsOn);


		if (GameManager.instance.questSystemControl != null) {
			GameManager.instance.questSystemControl.deleteQuestSave();
		}
		

		// refreshGUI runs before refreshDisplayedPlayer reloads the model's equipment and redraws
		// again.
		refreshGUI();
		refreshDisplayedPlayer();
	}

	public void switchPlayInTestMode(bool b) {
		Global.playInTestMode = b;
	}

	/// <summary>
	/// Gives the active character every item of the named equipment set that its class may use. If
	/// the selected class has no profile, one named Player_1 is created first.
	/// </summary>
	public void equipSetToActivePlayer(string setNme) {
		Debug.Log("set "+setNme);

		CharacterInformation activeChar = GameAccountManager.GetActiveCharacterInformation();
		if (!GameAccountManager.CharacterProfileHasBeenCreatedForCharacter(selectedChar.playerClass)) {
			Debug.Log("No profile for this class. Creating a new one");

			activeChar = GameAccountManager.CreateCharacterProfileWithUserNameForCharacter(selectedChar.playerClass, "Player_1");
			
			// Unlike in createCharacter, the new profile is added to playerProfilesList here, so
			// refreshGUI shows it right away.
			playerProfilesList.Add(activeChar);
			GameAccountManager.SavePlayerProfileToDevice(activeChar);
			serverConnect.savePlayerProfileToServer(activeChar);
		}

		foreach (GameItem itm in GameItemManager.Instance.allGameItemsArray) {
			if (itm.itemType == GameItemType.kGameItemTypeEquipment && itm.equipmentSetName.Equals(setNme) && itm.isAllowedToBeUsedByGamePlayerClassType(activeChar.playerClassType)) {
				Debug.Log("iterating set itm "+itm.itemID);

				GameItem charContainsItemInInventory = activeChar.searchInventoryArrayForItemName(InventoryArrayType.kInventoryArrayAllArrays, itm.itemName);
				if (charContainsItemInInventory == null) {
					charContainsItemInInventory = GameItemManager.Instance.generateNewItemFromItemName(itm.itemName);
					bool success = activeChar.addGameItemToInventoryWithSuccessResult(charContainsItemInInventory);
					Debug.Log("Added item to inventory with success "+success);
				}

				// Stays 0 when the item is already equipped, so such items take the failure log
				// branch. The character is saved after each successful equip.
				int equippedWithSuccessResult = 0;
				if (charContainsItemInInventory != null && !activeChar.isGameItemNameEquipped(charContainsItemInInventory.itemName)) {
					equippedWithSuccessResult = activeChar.equipItemInInventorySlotWithItemID(charContainsItemInInventory.itemID);
				}
				if (equippedWithSuccessResult > 0) {
					Debug.Log("Successfully equipped "+charContainsItemInInventory.itemID);
					activeChar.saveCharacterInformation();
				} else {
					Debug.Log("Failed to equip item "+charContainsItemInInventory.itemName);
				}
			}
		}

		refreshGUI();
		refreshDisplayedPlayer();
	}

}
