using System.Collections.Generic;
using UnityEngine;
using PixelCrushers.QuestMachine;

//--
// Sits beside a QuestGiver and adds its daily quests to the giver's quest list when quests are refreshed
//--
public class DailyQuestsManager : MonoBehaviour {

	public List<Quest> dailyQuests = new List<Quest>();

	public void addDailyQuests()
	{
		QuestGiver questGiver = GetComponent<QuestGiver>();

		foreach (Quest dailyQuest in dailyQuests)
		{
			// A daily quest is listed once, however often quests are refreshed.
			bool alreadyListed = false;
			foreach (Quest q in questGiver.questList)
			{
				if (q.id.value.Equals(dailyQuest.id.value))
				{
					alreadyListed = true;
				}
			}
			if (!alreadyListed)
			{
				questGiver.questList.Add(dailyQuest);
			}
		}
	}
}
