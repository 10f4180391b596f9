// Stand-in for Unity Ads (UnityEngine.Advertisements; the ad service is not available here): ready once initialised; a shown ad is reported and stays on screen for 1 s of real time.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;
		static float showEnd;

		public static bool isShowing
		{
			get { return Time.realtimeSinceStartup < showEnd; }
		}

		public static void Initialize(string appId, bool testMode)
		{
			initialized = true;
		}

		public static bool isReady()
		{
			return initialized && !isShowing;
		}

		public static void Show()
		{
			if(!isReady())
				return;
			Engine.Report("ad: Unity Ads shown");
			showEnd = Time.realtimeSinceStartup + 1f;
		}
	}
}
