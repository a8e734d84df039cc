/*
 * Stores one quest's settings as a Unity asset and builds a Quest Machine quest from them at
 * runtime. buildQuest reads the title, icon, description, rewards, counter and quest giver from
 * the asset. It then uses a QuestBuilder to add offer and state texts, a counter driven by
 * messages, and a condition node that waits for the counter to reach its maximum. After that come
 * a node that sends the player back to the quest giver and a final success node. Much of the shown
 * text is fixed in code instead of read from the asset. Each call builds a new quest from the
 * current field values.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// Lets the asset be created from the Create menu under CustomQuestMaker &gt; Quest.
/// </summary>
[CreateAssetMenu(fileName = "New Custom Quest", menuName = "CustomQuestMaker/Quest", order = 1)]
public class QuestMaker_MasterTemplate : ScriptableObject
{
    //Quest Description Section (Displayed Inside Quest Log)
    public PixelCrushers.StringField questTitle;
    /// <summary>
    /// Used as the quest's own icon.
    /// </summary>
    public Sprite questIcon;
    public PixelCrushers.StringField questDescription;
    /// <summary>
    /// Each entry becomes one icon in the offer contents, with its image looked up by item name.
    /// </summary>
    public QuestRewardDataStruct[] rewardItems;
    //Progress Tracking Section
    public QuestCounterDataStruct progressCounter;
    //Success Condition Tracker
    public QuestConditionDataStruct successCondition;
    public bool autoAddToQuesterGiver;
    /// <summary>
    /// The quest giver's id; buildQuest uses it as the partner of the return-to-giver node and as
    /// the target of its indicator actions.
    /// </summary>
    public PixelCrushers.StringField questGiverID;



    void Start ()
    {
		
	}


    /// <summary>
    /// Builds the node chain start → condition → wrap-up → success. The counter is added before the
    /// condition node that refers to it by name. The nodes are added in the order they link,
    /// because each new node is attached after the one passed in.
    /// </summary>
    public PixelCrushers.QuestMachine.Quest buildQuest()
    {
        //INITIALIZE SOME STRINGS
        //NECESSARY FOR CONDITIONS AND QUEST NODES
        //KEY CONDITIONS AND QUEST NODE VALUES
        string questName = name;
        //QUEST TITLE AND CONTENT
        string questTitle = this.questTitle.value;
        // These locals hide the fields of the same names, so the fields are read through this.
        string questDescription = this.questDescription.value;
        //PROGRESS
        string counterName = progressCounter.counter.name.value;
        // The counter's name is used twice: it names the counter and it is the name the success
        // condition looks up.
        int counterCurrentVal = progressCounter.counter.currentValue;
        int counterMinVal = progressCounter.counter.minValue;
        int counterMaxVal = progressCounter.counter.maxValue;
        // Fixed to false, so the maximum stays the value from the asset.
        bool counterRandomizeMaxValue = false;
        //SUCCESS CONDITION NODE
        string successConditionNodeName = "Condition";
        // These node texts are literals. Only the tracker text comes from the asset's description.
        string successDescriptionSummary = "Find Coins";
        string successQuestTrackerText = questDescription;
        string successQuestListText = "Find the farmer's coins hidden in containers.";
        // Quest Machine replaces {#coins} with the current value of a counter named coins.
        string successToDoText = "{#coins}/3 Coins";
        //WRAP UP NODE
        string wrapUpNodeName = "Talk to NPC";
        string wrapUpConvoSummary = "Thanks for finding my coins!";
        string wrapUpHUDText = "Return to villager";
        string wrapUpContentText = "Return to the villager.";
        string wrapUpSuccessText = "You found the farmer's coins and saved the farm!";

        //CREATE QUEST
        PixelCrushers.QuestMachine.QuestBuilder questBuilder = new PixelCrushers.QuestMachine.QuestBuilder(name, questName, questTitle);
        // The asset's name is given as both the quest's name and its id, so two assets with the
        // same name build quests with the same id.
        questBuilder.quest.icon = this.questIcon;
        questBuilder.quest.isTrackable = true;
        // Trackable and shown in the tracking HUD, so the HUD texts added below are displayed.
        questBuilder.quest.showInTrackHUD = true;

        //QUEST DISPLAY CONTENTS (UPDATES AUTOMATICALLY)
        //TAB OFFER
        questBuilder.AddOfferContents(questBuilder.CreateTitleContent(),
                                      questBuilder.CreateBodyContent(questDescription));
        //TAB ACTIVE
        questBuilder.AddContents(questBuilder.quest.GetStateInfo(PixelCrushers.QuestMachine.QuestState.Active).GetContentList(PixelCrushers.QuestMachine.QuestContentCategory.Dialogue),
                                                                  questBuilder.CreateTitleContent());
        // While the quest is active, the title is shown in dialogue, journal and HUD.
        questBuilder.AddContents(questBuilder.quest.GetStateInfo(PixelCrushers.QuestMachine.QuestState.Active).GetContentList(PixelCrushers.QuestMachine.QuestContentCategory.Journal),
                                                                  questBuilder.CreateTitleContent());
        questBuilder.AddContents(questBuilder.quest.GetStateInfo(PixelCrushers.QuestMachine.QuestState.Active).GetContentList(PixelCrushers.QuestMachine.QuestContentCategory.HUD),
                                                                  questBuilder.CreateTitleContent());
        //TAB SUCCESS
        questBuilder.AddContents(questBuilder.quest.GetStateInfo(PixelCrushers.QuestMachine.QuestState.Successful).GetContentList(PixelCrushers.QuestMachine.QuestContentCategory.Dialogue),
                                                                  questBuilder.CreateTitleContent());
        // Once the quest succeeds, only dialogue and journal get the title.
        questBuilder.AddContents(questBuilder.quest.GetStateInfo(PixelCrushers.QuestMachine.QuestState.Successful).GetContentList(PixelCrushers.QuestMachine.QuestContentCategory.Journal),
                                                                  questBuilder.CreateTitleContent());





        //OFFER ACTIONS
        //Add Offer Rewards
        foreach(QuestRewardDataStruct questReward in this.rewardItems)
        {
            // rewardItems must not be null for this loop; an empty array adds no reward icons.
            PixelCrushers.QuestMachine.IconQuestContent rewardUI = ScriptableObject.CreateInstance<PixelCrushers.QuestMachine.IconQuestContent>();
            rewardUI.caption = new PixelCrushers.StringField("asdasd");
            rewardUI.count = 69;
            // Only the image depends on the entry: it is looked up by the reward's item name
            // through GamePrefabReferences.Instance.
            rewardUI.image = GamePrefabReferences.Instance.spritesReferences.getGameItemSpriteNamed(questReward.rewardItemName.value);
            questBuilder.AddOfferContents(rewardUI);
        }




        //QUEST COUNTER
        //Add quest counter
        PixelCrushers.QuestMachine.QuestCounter questCounter = questBuilder.AddCounter(counterName, counterCurrentVal, counterMinVal, counterMaxVal,
                                                                                           counterRandomizeMaxValue, PixelCrushers.QuestMachine.QuestCounterUpdateMode.Messages);
        //Add counter event 1
        //ON MESSAGE(Get Coin) +1
        PixelCrushers.QuestMachine.QuestCounterMessageEvent podBayDoorsCounterEvent = new PixelCrushers.QuestMachine.QuestCounterMessageEvent(null,
                                      new PixelCrushers.StringField("Get"),
                                      new PixelCrushers.StringField("Coin"),
                                      PixelCrushers.QuestMachine.QuestCounterMessageEvent.Operation.ModifyByLiteralValue, 1);
        // With Messages update mode, each message "Get" with parameter "Coin" adds 1. For example,
        // with current 0 and maximum 3, three such messages take the counter to 3, which meets the
        // AtLeast condition added on the next node.
        questCounter.messageEventList.Add(podBayDoorsCounterEvent);



        //SUCCESS CONDITION NODE
        //Add Node After Start Node
        PixelCrushers.QuestMachine.QuestNode podBayConditionNode = questBuilder.AddConditionNode(questBuilder.GetStartNode(), successConditionNodeName, successDescriptionSummary,
                                                        PixelCrushers.QuestMachine.ConditionCountMode.Any, false);
        //Add Counter Condition
        questBuilder.AddCounterCondition(podBayConditionNode, counterName, PixelCrushers.QuestMachine.CounterValueConditionMode.AtLeast, counterMaxVal);
        //ADD UI CONTENT
        questBuilder.AddContents(podBayConditionNode.GetStateInfo(PixelCrushers.QuestMachine.QuestNodeState.Active).GetContentList(PixelCrushers.QuestMachine.QuestContentCategory.
                                                                         Journal), questBuilder.CreateBodyContent(successQuestListText));
        // These texts show while the condition node is active, that is, until the counter reaches
        // its maximum; ConditionCountMode.Any with a single condition means that condition alone
        // completes the node.
        questBuilder.AddContents(podBayConditionNode.GetStateInfo(PixelCrushers.QuestMachine.QuestNodeState.Active).GetContentList(PixelCrushers.QuestMachine.QuestContentCategory.
                                                                         HUD), questBuilder.CreateBodyContent(successToDoText));
        questBuilder.AddContents(podBayConditionNode.GetStateInfo(PixelCrushers.QuestMachine.QuestNodeState.Active).GetContentList(PixelCrushers.QuestMachine.QuestContentCategory.
                                                                         Dialogue), questBuilder.CreateBodyContent(successQuestTrackerText));



        //WRAP UP NODE
        //CREATE NODE
        PixelCrushers.QuestMachine.QuestNode podBayGuideWrapupQuestNode = questBuilder.AddDiscussQuestNode(podBayConditionNode, PixelCrushers.QuestMachine.QuestMessageParticipant.QuestGiver,
                                                                                                                  questGiverID, false);
        //ADD UI CONTENT
        questBuilder.AddContents(podBayGuideWrapupQuestNode.GetStateInfo(PixelCrushers.QuestMachine.QuestNodeState.Active).GetContentList(PixelCrushers.QuestMachine.QuestContentCategory.
                                                                         Dialogue), questBuilder.CreateBodyContent(wrapUpConvoSummary));
        // The wrap-up node follows the condition node and is completed by talking to the quest
        // giver named by questGiverID; its Active texts tell the player to return.
        questBuilder.AddContents(podBayGuideWrapupQuestNode.GetStateInfo(PixelCrushers.QuestMachine.QuestNodeState.Active).GetContentList(PixelCrushers.QuestMachine.QuestContentCategory.
                                                                         Journal), questBuilder.CreateBodyContent(wrapUpContentText));
        questBuilder.AddContents(podBayGuideWrapupQuestNode.GetStateInfo(PixelCrushers.QuestMachine.QuestNodeState.Active).GetContentList(PixelCrushers.QuestMachine.QuestContentCategory.
                                                                         HUD), questBuilder.CreateBodyContent(wrapUpHUDText));

        //ADD UI CONTENTS
        questBuilder.AddContents(podBayGuideWrapupQuestNode.GetStateInfo(PixelCrushers.QuestMachine.QuestNodeState.True).GetContentList(PixelCrushers.QuestMachine.QuestContentCategory.Dialogue),
                                                                         questBuilder.CreateBodyContent(wrapUpConvoSummary));
        // In the True state, reached after that conversation, the journal shows the success text
        // instead of the return instruction.
        questBuilder.AddContents(podBayGuideWrapupQuestNode.GetStateInfo(PixelCrushers.QuestMachine.QuestNodeState.True).GetContentList(PixelCrushers.QuestMachine.QuestContentCategory.
                                                                         Journal), questBuilder.CreateBodyContent(wrapUpSuccessText));

        //ADD Alert [ON NODE ACTIVATION]
        List<PixelCrushers.QuestMachine.QuestAction> currentStepActionList = podBayGuideWrapupQuestNode.GetStateInfo(PixelCrushers.QuestMachine.QuestNodeState.Active).actionList;
        // When the wrap-up node becomes active, an alert shows the same text as its HUD line.
        PixelCrushers.QuestMachine.QuestAction podBayConvoSendMessageAction = questBuilder.CreateAlertAction(wrapUpHUDText);
        currentStepActionList.Add(podBayConvoSendMessageAction);


        //ADD UI Indicator [ON NODE ACTIVATION]
        PixelCrushers.QuestMachine.QuestAction questGiverIndicatorAction_Offer = questBuilder.CreateSetIndicatorAction(questBuilder.quest.id, questGiverID, PixelCrushers.QuestMachine.QuestIndicatorState.Talk);
        // The Talk indicator is set on the quest giver for this quest's id while the node is
        // active.
        podBayGuideWrapupQuestNode.GetStateInfo(PixelCrushers.QuestMachine.QuestNodeState.Active).actionList.Add(questGiverIndicatorAction_Offer);
        //CLEAR UI Indicator [ON NODE SUCCESS]
        questGiverIndicatorAction_Offer = questBuilder.CreateSetIndicatorAction(questBuilder.quest.id, questGiverID, PixelCrushers.QuestMachine.QuestIndicatorState.None);
        // The same indicator is reset to None when the node turns true, so it does not stay after
        // the talk.
        podBayGuideWrapupQuestNode.GetStateInfo(PixelCrushers.QuestMachine.QuestNodeState.True).actionList.Add(questGiverIndicatorAction_Offer);


        //ADD SUCCESS NODE
        questBuilder.AddSuccessNode(podBayGuideWrapupQuestNode);



        // ToQuest is called only after the success node is attached, so the returned quest has the
        // full chain.
        PixelCrushers.QuestMachine.Quest questObject = questBuilder.ToQuest();
        return questObject;
    }










    void Update ()
    {
		
	}
}
