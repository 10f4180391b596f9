// Stand-in for the mobile plug-in's AndroidSocialGate (the Android share sheet; not available here): a share is reported.
using UnityEngine;

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
	{
		string line = "share: " + caption + " | " + message;
		if(texture != null)
			line += " | picture " + texture.width + "x" + texture.height;
		Engine.Report(line);
	}
}
