/*
 * Shows storyline dialog pieces when the main player stands inside this collider. While an object
 * on the COL_MAINPLAYER layer stays in the trigger, the checks run at most once per 0.1 s and only
 * after the component has been running for half a second. A listed piece is shown through
 * dialogCTRL only if it needs a manual trigger, carries this trigger's number, has not fired yet,
 * and the controller says this trigger's condition holds. dialogCTRL and triggerDialogs are not
 * serialized, so other code must assign them before anything can fire.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameStoryDialogTrigger:MonoBehaviour
{

    /// <summary>
    /// Compared with each piece's byTriggerNumber, so this trigger shows only pieces that carry the
    /// same number.
    /// </summary>
    public int triggerNumber;

    [System.NonSerialized] public StorylineDialogGUI dialogCTRL;
    [System.NonSerialized] public List<StorylineDialogPiece> triggerDialogs = new List<StorylineDialogPiece>();

    /// <summary>
    /// These three values form the one condition tested for every piece of this trigger, and they
    /// are passed unchanged to conditionsAreMetToActivateDialogPiece.
    /// </summary>
    public DialogTriggerConditionType triggerCondition;
    public GreaterLessThanOperator valueOperator;
    public int conditionValue;

    private bool canCheckForTrigger = false;
    /// <summary>
    /// Seconds between checks while the player stays inside; timer counts down from this value.
    /// </summary>
    float minInterval = 0.1f;

    private GameStageScene gameScene;
    
    float timer = 0f;

    /// <summary>
    /// Seconds since the first Update; once this passes 0.5, canCheckForTrigger turns on.
    /// </summary>
    float startTimer = 0f;

    void Awake()
    {
        gameScene = GameObject.FindGameObjectWithTag("GameSceneManager").GetComponent<GameStageScene>();
    }

    void Start()
    {
        if (StorylineDialogManager.ForceDialogOnForTesting == true)
        {
            Debug.Log("Forcing all dialog on for testing!!!");

            foreach (StorylineDialogPiece dialogObj in triggerDialogs)
            {
                // The ID is built from the piece's conversation content, so it is the same string
                // the piece reports later; the list must already be filled when Start runs or
                // nothing is passed.
                StorylineDialogManager.SetCompletedStoryDialogID(false, dialogObj.getUniqueIDString());
            }
        }
    }

    void OnTriggerStay(Collider other) 
    {
        if (other.gameObject.layer != LayerMask.NameToLayer("COL_MAINPLAYER"))
        {
            return;
        }
        // Rate limit: if each call subtracts 0.02 s, the timer goes 0.1, 0.08 and so on, and about
        // every fifth or sixth call reaches the checks below.
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            return;
        }
        else
        {
            // The call that finds the timer at or below zero restarts it and goes on to check;
            // timer starts at 0, so the first stay checks at once.
            timer = minInterval;
        }

        if (canCheckForTrigger == false)
        {
            return;
        }
        if (!dialogCTRL)//Make sure the storyline system is ready
        {
            Debug.Log("DialogGUI has not been linked");
            return;
        }

        if (other.gameObject.layer == LayerMask.NameToLayer("COL_MAINPLAYER"))
        {
                foreach (StorylineDialogPiece dialogObj in triggerDialogs)
                {
                    if (dialogObj.requiresManualTrigger == true)
                    {
                        if (dialogObj.byTriggerNumber == this.triggerNumber)
                        {
                            if (dialogObj.hasBeenTriggered == false)
                            {
                            // The condition belongs to this trigger, not to the piece; if it
                            // fails, the piece stays untriggered and is tried again at the next
                            // check.
                            if (dialogCTRL.conditionsAreMetToActivateDialogPiece(triggerCondition,valueOperator,conditionValue) == true)
                            {
                                    Debug.Log("Triggered by manual trigger for dialog number " + dialogObj.byTriggerNumber + " with contidion ");
                                    // Set before showing, so each piece is shown at most once
                                    // through this path; the flag is not serialized, so it starts
                                    // false on each load.
                                    dialogObj.hasBeenTriggered = true;
                                    dialogCTRL.showStoryDialogID(dialogObj);
                            }
                            }
                        }
                    }
                }
        }
    }

    private void Update()
    {
        startTimer += Time.deltaTime;
        // Latches true once more than 0.5 s have passed; nothing in this class sets it back to
        // false.
        if ((startTimer > 0.5f) && (canCheckForTrigger == false))
        {
            canCheckForTrigger = true;
        }
    }

    
}
