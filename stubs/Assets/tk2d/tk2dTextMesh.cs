// Stand-in for 2D Toolkit's tk2dTextMesh (2D Toolkit is not available here): text and colour, and a size estimate of 12 units a character and 20 a line.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	const float charWidth = 12f;
	const float lineHeight = 20f;

	string mText = "";
	Color mColor = Color.white;

	public string text
	{
		get { return mText; }
		set { mText = value; }
	}

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public Bounds GetEstimatedMeshBoundsForString(string str)
	{
		string[] lines = (str ?? "").Split('\n');
		int longest = 0;
		foreach(string line in lines)
			longest = Mathf.Max(longest, line.Length);
		return new Bounds(Vector3.zero, new Vector3(longest * charWidth, lines.Length * lineHeight, 0f));
	}
}
