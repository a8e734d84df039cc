/// <summary>
/// What a dialog line does to an avatar: nothing, fade in or fade out.
/// </summary>
public enum StoryDialogAction
{
	kDialogActionNone,
	kDialogActionFadeInAvatar,
	kDialogActionFadeOutAvatar,
}
