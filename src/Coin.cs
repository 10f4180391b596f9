/*
 * Adds itself to the total coin tally at start. When collected, it raises the play's coin count,
 * shows a pooled blink effect at its spot and deactivates.
 */
using UnityEngine;

public class Coin : Iron {

    private void Start() {
        // 동전을 집으면 증가 시키지만 처음부터 있으므로 처음에 증가시켜줌
        if (Service.ob != null) {
            Service.ob.totalCoin++;
        }
        if (Service.stage.endlessMode) {
            GetComponentInChildren<tk2dSpriteAnimator>().Play("Coin");
        }
    }

    public void GetCoin() {
        if (Service.play != null) {
            Service.play.coin++;
        }

        string path = "Prefabs/Etc/Blink";
        // The blink is parented under this coin's parent, so it stays visible after the coin is
        // deactivated.
        var blinkEffect = Service.goPooler.Get<Blink>(path, transform.parent.gameObject);
        blinkEffect.transform.position = transform.position;
        blinkEffect.Display();

        gameObject.SetActive(false);
    }
}
