// Stand-in for Pixel Crushers' Quest Machine: QuestJournal, the player's list of quests and the UI it shows in.
using UnityEngine;

namespace PixelCrushers.QuestMachine
{
	public class QuestJournal : IdentifiableQuestListContainer
	{
		public IQuestJournalUI questJournalUI { get; set; }

		public void ShowJournalUI()
		{
			questJournalUI.Show(this);
		}

		public void HideJournalUI()
		{
			questJournalUI.Hide();
		}

		/// <summary>Sets the quest Abandoned (which sends "Quest State Changed") and takes it out of the journal.</summary>
		public void AbandonQuest(Quest quest)
		{
			quest.SetState(QuestState.Abandoned);
			questList.Remove(quest);
		}

		/// <summary>Stops and destroys every quest of the journal and empties it.</summary>
		public void DestroyQuestInstances()
		{
			foreach (Quest quest in questList)
			{
				if (quest == null) continue;
				quest.StopListening();
				Destroy(quest);
			}
			questList.Clear();
		}
	}
}
