using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// String tables from Resources/Strings/{en,ko,ja} (JSON objects of key to text).
/// </summary>
public class StringBundleServiceImpl : Singleton<StringBundleServiceImpl>, StringBundleService
{
	const string defaultLanguage = "en";
	static readonly string[] languages = { "en", "ko", "ja" };

	Logger logger = new Logger("StringBundleService");
	Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>();

	/// <summary>
	/// Read from the settings each time, so a change of language shows at once.
	/// </summary>
	public string language {
		get {
			string lang = Service.setting.values.lang;
			if (Array.IndexOf(languages, lang) >= 0)
				return lang;
			return defaultLanguage;
		}
	}

	public IEnumerator Initialize()
	{
		tables.Clear();
		foreach (string lang in languages) {
			tables[lang] = LoadTable(lang);
		}
		yield break;
	}

	public string Get(string key)
	{
		string text;
		if (TryGet(language, key, out text))
			return text;
		if (TryGet(defaultLanguage, key, out text))
			return text;
		return key;
	}

	bool TryGet(string lang, string key, out string text)
	{
		text = null;
		Dictionary<string, string> table;
		if (!tables.TryGetValue(lang, out table))
			return false;
		return table.TryGetValue(key, out text) && text != null;
	}

	/// <summary>
	/// A missing or damaged table is logged and left empty.
	/// </summary>
	Dictionary<string, string> LoadTable(string lang)
	{
		TextAsset asset = Resources.Load<TextAsset>("Strings/" + lang);
		if (asset == null) {
			logger.LogError("missing string table " + lang);
			return new Dictionary<string, string>();
		}

		try {
			Dictionary<string, string> table = JsonMapper.ToObject<Dictionary<string, string>>(asset.text);
			if (table != null)
				return table;
		}
		catch (Exception e) {
			logger.LogError(e.ToString());
		}
		return new Dictionary<string, string>();
	}
}
