using System.Collections.Generic;
using PixelCrushers;
using PixelCrushers.QuestMachine;

//--
// The game's own data attached to a quest's offer contents: rewards, level lock, portal stage, story and instructions
//--
public class QuestDataContent : QuestContent {

	public int requiredPlayerLevel;
	public int xpReward;
	public int goldReward;
	public List<QuestRewardDataStruct> rewards = new List<QuestRewardDataStruct>();
	public StringField questInstructions = new StringField();
	public StringField questStory = new StringField();
	// The ID of the game stage a travel portal opens to; empty when the quest has no portal.
	public StringField portalStageID = new StringField();
	public bool displayCounters;
	public bool showProgressBar;

	public bool canUsePortal()
	{
		return !StringField.IsNullOrEmpty(portalStageID);
	}
}
