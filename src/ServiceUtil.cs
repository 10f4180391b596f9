using UnityEngine;
using System;
using System.IO;

/// <summary>
/// Save-file helpers: text files under Application.persistentDataPath, passed through the
/// encryption service.
/// </summary>
public static class ServiceUtil
{
	/// <summary>
	/// Returns "" (never null) when the file is missing or cannot be read.
	/// </summary>
	public static string LoadDecryptTextFile(string fileName)
	{
		string path = Path.Combine(Application.persistentDataPath, fileName);
		if (!File.Exists(path))
			return "";

		try
		{
			string text = File.ReadAllText(path);
			string plain = EncryptionServiceImpl.instance.Decrypt(text);
			return plain ?? "";
		}
		catch (IOException)
		{
			return "";
		}
		catch (UnauthorizedAccessException)
		{
			return "";
		}
	}

	/// <summary>
	/// Creates the folder when needed; false when the file could not be written.
	/// </summary>
	public static bool SaveEncryptTextFile(string fileName, string text)
	{
		string path = Path.Combine(Application.persistentDataPath, fileName);
		try
		{
			string folder = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(folder))
				Directory.CreateDirectory(folder);

			File.WriteAllText(path, EncryptionServiceImpl.instance.Encrypt(text));
			return true;
		}
		catch (IOException)
		{
			return false;
		}
		catch (UnauthorizedAccessException)
		{
			return false;
		}
	}
}
