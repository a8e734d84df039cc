/// <summary>
/// One action only: a button click, with value 0.
/// </summary>
public enum NotificationTaskAction
{
	kActionButtonClick,
}
