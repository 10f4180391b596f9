using UnityEngine;
using System;
using System.Collections;
using LitJson;

/// <summary>
/// Player options, saved to the "setting" file.
/// </summary>
public class SettingServiceImpl : Singleton<SettingServiceImpl>, SettingService
{
	Logger logger = new Logger("SettingService");

	/// <summary>
	/// Defaults until Initialize loads the saved file; never null.
	/// </summary>
	public Setting values { get; private set; }

	public SettingServiceImpl()
	{
		values = new Setting();
	}

	public IEnumerator Initialize()
	{
		Load();
		yield break;
	}

	public IEnumerator Sync()
	{
		Save();
		yield break;
	}

	/// <summary>
	/// A missing file keeps the defaults; a damaged one is logged and keeps them too.
	/// </summary>
	bool Load()
	{
		string json = ServiceUtil.LoadDecryptTextFile("setting");
		if (json.Length == 0)
			return false;

		try
		{
			Setting loaded = JsonMapper.ToObject<Setting>(json);
			if (loaded == null)
				return false;
			values = loaded;
		}
		catch (Exception e)
		{
			logger.LogError(e.ToString());
			return false;
		}
		return true;
	}

	bool Save()
	{
		string json = JsonMapper.ToJson(values);
		return ServiceUtil.SaveEncryptTextFile("setting", json);
	}
}
