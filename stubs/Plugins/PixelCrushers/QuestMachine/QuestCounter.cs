// Stand-in for Pixel Crushers' Quest Machine: QuestCounter. While its quest is active the counter listens on
// MessageSystem for the messages of its messageEventList and changes its value (kept within min..max);
// every change makes the quest check its conditions.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.QuestMachine
{
	/// <summary>
	/// Unlike Quest Machine's counter, this stub's counter has no update mode field. Its value
	/// changes only through messages, while Quest Machine also offers a data-sync mode.
	/// </summary>
	[Serializable]
	public class QuestCounter : IMessageHandler
	{
		public StringField name = new StringField();
		public int minValue;
		public int maxValue;
		public List<QuestCounterMessageEvent> messageEventList = new List<QuestCounterMessageEvent>();

		[SerializeField]
		private int m_currentValue;

		[NonSerialized]
		private Quest m_quest;

		public int currentValue
		{
			get { return m_currentValue; }
			set
			{
				int newValue = Mathf.Clamp(value, minValue, maxValue);
				if (newValue == m_currentValue) return;
				m_currentValue = newValue;
				if (m_quest != null) m_quest.CheckConditions();
			}
		}

		internal void SetValueSilently(int value)
		{
			m_currentValue = value;
		}

		internal void StartListening(Quest quest)
		{
			m_quest = quest;
			foreach (QuestCounterMessageEvent messageEvent in messageEventList)
			{
				MessageSystem.AddListener(this, StringField.GetStringValue(messageEvent.message), StringField.GetStringValue(messageEvent.parameter));
			}
		}

		internal void StopListening()
		{
			MessageSystem.RemoveListener(this);
			m_quest = null;
		}

		void IMessageHandler.OnMessage(MessageArgs messageArgs)
		{
			foreach (QuestCounterMessageEvent messageEvent in messageEventList.ToArray())
			{
				if (!messageEvent.Matches(messageArgs)) continue;
				switch (messageEvent.operation)
				{
					case QuestCounterMessageEvent.Operation.ModifyByLiteralValue:
						currentValue += messageEvent.literalValue;
						break;
				}
			}
		}

		internal QuestCounter Clone()
		{
			QuestCounter copy = new QuestCounter();
			copy.name = new StringField(StringField.GetStringValue(name));
			copy.minValue = minValue;
			copy.maxValue = maxValue;
			copy.messageEventList.AddRange(messageEventList);
			copy.m_currentValue = m_currentValue;
			return copy;
		}
	}
}
