/*
 * Sets up and plays the story dialogs for the current scene. After a short delay, it creates one
 * dialog piece for each dialog stored for the stage. Manual pieces are handed to the trigger areas
 * whose numbers match. Automatic pieces are kept in storyDialogs, and checkStoryDialogs polls them
 * against their conditions. While a piece is showing, the shared
 * StorylineDialogManager.StoryDialogIsActive flag stops any other piece from starting. When the
 * piece finishes, its unique ID is recorded as completed, which keeps it from playing again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class StorylineDialogGUI : MonoBehaviour 
{
	public GameObject dialogGUIPrefab;
	public bool darkenBG = true;
	private GameObject BGTintObj;
	public MessagePopupBoxNotification msgBox;
	[System.NonSerialized]public List <StorylineDialogPiece> storyDialogs = new List<StorylineDialogPiece>();

	private StorylineDialogPiece activeDialogPiece;
	private System.Action callbackOnFinish;
	public System.Action activeDialogFinishedCallback;

	private MainGameScene gameScene;

	private float oneSecondTimer = 1.0f;

	void Awake()
	{
		// An object tagged "GameSceneManager" that carries a MainGameScene must exist when this
		// component wakes.
		gameScene = GameObject.FindGameObjectWithTag ("GameSceneManager").GetComponent<MainGameScene> ();

		BGTintObj = transform.Find ("BGTint").gameObject;

		// get all the dialogs from the Instantiated Prefab and store them
		StorylineDialogPiece[] dialogGroup = GetComponentsInChildren <StorylineDialogPiece> ();
		// Pieces already in the hierarchy join storyDialogs as well, so checkStoryDialogs polls
		// them alongside the fetched pieces.
		storyDialogs.AddRange (dialogGroup);

		// hide them all
		foreach (StorylineDialogPiece pieces in dialogGroup) 
		{
			pieces.closeDialog ();
		}
	}

	void Start()
	{
		// The database fetch runs 0.1 seconds later through a coroutine instead of directly in
		// Start.
		StartCoroutine(Extensions.DelayWithDurationAndCallback(0.1f,delegate
		{
			//fetch preset dialogs from gameDatabase
			fetchDialogFromDatabase();
        }));
	}

	// fetch all the dialogs for this gamestage and fill our dialog data (prefab already in gameplay)
	private void fetchDialogFromDatabase()
	{
		if(gameScene is GameStageScene)
		{
			GameStageScene gss = (GameStageScene)gameScene;

			if(gss == null)
			{
				Debug.Log ("This game stage is null");
				return;
			}
			if(gss.gameStageInfo == null)
			{
				Debug.Log ("This game stage has no info");
				return;
			}
			int gameStageNumber = gss.gameStageInfo.stageNumber;
			StorylineDialogData[] allDialogsForThisStage = StorylineDialogDatabase.Instance.GetAllDialogsForStageNumber (gameStageNumber);
			GameStoryDialogTrigger[] allTriggerAreas = gss.gameMap.GetComponentsInChildren <GameStoryDialogTrigger> ();

			// tell the dialog triggers that we are the control
			foreach(GameStoryDialogTrigger trigger in allTriggerAreas)
			{
				// Gives every trigger area in the map a reference back to this GUI.
				trigger.dialogCTRL = this;
			}

			foreach(StorylineDialogData data in allDialogsForThisStage)
			{
				if (StorylineDialogManager.ForceDialogOnForTesting == true)
				{
					// With the testing flag on, each dialog's completion record is cleared before
					// it is read below, so every dialog counts as unplayed.
					StorylineDialogManager.SetCompletedStoryDialogID (false, data.getUniqueIDString ());
				}
				GameObject dialogObj = Object.Instantiate(dialogGUIPrefab, transform) as GameObject;
				StorylineDialogPiece dPiece = dialogObj.GetComponent <StorylineDialogPiece>();
				dPiece.fillWithData (data);
				// Dialogs already completed are marked as triggered, so the polling will not show
				// them again.
				dPiece.hasBeenTriggered = StorylineDialogManager.HasCompletedDialogID (dPiece.getUniqueIDString ());
				if(data.requiresManualTrigger)
				{
					foreach(GameStoryDialogTrigger trigger in allTriggerAreas)
					{
						if (data.byTriggerNumber == trigger.triggerNumber)
						{
							// The trigger area's condition replaces the dialog's own. If several
							// areas share the number, the piece is added to each of them. If none
							// matches, the piece is created but nothing tracks it.
							dPiece.dialogData.triggerCondition.condition = trigger.triggerCondition;
							dPiece.dialogData.triggerCondition.conditionValue = trigger.conditionValue;
							dPiece.dialogData.triggerCondition.valueOperator = trigger.valueOperator;
							trigger.triggerDialogs.Add (dPiece);
						}
					}
				}
				else
				{
					storyDialogs.Add (dPiece);
				}
				dPiece.closeDialog ();
			}
		}
		else
		{
			// Scenes that are not game stages load the dialogs for stage 0 and keep only the
			// automatic ones, because there are no trigger areas to hand the manual ones to.
			int gameStageNumber = 0;
			StorylineDialogData[] allDialogsForThisStage = StorylineDialogDatabase.Instance.GetAllDialogsForStageNumber (gameStageNumber);
			foreach(StorylineDialogData data in allDialogsForThisStage)
			{
				if (StorylineDialogManager.ForceDialogOnForTesting == true)
				{
					StorylineDialogManager.SetCompletedStoryDialogID (false, data.getUniqueIDString ());
				}
				GameObject dialogObj = Object.Instantiate(dialogGUIPrefab, transform) as GameObject;
				StorylineDialogPiece dPiece = dialogObj.GetComponent <StorylineDialogPiece>();
				dPiece.fillWithData (data);
				dPiece.hasBeenTriggered = StorylineDialogManager.HasCompletedDialogID (dPiece.getUniqueIDString ());
				if(!data.requiresManualTrigger)
				{
					storyDialogs.Add (dPiece);
				}
				dPiece.closeDialog ();
			}
		}
	}

	public void showStoryDialogID(StorylineDialogPiece showDP)
	{
		float tempTime = 0f;
		// Delays before the dialog appears: one second for a boss kill, half a second for a battle
		// wave, none for anything else.
		if (showDP.dialogData.triggerCondition.condition == DialogTriggerConditionType.kTriggerRequiresBossKill) 
		{
			tempTime = 1f;
		}
		if (showDP.dialogData.triggerCondition.condition == DialogTriggerConditionType.kTriggerRequiresBattleWave) 
		{
			tempTime = 0.5f;
		}
		Debug.Log ("Showing dialog with condition " + showDP.dialogData.triggerCondition.condition);
		activeDialogPiece = showDP;
		// The flag is set before the delay, so conditionsAreMetToActivateDialogPiece refuses every
		// other piece during the wait as well.
		StorylineDialogManager.StoryDialogIsActive = true;
		StartCoroutine(Extensions.DelayWithDurationAndCallback(tempTime,delegate
		{
			//wait this time
			BGTintObj.SetActive (darkenBG);
			showDP.showDialog ();
			showDP.callbackOnFinish = () => {
				finishedStoryDialog (showDP.getUniqueIDString ());
			};
		}));
	}

	public void playNextConversationOnActiveDialog()
	{
		if (activeDialogPiece != null) 
		{
			activeDialogPiece.playNextDialog ();
		}
	}

	private void finishedStoryDialog(string idStr)
	{
		Debug.Log ("Finished dialog " + idStr);
		BGTintObj.SetActive (false);
		StorylineDialogManager.StoryDialogIsActive = false;
		// The ID is saved under the same string that fetchDialogFromDatabase checks with
		// HasCompletedDialogID.
		StorylineDialogManager.SetCompletedStoryDialogID (true, idStr);

		if (callbackOnFinish != null) 
		{
			callbackOnFinish ();
		}
		if (activeDialogFinishedCallback != null) 
		{
			activeDialogFinishedCallback ();
		}

		// After this, playNextConversationOnActiveDialog does nothing until another dialog is
		// shown.
		activeDialogPiece = null;
	}

	private void oneSecondUpdater()
	{
		checkStoryDialogs ();
	}

	private void checkStoryDialogs()
	{
		foreach (StorylineDialogPiece dPiece in storyDialogs) 
		{
			// Manual pieces picked up in Awake are skipped here.
			if (dPiece.requiresManualTrigger == false)
			{
				if (!dPiece.hasBeenTriggered) 
				{
					DialogTriggerConditionStruct cond = dPiece.dialogData.triggerCondition;
					DialogTriggerConditionType type = cond.condition;
					// Pieces with kTriggerRequiresNothing are never shown by polling, even though
					// the condition check would pass them.
					if (type != DialogTriggerConditionType.kTriggerRequiresNothing) 
					{
						if (conditionsAreMetToActivateDialogPiece (dPiece))
						{
							// The piece is marked before it is shown, so the next poll cannot
							// start it a second time.
							dPiece.hasBeenTriggered = true;
							showStoryDialogID (dPiece);
						}
					}
				}
			}
		}
	}

	public bool conditionsAreMetToActivateDialogPiece(StorylineDialogPiece dp)
	{
		DialogTriggerConditionStruct cond = dp.dialogData.triggerCondition;
		DialogTriggerConditionType type = cond.condition;
		return conditionsAreMetToActivateDialogPiece (type, cond.valueOperator, cond.conditionValue);
	}

	public bool conditionsAreMetToActivateDialogPiece(DialogTriggerConditionType conditionType, GreaterLessThanOperator valueOperator, int conditionValue)
	{
		if(gameScene.isPreparingScene)
		{
			Debug.Log ("Game scene not ready yet");
			return false;
		}
		//check if there is another dialog that is playing
		if(StorylineDialogManager.StoryDialogIsActive == true )
		{
			return false;
		}

		// what conditionType do we have?
		if(!(conditionType == DialogTriggerConditionType.kTriggerRequiresNothing))
		{
			if(conditionType == DialogTriggerConditionType.kTriggerRequiresPet)
			{
				int activeNumPets = gameScene.getNumberOfActivePetsForPlayer ();
				bool valueCheck = doGreaterLessThanOperation (valueOperator, activeNumPets, conditionValue);
				if (!valueCheck)
				{
					Debug.Log ("Dialog Trigger: Condition required " + conditionValue + " pets but failed with " + activeNumPets);
					return false;
				}
			}
			if(conditionType == DialogTriggerConditionType.kTriggerRequresPlayerLevel)
			{
				int activeLevel = gameScene.player.characterInfoSave.playerLevel;
				bool valueCheck = doGreaterLessThanOperation (valueOperator, activeLevel, conditionValue);
				if (!valueCheck)
				{
					return false;
				}
			}
			if(conditionType == DialogTriggerConditionType.kTriggerRequiresBossSpawn)
			{
				GameStageScene gss = null;
				if (gameScene is GameStageScene) 
				{
					gss = (GameStageScene)gameScene;
				}
				if (gss == null)
				{
					Debug.Log ("Not a game stage scene");
					return false;
				}
				else
				{
					if (gss.getIsActiveBossInBattle () != true) 
					{
						return false;
					}
					// Only the first boss in the active battle area is checked for being ready.
					Monster boss = gss.activeBattleArea.activeBossesInBattle [0];
					if (boss.gamePlayerIsReady != true)
					{
						return false;
					}
					Debug.Log ("Boss has spawned so showing dialog");
				}
			}
			if(conditionType == DialogTriggerConditionType.kTriggerRequiresBossKill)
			{
				GameStageScene gss = null;
				if (gameScene is GameStageScene) 
				{
					gss = (GameStageScene)gameScene;
				}
				if (gss == null) 
				{
					return false;
				}
				else
				{
					// Passes only when the count of bosses remaining in the stage is zero.
					if (gss.getAllBossesRemainingInGameStage () > 0) 
					{
						return false;
					}
				}
			}
			if(conditionType == DialogTriggerConditionType.kTriggerRequiresBattleWave)
			{
				Debug.Log ("Checking battle wave");
				GameStageScene gss = null;
				if (gameScene is GameStageScene) 
				{
					gss = (GameStageScene)gameScene;
				}
				if (gss == null) 
				{
					return false;
				}
				else
				{
					if (gss.activeBattleArea == null) 
					{
						return false;
					}
					int currentBattleWave = gss.activeBattleArea.currentEnemyWave;
					bool valueCheck = doGreaterLessThanOperation (valueOperator, currentBattleWave, conditionValue);
					Debug.Log ("Dialog Trigger: Battle wave " + currentBattleWave + " must [condition] be " + conditionValue);
					if (!valueCheck)
					{
						return false;
					}
				}
			}
			if(conditionType == DialogTriggerConditionType.kTriggerRequiresStageCleared)
			{
				// Uses the highest stage cleared for the scene's current difficulty mode.
				int activeNumHighestStageCleared = gameScene.player.characterInfoSave.getLastCompletedGameStageNumber (gameScene.getStageDifficultyMode ());
				bool valueCheck = doGreaterLessThanOperation (valueOperator, activeNumHighestStageCleared, conditionValue);
				if (!valueCheck)
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Compares value against tValue; for example, kGreaterThanOrEqualTo with 3 and 3 returns true.
	/// Any operator not listed returns true.
	/// </summary>
	private bool doGreaterLessThanOperation(GreaterLessThanOperator op, int value, int tValue)
	{
		if (op == GreaterLessThanOperator.kGreaterThan) 
		{
			return (value > tValue) ? true : false;
		}
		else if (op == GreaterLessThanOperator.kGreaterThanOrEqualTo) 
		{
			return (value >= tValue) ? true : false;
		}
		else if (op == GreaterLessThanOperator.kLessThan) 
		{
			return (value < tValue) ? true : false;
		}
		else if (op == GreaterLessThanOperator.kLessThanOrEqualTo) 
		{
			return (value <= tValue) ? true : false;
		}
		else if (op == GreaterLessThanOperator.kEqualTo) 
		{
			return (value == tValue) ? true : false;
		}
		else
		{
			return true;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// Every second the timer resets and calls checkStoryDialogs, and the call after this block
		// also runs it on every frame.
		if (oneSecondTimer > 0f) 
		{
			oneSecondTimer -= Time.deltaTime;
		}
		else
		{
			oneSecondTimer = 1.0f;
			oneSecondUpdater ();
		}

		checkStoryDialogs ();
	}
}
