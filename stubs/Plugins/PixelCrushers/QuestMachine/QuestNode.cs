// Stand-in for Pixel Crushers' Quest Machine: QuestNode, one step of a quest. Nodes go Inactive -> Active -> True;
// the quest moves them (see Quest): a start node is true at once, a condition node when its conditions hold,
// a discuss node when the player talks with its entity, and a success node makes the quest successful.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.QuestMachine
{
	[Serializable]
	public class QuestNode
	{
		public StringField id;
		public QuestNodeType nodeType;
		/// <summary>Indices of the child nodes in the quest's nodeList.</summary>
		public List<int> childIndexList = new List<int>();

		public ConditionCountMode conditionCountMode;
		public List<CounterQuestCondition> conditionList = new List<CounterQuestCondition>();

		/// <summary>For a discuss node: whom to talk with; an empty entityID means the quest's giver.</summary>
		public StringField entityID;

		public List<QuestStateInfo> stateInfoList = new List<QuestStateInfo>();

		[SerializeField]
		private QuestNodeState m_state = QuestNodeState.Inactive;

		public QuestNode(StringField id, QuestNodeType nodeType)
		{
			this.id = id;
			this.nodeType = nodeType;
		}

		public QuestNodeState GetState()
		{
			return m_state;
		}

		internal void SetStateValue(QuestNodeState state)
		{
			m_state = state;
		}

		public QuestStateInfo GetStateInfo(QuestNodeState state)
		{
			return QuestStateInfo.Get(stateInfoList, (int)state);
		}

		internal bool AreConditionsTrue(Quest quest)
		{
			int trueCount = 0;
			foreach (CounterQuestCondition condition in conditionList)
			{
				if (condition.IsTrue(quest)) trueCount++;
			}
			switch (conditionCountMode)
			{
				case ConditionCountMode.Any:
					return trueCount > 0;
			}
			return false;
		}

		internal QuestNode Clone()
		{
			QuestNode copy = new QuestNode(id, nodeType);
			copy.childIndexList.AddRange(childIndexList);
			copy.conditionCountMode = conditionCountMode;
			copy.conditionList.AddRange(conditionList);
			copy.entityID = entityID;
			foreach (QuestStateInfo info in stateInfoList) copy.stateInfoList.Add(info.Clone());
			copy.m_state = m_state;
			return copy;
		}
	}
}
