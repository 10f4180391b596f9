// Stand-in for NGUI's UISprite (NGUI is not available here): the sprite's name, colour and width only.
public class UISprite : UIWidget
{
	public string spriteName { get; set; }
}
