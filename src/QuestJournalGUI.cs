/*
 * Drives a quest journal screen through Quest Machine's IQuestJournalUI. Show stores the journal,
 * lists its quests in a QuestListScroller and shows the selected quest in a QuestInfoGUI.
 * showQuestList filters the quests, refreshes the scroller and falls back to the first item.
 * showQuestInfo then fills the detail panel and sets the claim, abandon and portal buttons from
 * the quest's state. Abandoning or claiming acts on the selected quest, clears the selection and
 * rebuilds the list, so the first remaining quest becomes selected. Hide moves the objects in
 * objectsToHide far off to the side, and Show puts them back at positions recorded in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using PixelCrushers.QuestMachine;

public class QuestJournalGUI : UnityUIBaseUI, IQuestJournalUI 
{
    [Header("Custom Properties")]
    public QuestListScroller questListScroller;
    public QuestInfoGUI questInfoGUI;
    public Button claimRewardsBtn;
    public Button abandonQuestBtn;
    public Button openPortalBtn;

    [Header("QM GUI Templates")]
    public UnityUITextTemplate headingTemplate;
    public UnityUITextTemplate[] subHeadingTemplate;
    public UnityUITextTemplate bodyTextTemplate;
    public UnityUIIconListTemplate iconListTemplate;
    public UnityUIButtonListTemplate buttonListTemplate;

    public GameObject[] objectsToHide;

    /// <summary>
    /// Matched to objectsToHide by index, so that array must keep its order and length after Awake.
    /// </summary>
    private List<Vector3> originalObjPositions = new List<Vector3> ();

    protected UnityUIInstancedContentManager contentManager { get; set; }
    /// <summary>
    /// The journal registers no content of its own; quest details are laid out by questInfoGUI.
    /// </summary>
    protected override RectTransform currentContentContainer { get { return null; } }
    protected override UnityUIInstancedContentManager currentContentManager { get { return contentManager; } }
    protected override UnityUITextTemplate currentHeadingTemplate { get { return headingTemplate; } }
    protected override UnityUITextTemplate[] currentSubheadingTemplates { get { return subHeadingTemplate; } }
    protected override UnityUITextTemplate currentBodyTemplate { get { return bodyTextTemplate; } }
    protected override UnityUIIconListTemplate currentIconListTemplate { get { return iconListTemplate; } }
    protected override UnityUIButtonListTemplate currentButtonListTemplate { get { return buttonListTemplate; } }

    private QuestJournal questJournal;
    protected override void Awake()
    {
        base.Awake();



        // Records the starting positions before Hide can move the objects, so Show can restore
        // them.
        foreach (GameObject child in objectsToHide) {
            originalObjPositions.Add (child.transform.position);
        }

        //subscribe to the questListScroller on selection
        questListScroller.scrollerItemSelectedCallback = (ScrollableItem itm) => {
            questWasSelected(itm);
        };

        // Sets the two priority values the scroller uses for active and successful quests.
        questListScroller.activeQuestsPriority = 1;
        questListScroller.successfulQuestsPriority = 10;

        // All three action buttons start hidden until a quest is shown.
        claimRewardsBtn.gameObject.SetActive (false);
        abandonQuestBtn.gameObject.SetActive (false);

        openPortalBtn.gameObject.SetActive (false);

    }

    private void questWasSelected(ScrollableItem itm)
    {
        // The cast assumes every scroller item is a QuestListItem; any other item type throws
        // InvalidCastException.
        QuestListItem questItem = (QuestListItem)itm;

        Quest selectedQuest = questItem.targetQuest;

        if (Global.debug) {
            Debug.Log("Quest item was selected " + selectedQuest.title.value);
        }

        showQuestInfo (selectedQuest);
    }

    public void tabButtonSelected(int tabNum)
    {
    }

    public void showQuestInfo(Quest quest){

        // The panel is shown before updating, and the buttons below are set afterwards because
        // they override the gold and experience holder that updateWithQuest sets.
        questInfoGUI.Show ();
        questInfoGUI.updateWithQuest(quest);

        // Shown only for a successful quest whose rewards have not been claimed yet.
        claimRewardsBtn.gameObject.SetActive (quest.GetState() == QuestState.Success && !QuestSystemManager.CheckHasClaimedQuestRewards(quest));

        abandonQuestBtn.gameObject.SetActive (quest.isAbandonable && quest.GetState () == QuestState.Active);

        bool showOpenPortalBtn = false;

        QuestDataContent dataContent = QuestSystemManager.GetQuestDataFromQuest (quest);

        if (dataContent != null) {
            // The portal button needs both an active quest and quest data that allows the portal.
            if (quest.GetState() == QuestState.Active && dataContent.canUsePortal ()) {
                showOpenPortalBtn = true;
            }
        }
        openPortalBtn.gameObject.SetActive (showOpenPortalBtn);

        // activeInHierarchy also depends on the buttons' parents being active. For example, a
        // successful unclaimed quest shows the claim button and so hides the gold and experience
        // holder.
        bool showBottomLayout = claimRewardsBtn.gameObject.activeInHierarchy || openPortalBtn.gameObject.activeInHierarchy || abandonQuestBtn.gameObject.activeInHierarchy;
        questInfoGUI.goldEXPHolder.gameObject.SetActive(!showBottomLayout);

    }

    //This will be the main method to use, this will be called everytime the GUI is to show
    public void showQuestList(Quest[] quests)
    {
        if (Global.debug) {
            Debug.Log ("Showing quest list");
        }

        //need to sift through the quest list to test wether to show them to the players

        bool showUnsuccessfulQuests = true;
        // With these flag values the first check is skipped, and the second check alone decides,
        // so only quests whose rewards are not claimed are listed.
        bool showUnclaimedRewards = false;

        List<Quest> questListToShow = new List<Quest> ();
        foreach(Quest quest in quests)
        {
            bool showQuest = true;

            if (!showUnsuccessfulQuests) {
                showQuest = !QuestSystemManager.CheckHasActivePlayerCompletedQuest (quest);
            }
            if (!showUnclaimedRewards) {

                showQuest = !QuestSystemManager.CheckHasClaimedQuestRewards (quest);
            }

            if (showQuest) {
                questListToShow.Add (quest);
            }
        }

        // The list is replaced and sorted before the selection is read, so index 0 refers to the
        // sorted order.
        questListScroller.showGUI(true);
        questListScroller.updateQuestList(questListToShow.ToArray ());
        questListScroller.refreshAndSortItems();

        // Falls back to the first item when nothing is selected. An empty list shows no quest.
        if (questListScroller.selectedItem == null) {
            questListScroller.selectItemAtIndex (0);
        }

        // After the fallback, a null selection means the filtered list was empty. The detail panel
        // and all action buttons are hidden.
        QuestListItem questItem = (QuestListItem)questListScroller.selectedItem;
        if (questItem == null) {
            questInfoGUI.Hide ();
            claimRewardsBtn.gameObject.SetActive (false);
            abandonQuestBtn.gameObject.SetActive (false);
            openPortalBtn.gameObject.SetActive (false);
            return;
        }

        showQuestInfo (questItem.targetQuest);
    }

    /// <summary>
    /// Does nothing until Show has stored a journal. It assumes a quest is selected, since
    /// selectedQuestItem is used without a null check.
    /// </summary>
    public void abandonQuest()
    {
        if (this.questJournal != null) {

            QuestListItem selectedQuestItem = (QuestListItem)questListScroller.selectedItem;

            Quest quest = selectedQuestItem.targetQuest;

            Debug.Log ("JournalGUI is abandoning quest " + quest.title.value);

            this.questJournal.AbandonQuest(quest);
            QuestMachineMessages.QuestAbandoned(this, quest.id);

            // Clearing the selection makes showQuestList fall back to the first quest in the
            // rebuilt list.
            questListScroller.unselectAnySelectedItems ();

            //after abandonment we update to the active quest again
            showQuestList (this.questJournal.questList.ToArray ());
        }
    }

    /// <summary>
    /// Asks the game's quest system control to claim the rewards, then rebuilds the list. Because
    /// claimed quests are filtered out, this quest drops from the list.
    /// </summary>
    public void claimQuestRewards()
    {
        if (this.questJournal == null) {
            return;
        }

        QuestListItem selectedQuestItem = (QuestListItem)questListScroller.selectedItem;

        Quest quest = selectedQuestItem.targetQuest;

        GameManager.instance.questSystemControl.claimRewardsForQuest (quest);

        questListScroller.unselectAnySelectedItems ();

        //after claiming we update to the active quest again
        showQuestList (this.questJournal.questList.ToArray ());
    }

    /// <summary>
    /// The journal is stored first because abandonQuest and claimQuestRewards do nothing without
    /// it.
    /// </summary>
    public virtual void Show(QuestJournal questJournal)
    {
        this.questJournal = questJournal;
        this.Show ();
        this.showQuestList (questJournal.questList.ToArray ());


        // Restores each hidden object to the position recorded in Awake, matched by index.
        int count = 0;
        foreach (GameObject child in objectsToHide) {

            Vector3 newPosition = originalObjPositions [count];

            child.transform.position = newPosition;

            count++;
        }

        if (MainGameScene.mainGameSceneInstance.mainMenuGUI != null) {
            MainGameScene.mainGameSceneInstance.mainMenuGUI.gameSceneGUIElementsHolder.SetActive (false);
        }
    }

    /// <summary>
    /// Moves every object in objectsToHide to x 10000 and shows the main menu's scene elements
    /// again, reversing Show.
    /// </summary>
    public override void Hide()
    {
        base.Hide();


        int count = 0;
        foreach (GameObject child in objectsToHide) {
            Vector3 newPosition = new Vector3 (10000f, 0f, 0f);

            child.transform.position = newPosition;
            count++;
        }

        if (MainGameScene.mainGameSceneInstance.mainMenuGUI != null) {
            MainGameScene.mainGameSceneInstance.mainMenuGUI.gameSceneGUIElementsHolder.SetActive (true);
        }
    }

    /// <summary>
    /// Switches between Hide and Show(questJournal) based on isVisible.
    /// </summary>
    public void Toggle(QuestJournal questJournal)
    {
        if (isVisible)
        {
            Hide();
        }
        else
        {
            Show(questJournal);
        }
    }

    /// <summary>
    /// These interface members are left empty. IsGroupExpanded always reports false, so no group is
    /// ever treated as expanded.
    /// </summary>
    public void Repaint(QuestJournal questJournal)
    {
    }

    public bool IsGroupExpanded(string groupName)
    {

        return false;
    }

    public void ToggleGroup(string groupName)
    {
    }

    public void SelectQuest(Quest quest)
    {
    }

    /// <summary>
    /// Explicit interface implementation that forwards to the isVisible property inherited from the
    /// base UI.
    /// </summary>
    bool IQuestJournalUI.isVisible
    {
        get { return this.isVisible; }
    }
}
