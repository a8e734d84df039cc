using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum GamePlayState { kGamePlayStateActive, kGamePlayStateInactive, kGamePlayStatePaused, kGamePlayStateCompleted };

public class MainGameScene : MonoBehaviour
{
	public static MainGameScene mainGameSceneInstance; // the instance of this

	public GamePlayState gamePlayState;

	public int _targetFPS { get; set; }
	public float gameTimeScale = 1.0f;

	public CharacterPrefabReferences characterPrefabRefs { get; set; } // holds info for the character prefab to use
	public PetCharacterPrefabReferences petsPrefabRefs { get; set; } // holds the pet prefab references: it is in this folder: Assets/GameElements/Prefabs/PrefabReferences
	public MonsterReferences monsterPrefabRefs { get; set; } // holds monster references: it is in this folder: Assets/GameElements/Prefabs/PrefabReferences
	public GeneralVFXReferences generalVFXPrefabRefs {get;set;}  // holds general visual reference for effects such as block object effect: it is in this folder: Assets/GameElements/Prefabs/PrefabReferences
	public GeneralSFXReferences generalSFXPrefabRefs { get; set; } // holds general sound effect references such as block object sound: it is in this folder: Assets/GameElements/Prefabs/PrefabReferences
    public SpriteAssetReferences spriteAssetsPrefabRefs { get; set; } // holds sprite asset references: it is in this folder: Assets/GameElements/Prefabs/PrefabReferences

	public PlayerCameraScript playerCamera { get; set; }
	public InGameGUIScript inGameLayer { get; set; }
    public MainMenuGUIScript mainMenuGUI { get; set; }
    [System.NonSerialized]
    public QuestSystemControl questControl;

    public MainPlayerCharacter player { get; set; }

    public GameObject loadingScreenObj;

    public GameObject monsterHolder { get; set; } // to hold our monsters when we add one in the stage...
    public List<Monster> enemyTeam { get; set; } // holds the list of Monster enemies
    public List<GamePlayer> playerTeam { get; set; }
    public List<AttackableObject> stageAttackableObjects { get; set; }
    public List<MonsterBattleTrap> monsterBattleTraps { get; set; }

    public List<string> enemiesKilledIDArray { get; set; } // holds the monsters with the monsterType as key

    [System.NonSerialized]
    public DMM.DMMap minimap; // minimap script

    private Vector3 movement;

    public bool playingInTestMode; // testing to view things in the gameplay
    public bool resetStoryDialog; // if set to true, the player controller will reset the story dialogs texts, etc.
    public bool muteAudio;

    [System.NonSerialized]
    public bool isPreparingScene; // true when game is still preparing the scene... wont show up the gui button and such

