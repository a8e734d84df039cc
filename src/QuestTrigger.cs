/*
 * Opens a quest giver's dialogue when the player arrives and closes it when they leave, switching
 * to and restoring a camera preset on the way. Entry and exit come from three paths: collider
 * events when useColliderForTrigger is set, polling in Update every 0.1 seconds otherwise, and a
 * "QuestDialog" message with parameter "Close". Every path goes through targetEnteredTriggerArea,
 * which opens or closes the dialogue and then runs the base handling. Polling also measures how
 * far the player moved between samples, so a dialogue can wait until the player slows down or
 * close once they start running.
 */
using UnityEngine;

using PixelCrushers.QuestMachine;

/// <summary>
/// Start fetches the QuestGiver with GetComponent and later code calls it without a null check, so
/// the component must be present.
/// </summary>
[RequireComponent(typeof(QuestGiver))]
public class QuestTrigger : GameObjectTrigger, PixelCrushers.IMessageHandler 
{
	private QuestGiver questGiver;
	public CameraPresetObject cameraPreset;
	private PlayerCameraScript playerCamera;
    public bool autoTrigger;
    public bool closeWhenPlayerRunAway;

    public bool triggerBySpeed;
	private float playerTopRunSpeed;
	private float playerCurrentRunSpeed;
	private Vector3 playerPrevLoc;
	private Vector3 playerCurrentLoc;
	private bool hasPlayerPrevLoc;

    private PerformActionButton openDialogActionBtn;

	[SerializeField]
	private PixelCrushers.GameObjectUnityEvent m_onTriggerEnter = new PixelCrushers.GameObjectUnityEvent();

	protected override void Start()
	{
		base.Start ();

		questGiver = GetComponent <QuestGiver> ();

		// Sets the polling period that Update compares its timer against, so the trigger and speed
		// checks run about ten times a second.
		updateInterval = 0.1f;

		if(MainGameScene.mainGameSceneInstance != null)
		{
			playerCamera = MainGameScene.mainGameSceneInstance.playerCamera;
			if(cameraPreset != null)
			{
				// Points the preset at this NPC so the camera frames it when the dialogue opens.
				cameraPreset.cameraPreset_Data.overrideTargetObj = gameObject;
			}
		}

        if(openDialogActionBtn == null)
        {
            // Stays null if there is no PerformActionButton; OnMessage checks for null before
            // resetting it.
            openDialogActionBtn = GetComponent <PerformActionButton> ();
        }
	}

    void OnEnable ()
    {
        ListenForMessages ();
    }

    void OnDisable ()
    {
        // Removing the listener stops a disabled trigger from reacting to dialogue close messages.
        PixelCrushers.MessageSystem.RemoveListener(this);
    }

    private void ListenForMessages ()
    {
        PixelCrushers.MessageSystem.AddListener(this, "QuestDialog", string.Empty);
    }

    // respond to the custom message
    public void OnMessage(PixelCrushers.MessageArgs messageArgs)
    {
        string msg = messageArgs.message;
        if (msg == "QuestDialog")
        {
            string param = messageArgs.parameter;
            if(param.Equals("Close"))
            {
                // Closing this way runs exitQuestDialog and the base handling, the same as a
                // collider exit.
                targetEnteredTriggerArea (false);
                if(openDialogActionBtn != null)
                {
                    openDialogActionBtn.resetTrigger ();
                }
            }
        }
    }

	public void activateQuestDialog()
	{
        UnityEngine.Debug.Log ("Activating quest trigger for quets giver " + questGiver.displayName.value);
		questGiver.StartDialogueWithPlayer ();

		if(cameraPreset != null)
		{
			cameraPreset.cameraPreset_Data.overrideTargetObj = gameObject;
			playerCamera.setCameraPreset (cameraPreset);
			// Blocks other preset overrides while the dialogue is open; exitQuestDialog lifts the
			// block and reverts the preset.
			playerCamera.allowPresetOverride = false;
		}

		// Update reads this flag to decide whether to test for exit or for entry.
		targetInTriggerArea = true;
	}

