// Stand-in for UnityEngine.Time (the Unity engine is not available here): advanced by the loop's fixed step, not the wall
// clock, so a run is repeatable.
namespace UnityEngine
{
	public class Time
	{
		static float scale = 1f;

		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }

		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}

		internal static void Advance(float step)
		{
			unscaledDeltaTime = step;
			deltaTime = step * scale;
			time += deltaTime;
			realtimeSinceStartup += step;
			frameCount++;
		}
	}
}
