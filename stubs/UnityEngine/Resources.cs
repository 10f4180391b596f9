// Stand-in for UnityEngine.Resources and TextAsset (the Unity engine is not available here): prefabs come from the
// factories the host registers, text assets from the Resources folder beside the program, and sounds are silent clips.
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public sealed class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(GameObject)) return Engine.Prefab(path) as T;
			if (typeof(T) == typeof(AudioClip)) return new AudioClip { name = Path.GetFileName(path) } as T;
			if (typeof(T) == typeof(TextAsset))
			{
				string folder = Path.Combine(System.AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
				if (!Directory.Exists(folder)) return null;
				foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
				{
					return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } as T;
				}
			}
			return null;
		}
	}
}