	protected virtual void Awake()
	{
        // vSync must be off for targetFrameRate to take effect.
        QualitySettings.vSyncCount = 0;
		_targetFPS = 60;
		Application.targetFrameRate = _targetFPS;
        // Physics steps at 60 per second to match the target frame rate, since joystick movement
        // runs in FixedUpdate.
        Time.fixedDeltaTime = 0.016666668f;

        Global.refreshGlobalVariables(); // just to make sure we refresh all Globals

        Debug.Log("MainGameScene was called with player class: " + Global.activeGamePlayerClassType);

		// The first instance wins; a later one leaves the static reference pointing at the earlier
		// scene object.
		if (mainGameSceneInstance == null) {
			mainGameSceneInstance = this;
		} // otherwise it already exists and does not need to be set

		inGameLayer = FindObjectOfType<InGameGUIScript> ();
		if (inGameLayer == null) {
			Debug.Log("No InGameLayer in this scene");
		} // otherwise found
        mainMenuGUI = FindObjectOfType<MainMenuGUIScript>();
        if (mainMenuGUI == null) {
            Debug.Log("No MainMenuGUI in this scene");
        } // otherwise found

        // A guest with no class chosen gets the mage so a character profile can still be created
        // and saved below.
        if (!LoginPro.Session.LoggedIn)
        {
            // We are not logged in... THIS IS IMPORTANT: check to make sure the player class type is not kPlayerClassTypeNone
            if (Global.activeGamePlayerClassType == GamePlayerClassType.kPlayerClassTypeNone)
            {
                // set to mage just to make a character for a guest
                Global.setActiveGamePlayerClassType(GamePlayerClassType.kPlayerClassMage);
            }

            // Also, we want to set a flag to indicate that the player is playing as a "guest"
            GameAccountManager.isPlayingAsGuest = true;
            
            // In this case, we just use the Username & Device ID to save our character stats... Thus, we need to create a new directory that matches this Username & Device ID
            // I want to make sure the path for this GuestCharacter exists, what shouldn't be.. but making sure anyway
            GameFileSaveManager.EnsureFolderPathExists(Application.persistentDataPath + GameFileSaveManager.GetSaveFolderForActiveAccount());
        }// otherwise he/she is logged into an account that was tied to one of our 3 characters... we want that character the player was playing last
        
        // we need to make sure we create the start character info for this guest player so he/she can have stats for the rest of the story!
        if (!GameAccountManager.CharacterProfileHasBeenCreatedForCharacter(Global.activeGamePlayerClassType))
        {
            Debug.Log("Character info was not yet created. Creating one now for: " + Global.activeGamePlayerClassType);
            CharacterInformation newChar = new CharacterInformation(Global.activeGamePlayerClassType, "DemoCharacter_123");
            newChar.saveCharacterInformation();
        } // otherwise the player character info was already created...

        GameObject cameraObj = GameObject.FindGameObjectWithTag ("MainCamera");
		playerCamera = cameraObj.GetComponent<PlayerCameraScript> ();

        GameObject prefabsManagerHolder = GameObject.Find("PrefabReferences"); // holds all our prefabs and references so we can instantiate them...
		if (prefabsManagerHolder) {
			characterPrefabRefs = prefabsManagerHolder.GetComponent<CharacterPrefabReferences>();
			petsPrefabRefs = prefabsManagerHolder.GetComponent<PetCharacterPrefabReferences>();
			monsterPrefabRefs = prefabsManagerHolder.GetComponent<MonsterReferences>();
			generalVFXPrefabRefs = prefabsManagerHolder.GetComponent<GeneralVFXReferences>();
			generalSFXPrefabRefs = prefabsManagerHolder.GetComponent<GeneralSFXReferences>();
            spriteAssetsPrefabRefs = prefabsManagerHolder.GetComponent<SpriteAssetReferences>();
		} else {
			Debug.Log("PrefabReferences object is not in scene. Make sure to add it");
		}

        monsterHolder = GameObject.Find ("MonsterHolderNode"); // the node or gameObject that holds the monsters in the scene
        GameObject questSystemObj = GameObject.FindWithTag("QuestSystem");
        if (questSystemObj != null)
        {
            questControl = questSystemObj.GetComponent<QuestSystemControl>(); // holds the QuestSystem control script
        } // otherwise this stage does not have quests..

        minimap = FindObjectOfType<DMM.DMMap>(); // not attached to this node, have it in scene

        enemyTeam = new List<Monster>();
        playerTeam = new List<GamePlayer>();
        stageAttackableObjects = new List<AttackableObject>();
        monsterBattleTraps = new List<MonsterBattleTrap>();
        enemiesKilledIDArray = new List<string>();

        // Must run after the prefab references and the team lists are set, since it instantiates
        // from characterPrefabRefs and adds the hero to playerTeam.
        addCharacter();

        // Throws if PrefabReferences was not found, as generalSFXPrefabRefs stays null.
        Instantiate(generalSFXPrefabRefs.audioListener);
        GameObject audioController = GameObject.FindGameObjectWithTag("GlobalAudioCTRL");
        if (!audioController) {
            audioController = Instantiate(generalSFXPrefabRefs.globalAudioController);
        } // otherwise game has some sound controller in scene... no need to load one

        isPreparingScene = true; // is still preparing the scene... fades in when ready
	}

    protected virtual void Start()
    {
        // Pets spawn after a short delay rather than in Awake, where the hero is only just found
        // or created and may not yet be placed.
        StartCoroutine(Extensions.DelayWithDurationAndCallback(0.1f, delegate () {
            refreshPlayerPets();
        }));
    }
    protected virtual void OnDestroy()
    {
        // Clears the static reference only if it points at this instance.
        if (mainGameSceneInstance == this) {
            mainGameSceneInstance = null;
        } // just clear instance
    }	
	
