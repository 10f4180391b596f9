/*
 * Declares the alert box result and button-layout enums, plus an observer interface for a black
 * backdrop panel.
 */
using UnityEngine;

public enum AlertBoxResult {
	None,
	Ok,
	Cancel,
	Yes,
	No,
}

public enum AlertBoxType {
	Ok,
	YesNo,
}

public interface BlackPanelObserver {
	void OnClickBlackPanel();
	void OnAndroidBack();
	UIPanel QueryBlackTargetPanel();
	float QeuryBlackPanelAlpha();
}
