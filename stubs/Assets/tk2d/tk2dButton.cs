// Stand-in for 2D Toolkit's tk2dButton (2D Toolkit is not available here): a click (the OnClick message) sends messageName to targetObject.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName = "";

	public string buttonDownSprite;
	public string buttonUpSprite;
	public string buttonPressedSprite;

	// Nothing is drawn, so the sprite names above are only kept.
	public void UpdateSpriteIds()
	{
	}

	void OnClick()
	{
		if(targetObject != null && !string.IsNullOrEmpty(messageName))
			targetObject.SendMessage(messageName);
	}
}
