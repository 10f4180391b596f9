/*
 * A row showing the current endless round as "#" plus the iteration, if a No label exists.
 */
using UnityEngine;

public class EndlessReadyItemNo : EndlessReadyItem {
    public override void Display() {
        tk2dTextMesh text = this.FirstDescendantComponent<tk2dTextMesh>("No");
        if (text != null) {
            text.text = "#" + Service.stage.endlessIteration;
        }
    }
}
