// Stand-in for Pixel Crushers' Quest Machine: a quest node condition on a counter's value.
using System;

namespace PixelCrushers.QuestMachine
{
	[Serializable]
	public class CounterQuestCondition
	{
		public StringField counterName;
		public CounterValueConditionMode counterValueMode;
		public int requiredCounterValue;

		internal bool IsTrue(Quest quest)
		{
			QuestCounter counter = quest.GetCounter(StringField.GetStringValue(counterName));
			if (counter == null) return false;
			switch (counterValueMode)
			{
				case CounterValueConditionMode.AtLeast:
					return counter.currentValue >= requiredCounterValue;
			}
			return false;
		}
	}
}