    // only function we have in here is to load the next scenes
    public void loadGameScene(string sceneName)
    {
        if (inGameLayer != null)
        {
            inGameLayer.loadingScreenGUI.SetActive(true);
        } // otherwise it should not happen
        else if (loadingScreenObj != null)
        {
            loadingScreenObj.SetActive(true);
        } // otherwise we are in main menu...

        StartCoroutine(loadSceneCoroutine(sceneName));
    }

    // load the scene coroutine... show oin the loading screen while loading the level
    private IEnumerator loadSceneCoroutine(string sceneName)
    {
        LoadingScreenGUI loadingScreenScript = null;
        if (inGameLayer != null)
        {
            loadingScreenScript = inGameLayer.loadingScreenGUI.GetComponent<LoadingScreenGUI>();
        } // otherwise it should not happen
        else if (loadingScreenObj != null)
        {
            loadingScreenScript = loadingScreenObj.GetComponent<LoadingScreenGUI>();
        } // otherwise we are in main menu...
        
        // loadingScreenScript stays null when neither the in-game layer nor loadingScreenObj
        // exists, and the loop below then only waits.
        AsyncOperation asyncLoad = Application.LoadLevelAsync(sceneName);

        while (!asyncLoad.isDone)
        {
            // AsyncOperation.progress stops at 0.9 until the scene activates, so dividing by 0.9
            // maps that point to a full bar; progress 0.45 fills to 0.5.
            if (loadingScreenScript != null)
            {
                loadingScreenScript.setLoadingBarFillPercent(asyncLoad.progress / 0.9f);
            }
            yield return null; // wait for next frame
        }
    }

    // change gamePlayState on or off, when gameState is paused or not running
    // important... it is virtual
    public virtual void setActiveGamePlay(bool gamePlayOn, bool joystickOn, bool playerAtkOn)
    {
        foreach (GamePlayer gamePlayer in playerTeam)
        {
            // Only PetGamePlayer members are switched between chasing enemies and inactive; the
            // hero is untouched here.
            if (gamePlayer is PetGamePlayer) {
                PetGamePlayer currPet = (PetGamePlayer)gamePlayer;
                currPet.petPlayerState = gamePlayOn ? PetPlayerState.kPetStateChaseEnemies : PetPlayerState.kPetStateInactive;
            } // otherwise young core pet and no need for care
        }
        
        gamePlayState = gamePlayOn ? GamePlayState.kGamePlayStateActive : GamePlayState.kGamePlayStateInactive;
    }

    public void addGUIObjectToCanvas(GameObject guiObj)
    {
        if (inGameLayer != null)
        {
            guiObj.transform.SetParent(inGameLayer.gameSceneGUIElementsHolder.transform, false);
        }
        else if (mainMenuGUI != null)
        {
            guiObj.transform.SetParent(mainMenuGUI.gameSceneGUIElementsHolder.transform, false);
        }
        // Moves the popup to the front of the holder's child list.
        guiObj.transform.SetAsFirstSibling(); // want the pop up show up first so we dont interact with it evertime
    }

    public void activateGUIConfirmationPopUpBox(bool activate, string headerMsg, string bodyMsg, System.Action<bool> callBk)
    {
        // With an in-game layer present this does nothing, whatever the arguments.
        if (inGameLayer != null)
        {
        } // otherwise, we are in main menu
        else if (mainMenuGUI != null)
        {
            // we wont deactivate popup box here... menu will close it itself
            if (activate)
            {
                if (callBk != null)
                {
                    mainMenuGUI.showPopupMsgBoxWithCallback(headerMsg, bodyMsg, callBk);
                }
                else
                {
                    mainMenuGUI.showPopupMsgBox(headerMsg, bodyMsg);
                }
            }
            else
            {
                mainMenuGUI.messagePopup.closeBox();
            }
        } // otherwise, nothing to do here
    }

    // adds a gameplayCharacter 
    void addCharacter()
    {
        Debug.Log("Adding character to gamescene " + Global.activeGamePlayerClassType);

		GameObject playerObj = GameObject.FindWithTag ("Player");
		if (playerObj == null) {
			playerObj = (GameObject)Instantiate (characterPrefabRefs.getPrefabForGamePlayerClassType (Global.activeGamePlayerClassType));
		}
		player = playerObj.GetComponent<MainPlayerCharacter> ();
        playerTeam.Add(player as GamePlayer);
    }

