/*
 * Describes one story dialog: an ordered list of speaker lines plus the settings that decide when
 * it plays. A dialog is played either by a trigger area whose number matches byTriggerNumber, or
 * automatically once triggerCondition holds. Its unique ID is built from the text of its lines and
 * is saved to record that the dialog has been seen.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Text;

public class StorylineDialogData 
{
	/// <summary>
	/// Stays true until setAutoTriggerConditions is called.
	/// </summary>
	public bool requiresManualTrigger = true;
	public List <StoryDialogConversation> dialogConversations = new List<StoryDialogConversation>();
	public int optionalIDNumber;
	private string uniqueIDString;
	/// <summary>
	/// Compared with the trigger number of each trigger area when the GUI sets up dialogs for a
	/// stage.
	/// </summary>
	public int byTriggerNumber; // the number in which the trigger area uses to trigger this dialog
	public bool deactivateGamePlay;
	public int isForGameStageNumber;
	public DialogTriggerConditionStruct triggerCondition;

	public StorylineDialogData(bool useManualTrigger, int trigNumber, bool disableGPlay)
	{
		requiresManualTrigger = useManualTrigger;
		byTriggerNumber = trigNumber;
		deactivateGamePlay = disableGPlay;
	}

	/// <summary>
	/// For each line, appends the speaker name, the side's enum name and the speech, so one line
	/// with speaker "Guard", side S and speech "Halt" gives "Guard" + S + "Halt". An empty list
	/// gives an empty string, and two dialogs with identical lines get the same ID.
	/// </summary>
	public string generateUniqueIDString ()
	{
		StringBuilder sbstring = new StringBuilder ();
		foreach(StoryDialogConversation c in dialogConversations )
		{
			sbstring.Append (c.speakerName);
			sbstring.Append (c.dialogSide.ToString ());
			sbstring.Append (c.dialogSpeech);
		}
		return sbstring.ToString ();
	}

	public string getUniqueIDString()
	{
		// The ID is cached on the first call, so lines added after that do not change it.
		if (uniqueIDString != null) 
		{
			return uniqueIDString;
		}
		else
		{
			uniqueIDString = generateUniqueIDString ();
			return generateUniqueIDString ();
		}
	}

	public void addConversation(string speakerNme, StoryDialogConversationSide dSide, string speechTxt, string avatarFile, StoryDialogAction action)
	{
		StoryDialogConversation newConversation;
		newConversation = new StoryDialogConversation ();
		newConversation.speakerName = speakerNme;
		newConversation.dialogSide = dSide;
		newConversation.dialogSpeech = speechTxt;
		newConversation.dialogAction = action;
		newConversation.avatarSpriteFile = avatarFile;
		dialogConversations.Add (newConversation);
	}
	public void addConversation(string speakerNme, StoryDialogConversationSide dSide, string speechTxt)
	{
		// The shorter overloads all pass through to the five-argument version, filling in
		// string.Empty for the avatar and kDialogActionNone for the action.
		addConversation (speakerNme, dSide, speechTxt, string.Empty, StoryDialogAction.kDialogActionNone);
	}
	public void addConversation(string speakerNme, StoryDialogConversationSide dSide, string speechTxt, string avatarFile)
	{
		addConversation (speakerNme, dSide, speechTxt, avatarFile, StoryDialogAction.kDialogActionNone);
	}
	public void addConversation(string speakerNme, StoryDialogConversationSide dSide, string speechTxt, StoryDialogAction dAction)
	{
		addConversation (speakerNme, dSide, speechTxt, string.Empty, dAction);
	}

	public void setAutoTriggerConditions(DialogTriggerConditionType cond, int value, GreaterLessThanOperator op)
	{
		triggerCondition = new DialogTriggerConditionStruct ();
		triggerCondition.condition = cond;
		triggerCondition.conditionValue = value;
		triggerCondition.valueOperator = op;
		// Setting any condition switches the dialog to automatic play.
		requiresManualTrigger = false;
	}
}
