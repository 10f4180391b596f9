/*
 * A block that counts toward the coin total from the start and can be turned into a collectable
 * coin. It ignores the magnet until ToCoin swaps the block sprite for the coin sprite and enables
 * the pull.
 */
using UnityEngine;

public class CoinableBlock : Iron {
    private tk2dSprite block;
    private tk2dSprite coin;

    public bool isCoin {
        get;
        internal set;
    }

    private void Start() {
        // Start runs after Iron's Awake has turned the magnet on, so this switches it off while
        // the object is still a block.
        isMagnetEnabled = false;
        block = this.FirstDescendantComponent<tk2dSprite>("Block");
        coin = this.FirstDescendantComponent<tk2dSprite>("Coin");
        isCoin = false;
        // 동전을 집으면 증가 시키지만 처음부터 있으므로 처음에 증가시켜줌
        if (Service.ob != null) {
            Service.ob.totalCoin++;
        }
        if (!Service.stage.endlessMode) {
            block.SetSprite("block5");
            coin.GetComponent<tk2dSpriteAnimator>().Play("CoinStar");
        }
        // The coin child stays hidden until ToCoin. In non-endless mode it still gets its star
        // animation first.
        coin.gameObject.SetActive(false);
    }

    public void ToCoin() {
        block.gameObject.SetActive(false);
        coin.gameObject.SetActive(true);
        isCoin = true;
        isMagnetEnabled = true;
    }

    public void GetCoin() {
        if (Service.play != null) {
            Service.play.coin++;
        }

        string path = "Prefabs/Etc/Blink";
        var blinkEffect = Service.goPooler.Get<Blink>(path, transform.parent.gameObject);
        blinkEffect.transform.position = transform.position;
        blinkEffect.Display();

        gameObject.SetActive(false);
    }
}
