/*
 * Sets the sprite on the tiled sprite and turns on its flag only when the sprite is land04.
 */
using UnityEngine;

public class LandSea : MonoBehaviour
{
	private tk2dTiledSprite sprite;
	float deltaTimes = 0;
	bool enabled = false;
	int iteration = 0;

	public void SetSprite (string name)
	{
		enabled = false;
		if (name == "land04")
			enabled = true;	
		
		sprite.SetSprite(name);
	}

	void Awake ()
	{
		sprite = GetComponent<tk2dTiledSprite>();
	}
}