    // free or destroy a pet for this player...
    public void refreshPlayerPets()
    {
        // DEBUG: all pets player owns...
        foreach (string petID in player.characterInfoSave.allOwnedPetIDs) {
            Debug.Log("Active character owns pet: " + petID); 
        }

        int petSlotCounter = 0;
        // Equipped pet slots are numbered 1 and 2; slot 0 is never read.
        for (int i = 1; i <= 2; ++i)
        {
            petSlotCounter++;

            PetCharacterProfile petProfile = player.characterInfoSave.getEquippedPetFromSlot(i);
            if (petProfile != null) {
                // make sure only one of this pet is in game
                bool petInGame = false;
                // A pet already in playerTeam under the same name is not spawned again, so calling
                // this repeatedly adds no duplicates.
                foreach (GamePlayer currPlayer in playerTeam)
                {
                    if (currPlayer.playerName.Equals(petProfile.petName))
                    {
                        petInGame = true;
                    }
                }

                if (!petInGame)
                {
                    // add a pet profile to the player
                    // we wont free the pet, let the pet itself clean up
                    float petLocYRot = (player.transform.localRotation.eulerAngles.y + 90.0f) * Mathf.Deg2Rad;
                    if (petSlotCounter == 2)
                    {
                        // Negating the angle mirrors the second slot's pet to the opposite side of
                        // the hero from the first.
                        petLocYRot = -petLocYRot;
                    } // we do this to set the other pet on the other side of the player
                    float distFromPlayer = Extensions.GetRandomFloatBetween(1.0f, 2.0f);
                    
                    // we put a pet to the side of the player out of sight and last in the list
                    Vector3 petSpawnPos = new Vector3(player.transform.position.x + Mathf.Sin(petLocYRot) * distFromPlayer,
                        0, player.transform.position.z + Mathf.Cos(petLocYRot) * distFromPlayer);
                    
                    // add a pet to the player and add it to the playerTeam
                    GameObject petObj = (GameObject)Instantiate(petsPrefabRefs.getPrefabForPetName(petProfile.petName));
                    PetGamePlayer petRef = petObj.GetComponent<PetGamePlayer>();
                    petRef.setPetProfile(petProfile);
                    playerTeam.Add(petRef);
                    petRef.spawnGamePlayerAtLocation(petSpawnPos.x, petSpawnPos.z);
                    petRef.transform.rotation = player.transform.rotation; // face player
                }
            }
        }

        // now we need to remove the current pets out of the game... but only if they are not equipped anymore
        foreach (GamePlayer gPlayer in playerTeam.ToArray())
        {
            if (gPlayer is PetGamePlayer)
            {
                // check to see if this pet is actually mounted on the player
                PetGamePlayer petRef = (PetGamePlayer)gPlayer;
                if (!player.characterInfoSave.isPetEquipped(petRef.petProfile.petUniqueID))
                {
                    Debug.Log("Pet " + petRef.playerName + " in game is not equipped to player anymore... removing from game.");

                    playerTeam.Remove(petRef); // we dont want other objects taking refecences
                    Destroy(petRef.gameObject);
                }
                // otherwise pet is equipped... no need to capture it
            }
        }
    }

    // Get a pet in game with player name?
    public PetCharacterProfile getPetInSlotNumber(int slotNum)
    {
        PetCharacterProfile petProfileRef = player.characterInfoSave.getEquippedPetFromSlot(slotNum);
        return petProfileRef;
    }

	//Returns a number of active pets for gameplay. DOES NOT CHECK STORE!!! Only things that are equipped.
	public int getNumberOfActivePetsForPlayer()
	{
		int petNo = 0;
		for (int i = 1; i <= 2; ++i)
		{
			PetCharacterProfile reference = player.characterInfoSave.getEquippedPetFromSlot(i);
			
			if (reference != null)
			{
				petNo++;
			}
		}
		Debug.Log("Pet count is " + petNo);
		return petNo;
	}

