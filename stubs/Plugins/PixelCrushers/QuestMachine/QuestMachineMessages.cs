// Stand-in for Pixel Crushers' Quest Machine: QuestMachineMessages, the messages Quest Machine sends through MessageSystem.
namespace PixelCrushers.QuestMachine
{
	public static class QuestMachineMessages
	{
		/// <summary>Sends "Quest Abandoned" with the quest id as parameter.</summary>
		public static void QuestAbandoned(object sender, StringField questID)
		{
			MessageSystem.SendMessage(sender, "Quest Abandoned", StringField.GetStringValue(questID));
		}

		/// <summary>Sends "Quest State Changed": parameter the quest id, values [null, boxed QuestState].</summary>
		public static void QuestStateChanged(object sender, StringField questID, QuestState state)
		{
			MessageSystem.SendMessage(sender, "Quest State Changed", StringField.GetStringValue(questID), new object[] { null, state });
		}

		/// <summary>Sends "Quest State Changed": parameter the quest id, values [node id, boxed QuestNodeState].</summary>
		public static void QuestNodeStateChanged(object sender, StringField questID, StringField nodeID, QuestNodeState state)
		{
			MessageSystem.SendMessage(sender, "Quest State Changed", StringField.GetStringValue(questID), new object[] { nodeID, state });
		}
	}
}
