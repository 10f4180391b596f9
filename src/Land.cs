/*
 * Scrolls the ground strip left at play speed, wraps it every 384 units, and adds the distance
 * travelled to runLength. In endless mode it listens for stage starts. When a new stage needs a
 * different ground sprite, the old sprite goes on the back layer, the front fades in while the
 * back fades out over two seconds, and the camera background blends to the new sky. The back layer
 * is then hidden. Outside endless mode the sprite and sky are set once in Start.
 */
using UnityEngine;

public class Land : MonoBehaviour
{
	private tk2dTiledSprite land;
	private tk2dTiledSprite landBack;
	private string currentSprite;
	private float deltaTimes;
	private bool fading;
	public float speedScale = 1;
	
	/// <summary>
	/// Wrap distance: once x goes below -384 the strip jumps right by 384.
	/// </summary>
	private float width = 384f;
	
	private float duration = 2f;
	private Color color0 = new Color(1, 1, 1, 0);
	private Color color1 = Color.white;
	
	private Color skyBlue = new Color32(0x45, 0xc3, 0xfc, 0xff);
	private Color skyDark = new Color32(32, 32, 64, 0xff);
	private Color skyPurple = new Color32(138, 76, 255, 0xff);
	private Color skyFrom;
	private Color skyTo;
	
	public float runLength { get; set; }

	
	void Awake()
	{
		land     = this.FirstDescendantComponent<tk2dTiledSprite>("LandSprite");
		landBack = this.FirstDescendantComponent<tk2dTiledSprite>("LandSpriteBack");
		
		runLength = 0;
	}
	
	void Start()
	{
		if (Service.stage.endlessMode)
		{
			Service.ob.onNewStageBegin += OnNewStageBegin;

			currentSprite = GetSpriteName(1);
			
			skyFrom = skyBlue;			
		}
		else 
		{
			land.GetComponent<LandSea>().SetSprite(GetSpriteName(Service.stage.currentStageNo));
			Camera.main.backgroundColor = GetStageColor(Service.stage.currentStageNo);
		}
	}
	
	Color GetStageColor(int stageNo)
	{
		// Every tenth stage gets the dark sky, the same stages that GetSpriteName gives the boss
		// sprite.
		if (stageNo%10==0)
			return skyDark;
		else
			return skyBlue;
	}
	
	void Update()
	{
		float delta = Time.deltaTime * Service.play.speed * speedScale;
		runLength += delta;
		
		transform.localPosition -= new Vector3(delta, 0, 0);

		if (transform.localPosition.x < -width)
			transform.localPosition += new Vector3(width, 0, 0);
		
		// The fade only advances while the state is Play, so pausing freezes the cross-fade part
		// way.
		if (fading && Service.play.state == PlayState.Play)
		{
			deltaTimes += Time.deltaTime;
			
			float t = deltaTimes / duration;
			// Clamping makes the last frame land exactly on the target colors so the t >= 1
			// cleanup runs.
			t = Mathf.Min(1, t);

			land.color = Color.Lerp(color0, color1, t);
			landBack.color = Color.Lerp(color1, color0, t);
			Camera.main.backgroundColor = Color.Lerp(skyFrom, skyTo, t);
			
			if (t >= 1)
			{
				fading = false;
				landBack.gameObject.SetActive(false);
				deltaTimes = 0;
			}
		}
	}
	
	void OnNewStageBegin(int stageNo)
	{
		string spriteName = GetSpriteName(stageNo);
		
		// Consecutive stages with the same sprite, such as 2 and 3 (both land01), skip the fade
		// and leave the sky unchanged.
		if (currentSprite == spriteName) return;
		
		landBack.gameObject.SetActive(true);
		landBack.GetComponent<LandSea>().SetSprite(currentSprite);
		landBack.color = color1;
		
		land.GetComponent<LandSea>().SetSprite(spriteName);
		land.color = color0;
		
		currentSprite = spriteName;
		
		deltaTimes = 0;
		fading = true;
		
		// The fade starts from the current background, so a fade begun mid-fade continues from the
		// sky as it stands.
		skyFrom = Camera.main.backgroundColor;
		skyTo = GetStageColor(stageNo);
	}

	string GetSpriteName (int stageNo)
	{
		string spriteName;
		// Stages 1–20 give 1 and 21–40 give 2, so stage 25 maps to land02 while stage 30 maps to
		// land_boss.
		int levelType = ((stageNo - 1) / 20) + 1;
		
		if (stageNo % 10 == 0)
			spriteName = "land_boss";
		else
			spriteName = "land0" + levelType.ToString();
		
		return spriteName;
	}	
}
