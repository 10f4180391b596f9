using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

[CollectionDefinition("in-process", DisableParallelization = true)]
public class InProcessCollection
{
}

/// <summary>
/// For rule tests that call the game's services in this process: they share the game's singletons, so they
/// run one at a time ([Collection("in-process")]), each on a fresh save folder, with a bare scene controller
/// that runs what Service.Run starts and takes Escape. Initialize leaves the stage histories, the missions
/// cleared and the settings as they were: a test of those makes its own instance with new.
/// </summary>
static class InProcess
{
	class BareScene : SceneControllerBase
	{
		void Awake()
		{
			InitController();
		}
	}

	public static void Fresh()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "flying-cat-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Application.persistentDataPath);
		if (Service.sceneController == null)
		{
			Service.sceneController = new GameObject("Scene").AddComponent<BareScene>();
		}
		Run(Service.stringBundle.Initialize());
		Run(Service.account.Initialize());
		Run(Service.shop.Initialize());
		Run(Service.noti.Initialize());
	}

	/// <summary>
	/// Runs a coroutine of the services to its end; what it starts through Service.Run runs at once.
	/// </summary>
	public static void Run(IEnumerator routine)
	{
		while (routine.MoveNext())
		{
		}
	}
}
