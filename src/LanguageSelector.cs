/*
 * Hides every direct child, then shows the descendant named by the current language, falling back
 * to defaultLang. If neither exists, all stay hidden.
 */
using UnityEngine;

public class LanguageSelector : MonoBehaviour {
	public string defaultLang = "en";

	void Start () {
		for (int i=0; i<transform.childCount; ++i) {
			Transform tr = transform.GetChild(i);
			tr.gameObject.SetActive(false);
		}

		GameObject go = this.FirstDescendant(Service.stringBundle.language);
		if (go == null) {
			go = this.FirstDescendant(defaultLang);
		}
		if (go != null) {
			go.SetActive(true);
		}
	}
}
