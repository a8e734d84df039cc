// Stand-in for Pixel Crushers' Quest Machine: Quest, a quest with its state, counters, nodes and content lists.
// Every state change of the quest or of one of its nodes sends "Quest State Changed" through MessageSystem.
// While active, its counters listen for their messages; when a node's conditions hold the node turns true and
// activates its children, and reaching a success node makes the quest Successful.
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.QuestMachine
{
	public class Quest : ScriptableObject
	{
		public StringField id = new StringField();
		public StringField title = new StringField();
		public Sprite icon;
		public bool isTrackable;
		public bool showInTrackHUD;
		public bool canOffer = true;
		public bool isAbandonable;
		public StringField questGiverID = new StringField();

		public List<QuestContent> offerContentList = new List<QuestContent>();
		public List<QuestCounter> counterList = new List<QuestCounter>();
		/// <summary>nodeList[0] is the start node.</summary>
		public List<QuestNode> nodeList = new List<QuestNode>();
		/// <summary>Index = (int)QuestState.</summary>
		public List<QuestStateInfo> stateInfoList = new List<QuestStateInfo>();

		[SerializeField]
		private QuestState m_state = QuestState.WaitingToStart;

		public QuestState GetState()
		{
			return m_state;
		}

		public void SetState(QuestState state)
		{
			if (m_state == state) return;
			m_state = state;
			QuestMachineMessages.QuestStateChanged(this, id, state);
			ExecuteActions(GetStateInfo(state).actionList);
			if (m_state != state) return;

			if (state == QuestState.Active)
			{
				StartListening();
				if (nodeList.Count > 0 && nodeList[0].GetState() == QuestNodeState.Inactive)
				{
					SetNodeState(nodeList[0], QuestNodeState.Active);
				}
			}
			else
			{
				StopListening();
			}
		}

		public QuestStateInfo GetStateInfo(QuestState state)
		{
			return QuestStateInfo.Get(stateInfoList, (int)state);
		}

		/// <summary>The content of the quest's current state followed by that of each node in its current state (inactive nodes left out).</summary>
		public List<QuestContent> GetContentList(QuestContentCategory category)
		{
			List<QuestContent> result = new List<QuestContent>(GetStateInfo(m_state).GetContentList(category));
			foreach (QuestNode node in nodeList)
			{
				if (node.GetState() == QuestNodeState.Inactive) continue;
				result.AddRange(node.GetStateInfo(node.GetState()).GetContentList(category));
			}
			return result;
		}

		public QuestCounter GetCounter(string counterName)
		{
			foreach (QuestCounter counter in counterList)
			{
				if (StringField.GetStringValue(counter.name) == counterName) return counter;
			}
			return null;
		}

		public QuestCounter GetCounter(int index)
		{
			return (index >= 0 && index < counterList.Count) ? counterList[index] : null;
		}

		// ---- nodes ----

		private void SetNodeState(QuestNode node, QuestNodeState state)
		{
			node.SetStateValue(state);
			QuestMachineMessages.QuestNodeStateChanged(this, id, node.id, state);
			ExecuteActions(node.GetStateInfo(state).actionList);

			if (state == QuestNodeState.Active)
			{
				if (node.nodeType == QuestNodeType.Start || node.nodeType == QuestNodeType.Success ||
					(node.nodeType == QuestNodeType.Condition && node.AreConditionsTrue(this)))
				{
					SetNodeState(node, QuestNodeState.True);
				}
			}
			else if (state == QuestNodeState.True)
			{
				foreach (int childIndex in node.childIndexList)
				{
					if (m_state != QuestState.Active) return;
					QuestNode child = nodeList[childIndex];
					if (child.GetState() == QuestNodeState.Inactive) SetNodeState(child, QuestNodeState.Active);
				}
				if (node.nodeType == QuestNodeType.Success) SetState(QuestState.Successful);
			}
		}

		/// <summary>Turns true every active condition node whose conditions now hold.</summary>
		internal void CheckConditions()
		{
			for (int i = 0; i < nodeList.Count; i++)
			{
				if (m_state != QuestState.Active) return;
				QuestNode node = nodeList[i];
				if (node.GetState() == QuestNodeState.Active && node.nodeType == QuestNodeType.Condition && node.AreConditionsTrue(this))
				{
					SetNodeState(node, QuestNodeState.True);
				}
			}
		}

		/// <summary>Turns true every active discuss node whose entity is the one the player talks with.</summary>
		internal void Discuss(string entityID)
		{
			for (int i = 0; i < nodeList.Count; i++)
			{
				if (m_state != QuestState.Active) return;
				QuestNode node = nodeList[i];
				if (node.GetState() != QuestNodeState.Active || node.nodeType != QuestNodeType.Discuss) continue;
				string nodeEntity = StringField.IsNullOrEmpty(node.entityID) ? StringField.GetStringValue(questGiverID) : node.entityID.value;
				if (nodeEntity == entityID) SetNodeState(node, QuestNodeState.True);
			}
		}

		private void ExecuteActions(List<QuestAction> actions)
		{
			foreach (QuestAction action in actions.ToArray())
			{
				if (action == null) continue;
				action.quest = this;
				action.Execute();
			}
		}

		// ---- listening, saving ----

		private void StartListening()
		{
			foreach (QuestCounter counter in counterList) counter.StartListening(this);
		}

		internal void StopListening()
		{
			foreach (QuestCounter counter in counterList) counter.StopListening();
		}

		/// <summary>Sets state, counter values and node states as saved, without sending messages or running actions.</summary>
		internal void Restore(QuestState state, Dictionary<string, int> counterValues, List<QuestNodeState> nodeStates)
		{
			m_state = state;
			foreach (QuestCounter counter in counterList)
			{
				int value;
				if (counterValues.TryGetValue(StringField.GetStringValue(counter.name), out value)) counter.SetValueSilently(value);
			}
			for (int i = 0; i < nodeList.Count && i < nodeStates.Count; i++) nodeList[i].SetStateValue(nodeStates[i]);
			if (state == QuestState.Active) StartListening();
			else StopListening();
		}

		/// <summary>A separate copy: its own counters, nodes and state infos; the content and action objects are shared.</summary>
		internal Quest Clone()
		{
			Quest copy = CreateInstance<Quest>();
			copy.name = name;
			copy.id = new StringField(StringField.GetStringValue(id));
			copy.title = new StringField(StringField.GetStringValue(title));
			copy.icon = icon;
			copy.isTrackable = isTrackable;
			copy.showInTrackHUD = showInTrackHUD;
			copy.canOffer = canOffer;
			copy.isAbandonable = isAbandonable;
			copy.questGiverID = new StringField(StringField.GetStringValue(questGiverID));
			copy.offerContentList.AddRange(offerContentList);
			foreach (QuestCounter counter in counterList) copy.counterList.Add(counter.Clone());
			foreach (QuestNode node in nodeList) copy.nodeList.Add(node.Clone());
			foreach (QuestStateInfo info in stateInfoList) copy.stateInfoList.Add(info.Clone());
			copy.m_state = m_state;
			return copy;
		}
	}
}
