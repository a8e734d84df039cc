// Stand-in for Pixel Crushers' Quest Machine: the enums the game and this stand-in use.
// QuestState and QuestNodeState share the underlying type int, so a boxed state unboxes as either.
namespace PixelCrushers.QuestMachine
{
	public enum QuestState
	{
		WaitingToStart,
		Active,
		Successful,
		Abandoned,
		Unassigned,
		Success = Successful
	}

	public enum QuestNodeState
	{
		Inactive,
		Active,
		True
	}

	public enum QuestNodeType
	{
		Start,
		Condition,
		Discuss,
		Success
	}

	public enum QuestContentCategory
	{
		Dialogue,
		Journal,
		HUD,
		Description
	}

	public enum QuestCounterUpdateMode
	{
		Messages
	}

	public enum ConditionCountMode
	{
		Any
	}

	public enum CounterValueConditionMode
	{
		AtLeast
	}

	public enum QuestMessageParticipant
	{
		QuestGiver
	}

	public enum QuestIndicatorState
	{
		None,
		Talk
	}
}
