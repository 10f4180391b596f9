/*
 * Shows the play's coin count, refreshed every 0.1 s after Display, with the coin icon kept just
 * left of the number. Also labels the stage number or the endless round.
 */
using System.Collections;
using UnityEngine;

public class CoinScore : MonoBehaviour {
    private tk2dTextMesh text;
    private tk2dTextMesh stageNo;
    private tk2dSprite coinIcon;

    public void Display() {
        // Display does nothing if the CoinIcon child was not found, so Refresh never runs without
        // an icon.
        if (coinIcon == null) { return; }

        Refresh();
        StartCoroutine(Count());
        if (Service.stage.endlessMode) {            
            coinIcon.SetSprite("coin0");
            stageNo.text = "Endless #" + Service.stage.endlessIteration;
        } else {
            stageNo.text = "STAGE " + Service.stage.currentStageNo;
        }        
    }

    private void Awake() {
        text       = this.FirstDescendantComponent<tk2dTextMesh>("Coin");
        stageNo    = this.FirstDescendantComponent<tk2dTextMesh>("StageNo");
        coinIcon   = this.FirstDescendantComponent<tk2dSprite>("CoinIcon");
    }

    private void Refresh() {
        if (text == null) { return; }
        text.text = Service.play.coin.ToString();
        Vector2 textSize = text.GetEstimatedMeshBoundsForString(text.text).size;
        // The icon sits 18 units left of the text's estimated width; for example, text 40 units
        // wide puts it at x -58.
        coinIcon.transform.localPosition = new Vector3(-textSize.x - 18, -8, 0);
    }

    private IEnumerator Count() {
        while (true) {
            yield return new WaitForSeconds(0.1f);
            Refresh();
        }
    }
}
