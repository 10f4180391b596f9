/*
 * Shows the stage's remaining-bubble count, polled every 0.1 s once Display starts the loop, and
 * slides the panel in for 2 seconds whenever the count changes.
 */
using System.Collections;
using UnityEngine;

public class BubbleCount : MovingPanel {
    private tk2dTextMesh text;
    private int lastCount;
    private Coroutine showing;

    public void Display() {
        Refresh();
        StartCoroutine(Count());
    }

    private void Awake() {
        // When Service is not ready the fields stay unset, and Refresh then returns early because
        // text is null.
        if (Service.ready) {
            text = this.FirstDescendantComponent<tk2dTextMesh>("Bubble");
            lastCount = Service.stage.reaminBubbleCount;
        }
    }

    private void Refresh() {
        if (text == null) { return; }
        text.text = Service.stage.reaminBubbleCount.ToString();
        if (lastCount != Service.stage.reaminBubbleCount) {
            lastCount = Service.stage.reaminBubbleCount;
            // Any show already running is stopped first, so repeated changes restart the 2-second
            // timer instead of hiding early.
            if (showing != null) StopCoroutine(showing);
            showing = StartCoroutine(ShowPanel());
        }
    }

    private IEnumerator ShowPanel() {
        Show();
        yield return new WaitForSeconds(2f);
        HideWithoutDeactive();
    }

    private IEnumerator Count() {
        while (true) {
            yield return new WaitForSeconds(0.1f);
            Refresh();
        }
    }
}
