using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The local notification that tells the player the hearts are full again. Its id is saved to the
/// "notification" file so a later run can cancel it.
/// </summary>
public class NotificationServiceImpl : Singleton<NotificationServiceImpl>, NotificationService
{
	const int noId = -1;
	const string heartFullKey = "heartFullId";

	Logger logger = new Logger("NotificationService");

	/// <summary>
	/// Id of the scheduled hearts-full notification, or noId.
	/// </summary>
	int heartFullId = noId;

	public IEnumerator Initialize()
	{
		Load();
		yield break;
	}

	/// <summary>
	/// Replaces the hearts-full notification: the old one is cancelled and, while hearts are
	/// missing, a new one is set for the moment they are full.
	/// </summary>
	public void UpdateHeartFull()
	{
		if (heartFullId != noId) {
			Service.native.CancelLocalNotificationById(heartFullId);
			heartFullId = noId;
		}

		AccountService account = Service.account;
		if (account.ap >= account.apMax)
			return;

		long fullTime = account.me.lastApTime + (long)account.apMax * account.apRechargeTime;
		long seconds = fullTime - Service.time.GetUnixTime();
		if (seconds <= 0)
			return;

		string title = Service.stringBundle.Get("noti.heart.full.title");
		string text = Service.stringBundle.Get("noti.heart.full.text");
		heartFullId = Service.native.ScheduleNotification((int)seconds, title, text, true);
	}

	public void Save()
	{
		Dictionary<string, int> data = new Dictionary<string, int>();
		if (heartFullId != noId)
			data[heartFullKey] = heartFullId;

		ServiceUtil.SaveEncryptTextFile("notification", JsonMapper.ToJson(data));
	}

	/// <summary>
	/// A missing file means none is scheduled; a damaged one is logged and treated the same.
	/// </summary>
	bool Load()
	{
		heartFullId = noId;

		string json = ServiceUtil.LoadDecryptTextFile("notification");
		if (json.Length == 0)
			return false;

		try
		{
			Dictionary<string, int> data = JsonMapper.ToObject<Dictionary<string, int>>(json);
			int id;
			if (data != null && data.TryGetValue(heartFullKey, out id))
				heartFullId = id;
		}
		catch (Exception e)
		{
			logger.LogError(e.ToString());
			return false;
		}
		return true;
	}
}
