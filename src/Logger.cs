using UnityEngine;

/// <summary>
/// Named logger of the services. Global namespace on purpose: callers also import UnityEngine,
/// which has its own Logger.
/// </summary>
public class Logger
{
	public string name;
	/// <summary>
	/// Kept for callers that switch logging off; errors are logged whatever its value.
	/// </summary>
	public bool enabled;

	public Logger(string name, bool enabled = true)
	{
		this.name = name;
		this.enabled = enabled;
	}

	public void LogError(string message)
	{
		Debug.LogError("[" + name + "] " + message);
	}
}
