using UnityEngine;
using System.Collections;

/// <summary>
/// Static service locator: every service of the game is reached through here.
/// </summary>
public static class Service
{
	public static AccountService account { get { return AccountServiceImpl.instance; } }
	public static StageService stage { get { return StageServiceImpl.instance; } }
	public static MissionService mission { get { return MissionServiceImpl.instance; } }
	public static TimeService time { get { return TimeServiceImpl.instance; } }
	public static SettingService setting { get { return SettingServiceImpl.instance; } }
	public static ShopService shop { get { return ShopServiceImpl.instance; } }
	public static NotificationService noti { get { return NotificationServiceImpl.instance; } }
	public static NativeService native { get { return NativeServiceImpl.instance; } }
	public static StringBundleService stringBundle { get { return StringBundleServiceImpl.instance; } }
	public static SoundService sound { get { return SoundServiceImpl.instance; } }
	public static GoPooler goPooler { get { return GoPoolerImpl.instance; } }

	/// <summary>
	/// Set by SceneControllerBase.InitController when a scene starts.
	/// </summary>
	public static SceneController sceneController { get; internal set; }

	/// <summary>
	/// Null outside the play scene.
	/// </summary>
	public static PlayService play { get { return PlayServiceImpl.instance; } }

	/// <summary>
	/// Null outside the play scene; checked first so no observer object is created elsewhere.
	/// </summary>
	public static ObService ob {
		get {
			if (play == null)
				return null;
			return ObServiceImpl.instance;
		}
	}

	/// <summary>
	/// True once the loading scene has started every service.
	/// </summary>
	public static bool ready { get; set; }

	/// <summary>
	/// Runs the routine as a coroutine of the current scene controller, so plain services can wait on
	/// each other.
	/// </summary>
	public static Coroutine Run(IEnumerator routine)
	{
		MonoBehaviour host = (MonoBehaviour)sceneController;
		return host.StartCoroutine(routine);
	}
}
