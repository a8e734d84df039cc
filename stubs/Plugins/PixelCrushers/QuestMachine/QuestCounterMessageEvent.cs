// Stand-in for Pixel Crushers' Quest Machine: QuestCounterMessageEvent, a MessageSystem message that changes a counter.
using System;

namespace PixelCrushers.QuestMachine
{
	[Serializable]
	public class QuestCounterMessageEvent
	{
		public enum Operation
		{
			ModifyByLiteralValue
		}

		/// <summary>Empty means any sender.</summary>
		public StringField senderID;
		public StringField message;
		/// <summary>Empty means any parameter.</summary>
		public StringField parameter;
		public Operation operation;
		public int literalValue;

		public QuestCounterMessageEvent(StringField senderID, StringField message, StringField parameter, Operation operation, int literalValue)
		{
			this.senderID = senderID;
			this.message = message;
			this.parameter = parameter;
			this.operation = operation;
			this.literalValue = literalValue;
		}

		internal bool Matches(MessageArgs args)
		{
			if (StringField.GetStringValue(message) != args.message) return false;
			if (!StringField.IsNullOrEmpty(parameter) && parameter.value != args.parameter) return false;
			if (!StringField.IsNullOrEmpty(senderID) && !senderID.Equals(args.sender)) return false;
			return true;
		}
	}
}
