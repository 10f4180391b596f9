// Stand-in for NGUI's UIButton (NGUI is not available here): a click (the OnClick message) runs onClick while the button is enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	bool mIsEnabled = true;

	public bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set { mIsEnabled = value; }
	}

	public string normalSprite { get; set; }

	void OnClick()
	{
		if(isEnabled)
			EventDelegate.Execute(onClick);
	}
}
