/// <summary>The names go into the dialog IDs saved in PlayerPrefs by ToString().</summary>
public enum StoryDialogConversationSide
{
	kDialogSideLeft,
	kDialogSideRight,
}
