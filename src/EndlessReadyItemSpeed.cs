/*
 * A row showing the endless game speed followed by a percent sign.
 */
using UnityEngine;

public class EndlessReadyItemSpeed : EndlessReadyItem {
    public override void Display() {
        tk2dTextMesh text = this.FirstDescendantComponent<tk2dTextMesh>("Speed");
        text.text = Service.stage.endlessGameSpeed.ToString() + "%";
    }
}