	public void exitQuestDialog()
	{
		Debug.Log("Exiting quest trigger");

		questGiver.StopDialogue ();

		// playerCamera is only assigned in Start when a MainGameScene instance exists, so the
		// camera is touched only under the same check.
		if(MainGameScene.mainGameSceneInstance != null)
		{
			playerCamera.allowPresetOverride = true;
			playerCamera.revertCameraPresetsToPrevious ();
		}

		targetInTriggerArea = false;
	}

	public override void targetEnteredTriggerArea(bool entered)
	{
		Debug.Log ("Quest trigger - player entered area " + entered);

		if(entered)
		{	
			activateQuestDialog ();
		}
		else
		{
			exitQuestDialog ();
		}

		base.targetEnteredTriggerArea (entered);
	}

	void OnTriggerEnter(Collider other)
	{
		if (!useColliderForTrigger)
			return;

		// Only autoTrigger opens the dialogue on a collider entry, but the exit below closes it
		// either way.
		if (targetPlayer.layer == other.gameObject.layer && autoTrigger) 
		{
			targetEnteredTriggerArea (true);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (!useColliderForTrigger)
			return;

		if (targetPlayer.layer == other.gameObject.layer) 
		{
			targetEnteredTriggerArea (false);
		}
	}

    private bool checkIfPlayerRanAway()
    {
        // Speed is distance moved per sample, not per second, so moving more than 0.1 units within
        // one interval counts as running away.
        return (playerCurrentRunSpeed > 0.1f) ? true : false;
    }

	protected override void Update ()
	{
		// The timer grows until it reaches updateInterval, then resets to zero and the checks
		// below run once.
		if(timer < updateInterval)
		{
			timer+= Time.deltaTime;
		}
		else
		{
			timer = 0;
			if (targetPlayer == null) 
			{
				Debug.Log ("Target player is null in Quest NPC Trigger");
				// When no player target is set yet, the game object of the active player's quest
				// journal is used.
				QuestJournal questJournal = GameManager.instance.questSystemControl.getQuestJournalForActivePlayer ();
				if(questJournal != null)
				{
					targetPlayer = questJournal.gameObject;
				}
			} 
			if (targetPlayer != null)
			{
				if(triggerBySpeed || closeWhenPlayerRunAway)
				{
					// grab speed
					playerCurrentLoc = targetPlayer.transform.position;
					if(!hasPlayerPrevLoc)
					{
						playerPrevLoc = playerCurrentLoc;
						hasPlayerPrevLoc = true;
					}
					// Distance since the previous check; the first sample starts from the current
					// position, so it measures zero.
					float moveDiff = Vector3.Distance (playerPrevLoc, playerCurrentLoc);
					playerPrevLoc = playerCurrentLoc;
					playerCurrentRunSpeed = moveDiff;
					if(playerCurrentRunSpeed > playerTopRunSpeed)
					{
						playerTopRunSpeed = playerCurrentRunSpeed;
					}
				}

				if (!useColliderForTrigger) 
				{
					// check for trigger exit
					if (targetInTriggerArea) 
					{
						// In this mode only running closes the dialogue, so a player who walks out
						// slowly keeps it open.
						if(closeWhenPlayerRunAway)
						{
							if(checkIfPlayerRanAway ())
							{
								targetEnteredTriggerArea (false);
							}
						}
						else
						{
							if (!checkIfPlayerInTrigger ()) 
							{
								targetEnteredTriggerArea (false);
							}
						}
					}
					else
					{
						// check for trigger enter
						if(autoTrigger)
						{
							if(triggerBySpeed)
							{
								// For example, if the fastest sample so far is 2.0 units, the
								// dialogue opens only once a sample is under 0.5 units while the
								// player is inside the area.
								bool moveSlow = playerCurrentRunSpeed < (playerTopRunSpeed / 4f) ? true : false;
								if (checkIfPlayerInTrigger () && moveSlow) 
								{
									targetEnteredTriggerArea (true);
								}
							}
							else
							{
								if (checkIfPlayerInTrigger ()) 
								{
									targetEnteredTriggerArea (true);
								}
							}
						}
					}
				}
			}
		}
	}
}
