/*
 * Slides a modal panel between its resting position and the parent's origin over 0.3 seconds,
 * while switching the scene's black backdrop and modal stack. Show and Hide set the tween
 * endpoints and state flags. Update then advances the tween every frame. When a hide finishes, the
 * object is deactivated unless HideWithoutDeactive asked to keep it active.
 */
using UnityEngine;

public class MovingPanel : MonoBehaviour {
	private Vector3 origin;
	private Vector3 from;
	private Vector3 to;
	
	private bool doingShow;
	private bool doingHide;
	
	private float deltaTimes;
	private float duration = 0.3f;
	
	private bool activeOnHide;
	
	public void Show() {
		if (doingShow) return;
		
		// The resting position is captured only when no hide is running. If Show interrupts a
		// hide, origin stays the true resting point and does not become a midway position.
		if (!doingHide) {
			origin = this.transform.localPosition;
		}
		doingShow = true;
		doingHide = false;
		
		from = this.transform.localPosition;
		to = Vector3.zero;
		
		deltaTimes = 0;
		gameObject.SetActive(true);
		
		Service.sceneController.ShowTk2dBlackPanel(true);
		Service.sceneController.PushModal(gameObject.name);
	}
	
	public void HideWithoutDeactive() {
		Hide();
		// This is set after Hide, because Hide clears the flag. The finished hide then leaves the
		// object active.
		activeOnHide = true;
	}
	
	public void Hide() {
		if (doingHide) return;
		
		doingShow = false;
		doingHide = true;
		
		from = this.transform.localPosition;
		to = origin;
		deltaTimes = 0;
		
		activeOnHide = false;
		
		Service.sceneController.ShowTk2dBlackPanel(false);
		Service.sceneController.PopModal();
	}
	
	void Update() {
		MovingPanelUpdate();
	}
	
	protected void MovingPanelUpdate() {
		if (doingShow || doingHide) {
			deltaTimes += Time.deltaTime;
			// Progress is clamped to 1 and passed through Ease.easeOutQuad before the lerp. For
			// example, 0.15s into 0.3s gives a raw progress of 0.5.
			float alpha = Mathf.Min(1f, deltaTimes / duration);
			float toAlpha = Ease.easeOutQuad(0, 1, alpha);
			this.transform.localPosition = Vector3.Lerp(from, to, toAlpha);
			
			if (alpha >= 1f) {
				if (doingHide && !activeOnHide) {
					this.gameObject.SetActive(false);
				}
				doingShow = false;
				doingHide = false;
				deltaTimes = 0;
			}
		}
	}
}
