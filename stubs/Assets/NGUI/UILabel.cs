// Stand-in for NGUI's UILabel (NGUI is not available here): text and colour only.
public class UILabel : UIWidget
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value; }
	}
}
