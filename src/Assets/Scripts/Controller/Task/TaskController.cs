/*
 * Manages the TaskUI window and a static tasks list; GetTasks rebuilds that list from the "tasks"
 * array of a JSON payload, one TaskInfo per element in array order.
 */
using System.Collections.Generic;

public class TaskController
{
	public static TaskUI UI = null;

	public static List<TaskInfo> tasks = new List<TaskInfo>();

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<TaskUI>("Hall/TaskUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Hall/TaskUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}

	public static void GetTasks(JSONObject data)
	{
		CommonController.ShowLog(false, false);
		// Each element of the "tasks" array is deserialized into a TaskInfo in the loop below.
		List<JSONObject> arrayJson = data.GetField("tasks").ToArrayJson();
		int nowActive = data.GetInt("nowActive");
		int maxActive = data.GetInt("MaxActive");
		// Assigns a new list rather than clearing the old one, so code still holding the previous
		// list keeps its old entries.
		tasks = new List<TaskInfo>();
		foreach (JSONObject current in arrayJson)
		{
			TaskInfo taskInfo = current.DeserializeObject<TaskInfo>();
			tasks.Add(taskInfo);
		}
	}
}
