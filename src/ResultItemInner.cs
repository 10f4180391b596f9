/*
 * Slides a strip the full screen width across the view, easing over 0.3 s in `Update`. `Show`
 * moves it from off the left edge to the centre, and `Hide` moves it off to the right.
 */
using UnityEngine;
using System.Collections;

public class ResultItemInner : MonoBehaviour 
{
	private Vector3 							origin						;
	private Vector3 							from						;
	private Vector3								to							;
	private bool								doingShow					;
	private float								deltaTimes					;
	private float								duration			= 0.3f	;
	private float 								width						;

	void Start()
	{
		// Screen width in units where the height is 512; for example, 1024×768 gives about 682.7.
		// The strip starts 2 units beyond its own width to the left.
		width = Screen.width * (512f / Screen.height);
		transform.localPosition				= new Vector3(-(width+2f), 0f, 0f)	;
		UISprite uisprite					= GetComponent<UISprite>()	;
		if (uisprite != null)
		{
			uisprite.width					= Mathf.CeilToInt(width)	;
		}
		tk2dSlicedSprite tk2dSprite			= GetComponent<tk2dSlicedSprite>()	;
		if (tk2dSprite != null){
			Vector2 dimensions				= tk2dSprite.dimensions			;
			dimensions.x					= width							;
			tk2dSprite.dimensions			= dimensions					;
		}
	}

	public IEnumerator Show(float delay)
	{
		yield return new WaitForSeconds(delay);
		// A call that arrives while a slide is still running is ignored.
		if (doingShow){
			yield break;
		}
		doingShow							= true;
		from								= transform.localPosition;	;
		to									= Vector3.zero				;
		deltaTimes							= 0f						;
		gameObject.SetActive(true);
		Service.sceneController.ShowTk2dBlackPanel(true)	;
	}
	public IEnumerator Hide(float delay)
	{
		yield return new WaitForSeconds(delay);
		if (doingShow){
			yield break;
		}
		doingShow							= true;
		from								= transform.localPosition;	;
		to									= new Vector3(width, 0, 0)	;
		deltaTimes							= 0f						;
		Service.sceneController.ShowTk2dBlackPanel(true)	;
	}

	void Update()
	{
		if (doingShow){
			deltaTimes						+= Time.deltaTime			;
			// The ratio is clamped to 1, so the last frame lands exactly on `to` and ends the
			// slide.
			float ratio						= Mathf.Min(1f, deltaTimes / duration)	;
			float newValue					= Ease.easeOutQuad(0f, 1f, ratio)		;
			transform.localPosition			= Vector3.Lerp(from, to, newValue)		;
			if (ratio >= 1f){
				doingShow					= false;
				deltaTimes					= 0f;
			}
		}
	}
}
