using System.Collections.Generic;

//--
// A pending UI notification, kept under the key of the menu it waits on (e.g. "QuestMenu")
//--
public class NotificationTask {

	public string taskKey;
	public List<string> taskParameters;
	public NotificationTaskAction taskAction;

	public NotificationTask(string key, NotificationTaskAction action) : this(key, new List<string>(), action)
	{
	}

	public NotificationTask(string key, List<string> parameters, NotificationTaskAction action)
	{
		taskKey = key;
		taskParameters = parameters;
		taskAction = action;
	}
}
