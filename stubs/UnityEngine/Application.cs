// Stand-in for UnityEngine.Application (the Unity engine is not available here): scene loading by build index, the save
// folder, and the URL opening and quitting that the host reports.
using System;
using System.IO;

namespace UnityEngine
{
	public class Application
	{
		static string dataPath;

		public static int targetFrameRate { get; set; }

		/// <summary>
		/// Where the game saves: the host may point it elsewhere; by default a folder in the user's local data.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
				{
					dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FlyingCat");
				}
				return dataPath;
			}
			set { dataPath = value; }
		}

		public static int loadedLevel
		{
			get { return Engine.sceneIndex; }
		}

		public static string loadedLevelName
		{
			get { return Engine.sceneName; }
		}

		/// <summary>
		/// The scene changes at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index)
		{
			Engine.pendingScene = index;
		}

		public static void OpenURL(string url)
		{
			Engine.Report("url: " + url);
		}

		public static void Quit()
		{
			Engine.Quit();
		}
	}
}
