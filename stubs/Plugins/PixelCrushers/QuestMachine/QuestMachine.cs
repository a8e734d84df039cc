// Stand-in for Pixel Crushers' Quest Machine: the static QuestMachine class (same name as its namespace).
using UnityEngine;

namespace PixelCrushers.QuestMachine
{
	public static class QuestMachine
	{
		public static bool debug;

		/// <summary>The live quest with this id: first in the active quest journals, then in the active quest givers; else null.</summary>
		public static Quest GetQuestInstance(string questID)
		{
			if (string.IsNullOrEmpty(questID)) return null;
			Quest quest = FindIn(Object.FindObjectsOfType<QuestJournal>(), questID);
			if (quest == null) quest = FindIn(Object.FindObjectsOfType<QuestGiver>(), questID);
			return quest;
		}

		private static Quest FindIn(IdentifiableQuestListContainer[] containers, string questID)
		{
			foreach (IdentifiableQuestListContainer container in containers)
			{
				foreach (Quest quest in container.questList)
				{
					if (quest != null && StringField.GetStringValue(quest.id) == questID) return quest;
				}
			}
			return null;
		}

		/// <summary>The name an image is saved under (its asset name), or null for no image.</summary>
		public static string GetImagePath(Sprite image)
		{
			return (image != null) ? image.name : null;
		}

		/// <summary>The image saved under this name, loaded from Resources; null for no name.</summary>
		public static Sprite GetImage(string imagePath)
		{
			return string.IsNullOrEmpty(imagePath) ? null : Resources.Load<Sprite>(imagePath);
		}
	}
}
