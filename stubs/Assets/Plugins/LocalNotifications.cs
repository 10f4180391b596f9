// Stand-in for the mobile plug-in's local notifications (not available here): scheduled notifications kept in memory by id and reported; they are never delivered.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotifications
{
	static int lastId;
	static List<int> pending = new List<int>();

	public static int Schedule(int seconds, string title, string text, bool sound)
	{
		int id = ++lastId;
		pending.Add(id);
		Engine.Report("notification scheduled #" + id + " in " + seconds + "s: " + title + " - " + text);
		return id;
	}

	public static void Cancel(int id)
	{
		if(!pending.Remove(id))
			return;
		Engine.Report("notification cancelled #" + id);
	}

	public static void CancelAll()
	{
		foreach(int id in pending.ToArray())
			Cancel(id);
	}
}
