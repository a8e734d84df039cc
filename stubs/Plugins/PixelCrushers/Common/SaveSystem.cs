// Stand-in for Pixel Crushers' common library: SaveSystem, numbered save slots. A slot holds what Quest Machine
// saves: for each QuestJournal in the scene (keyed by its id, else its GameObject's name) the ids, states,
// counter values and node states of its quests. Slots are files under Application.persistentDataPath; a copy
// of each saved quest is kept in memory (per file) so a slot can bring back quests that were destroyed since.
// Loading looks a saved quest up in the journal, then in the quest givers in the scene, then in that copy.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using PixelCrushers.QuestMachine;
using UnityEngine;

namespace PixelCrushers
{
	public static class SaveSystem
	{
		private class SavedGame
		{
			public List<SavedJournal> journals { get; set; } = new List<SavedJournal>();
		}

		private class SavedJournal
		{
			public string key { get; set; }
			public List<SavedQuest> quests { get; set; } = new List<SavedQuest>();
		}

		private class SavedQuest
		{
			public string id { get; set; }
			public int state { get; set; }
			public Dictionary<string, int> counters { get; set; } = new Dictionary<string, int>();
			public List<int> nodeStates { get; set; } = new List<int>();
		}

		/// <summary>Per save file: quest id -> a copy of the quest as it was saved.</summary>
		private static readonly Dictionary<string, Dictionary<string, Quest>> savedQuestCopies = new Dictionary<string, Dictionary<string, Quest>>();

		private static string GetSlotPath(int slotNumber)
		{
			return Path.Combine(Application.persistentDataPath, "SaveSystemSlot" + slotNumber + ".json");
		}

		private static string GetJournalKey(QuestJournal journal)
		{
			return StringField.IsNullOrEmpty(journal.id) ? journal.gameObject.name : journal.id.value;
		}

		public static void SaveToSlot(int slotNumber)
		{
			string path = GetSlotPath(slotNumber);
			SavedGame game = new SavedGame();
			Dictionary<string, Quest> copies = new Dictionary<string, Quest>();
			foreach (QuestJournal journal in Object.FindObjectsOfType<QuestJournal>())
			{
				SavedJournal savedJournal = new SavedJournal { key = GetJournalKey(journal) };
				foreach (Quest quest in journal.questList)
				{
					if (quest == null) continue;
					SavedQuest savedQuest = new SavedQuest { id = StringField.GetStringValue(quest.id), state = (int)quest.GetState() };
					foreach (QuestCounter counter in quest.counterList) savedQuest.counters[StringField.GetStringValue(counter.name)] = counter.currentValue;
					foreach (QuestNode node in quest.nodeList) savedQuest.nodeStates.Add((int)node.GetState());
					savedJournal.quests.Add(savedQuest);
					copies[savedQuest.id] = quest.Clone();
				}
				game.journals.Add(savedJournal);
			}
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, JsonSerializer.Serialize(game));
			savedQuestCopies[path] = copies;
		}

		public static void LoadFromSlot(int slotNumber)
		{
			string path = GetSlotPath(slotNumber);
			if (!File.Exists(path)) return;
			SavedGame game = JsonSerializer.Deserialize<SavedGame>(File.ReadAllText(path));
			Dictionary<string, Quest> copies;
			savedQuestCopies.TryGetValue(path, out copies);
			QuestGiver[] questGivers = Object.FindObjectsOfType<QuestGiver>();

			foreach (QuestJournal journal in Object.FindObjectsOfType<QuestJournal>())
			{
				SavedJournal savedJournal = game.journals.Find(j => j.key == GetJournalKey(journal));
				if (savedJournal == null) continue;

				List<Quest> restored = new List<Quest>();
				foreach (SavedQuest savedQuest in savedJournal.quests)
				{
					Quest quest = FindQuest(journal.questList, savedQuest.id);
					foreach (QuestGiver questGiver in questGivers)
					{
						if (quest == null) quest = FindQuest(questGiver.questList, savedQuest.id);
					}
					Quest copy;
					if (quest == null && copies != null && copies.TryGetValue(savedQuest.id, out copy)) quest = copy.Clone();
					if (quest == null)
					{
						Debug.LogWarning("SaveSystem: no quest with id " + savedQuest.id + " to load into " + savedJournal.key);
						continue;
					}
					List<QuestNodeState> nodeStates = savedQuest.nodeStates.ConvertAll(s => (QuestNodeState)s);
					quest.Restore((QuestState)savedQuest.state, savedQuest.counters, nodeStates);
					restored.Add(quest);
				}

				foreach (Quest quest in journal.questList)
				{
					if (quest != null && !restored.Contains(quest)) quest.StopListening();
				}
				journal.questList.Clear();
				journal.questList.AddRange(restored);
			}
		}

		private static Quest FindQuest(List<Quest> quests, string questID)
		{
			foreach (Quest quest in quests)
			{
				if (quest != null && StringField.GetStringValue(quest.id) == questID) return quest;
			}
			return null;
		}

		public static bool HasSavedGameInSlot(int slotNumber)
		{
			return File.Exists(GetSlotPath(slotNumber));
		}

		public static void DeleteSavedGameInSlot(int slotNumber)
		{
			string path = GetSlotPath(slotNumber);
			if (File.Exists(path)) File.Delete(path);
			savedQuestCopies.Remove(path);
		}
	}
}
