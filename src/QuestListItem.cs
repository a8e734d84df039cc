/*
 * Fills one row of the quest list from a quest. setItemData casts the data object to a quest and
 * copies its id, title and icon into the inherited item fields. It then sets the tick, lock, shine
 * and stamp visibility from the quest state. Reward texts, a level lock and the progress bar come
 * from the quest's data content when the manager returns one. The press callback is stored last,
 * so a null quest returns early and leaves the row's earlier visuals and callback untouched.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using PixelCrushers.QuestMachine;

/// <summary>
/// This handles the item for the content.
/// </summary>
public class QuestListItem : ScrollableItem
{
	[NonSerialized] public PixelCrushers.QuestMachine.Quest targetQuest;

	//Unique to items
	public Image questTickIcon;
	public Image questLockIcon;
	public GameObject questActiveShineHighlight;
	public GameObject questCompleteStamp;

	public Image progressBar;

	public Text XPRewardTxt;
	public Text goldRewardTxt;

	// Use this for initialization
	void Start()
	{
	}
		
	/// <summary>
	/// Each flag drives one object, except the tick flag, which toggles the tick icon's parent so
	/// its frame hides with it.
	/// </summary>
	private void setQuestStateUI(bool showQuestTick, bool showLock, bool showQuestShineHighlight, bool showQuestCompleteStamp)
	{
		questTickIcon.transform.parent.gameObject.SetActive (showQuestTick);
		questLockIcon.gameObject.SetActive (showLock);
		questActiveShineHighlight.SetActive (showQuestShineHighlight);
		questCompleteStamp.SetActive (showQuestCompleteStamp);
	}

	public override void setItemData(object dataObject, System.Action<ScrollableItem> callback)
	{

		// A direct cast: a non-null object that is not a quest throws here instead of producing
		// null.
		targetQuest = (PixelCrushers.QuestMachine.Quest)dataObject;

		if (targetQuest == null) 
		{
			return;
		}

		// Both start hidden because QuestListScroller reuses rows, which may still show them from
		// the quest they held before.
		progressBar.transform.parent.gameObject.SetActive (false);
		questCompleteStamp.SetActive (false);

		//Setup all the variables from the quest.
		this.itemID = targetQuest.id.value;
		this.itemName = targetQuest.title.value;

		//Set up the icon.
		if (targetQuest.icon != null) 
		{
			itemIcon.sprite = targetQuest.icon;
		}  
			
		//Set the name to the description.
		itemNameTxt.text = itemName;

		//Set the count text to nothing.
		itemCountTxt.text = string.Empty;

		// Active gets the tinted tick and the shine; Successful gets a green tick and the stamp;
		// every other state hides all four.
		switch (targetQuest.GetState())
		{
		case PixelCrushers.QuestMachine.QuestState.Active:
			setQuestStateUI (true, false, true, false);
			questTickIcon.color = new Color (1f, 1f, (80f / 255f));
			break;
		case PixelCrushers.QuestMachine.QuestState.Successful:
			setQuestStateUI (true, false, false, true);
			questTickIcon.color = Color.green;
			break;
		default:
			setQuestStateUI (false, false, false, false);
			break;
		}


		QuestDataContent questContent = QuestSystemManager.GetQuestDataFromQuest (targetQuest);
			
		if (questContent != null) 
		{
			XPRewardTxt.text = Extensions.GetDecimalStyleStringFromInt (questContent.xpReward);
			goldRewardTxt.text = Extensions.GetDecimalStyleStringFromInt (questContent.goldReward);

			// This runs after the state switch, so it replaces whatever the switch chose: a quest
			// needing level 12 at player level 10 shows only the lock, labelled "Lv. 12".
			if (ActiveCharacter.getActiveCharacterInformation().playerLevel < questContent.requiredPlayerLevel) 
			{
				setQuestStateUI (false, true, false, false);
				questLockIcon.GetComponentInChildren<Text> ().text = "Lv. " + questContent.requiredPlayerLevel;
			}

			// The state is read again here, so a locked quest that is active still gets its bar
			// set.
			if (targetQuest.GetState() == QuestState.Active || targetQuest.GetState() == QuestState.Successful)
			{
				progressBar.transform.parent.gameObject.SetActive (questHasProgressCounter(targetQuest, questContent));

				float progressVal = QuestSystemManager.GetTotalProgressOfQuest (targetQuest);
				progressBar.fillAmount = progressVal;

			}

		}

		// Stored only on the non-null path; QuestListScroller passes a lambda that routes presses
		// back through its drag check.
		onClickCallBack = callback;

	}

	private bool questHasProgressCounter(PixelCrushers.QuestMachine.Quest q, QuestDataContent dataContent)
	{
		return dataContent.showProgressBar;
	}


	// Update is called once per frame
	void Update()
	{

	}

}
