/*
 * Connects the Quest Machine library to the rest of the game. It listens on Quest Machine's
 * MessageSystem for quest state changes, abandoned quests, journal show and hide requests and
 * portal requests, and it turns monster deaths into kill messages. It also shows notifications,
 * spawns travel portals, grants quest rewards and drives quest saving through an auto-saver. Each
 * scene load, or the scene already active at Start, starts a coroutine that waits until Update
 * sets preparedForScene, which each scene unload clears. That coroutine then clears the journal in
 * CharacterSelect or, once per session, loads saved quests in HomeTown. questsAreLoadedFromSave
 * decides whether saving is allowed, and refreshQuests rebinds the journal, UI and quest givers
 * whenever they may have changed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.QuestMachine;
using PixelCrushers;
using UnityEngine.EventSystems;

using UnityEngine.SceneManagement;

public class QuestSystemControl : MonoBehaviour, IMessageHandler
{
	/// <summary>
	/// Moved offscreen by enableQuestGUI rather than disabled; each entry is matched by index to
	/// originalObjPositions.
	/// </summary>
	public GameObject[] objectsToHide;
	public GameObject questHUDObj;

	private Vector3 questHudOrigPos;
	/// <summary>
	/// Filled in Start in the same order as objectsToHide; while empty, enableQuestGUI moves
	/// nothing.
	/// </summary>
	private List<Vector3> originalObjPositions = new List<Vector3>();

	public NotificationMsgBar notificationUI;
	public GameObject questTravelPortalPrefab;

	public List<QuestMaker_MasterTemplate> customQuests;


	private QuestMachineConfiguration questMachineConfig;

	public QuestJournalGUI questJournalGUI;
	public QuestJournal playerJournal;
	private MainPlayerCharacter targetPlayer;
	private MainGameScene gameScene;

	public GameObject questSaveSystemPrefab;

	[System.NonSerialized]
	public DawnbladeAutoSaver autoSaver;

	/// <summary>
	/// Gates saving: saveQuestProgressForActivePlayer only saves while this is true, and its value
	/// is copied into autoSaver.allowedToSave. It becomes true after the delayed HomeTown load and
	/// false again in deleteActivePlayerJournal.
	/// </summary>
	public bool questsAreLoadedFromSave;

	private void Awake()
	{
		if (autoSaver == null)
		{
			// Awake runs before Update, so the auto-saver exists before any scene setup coroutine
			// gets past its wait.
			var autoSaverObj = Instantiate(questSaveSystemPrefab);
			autoSaver = autoSaverObj.GetComponent<DawnbladeAutoSaver>();

		}
	}


	// Use this for initialization
	void Start()
	{

		if(Global.debug) { Debug.Log("QuestSystemControl Start was called"); }
		questMachineConfig = this.GetComponent<QuestMachineConfiguration>();

		// World positions captured once here are what enableQuestGUI(true) and showQuestHUD(true)
		// restore.
		foreach (GameObject guiToAlign in objectsToHide) { originalObjPositions.Add(guiToAlign.transform.position); }
		questHudOrigPos = questHUDObj.transform.position;
		// Made during its first scene's sceneLoaded, it missed that call: set that scene up too.
		StartCoroutine(setupQuestSystemForScene(SceneManager.GetActiveScene()));

	}

	void OnEnable()
	{
		// Each handler added here is removed in OnDisable, so re-enabling does not register it
		// twice.
		GamePlayerEventManager.Instance.gamePlayerDeathEvents += Event_GamePlayerKill;
		ListenForMessages();
		// Only scenes loaded after this subscription raise sceneLoaded; Start handles the scene
		// that is already active.
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded;
		UnityEngine.SceneManagement.SceneManager.sceneUnloaded += OnSceneUnloaded;
	}

	private void OnDisable()
	{
		GamePlayerEventManager.Instance.gamePlayerDeathEvents -= Event_GamePlayerKill;
		MessageSystem.RemoveListener(this);
		UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;
		SceneManager.sceneUnloaded -= OnSceneUnloaded;
	}

	void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, LoadSceneMode mode)
	{
		Debug.Log("QuestSystemControl: New level was loaded " + scene.name);
		StartCoroutine(setupQuestSystemForScene(scene));
	}

	void OnSceneUnloaded(UnityEngine.SceneManagement.Scene scene)
	{
		// Clearing the flag makes the next setup coroutine wait until Update runs again, at least
		// one frame into the new scene.
		preparedForScene = false;
	}

	IEnumerator setupQuestSystemForScene(UnityEngine.SceneManagement.Scene scene)
	{
		// Update sets preparedForScene on its next frame, so this wait lasts at least until then.
		yield return new WaitUntil(canSetupScene);
		Debug.Log("Wated until scene prepared");
		if (scene.name.Equals("CharacterSelect"))
		{
			Debug.Log("Entered CharacterSelect scene. Deleting player journal");
			// Passing true asks the auto-saver to save before the journal is destroyed and loading
			// is reset.
			deleteActivePlayerJournal(true);
		}
		else if (questsAreLoadedFromSave == false && scene.name.Equals("HomeTown"))
		{
			Debug.Log("OnSceneLoaded: No player journal exists. Loading it soon.");
			// The flag is false here, so saving stays disabled while the delayed load is pending.
			autoSaver.allowedToSave = questsAreLoadedFromSave;

			// The order matters: refreshQuests binds the player's journal, then the save is loaded
			// into it, then the flag and saving are switched on. The flag stays true until
			// CharacterSelect resets it, so later HomeTown loads skip this branch.
			StartCoroutine(Extensions.DelayWithDurationAndCallback(1, () =>
			{
				Debug.Log("OnSceneLoaded: Loading quests from save and refreshing now..");
				refreshQuests();
				autoSaver.loadQuestSave();
				this.questsAreLoadedFromSave = true;
				autoSaver.allowedToSave = questsAreLoadedFromSave;
			}));

		}
		yield return null;
	}

	/// <summary>
	/// Rebuilt by refreshQuests; OnMessage and questAccepted search it by id to find where a portal
	/// should spawn, so it stays stale until the next refresh.
	/// </summary>
	List<QuestGiver> questGivers = new List<QuestGiver>();




	/*
	 refreshQuests resolves issues with the journal ui delegates returning null because it's
	 changed between scenes. Must be refreshed when changes occur.

	 refreshQuests also adds the quests for quest givers. 
		 */
	public void refreshQuests()
	{
		Debug.Log("QuestSystemControl: Refresh Quests was called");

		// Without a MainGameScene instance, the stored scene, player and journal are kept, but
		// quest givers are still refreshed below.
		if (MainGameScene.mainGameSceneInstance != null)
		{
			gameScene = MainGameScene.mainGameSceneInstance;
			targetPlayer = MainGameScene.mainGameSceneInstance.player;
			playerJournal = getQuestJournalForActivePlayer();
			if (playerJournal != null)
			{
				playerJournal.questJournalUI = questJournalGUI;
			}
			else
			{
				Debug.Log("Journal is null in refresh");
			}
		}

		questGivers.Clear();
		// FindObjectsOfType finds only active objects, so inactive givers are left out of the
		// list.
		questGivers.AddRange(FindObjectsOfType<QuestGiver>());

		foreach (QuestGiver questGiver in questGivers)
		{
			Debug.Log("Found quest giver: "+ questGiver.displayName.value);
			var dailiesManager = questGiver.gameObject.GetComponent<DailyQuestsManager>();
			if (dailiesManager != null)
			{
				// Runs for every giver that has a DailyQuestsManager, on every refresh.
				dailiesManager.addDailyQuests();
			}

		}

		// Replays a Cleared Stage message for each stage already completed, so quests listening
		// now receive them.
		refreshOfferQuests();
	}

	void refreshOfferQuests()
	{
		CharacterInformation character = ActiveCharacter.getActiveCharacterInformation();

		// Only completion on Normal difficulty counts; the active character is used without a null
		// check.
		foreach(GameStageInfo stage in GameStageInfoManager.Instance.allGameStages)
		{
			if (character.hasPlayerCompletedGameStage(stage.stageID, GameDifficultyMode.kGameDifficultyModeNormal))
			{
				MessageSystem.SendMessage(this, "Cleared Stage", stage.stageID);
			}
		}

	}

	void ListenForMessages()
	{
		// An empty parameter registers for these messages whatever parameter they carry.
		MessageSystem.AddListener(this, "Activate Quest Travel Portal", string.Empty);
		MessageSystem.AddListener(this, "ShowQuestJournalGUI", string.Empty);
		MessageSystem.AddListener(this, "Quest Abandoned", string.Empty);
		MessageSystem.AddListener(this, "Set Indicator State", string.Empty);

		// This listener is added a quarter second later, so quest state changes sent before then
		// do not reach OnMessage.
		StartCoroutine(Extensions.DelayWithDurationAndCallback(0.25f, () =>
		{
			MessageSystem.AddListener(this, "Quest State Changed", string.Empty);
		}));

	}

	public void OnMessage(MessageArgs messageArgs)
	{
		// The checks below are separate ifs, and each one tests the same message text on its own.
		string msg = messageArgs.message;

		if (msg == "ShowQuestJournalGUI")
		{
			// Any parameter other than exactly "Show" hides the journal.
			bool activate = messageArgs.parameter == "Show";
			showQuestJournal(activate);
		}

		if (msg == "Quest Abandoned")
		{
			if (Global.debug) { Debug.Log("Quest abandoned message received!!"); }
			string questId = messageArgs.parameter;
			Quest quest = QuestMachine.GetQuestInstance(questId);
			// The quest is looked up by the id in the parameter and used without a null check.
			string message = "Quest Abandoned: <color=#FFD731FF>" + quest.title.value + "</color>";
			notificationUI.activateMessageBoxWithMsgAndDuration(message, 2.0f);
		}

		if (msg == "Activate Quest Travel Portal")
		{
			// The sender is cast with as, so a sender that is not a string becomes null.
			string senderId = messageArgs.sender as string;

			string stageIdStr = messageArgs.parameter;

			if (Global.debug) { Debug.Log("Quest portal open from sender " + senderId + " for stage ID " + stageIdStr); }
			QuestGiver questGiver = null;
			// If several givers share an id, the last match wins; with no match, a null anchor is
			// passed and openTravelPortalForQuest logs and returns.
			foreach (QuestGiver g in questGivers)
			{
				if (senderId.Equals(g.id.value))
				{
					questGiver = g;
				}
			}
			openTravelPortalForQuest(questGiver != null ? questGiver.gameObject : null, stageIdStr);
		}
		if (msg == "Quest State Changed")
		{
			string questID = messageArgs.parameter;
			// values is an object array: index 0 holds a StringField and index 1 holds the state.
			StringField field = (StringField)((object[])messageArgs.values)[0];
			QuestNodeState state = (QuestNodeState)((object[])messageArgs.values)[1];
			QuestState qstate = (QuestState)((object[])messageArgs.values)[1];
			Quest quest = QuestMachine.GetQuestInstance(questID);
			if (quest != null)
			{
				// Only a null field is acted on, and then only the Successful and Active states;
				// all other states are ignored.
				if (field == null)
				{
					switch (qstate)
					{
						case (QuestState.Successful):
							questCompleted(quest);
							break;
						case (QuestState.Active):
							questAccepted(quest);
							break;
					}
				}
			}
		}
	}

	private void Event_GamePlayerKill(object sender, System.EventArgs ea)
	{
		GamePlayer killer = (GamePlayer)sender;
		// Only senders that are Monster produce messages. For example, a normal "Slime" sends
		// KilledMonster:Slime and KilledMonster:Any. A boss "Dragon" sends KilledBoss with
		// "Dragon", KilledBoss with "Any", then KilledMonster:Any.
		if (killer is Monster)
		{
			Monster monster = (Monster)killer;
			string monsterName = monster.playerName;

			if (!monster.monsterIsBoss)
			{
				MessageSystem.SendCompositeMessage(this, "KilledMonster:" + monsterName);
			}
			else
			{
				MessageSystem.SendMessage(this, "KilledBoss", monsterName);
				MessageSystem.SendMessage(this, "KilledBoss", "Any");
			}

			MessageSystem.SendCompositeMessage(this, "KilledMonster:Any");

			if (Global.debug) { Debug.Log("Killed monster " + monsterName + ". Sending this message to quest system"); }
		}
	}

	public void saveQuestProgressForActivePlayer()
	{
		// Saving before the load completes is refused and only logged.
		if (questsAreLoadedFromSave)
		{
			if (autoSaver != null)
			{
				autoSaver.saveQuests();
			}
		} else
		{
			Debug.Log("WARNING - CANNOT SAVE AS QUESTS ARENT LOADED FROM SAVE YET. Will result in empty override");
		}
	}

	/*
     Retrieve the quest journal attached to the player
     */
	public QuestJournal getQuestJournalForActivePlayer()
	{
		// Looks up the player from the scene if it is not cached yet and caches it for later
		// calls.
		if (targetPlayer == null)
		{
			Debug.Log("Cannot get quest journal because targetPlayer is null. Attempting to get");

			if (MainGameScene.mainGameSceneInstance != null)
			{
				targetPlayer = MainGameScene.mainGameSceneInstance.player;
			}

			if (targetPlayer == null)
			{
				Debug.Log("Could not get.. Returning Null");
				return null;
			}
		}

		// The journal is the QuestJournal component on the player's active journal object; without
		// that object the result is null.
		if (targetPlayer.activeQuestJournalObj != null)
		{
			QuestJournal playerJournal = targetPlayer.activeQuestJournalObj.GetComponent<QuestJournal>();
			return playerJournal;
		}
		return null;
	}

	public bool hasQuestJournalForActivePlayer()
	{
		bool returnVal = false;
		// Checks only the stored journal and does not fetch it again, so it is false until
		// refreshQuests or showQuestJournal has set playerJournal.
		if (playerJournal != null)
		{
			if (playerJournal.gameObject.activeInHierarchy)
			{
				returnVal = true;
			}
		}
		return returnVal;
	}



	/*
	function for deleting the active player journal. Meant to be used when starting a new session from character select or new game because the
	player journal has to be changed when the active player profile is changed. This ensures that a new journal is not instantiated
	over an existing journal.
	 */
	public void deleteActivePlayerJournal(bool saveBeforeDelete)
	{
		Debug.Log("Deleting active player journal");
		if (saveBeforeDelete && autoSaver != null)
		{
			autoSaver.saveQuests();
		}

		if (playerJournal != null)
		{
			// Destroy takes effect at the end of the frame, but the field is cleared at once so no
			// caller keeps using the old journal.
			Destroy(playerJournal.gameObject);
			playerJournal = null;
		}
		// Resetting the flag turns saving off and lets the next HomeTown load restore quests
		// again.
		questsAreLoadedFromSave = false;


		if (autoSaver != null)
		{
			autoSaver.allowedToSave = questsAreLoadedFromSave;
		}
	}

	public void saveQuestsInSaveSlot(int slot)
	{
		Debug.Log("Saving quest to slot " + slot);
		// The refresh afterwards rebinds the journal and quest givers.
		SaveSystem.SaveToSlot(slot);
		this.refreshQuests();
	}

	public void loadQuestsFromSaveSlot(int slot)
	{
		if (SaveSystem.HasSavedGameInSlot(slot))
		{
			Debug.Log("Loading quests from slot " + slot);
			SaveSystem.LoadFromSlot(slot);
		}
		else
		{
			Debug.Log("No quest save in this slot " + slot);
		}
		// Refreshes even when the slot is empty.
		this.refreshQuests();
	}

	public void deleteQuestSave()
	{
		// Slot 1 is cleared here along with QuestSystemManager's own save file before the
		// journal's quest instances are destroyed.
		SaveSystem.DeleteSavedGameInSlot(1);
		QuestSystemManager.DeleteSaveFile();
		if (playerJournal != null)
		{
			playerJournal.DestroyQuestInstances();
		}

		refreshQuests();
		// After the refresh, the auto-saver loads the quest save again into the rebound journal.
		autoSaver.loadQuestSave();
	}

	public void activateDialogForPlayer() { }

	public void enableQuestGUI(bool show)
	{
		Debug.Log("Enabling quest GUI " + show);

		// The list is empty before Start runs or when objectsToHide is empty.
		if (originalObjPositions.Count == 0)
		{
			Debug.Log("There are no original positions for GUIs to hide. Returning.");
			return;
		}

		var count = 0;
		foreach (GameObject guiToAlign in objectsToHide)
		{
			// Hiding moves the object to x 10000 instead of deactivating it. For example, the
			// third object hidden with show false goes to (10000,0,0), and show true restores
			// originalObjPositions[2].
			var position = show ? originalObjPositions[count] : (new Vector3(10000, 0, 0));
			guiToAlign.transform.position = position;
			count++;
		}
	}
	public void showQuestHUD(bool show)
	{
		// Hides the HUD with the same offscreen move and restores its position from Start.
		var position = show ? questHudOrigPos : (new Vector3(10000, 0, 0));
		questHUDObj.transform.position = position;
	}

	public void showQuestJournal(bool show)
	{
		// A missing or inactive journal is fetched again from the player; if it is still unusable,
		// nothing is shown or hidden.
		if (playerJournal == null || !playerJournal.isActiveAndEnabled)
		{
			Debug.Log("Player journal is inactive");
			playerJournal = getQuestJournalForActivePlayer();
			if (playerJournal == null || !playerJournal.isActiveAndEnabled)
			{
				Debug.Log("Returning");
				return;
			}
		}
		// Reassigned on each call, so the journal always uses this component's UI.
		playerJournal.questJournalUI = questJournalGUI;
		Debug.Log("Showing Quest Journal UI with journal name " + playerJournal.displayName.value + " journal quest count " + playerJournal.questList.Count);
		if (show)
		{
			playerJournal.ShowJournalUI();
		}
		else
		{
			playerJournal.HideJournalUI();
		}
		// Sends ShowedMenu:QuestMenuGUI:1 when showing and ShowedMenu:QuestMenuGUI:0 when hiding.
		MessageSystem.SendCompositeMessage(this, "ShowedMenu:QuestMenuGUI:" + (show == true ? 1 : 0));
	}

	public void openPortalFromJournalWasPressed()
	{
		// Expects a selected list item; the selection is cast directly to QuestListItem.
		QuestListItem questListItem = (QuestListItem)questJournalGUI.questListScroller.selectedItem;

		Quest quest = questListItem.targetQuest;

		QuestDataContent dataContent = QuestSystemManager.GetQuestDataFromQuest(quest);

		if (dataContent != null && dataContent.portalStageID.value.Length > 0) //There is an attached portal for the quest
		{
			string stageId = dataContent.portalStageID.value;

			if (targetPlayer == null)
			{
				Debug.Log("ERROR: No anchor object to base spawn location off");
				return;
			}

			if (GameStageInfoManager.Instance.getGameStageInfoForStageID(stageId) == null)
			{
				Debug.Log("ERROR: No stage with this ID exists " + stageId);
				return;
			}
			// Portals opened from the journal spawn around the player instead of a quest giver,
			// and the journal closes afterwards.
			openTravelPortalForQuest(targetPlayer.gameObject, stageId);
			showQuestJournal(false);

		}
	}

	public void openTravelPortalForQuest(GameObject anchorObj, string stageIDParamStr)
	{
		if (anchorObj == null)
		{
			Debug.Log("ERROR: No anchor object to base spawn location off");
			return;
		}

		if (GameStageInfoManager.Instance.getGameStageInfoForStageID(stageIDParamStr) == null)
		{
			Debug.Log("ERROR: No stage with this ID exists " + stageIDParamStr);
			return;
		}

		
		GameObject insObj = Instantiate(questTravelPortalPrefab) as GameObject;

		GameStagePortal portalScriptRef = insObj.GetComponent<GameStagePortal>();

		// The point lies 1.8 units from the anchor in the XZ plane, at a random angle within 90
		// degrees either side of the anchor's facing.
		Vector3 spawnLoc = MathUtilities.GetPositionAroundTransform_XZ(anchorObj.transform, 1.8f, anchorObj.transform.rotation.eulerAngles.y + Extensions.GetRandomFloatBetween(-90, 90));

		// Picks new points until one is at least 1.2 units from the player's physics centre; this
		// uses targetPlayer even when the anchor is a quest giver.
		bool preInspectionBool = MathUtilities.GetDistanceBetweenVectors_XZ(spawnLoc, targetPlayer.getLocationFromPhysicsBodyCenter()) < 1.2f;
		while (preInspectionBool)
		{
			Debug.Log("Is overlapping with player");
			spawnLoc = MathUtilities.GetPositionAroundTransform_XZ(anchorObj.transform, 1.8f, anchorObj.transform.rotation.eulerAngles.y + Extensions.GetRandomFloatBetween(-90, 90));
			preInspectionBool = MathUtilities.GetDistanceBetweenVectors_XZ(spawnLoc, targetPlayer.getLocationFromPhysicsBodyCenter()) < 1.2f;
		}

		// The height is taken from the ground at that XZ point plus 1.0.
		spawnLoc.y = gameScene.getGroundHeightFromLocation(spawnLoc) + 1.0f;
		insObj.transform.position = spawnLoc;

		portalScriptRef.activatePortalWithStageID(stageIDParamStr);
	}


	public void questAccepted(Quest quest)
	{
		// A quest already accepted by the player is ignored, so a repeated Active state does not
		// notify again or open a second portal.
		if (QuestSystemManager.CheckPlayerHasAcceptedQuest(quest))
		{
			Debug.Log("Quest " + quest.id.value + "has already been accepted by this player!!! Cannot accept again.");
			return;
		}

		Debug.Log("Quest " + quest.id.value + " has been accepted!");
		string key = "QuestMenu";

		// Reuses one notification task per key and adds it only if none exists yet.
		NotificationTask notificationRef = NotificationTaskCenter.GetNotificationTaskForKey(key);

		if (notificationRef == null)
		{
			notificationRef = new NotificationTask("QuestMenu", NotificationTaskAction.kActionButtonClick);
			NotificationTaskCenter.AddNotificationTask(notificationRef);
		}
		string message = "New Quest Added: <color=#FFD731FF>" + quest.title.value + "</color>";
		notificationUI.activateMessageBoxWithMsgAndDuration(message, 2.0f);

		QuestDataContent dataContent = QuestSystemManager.GetQuestDataFromQuest(quest);

		if (dataContent != null && dataContent.portalStageID.value.Length > 0) //There is an attached portal for the quest
		{
			// The portal anchor is the giver whose id matches the quest's giver id; when no giver
			// matches, no portal is spawned.
			string senderId = quest.questGiverID.value;

			QuestGiver questGiver = null;
			foreach (QuestGiver g in questGivers)
			{
				if (senderId.Equals(g.id.value))
				{
					questGiver = g;
				}
			}

			string stageIdStr = dataContent.portalStageID.value;

			if (Global.debug) { Debug.Log("Quest portal open from sender " + senderId + " for stage ID " + stageIdStr); }

			openTravelPortalForQuest(questGiver != null ? questGiver.gameObject : null, stageIdStr);

		}

		//Make sure that metadata for new quests are added to the player stats
		QuestSystemManager.AddNewQuestMetadataToActivePlayer(quest);
		// Saves only after the metadata has been added, so the new quest's data goes into the
		// save.
		saveQuestProgressForActivePlayer();
	}

	public void questCompleted(Quest quest)
	{
		// Stops a repeated Successful state from giving a second notification, sound or save.
		if (QuestSystemManager.CheckHasActivePlayerCompletedQuest(quest))
		{
			Debug.Log("Quest " + quest.id.value + " has already been completed by this player!!! Cannot complete again.");
			return;
		}

		Debug.Log("Quest " + quest.id.value + " has been completed!");

		float notificationBarDurationInSeconds = 3.5f;

		string notificationBarText = "Quest Completed: <color=#FFD731FF>" + quest.title.value + "</color>";

		notificationUI.activateMessageBoxWithMsgAndDuration(notificationBarText, notificationBarDurationInSeconds);

		List<string> paramList = new List<string>();
		paramList.Add("QuestCompleted");
		paramList.Add(quest.id.value);

		// Unlike acceptance, each completion adds a new task that carries the quest id.
		NotificationTaskCenter.AddNotificationTask(new NotificationTask("QuestMenu", paramList, NotificationTaskAction.kActionButtonClick));

		// claimRewardsForQuest calls this again with the last argument set to true.
		QuestSystemManager.SetQuestCompletedForActivePlayer(quest, true, false);

		saveQuestProgressForActivePlayer();
		AudioController.Play("QuestComplete");
	}

	public QuestRewardDataStruct[] claimRewardsForQuest(Quest quest)
	{
		List<QuestRewardDataStruct> dataStructList = new List<QuestRewardDataStruct>();

		List<QuestContent> totalRewardsList = new List<QuestContent>();


		// Rewards come from the content set at index 1 of the Active state's categorized list,
		// followed by the offer content.
		List<QuestContentSet> questSuccessList = quest.GetStateInfo(QuestState.Active).categorizedContentList;

		totalRewardsList.AddRange(questSuccessList[1].contentList);
		totalRewardsList.AddRange(quest.offerContentList);

		foreach (QuestContent questContent in totalRewardsList)
		{

			// Only item-reward and icon content become rewards, each with a chance of 100; any
			// other content is skipped.
			if (questContent is QuestGameItemRewardContent)
			{
				QuestGameItemRewardContent gameItemRewardContent = (QuestGameItemRewardContent)questContent;
				QuestRewardDataStruct rwd = new QuestRewardDataStruct();
				rwd.rewardItemName = gameItemRewardContent.gameItemName;
				rwd.amount = gameItemRewardContent.count;
				rwd.chanceToObtain = 100;
				dataStructList.Add(rwd);
			}
			else if (questContent is IconQuestContent)
			{
				IconQuestContent iconContent = (IconQuestContent)questContent;
				QuestRewardDataStruct rwd = new QuestRewardDataStruct();
				rwd.rewardItemName = iconContent.caption;
				rwd.amount = iconContent.count;
				rwd.chanceToObtain = 100;
				dataStructList.Add(rwd);
			}
		}

		QuestDataContent dataContent = QuestSystemManager.GetQuestDataFromQuest(quest);
		if (dataContent != null)
		{
			// The quest data's own reward entries are added after the content-based ones, so they
			// are granted last.
			dataStructList.AddRange(dataContent.rewards);
		}

		string rewardString = "Rewards: ";

		int count = 0;
		// Each reward is granted in list order. A comma follows every entry except the last, so
		// Gold x5 and Potion x2 give "Rewards: Gold x5, Potion x2" inside colour tags.
		foreach (QuestRewardDataStruct rwd in dataStructList)
		{
			Debug.Log("Given Quest Reward: " + rwd.rewardItemName.value);
			giveRewardToPlayer(rwd);
			string toAdd = "<color=#FFD731FF>" + rwd.rewardItemName.value + " x" + rwd.amount + "</color>";
			if (dataStructList.Count > (count + 1))
			{
				toAdd += ", ";
			}
			rewardString += toAdd;
			count++;
		}

		// The notification is delayed by a quarter second, so it appears after the rewards are
		// granted.
		StartCoroutine(Extensions.DelayWithDurationAndCallback(0.25f, () => {
			notificationUI.activateMessageBoxWithMsgAndDuration("Rewards Claimed", 2.5f);
       	}));

		//Needs to happen on claim to prevent abuse of reacquiring y the quests. 
		QuestSystemManager.SetQuestCompletedForActivePlayer(quest, true, true);

		return dataStructList.ToArray();
	}

	public void giveRewardToPlayer(QuestRewardDataStruct rwd)
	{
		string name = rwd.rewardItemName.value;
		// Amounts below 1 become 1, so a count of 0 still grants one item.
		int amount = Mathf.Max(1, rwd.amount);
		this.giveRewardToPlayer(name, amount);
	}


	public void giveRewardToPlayer(QuestGameItemRewardContent rwd)
	{
		string name = rwd.gameItemName.value;
		int amount = Mathf.Max(1, rwd.count);
		this.giveRewardToPlayer(name, amount);
	}

	public void giveRewardToPlayer(IconQuestContent iconRwd)
	{
		string name = iconRwd.caption.value;
		int amount = Mathf.Max(1, iconRwd.count);
		this.giveRewardToPlayer(name, amount);
	}

	public void giveRewardToPlayer(string itemName, int count)
	{
		CharacterInformation player = ActiveCharacter.getActiveCharacterInformation();
		GameItem newItem = GameItemManager.Instance.generateNewItemFromItemName(itemName);
		// A null result means no item exists with that name, and nothing is granted.
		if (newItem == null)
		{
			Debug.Log("Couldn't add game item " + itemName + " because it doesn't exist!");
			return;
		}

		// The count is stored on a single item as its identical count instead of adding separate
		// items.
		newItem.identicalNumberOfItems = count;
		bool addSuccess = player.addGameItemToInventoryWithSuccessResult(newItem);

		if (addSuccess)
		{
			Debug.Log("Successfully added game item " + itemName + " to player inventory with count" + count);
		}
		else
		{
			Debug.Log("Couldn't add game item " + itemName + " to player inventory");
		}
		// Character information is saved whether or not the item was added.
		player.saveCharacterInformation();
	}
	/// <summary>
	/// False at the start and after each scene unload; Update sets it on its next frame, and
	/// setupQuestSystemForScene waits on canSetupScene until then.
	/// </summary>
	bool preparedForScene;
	bool canSetupScene()
	{
		return preparedForScene;
	}
	void Update()
	{
		// Runs every frame but only changes the flag on the first frame after it was cleared.
		if (!preparedForScene)
		{
			preparedForScene = true;
		}
	}

}