    public GameDifficultyMode getStageDifficultyMode()
    {
        GameDifficultyMode diffMode = GameDifficultyMode.kGameDifficultyModeNormal;
        // The difficulty is stored per class, keyed by the class's enum number; with no key it is
        // normal.
        string prefKey = "GameDifficultyModeForPlayer" + (int)Global.activeGamePlayerClassType;
        if (PlayerPrefs.HasKey(prefKey))
        {
            diffMode = (GameDifficultyMode)PlayerPrefs.GetInt(prefKey);
        }
        return diffMode;
    }

    void movePlayerFromJoystick()
    {
        if (!player.isAllowedToRun())
        {
            return; // cannot move...
        }

        // we check game state times and if player is allowed to run in the game
        if (gamePlayState == GamePlayState.kGamePlayStateInactive || gamePlayState == GamePlayState.kGamePlayStatePaused)
        {
            return; // only move if it is active
        }

        movement = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), 0, CnControls.CnInputManager.GetAxis("Vertical"));
        if (movement.x != 0 || movement.z != 0) {
            // moving on x or y
            float moveSpeed = player.movementSpeed;
            // Normalizing keeps diagonal input as fast as straight input; speed is scaled by
            // deltaTime per physics step.
            movement = movement.normalized * Time.deltaTime * moveSpeed;
            player.physicsCharacterController.Move(movement);

            // get angle
            float rotAngle = (Mathf.Rad2Deg * Mathf.Atan2(movement.x, movement.z)) + 360;
            if (rotAngle > 360)
            {
                rotAngle -= 360;
            } // over angle... need to fix

            // A rotation of angle a about the Y axis is the quaternion (0, sin(a/2), 0, cos(a/2));
            // for 90 degrees that is about (0, 0.707, 0, 0.707).
            float quatX = Mathf.Sin(Mathf.Deg2Rad * (rotAngle / 2));
            float quatW = Mathf.Cos(Mathf.Deg2Rad * (rotAngle / 2));
            player.transform.rotation = new Quaternion(0, quatX, 0, quatW);

            if (player.currentPlayerState != PlayerState.kPlayerStateRunning)
            {
                player.currentPlayerState = PlayerState.kPlayerStateRunning;
            }
        }
        else {
            // not moving...
            if (player.currentPlayerState == PlayerState.kPlayerStateReturningToIdlePoseAfterAnim ||
                player.currentPlayerState == PlayerState.kPlayerStateWaitingAtkComboContinuation)
            {
                // do nothing... player will return to this on their own time
            }
            else
            {
                if (player.currentPlayerState != PlayerState.kPlayerStateIdle)
                {
                    player.currentPlayerState = PlayerState.kPlayerStateIdle; // return to idle
                }
            }
        }
    }

    // gets all the game objects into a list
    public List<GamePlayer> getAllGamePlayersByGroup(GamePlayerTargetGroup targetGroup)
    {
        List<GamePlayer> reList = new List<GamePlayer>();
        // kTargetAllPlayers includes every group: enemies, stage attackables, traps and heroes.
        if (targetGroup == GamePlayerTargetGroup.kTargetAllEnemy || targetGroup == GamePlayerTargetGroup.kTargetAllPlayers)
        {
            // make a copy so we dont get the runtime error... new list each time?
            foreach (Monster monRef in enemyTeam.ToArray())
            {
                reList.Add(monRef);
            }

            foreach (GamePlayer attackableRef in stageAttackableObjects.ToArray())
            {
                reList.Add(attackableRef);
            }
        }

        if (targetGroup == GamePlayerTargetGroup.kTargetMonsterBattleTraps || targetGroup == GamePlayerTargetGroup.kTargetAllPlayers)
        {
            // make a copy so we dont get the runtime error... new list each time?
            foreach (MonsterBattleTrap trapRef in monsterBattleTraps.ToArray())
            {
                reList.Add(trapRef);
            }
        }

        if (targetGroup == GamePlayerTargetGroup.kTargetHeroes || targetGroup == GamePlayerTargetGroup.kTargetAllPlayers)
        {
            // make a copy so we dont get the runtime error... new list each time?
            foreach (GamePlayer plyrRef in playerTeam.ToArray())
            {
                reList.Add(plyrRef);
            }
        }
        
        return reList;
    }

    public float getGroundHeightFromXZLoc(float x, float z) {
        float startRayFromHeight = 50.0f;
        Vector3 heightRayFrom = new Vector3(x, startRayFromHeight, z);
        Vector3 heightRayDir = Vector3.down;
        RaycastHit rayHit;
        Ray shootRay = new Ray(heightRayFrom, heightRayDir);
        int layerMask = Global.COL_GROUND_LAYER_MASK;

        // one way to help the monster get to the right position... raycast down the ground to find actual Y level to perch the monster on
        if (Physics.Raycast(shootRay, out rayHit, startRayFromHeight * 2.0f, layerMask))
        {
            // our worldPosition is that of the point, plus our length of the object out of the floor
            return (rayHit.point.y + 0.05f); // adding small offset so the monster isnt semi-stuck in the ground at spawn
        } // otherwise, we didnt hit... 
        // With no ground hit the height is 0, not the query's own Y.
        return 0;
    }

    public float getGroundHeightFromLocation(Vector3 loc)
    {
        return getGroundHeightFromXZLoc(loc.x, loc.z);
    }

    // Activates a spawn gameObject when monster is spawned
    public void activateMonsterSpawnVFXAtLocation(Vector3 loc)
    {
        // we instantiate a monster spawning vfx and then set its position and destroy after animation has finished
        GameObject monsterSpawnVFXSystemObj = (GameObject)Instantiate(generalVFXPrefabRefs.monsterSpawnVFX);
        monsterSpawnVFXSystemObj.transform.position = new Vector3(loc.x, getGroundHeightFromXZLoc(loc.x, loc.z), loc.z);
    }

    // Activates a spawn gameObject when boss monster is spawned
    public void activateMonsterBossSpawnVFXAtLocation(Vector3 loc)
    {
        // we instantiate a monster spawning vfx and then set its position and destroy after animation has finished
        GameObject monsterSpawnVFXSystemObj = (GameObject)Instantiate(generalVFXPrefabRefs.bossSpawnVFX);
        monsterSpawnVFXSystemObj.transform.position = new Vector3(loc.x, getGroundHeightFromXZLoc(loc.x, loc.z), loc.z);
    }

    // Checks if this area is clear that it can be traversed... for our servant and other moving functions
    public bool checkAreaBetweenVectorsIsClear(Vector3 sLoc, Vector3 eLoc, int layerMask)
    {
        Vector3 heightRayFrom = sLoc;
        Vector3 heightRayTo = eLoc - sLoc;
        float heightRayDistance = heightRayTo.magnitude;
        heightRayTo = heightRayTo.normalized;
        RaycastHit rayHit;
        Ray shootRay = new Ray(heightRayFrom, heightRayTo);

        // cast a ray from the start to the end location to see if anything is in the way
        if (Physics.Raycast(shootRay, out rayHit, heightRayDistance, layerMask))
        {
            // we hit something
            return false; // is not clear
        } // otherwise, we didnt hit... 
        return true; // it is clear
    }

    public virtual void monsterWasKilled(Monster mon)
    {

    }

    public virtual void playerWasKilled()
    {
    }

    // on fixed update.... our movement
    private void FixedUpdate()
    {
        // Move the player from player's joystick if this is device or on editor
        movePlayerFromJoystick();
    }

	protected virtual void Update()
	{
		// Reapplies frame rate and time scale each frame so changes to _targetFPS or gameTimeScale
		// take effect.
		if (Application.targetFrameRate != _targetFPS) {
			Application.targetFrameRate = _targetFPS;
		}

		if(Time.timeScale != gameTimeScale)
		{
			Time.timeScale = gameTimeScale;
		}

        // control when we turn off the loading if we are doing a stage
        if (isPreparingScene)
        {
            bool hasFinishedPreparing = true;
            
            // The scene counts as prepared once the hero reports ready; the flag then stays false.
            if (!player.gamePlayerIsReady)
            {
                hasFinishedPreparing = false;
            }
            isPreparingScene = !hasFinishedPreparing; // turn off if already prepared
        }

        // The return after pausing or unpausing skips the rest of this frame's Update.
        if (muteAudio && !AudioController.IsMusicPaused())
        {
            AudioController.PauseAll(0.1f);
            return;
        }

        if (!muteAudio && AudioController.IsMusicPaused()){
            AudioController.UnpauseAll(0.1f);
            return;
        }
    }
}
