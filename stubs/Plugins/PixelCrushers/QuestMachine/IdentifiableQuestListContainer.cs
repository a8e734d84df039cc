// Stand-in for Pixel Crushers' Quest Machine: IdentifiableQuestListContainer, a component with an id, a display
// name and a list of quests; the base of QuestJournal and QuestGiver.
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.QuestMachine
{
	public class IdentifiableQuestListContainer : MonoBehaviour
	{
		public StringField id = new StringField();
		public StringField displayName = new StringField();
		public List<Quest> questList = new List<Quest>();

		internal bool ContainsQuest(string questID)
		{
			foreach (Quest quest in questList)
			{
				if (quest != null && StringField.GetStringValue(quest.id) == questID) return true;
			}
			return false;
		}
	}
}
