using UnityEngine;

/// <summary>
/// Scene 0, "Loading": the boot scene. LoadingSceneController starts the services, plays the intro
/// scenario and moves on to the stage map; the ground scrolls under it.
/// </summary>
static class LoadingScene
{
	public static void Register()
	{
		Engine.RegisterScene((int)Scene.Loading, "Loading", BuildScene);
	}

	static void BuildScene()
	{
		Build.MainCamera();

		GameObject root = Build.Node("LoadingScene", null);
		root.AddComponent<LoadingSceneController>();

		// The intro: DeffRoot.Play activates it.
		GameObject scenario = Build.Inactive(Build.Node("Scenario", root));
		scenario.AddComponent<DeffRoot>();
		Build.Tk2dSprite(scenario, "Logo", 0f, 80f);

		// LoadingSceneLand picks the ground sprite and scrolls it.
		GameObject land = Build.Node("Land", root, 0f, -200f);
		land.AddComponent<LoadingSceneLand>();
		Build.Add<tk2dTiledSprite>(land, "LandSprite");
	}
}
