/*
 * Builds a quest detail panel from a Quest Machine quest. updateWithQuest clears the previous
 * view, then adds, in order, a title, instructions, body text, counters and a progress bar, a
 * story, buttons, icons and audio, a rewards heading with item icons, and gold and experience
 * texts. Text and list templates are instantiated and registered with contentManager under
 * contentHolderTrans. Reward item icons go under rewardItemsHolder and are tracked in rewardsList
 * so clearAllContents can destroy them. Icon, button and progress tracker lists are reused until
 * reset, so consecutive entries of one kind share a container.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using PixelCrushers.QuestMachine;

public class QuestInfoGUI : UnityUIBaseUI 
{

    //our gui
    [Header("Our Properties")]
    public RectTransform contentHolderTrans;

    public  Transform rewardItemsHolder;
    /// <summary>
    /// Holds every reward item object to destroy on clear, including the children found under
    /// rewardItemsHolder at Awake.
    /// </summary>
    private List<GameObject> rewardsList = new List<GameObject>();

    //quest information
    public UnityUITextTemplate questStoryTextPrefab;

    //templates
    public GameObject gameItemPrefab;
    /// <summary>
    /// Turned on only for quests that are not Unassigned, and turned off again by Hide and
    /// clearAllContents.
    /// </summary>
    public GameObject abandonBtn;

    /// <summary>
    /// Visible only when the quest has a QuestDataContent, although QuestJournalGUI can hide it
    /// again after the update.
    /// </summary>
    public GameObject goldEXPHolder;
    public Text questExpRewardText;
    public Text questGoldRewardText;

    [Header("QM GUI Templates")]
    public UnityUITextTemplate headingTemplate;
    public UnityUITextTemplate[] subHeadingTemplate;
    public UnityUITextTemplate bodyTextTemplate;
    public UnityUIIconListTemplate iconListTemplate;
    public UnityUIButtonListTemplate buttonListTemplate;
    public UnityUIProgressTrackerListTemplate progressTrackerListTemplate;

    //our custom uiProgressTracker list
    private UnityUIProgressTrackerListTemplate currentProgressTrackerList;
    /// <summary>
    /// Child templates placed inside the progress tracker list: one objective row per counter and
    /// one progress bar.
    /// </summary>
    public UnityUIQuestProgressBarTemplate progressBarTemplate;
    public UnityUIQuestObjectiveItemTemplate objectiveItemTemplate;

    /// <summary>
    /// Created in Awake, so any method that adds or clears content depends on Awake having run
    /// first.
    /// </summary>
    protected UnityUIInstancedContentManager contentManager { get; set; }
    protected override RectTransform currentContentContainer { get { return contentHolderTrans; } }
    protected override UnityUIInstancedContentManager currentContentManager { get { return contentManager; } }
    protected override UnityUITextTemplate currentHeadingTemplate { get { return headingTemplate; } }
    protected override UnityUITextTemplate[] currentSubheadingTemplates { get { return subHeadingTemplate; } }
    protected override UnityUITextTemplate currentBodyTemplate { get { return bodyTextTemplate; } }
    protected override UnityUIIconListTemplate currentIconListTemplate { get { return iconListTemplate; } }
    protected override UnityUIButtonListTemplate currentButtonListTemplate { get { return buttonListTemplate; } }

    /// <summary>
    /// Next sibling index given to a quest story. It is reset to 0 on every clear.
    /// </summary>
    private int contentIndex = 0;

    /// <summary>
    /// contentHolderTrans is only reported when missing in a debug build, not replaced.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        Debug.Log("QuestSystemInfo awake was called");
        contentManager = new UnityUIInstancedContentManager();
        if (contentHolderTrans == null && Debug.isDebugBuild) Debug.LogError("Quest Machine: Content Container is unassigned.", this);

        // Collects the holder's existing children so the first clear destroys them along with any
        // later reward icons.
        for (int i = 0; i < rewardItemsHolder.childCount; i++) {
            GameObject child = rewardItemsHolder.GetChild (i).gameObject;
            rewardsList.Add (child);
        }

        currentProgressTrackerList = currentContentContainer.GetComponentInChildren<UnityUIProgressTrackerListTemplate>();
        currentProgressTrackerList = null;

    }

    void Start()
    {
    }
    /// <summary>
    /// Opens the attached UIPanel if there is one and it is not already open; otherwise it just
    /// activates the GameObject.
    /// </summary>
    public override void Show()
    {
        if (this.uiPanel == null)
        {
            this.uiPanel = GetComponent<PixelCrushers.UIPanel>();
        }
        if (this.uiPanel != null)
        {
            if (!this.uiPanel.isOpen) this.uiPanel.Open();
        }
        else
        {
            this.gameObject.SetActive(true);
        }

        Debug.Log("Quest info GUI is active " + gameObject.activeInHierarchy);
    }
    /// <summary>
    /// The abandon button is hidden here so a later Show does not leave it visible for an
    /// unassigned quest.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        abandonBtn.SetActive(false);
    }



    /// <summary>
    /// Rebuilds the whole panel for one quest, so calling it again replaces the contents rather
    /// than adding to them.
    /// </summary>
    public void updateWithQuest(Quest quest)
    {
        clearAllContents();

        List<QuestContent> allContents = null;

        QuestState questState = quest.GetState();

        // An unassigned quest shows its offer text. Any other state shows its Description category
        // and enables the abandon button.
        switch (questState)
        {
            case QuestState.Unassigned:
                allContents = quest.offerContentList;
                break;

            default:
                allContents = quest.GetContentList(QuestContentCategory.Description);

                abandonBtn.SetActive(true);

                break;
        }

        QuestDataContent questDataContent = null;

        // The data block is always looked for in the offer list, whatever the state. If there are
        // several, the last one wins.
        foreach(QuestContent content in quest.offerContentList)
        {
            if (content is QuestDataContent) questDataContent = (QuestDataContent)content;
        }


        bool isFromQuestStartStone = false;

        if (!isFromQuestStartStone)
        {
            addQuestTitle(quest);
        }

        if (questDataContent != null)
        {
            addQuestInstructions(questDataContent);

        }

        // Only BodyTextQuestContent entries from the chosen list are added here; buttons, icons
        // and audio from the same list come later in addQuestExtras.
        addQuestBodyContent(allContents);

        if (questDataContent != null)
        {
            addQuestProgressTrackers(quest,questDataContent);  //add the quest counters, and quest progress bar

        
            addQuestStory(questDataContent); //and now the quest story, we want it listed near the end for ui purposes

        }

        addQuestExtras(allContents);

        if (questDataContent != null)
        {
            addQuestRewards(questDataContent);  //finally add the quest reward items

            // Only the branch with quest data shows the gold and experience holder and sets its
            // texts. Without data the holder stays hidden.
            goldEXPHolder.SetActive(true);
            // Both numbers go through GetDecimalStyleStringFromInt before being set as text.
            questExpRewardText.text = questDataContent.xpReward.GetDecimalStyleStringFromInt();
            questGoldRewardText.text = questDataContent.goldReward.GetDecimalStyleStringFromInt();
        }
        else
        {
            goldEXPHolder.SetActive(false);
        }

        //refresh the layout now
        StartCoroutine(Extensions.DelayWithDurationAndCallback(0.025f, () =>
        {
            int index = 0;
            // Runs in a coroutine after the 0.025 duration. It reassigns sibling indices 0, 1, 2…
            // in the content manager's registration order, then moves the reward holder below
            // them.
            foreach (UnityUIContentTemplate uiContent in currentContentManager.instancedContent)
            {
                uiContent.transform.SetSiblingIndex(index++);
            }

            //make sure the quest reward items are displayed last
            rewardItemsHolder.SetAsLastSibling();
        }));

    }

    /// <summary>
    /// The title uses heading template level 1, while the rewards heading uses level 2.
    /// </summary>
    private void addQuestTitle(Quest q)
    {

        UnityUITextTemplate headingContent = Instantiate(GetHeadingTemplate(1));
        currentContentManager.Add(headingContent, currentContentContainer);
        headingContent.Assign(q.title.value);
    }

    private void addQuestInstructions(QuestDataContent content)
    {
        UnityUITextTemplate bodyItem = Instantiate(currentBodyTemplate);
        currentContentManager.Add(bodyItem, currentContentContainer);
        bodyItem.Assign(content.questInstructions.value);
    }


    /// <summary>
    /// A null list adds nothing, and entries of other types are skipped.
    /// </summary>
    private void addQuestBodyContent(List<QuestContent> contents)
    {
        if (contents == null) return;

        for (int i = 0; i < contents.Count; i++)
        {
            QuestContent content = contents[i];
            if (content is BodyTextQuestContent)
            {
                AddBodyContent(content as BodyTextQuestContent);

            }
        }
    }

    /// <summary>
    /// Counters and the bar share one progress tracker list, created by the first of them to be
    /// added.
    /// </summary>
    private void addQuestProgressTrackers(Quest quest, QuestDataContent content)
    {
        if (content.displayCounters)
        {
            //go through each quest counter and display its info
            foreach (QuestCounter qCounter in quest.counterList)
            {
                // For example, currentValue 2, maxValue 5 and name Wolves give "2 / 5 Wolves". The
                // row is checked only once currentValue reaches maxValue, so 5 / 5 is checked.
                string info = qCounter.currentValue + " / " + qCounter.maxValue + " " + qCounter.name.value;

                addObjectiveItemToProgressTrackerContent(info, qCounter.currentValue >= qCounter.maxValue);
            }
        }

        if (content.showProgressBar)
        {
            float progressVal = QuestSystemManager.GetTotalProgressOfQuest(quest);

            // The quest's total progress is passed with a maximum of 1, so the bar treats the
            // value as a fraction of one.
            addProgressBarToProgressTrackerContent(progressVal, 1f);
        }
    }

    private void addQuestStory(QuestDataContent content)
    {
        //we have the ability to add a quest story line
        UnityUITextTemplate displayText = Instantiate(questStoryTextPrefab);
        currentContentManager.Add(displayText, currentContentContainer);
        displayText.Assign(content.questStory.value);
        // After a clear the first story goes to sibling 0, but the delayed reorder in
        // updateWithQuest resets positions from the manager's order.
        displayText.transform.SetSiblingIndex(contentIndex++);
        Debug.Log("Added quest backstory at sibling " + displayText.transform.GetSiblingIndex() + " and content index " + contentIndex);
    }

    private void addQuestExtras(List<QuestContent> contents)
    { 
        if (contents == null) return;

        for (int i = 0; i < contents.Count; i++)
        {
            QuestContent content = contents[i];

            // A null entry ends the loop, so entries after it are not added.
            if (content == null) return;


            if (content is ButtonQuestContent)
            {
                AddButtonContent(content as ButtonQuestContent);
            }
            else if (content is IconQuestContent)
            {
                AddIconContent(content as IconQuestContent);
            }
            else if (content is AudioClipQuestContent)
            {
                AddAudioContent(content as AudioClipQuestContent);
            }
        }
    }

    /// <summary>
    /// Adds the rewards heading through the content manager, while the item icons go under
    /// rewardItemsHolder instead.
    /// </summary>
    private void addQuestRewards(QuestDataContent content)
    {
        UnityUITextTemplate rewardsHeading = Instantiate(GetHeadingTemplate(2));
        currentContentManager.Add(rewardsHeading, currentContentContainer);
        rewardsHeading.Assign("Quest Rewards");


        List<QuestRewardDataStruct> rewards = content.rewards;

        for (int i = 0; i < rewards.Count; i++)
        {


            QuestRewardDataStruct rewardData = rewards[i];

            string itemName = rewardData.rewardItemName.value;

            //get the equivilent game item with this name
            GameItem itemObj = GameItemManager.Instance.getGameItemWithNameFromDB(itemName);

            if (itemObj != null)
            {
                // An amount of 3 sets identicalNumberOfItems to 3 on the item returned by the
                // lookup. An amount of 1 or less leaves that count as it was.
                if (rewardData.amount > 1)
                {
                    itemObj.identicalNumberOfItems = rewardData.amount;
                }

                // Names with no matching item in the database are skipped without any placeholder.
                GameObject newItem = Instantiate(gameItemPrefab, rewardItemsHolder);

                GameItemIcon itemIcon = newItem.GetComponent<GameItemIcon>();
                itemIcon.setDisplayedGameItem(itemObj); //pass in the number of identical items independent of stack size

                rewardsList.Add(newItem);
            }

        }

    }

    /// <summary>
    /// Resets the icon, button and tracker lists so the next content of each kind creates a fresh
    /// container instead of adding to a destroyed one.
    /// </summary>
    public void clearAllContents()
    {
        currentContentManager.Clear();
        currentIconList = null;
        currentButtonList = null;
        currentProgressTrackerList = null;
        RefreshNavigableSelectables();

        // Destroys every tracked reward object, including the holder's original children gathered
        // in Awake.
        clearRewardsContent();

        abandonBtn.SetActive(false);
        goldEXPHolder.SetActive(false);


        contentIndex = 0;

    }


    /// <summary>
    /// objName is the full display string built in addQuestProgressTrackers, not only the counter
    /// name.
    /// </summary>
    private void addObjectiveItemToProgressTrackerContent(string objName, bool isChecked)
    {
        prepareProgressTrackerList();

        UnityUIQuestObjectiveItemTemplate newItem = Instantiate(objectiveItemTemplate);
        currentProgressTrackerList.AddInstanceToContainer(newItem);
        newItem.setObjectiveData(isChecked, objName);
    }

    private void addProgressBarToProgressTrackerContent(float fillValue, float maxValue)
    {
        prepareProgressTrackerList();

        UnityUIQuestProgressBarTemplate newProgBar = Instantiate(progressBarTemplate);
        currentProgressTrackerList.AddInstanceToContainer(newProgBar);
        newProgBar.setProgressBarData(fillValue, maxValue);
    }

    /// <summary>
    /// Creates the list lazily, so a quest with neither counters nor a bar gets no empty tracker
    /// list.
    /// </summary>
    private void prepareProgressTrackerList()
    {
        if (currentProgressTrackerList == null)
        {
            currentProgressTrackerList = addProgressTrackerList();
        }
    }

    private UnityUIProgressTrackerListTemplate addProgressTrackerList()
    {
        var progressTracker = Instantiate(progressTrackerListTemplate);
        currentContentManager.Add(progressTracker, currentContentContainer);
        return progressTracker;
    }


    /// <summary>
    /// Used by AddIconContent when an icon caption matches a game item, and shares the same cleanup
    /// as addQuestRewards through rewardsList.
    /// </summary>
    private void addGameItemRewardToContentList(GameItem item)
    {
        GameObject newItem = Instantiate(gameItemPrefab, rewardItemsHolder);

        GameItemIcon itemIcon = newItem.GetComponent<GameItemIcon>();
        itemIcon.setDisplayedGameItem(item); //pass in the number of identical items independent of stack size

        rewardsList.Add (newItem);
    }

    /// <summary>
    /// Destroy only marks each object for removal, and the list is cleared afterwards so the next
    /// clear does not touch them again.
    /// </summary>
    private void clearRewardsContent()
    {
        for (int i = 0; i < rewardsList.Count; i++) {
            Destroy (rewardsList [i]);
        }

        rewardsList.Clear ();
    }


    #region Protected Methods

    /// <summary>
    /// A null speaker gives a null name and image, which still clears the name text and image.
    /// </summary>
    protected override void SetContents(QuestParticipantTextInfo speaker, List<QuestContent> contents)
    {
        string displayName = (speaker != null) ? PixelCrushers.StringField.GetStringValue(speaker.displayName) : null;
        Sprite image = (speaker != null) ? speaker.image : null;
        SetContents(displayName, image, contents);
    }

    /// <summary>
    /// Clears the registered content and the icon and button lists before adding the new entries.
    /// The progress tracker list and reward objects are left as they are.
    /// </summary>
    protected override void SetContents(string displayName, Sprite image, List<QuestContent> contents)
    {
        if (entityName != null) entityName.text = displayName;
        if (entityImage != null) entityImage.sprite = image;
        // Without a container the name and image are still updated, but no content is added.
        if (currentContentContainer == null)
        {
            if (Debug.isDebugBuild) Debug.LogWarning("Quest Machine: Current content container is unassigned; not adding UI content.", this);
            return;
        }

        currentContentManager.Clear();
        currentIconList = null;
        currentButtonList = null;

        AddContents(contents);

        RefreshNavigableSelectables();
    }

    protected override void AddContents(List<QuestContent> contents)
    {
        if (contents == null) return;
        for (int i = 0; i < contents.Count; i++)
        {
            AddContent(contents[i]);
        }
    }

    /// <summary>
    /// Null entries are ignored. A type that matches no branch adds nothing.
    /// </summary>
    protected override void AddContent(QuestContent content)
    {
        if (content == null) return;
        // Heading entries from Quest Machine lists are dropped. Headings in this panel come only
        // from addQuestTitle and addQuestRewards.
        if (content is HeadingTextQuestContent)
        {
            //headings are not shown here
        }
        else if (content is BodyTextQuestContent)
        {
            AddBodyContent(content as BodyTextQuestContent);
        }
        else if (content is ButtonQuestContent)
        {
            AddButtonContent(content as ButtonQuestContent);
        }
        else if (content is IconQuestContent)
        {
            AddIconContent(content as IconQuestContent);
        }
        else if (content is AudioClipQuestContent)
        {
            AddAudioContent(content as AudioClipQuestContent);
        }
    }

    /// <summary>
    /// Resetting the icon list means icons after a heading start a new list below it rather than
    /// joining the earlier one.
    /// </summary>
    protected override void AddHeadingContent(HeadingTextQuestContent headingContent)
    {
        UnityUITextTemplate template = Instantiate(GetHeadingTemplate(headingContent.headingLevel));
        currentContentManager.Add(template, currentContentContainer);
        template.Assign(headingContent.runtimeText);
        currentIconList = null;
    }

    protected override void AddBodyContent(BodyTextQuestContent bodyContent)
    {
        UnityUITextTemplate template = Instantiate(currentBodyTemplate);
        currentContentManager.Add(template, currentContentContainer);
        template.Assign(bodyContent.runtimeText);
        // The icon list is reset but the button list is not, so buttons on either side of body
        // text still share one list.
        currentIconList = null;

    }

    /// <summary>
    /// An icon whose caption matches a game item name is shown as a reward item icon under
    /// rewardItemsHolder; any other icon goes into the current icon list.
    /// </summary>
    protected override void AddIconContent(IconQuestContent iconContent)
    {
        //check if this is a potion, or item for the player
        string contentName = iconContent.caption.value;

        GameItem questItem = GameItemManager.Instance.getGameItemWithNameFromDB (contentName);

        // A count of 4 sets identicalNumberOfItems to 4. A count of 1 or less leaves the item's
        // own count.
        if (questItem != null && iconContent.count > 1) {
            questItem.identicalNumberOfItems = iconContent.count;
        }


        if(questItem != null)
        {
            addGameItemRewardToContentList (questItem);
        }
        else
        {
            PrepareIconList();
            currentIconList.AddIcon(iconContent);
        }
    }

    /// <summary>
    /// Reuses the current icon list until a clear or a text entry sets it to null.
    /// </summary>
    protected override void PrepareIconList()
    {
        if (currentIconList == null)
        {
            currentIconList = AddIconList();
        }
    }

    protected override UnityUIIconListTemplate AddIconList()
    {
        UnityUIIconListTemplate template = Instantiate(currentIconListTemplate);
        currentContentManager.Add(template, currentContentContainer);

        return template;
    }


    /// <summary>
    /// Consecutive buttons are added to one shared list until that list is reset.
    /// </summary>
    protected override void AddButtonContent(ButtonQuestContent buttonContent)
    {
        PrepareButtonList();
        currentButtonList.AddButton(buttonContent);
    }

    protected override void PrepareButtonList()
    {
        if (currentButtonList == null)
        {
            currentButtonList = AddButtonList();
        }
    }

    protected override UnityUIButtonListTemplate AddButtonList()
    {
        UnityUIButtonListTemplate template = Instantiate(currentButtonListTemplate);
        currentContentManager.Add(template, currentContentContainer);
        return template;

    }

    /// <summary>
    /// Nothing plays if the content, its clip or its target audio source is missing. No visible
    /// element is added.
    /// </summary>
    protected override void AddAudioContent(AudioClipQuestContent audioContent)
    {
        if (audioContent == null || audioContent.audioClip == null || audioContent.useAudioSourceOn == null) return;
        audioContent.useAudioSourceOn.Play(audioContent.audioClip);
    }


    /// <summary>
    /// Only the registered content is cleared here. Reward objects and the cached list references
    /// are left unchanged.
    /// </summary>
    protected override void ClearContent()
    {
        currentContentManager.Clear();
    }

    void Update()
    {
    }

    #endregion
}
