// Stand-in for Pixel Crushers' Quest Machine: QuestGiver, an NPC with quests to offer. Talking with the player
// first advances the player's quests that wait for a talk with this giver, then gives the player's journal
// (the QuestJournal in the scene) every offerable quest still waiting to start, as accepted: the quest joins the
// journal (the giver keeps it in its own list too), its questGiverID is set to this giver and it turns Active,
// which sends "Quest State Changed" Active.
using UnityEngine;

namespace PixelCrushers.QuestMachine
{
	public class QuestGiver : IdentifiableQuestListContainer
	{
		private QuestJournal currentQuester { get; set; }

		public void StartDialogueWithPlayer()
		{
			currentQuester = FindObjectOfType<QuestJournal>();
			if (currentQuester == null) return;
			string giverID = StringField.GetStringValue(id);

			foreach (Quest quest in currentQuester.questList.ToArray())
			{
				if (quest != null && quest.GetState() == QuestState.Active) quest.Discuss(giverID);
			}

			foreach (Quest quest in questList.ToArray())
			{
				if (quest == null || !quest.canOffer || quest.GetState() != QuestState.WaitingToStart) continue;
				if (currentQuester.ContainsQuest(StringField.GetStringValue(quest.id))) continue;
				quest.questGiverID = new StringField(giverID);
				currentQuester.questList.Add(quest);
				quest.SetState(QuestState.Active);
			}
		}

		public void StopDialogue()
		{
			currentQuester = null;
		}
	}
}
