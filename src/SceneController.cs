/*
 * Scene and UI contract: level loads, a modal stack, black panels and alert boxes. Iterator
 * methods can't take out parameters, so alert results come back through an AlertBoxOutResult.
 */
using System.Collections;

public interface SceneController
{
	IEnumerator LoadLevel(Scene scene);
	void PushModal(string name);
	void PopModal();
	string TopModal();
	int CountModal();
	bool CanUseEsc();
	void ShowTk2dBlackPanel(bool show);
	void ShowBlackPanel(BlackPanelObserver ob);
	void HideBlackPanel();
	bool HasBlackPanel();
	IEnumerator ShowAlertBoxKey(string key, AlertBoxType type = AlertBoxType.Ok, AlertBoxOutResult result = null);
	IEnumerator ShowAlertBox(string message, AlertBoxType type = AlertBoxType.Ok, AlertBoxOutResult result = null);
}
