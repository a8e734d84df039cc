/*
 * The static map lasts for the whole run, and tasks are stored and looked up by their taskKey.
 */
using System.Collections.Generic;

//--
// Registry of pending notification tasks, one a key
//--
public static class NotificationTaskCenter {

	private static Dictionary<string, NotificationTask> notificationTasks = new Dictionary<string, NotificationTask>();

	public static NotificationTask GetNotificationTaskForKey(string key)
	{
		NotificationTask task;
		if (notificationTasks.TryGetValue(key, out task))
		{
			return task;
		}
		return null;
	}

	public static void AddNotificationTask(NotificationTask task)
	{
		// A task whose key is already held replaces the earlier one.
		notificationTasks[task.taskKey] = task;
	}
}
