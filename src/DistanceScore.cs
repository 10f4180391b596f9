/*
 * Shows the play's total run distance, divided by 32 and floored, refreshed every 0.1 s after
 * Display.
 */
using System.Collections;
using UnityEngine;

public class DistanceScore : MonoBehaviour {
    private tk2dTextMesh title;
    private tk2dTextMesh text;
    private int oldRecord;
    private bool transparentText;
    private bool showTop = true;

    public void Display()
    {
        oldRecord = Service.account.me.bestRun / 32;
        Refresh();
        StartCoroutine(Count());
    }

    private void Awake() {
        title = this.FirstDescendantComponent<tk2dTextMesh>("Title");
        text = this.FirstDescendantComponent<tk2dTextMesh>("Score");
    }

    private void Refresh() {        
        if (text == null) { return; }

        // Run is counted at 32 units per displayed step; for example, 1000 gives 31. The format
        // adds group separators and still shows 0 for zero.
        int distance = Mathf.FloorToInt(Service.play.totalRun / 32f);
        
        text.text = distance.ToString("#,#0");
    }

    private IEnumerator Count() {
        while (true) {
            yield return new WaitForSeconds(0.1f);
            Refresh();
        }
    }
}
