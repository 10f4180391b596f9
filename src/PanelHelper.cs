/*
 * Plays show and hide animations on a UIPanel through two DeffRoot children. Before playing, each
 * Deff under TakeShow or TakeHide is pointed at the panel. MakeHelper loads the helper prefab from
 * Resources, parents it under the given panel and binds that panel's UIPanel. The HideAnd variants
 * start a hide and then either disable or destroy the panel after 0.2 seconds, or hand it to
 * GoItem.Return.
 */
using UnityEngine;
using System.Collections;

public class PanelHelper : MonoBehaviour {
	
	public UIPanel panel;
	private DeffRoot show;
	private DeffRoot hide;
	
	private bool doingHide;
	private bool doingShow;
	
	/// <summary>
	/// Awake finds the roots by child name, so the prefab needs descendants named ShowPanel and
	/// HidePanel.
	/// </summary>
	private void Awake() {
		show = this.FirstDescendantComponent<DeffRoot>("ShowPanel");
		hide = this.FirstDescendantComponent<DeffRoot>("HidePanel");
	}
	
	public void Show() {
		if (doingShow) return;
		doingShow = true;
		doingHide = false;
		
		// Alpha is reset to 0 each time, before the show animation plays.
		panel.alpha = 0.0f;
		
		var deffs = this.FirstDescendant("TakeShow").GetComponents<Deff>();
		foreach (var d in deffs) {
			d.target = panel.gameObject;
		}
		
		// The opposite root is stopped first, so both animations never drive the panel at the same
		// time.
		hide.Stop();
		show.Play();
	}
	
	public void Hide() {
		if (doingHide) return;
		doingHide = true;
		doingShow = false;
		
		var deffs = this.FirstDescendant("TakeHide").GetComponents<Deff>();
		foreach (var d in deffs) {
			d.target = panel.gameObject;
		}
		
		show.Stop();
		hide.Play();
	}
	
	public void HideAndDisable() {
		Hide();
		StartCoroutine(DisableAfter(0.2f));
	}
	public void HideAndReturn() {
		Hide();
		GoItem go = panel.GetComponent<GoItem>();
		if (go != null) go.Return(0.2f);
		// The flag is cleared at once, so a later Hide on the returned panel is not ignored.
		doingHide = false;
	}
	
	private IEnumerator DisableAfter(float delay) {
		yield return new WaitForSeconds(delay);
		// The flag is cleared before deactivating, so Hide works again once the panel is
		// re-enabled.
		doingHide = false;
		panel.gameObject.SetActive(false);
	}
	
	public void HideAndDestroy() {
		Hide();
		StartCoroutine(DestroyAfter(0.2f));
	}
	
	private IEnumerator DestroyAfter(float delay) {
		yield return new WaitForSeconds(delay);
		Destroy(panel.gameObject);
	}
	
	public static PanelHelper MakeHelper(MonoBehaviour panel) {
		// instantiate a helper for a panel,
		// the panel can uses its base function
		string path = "Prefabs/UI/Common/PanelHelper";
		GameObject go = GameObject.Instantiate(
			Resources.Load<GameObject>(path)) as GameObject;
		
		go.transform.parent = panel.transform;
		// The helper sits 30 units below the panel's origin at unit scale.
		go.transform.localPosition = new Vector3(0f, -30f, 0f);
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		
		PanelHelper h = go.GetComponent<PanelHelper>();
		h.panel = panel.GetComponent<UIPanel>();
		return h;
	}
}
