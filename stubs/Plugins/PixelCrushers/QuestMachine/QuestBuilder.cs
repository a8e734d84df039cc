// Stand-in for Pixel Crushers' Quest Machine: QuestBuilder, which builds a Quest in code: contents, counters,
// and a node graph from a start node through condition and discuss nodes to a success node.
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.QuestMachine
{
	public class QuestBuilder
	{
		public Quest quest { get; private set; }

		public QuestBuilder(string name, string id, string title)
		{
			quest = ScriptableObject.CreateInstance<Quest>();
			quest.name = name;
			quest.id = new StringField(id);
			quest.title = new StringField(title);
			quest.nodeList.Add(new QuestNode(new StringField("Start"), QuestNodeType.Start));
		}

		public void AddOfferContents(params QuestContent[] contents)
		{
			quest.offerContentList.AddRange(contents);
		}

		public void AddContents(List<QuestContent> contentList, params QuestContent[] contents)
		{
			contentList.AddRange(contents);
		}

		/// <summary>A level-1 heading with the quest's title.</summary>
		public QuestContent CreateTitleContent()
		{
			HeadingTextQuestContent content = ScriptableObject.CreateInstance<HeadingTextQuestContent>();
			content.headingLevel = 1;
			content.headingText = new StringField(StringField.GetStringValue(quest.title));
			return content;
		}

		public QuestContent CreateBodyContent(string text)
		{
			BodyTextQuestContent content = ScriptableObject.CreateInstance<BodyTextQuestContent>();
			content.bodyText = new StringField(text);
			return content;
		}

		/// <summary>Adds a counter; with randomizeMaxValue its max is drawn from min..max.</summary>
		public QuestCounter AddCounter(string name, int currentValue, int minValue, int maxValue, bool randomizeMaxValue, QuestCounterUpdateMode updateMode)
		{
			// The updateMode argument is ignored in this stub, unlike Quest Machine, whose counter
			// keeps its update mode; counters here change only through messages.
			QuestCounter counter = new QuestCounter();
			counter.name = new StringField(name);
			counter.minValue = minValue;
			counter.maxValue = randomizeMaxValue ? Random.Range(minValue, maxValue + 1) : maxValue;
			counter.currentValue = currentValue;
			quest.counterList.Add(counter);
			return counter;
		}

		public QuestNode GetStartNode()
		{
			return quest.nodeList[0];
		}

		public QuestNode AddConditionNode(QuestNode parent, string id, string internalName, ConditionCountMode conditionCountMode, bool isOptional)
		{
			// In this stub, internalName and isOptional are ignored. Quest Machine's builder
			// stores both on the new node.
			QuestNode node = new QuestNode(new StringField(id), QuestNodeType.Condition);
			node.conditionCountMode = conditionCountMode;
			return AddNode(parent, node);
		}

		public void AddCounterCondition(QuestNode node, string counterName, CounterValueConditionMode counterValueMode, int requiredCounterValue)
		{
			CounterQuestCondition condition = new CounterQuestCondition();
			condition.counterName = new StringField(counterName);
			condition.counterValueMode = counterValueMode;
			condition.requiredCounterValue = requiredCounterValue;
			node.conditionList.Add(condition);
		}

		/// <summary>A node that turns true when the player talks with the entity (empty entityID: the quest giver).</summary>
		public QuestNode AddDiscussQuestNode(QuestNode parent, QuestMessageParticipant participant, StringField entityID, bool isOptional)
		{
			string nodeID = "Discuss " + participant;
			// In this stub, isOptional is ignored, while Quest Machine's builder records it on the
			// discuss node.
			QuestNode node = new QuestNode(new StringField(nodeID), QuestNodeType.Discuss);
			node.entityID = entityID;
			return AddNode(parent, node);
		}

		public QuestAction CreateAlertAction(string text)
		{
			AlertQuestAction action = ScriptableObject.CreateInstance<AlertQuestAction>();
			action.alertText = new StringField(text);
			return action;
		}

		public QuestAction CreateSetIndicatorAction(StringField questID, StringField entityID, QuestIndicatorState indicatorState)
		{
			SetIndicatorQuestAction action = ScriptableObject.CreateInstance<SetIndicatorQuestAction>();
			action.questID = questID;
			action.entityID = entityID;
			action.indicatorState = indicatorState;
			return action;
		}

		public QuestNode AddSuccessNode(QuestNode parent)
		{
			return AddNode(parent, new QuestNode(new StringField("Success"), QuestNodeType.Success));
		}

		public Quest ToQuest()
		{
			return quest;
		}

		private QuestNode AddNode(QuestNode parent, QuestNode node)
		{
			quest.nodeList.Add(node);
			parent.childIndexList.Add(quest.nodeList.Count - 1);
			return node;
		}
	}
}
