using UnityEngine;
using System.Collections.Generic;
using PixelCrushers.QuestMachine;
using System;
using UnityEngine.UI;

public class QuestListScroller : ScrollableItemList
{
	public List<Quest> questList = new List<Quest>();

	public int activeQuestsPriority = 10;
	public int successfulQuestsPriority = 1;


	// Use this for initialization
	void Start()
	{
		
	}

	public override void scrollableItemWasPressed (ScrollableItem item)
	{
		// The first press only fetches the scroll rect, so the drag check starts on later presses.
		if (scrollRectScript == null) {
			scrollRectScript = GetComponent<CustomScrollRect>();

		} else if (scrollRectScript.isDragging ) {
			//Before allowing the item to be utilized, check if the scrollrect is dragging.
			return;
		}

		base.scrollableItemWasPressed (item);
	}

	public void updateQuestList(Quest[] questArr)
	{
		if (Global.debug)
			Debug.Log ("updateQuestList was called");

		//Remove all elements from the list.
		questList.Clear();

		//Add only the elements we are wanting to populate.
		questList.AddRange(questArr);
	}

	public override void refreshAndSortItems()
	{
		base.refreshAndSortItems ();

		//Grab all the items.
		var itemArr = scrollerContent.GetComponentsInChildren<ScrollableItem>();

		//List out all the items in the scroller.
		List<ScrollableItem> listitems = new List<ScrollableItem>();
		foreach (var entry in itemArr) 
		{
			listitems.Add(entry);
		}

		//Make a copy of the list that contains the item data.
		var cpList = new List<Quest>(questList);
		// Counts the items that hold data; items at or past this index are leftovers from a longer
		// earlier list.
		int index = 0;

		//Iterate through each piece of item data, creating and populating items as we go.
		foreach (Quest q in cpList) 
		{
			//Grab the sort value.
			int sortVal = calculateSortValueForQuest(q);

			// Items are reused by position and only instantiated when the list is shorter than the
			// data.
			if (listitems.Count <= index) 
			{
				//Create a new item of the same type as listitem[0];
				var scrollOb = GameObject.Instantiate(scrollerItemPrefab);
				scrollOb.transform.SetParent(scrollerContent.transform, false);

				//Grab the childs script.
				var listOb = scrollOb.GetComponent<QuestListItem>();

				listitems.Add(listOb);
			
				//Near the end of creating the item, have it link to the callback of the scoll rect list item.
				listOb.setItemData(q, (invItem) => scrollableItemWasPressed(invItem));
				listOb.itemSortPriorityValue = sortVal;

			} 
			else
			{
				var listOb = listitems[index];

				listOb.setItemData(q, (invItem) => scrollableItemWasPressed(invItem));
				listOb.itemSortPriorityValue = sortVal;
			}

			index++;
		}

		//Deactivate anything that is extra.
		if (listitems.Count > index) 
		{
			// Extra items are deactivated rather than destroyed so a later, longer list can reuse
			// them.
			for (var i = index; i < listitems.Count; i++) 
			{
				listitems[i].gameObject.SetActive(false);
			}
		}

		//Sort the scroller items.
		sortScrollerItems();

	}

	/// <summary>
	/// Higher values sort first. Example: an Active quest needing level 5 scores 100 + 10 - 5 =
	/// 105, and a Successful quest needing level 1 scores 100 + 1 - 1 = 100.
	/// </summary>
	private int calculateSortValueForQuest(Quest quest)
	{
		int startVal = 100;

		if ( quest.GetState() == QuestState.Active ) 
		{
			//This sort value is higher than inactive quests.
			startVal += activeQuestsPriority;
		}

		if ( quest.GetState() == QuestState.Successful ) 
		{
			//This sort value is higher than inactive quests.
			startVal += successfulQuestsPriority;
		}

		var content = QuestSystemManager.GetQuestDataFromQuest (quest);
		if (content != null) 
		{
			// A higher required level lowers the score, so quests unlocked earlier list first.
			startVal -= content.requiredPlayerLevel;
		}

		return startVal;
	}

	/// <summary>
	/// Selection sort into descending priority; each slot's sibling index is set once that slot is
	/// final, so the layout matches the order.
	/// </summary>
	public void sortScrollerItems()
	{
		var itemArr = scrollerContent.GetComponentsInChildren<ScrollableItem>();

		for (var i = 0; i < itemArr.Length; i++) 
		{
			for (var j = i + 1; j < itemArr.Length; j++) 
			{
				if (itemArr[i].getItemSortPriority() < itemArr[j].getItemSortPriority()) 
				{
					//Sort the objects together.
					var tempIn = itemArr[i];
					itemArr[i] = itemArr[j];
					itemArr[j] = tempIn;
				}
			}

			itemArr[i].transform.SetSiblingIndex(i);
		}
	}


	// Update is called once per frame
	void Update()
	{
		
	}
}
