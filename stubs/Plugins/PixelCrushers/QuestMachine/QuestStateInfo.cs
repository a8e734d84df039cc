// Stand-in for Pixel Crushers' Quest Machine: the content and actions of a quest or quest node in one state,
// with one content set per QuestContentCategory (index = category).
using System;
using System.Collections.Generic;

namespace PixelCrushers.QuestMachine
{
	[Serializable]
	public class QuestStateInfo
	{
		public List<QuestContentSet> categorizedContentList = new List<QuestContentSet>();
		public List<QuestAction> actionList = new List<QuestAction>();

		public QuestStateInfo()
		{
			int count = Enum.GetValues(typeof(QuestContentCategory)).Length;
			for (int i = 0; i < count; i++) categorizedContentList.Add(new QuestContentSet());
		}

		public List<QuestContent> GetContentList(QuestContentCategory category)
		{
			return categorizedContentList[(int)category].contentList;
		}

		internal QuestStateInfo Clone()
		{
			QuestStateInfo copy = new QuestStateInfo();
			for (int i = 0; i < categorizedContentList.Count; i++)
			{
				copy.categorizedContentList[i].contentList.AddRange(categorizedContentList[i].contentList);
			}
			copy.actionList.AddRange(actionList);
			return copy;
		}

		/// <summary>The state info at index (int)state of the list, adding empty ones up to it.</summary>
		internal static QuestStateInfo Get(List<QuestStateInfo> list, int state)
		{
			while (list.Count <= state) list.Add(new QuestStateInfo());
			return list[state];
		}
	}

	[Serializable]
	public class QuestContentSet
	{
		public List<QuestContent> contentList = new List<QuestContent>();
	}
}
