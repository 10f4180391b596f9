/*
 * A switch that, when collected, turns every coinable block in its line into a coin and then hides
 * itself.
 */
using UnityEngine;

public class CoinSwitch : MonoBehaviour {

    private void Start() {
        if (!Service.stage.endlessMode) {
            GetComponent<tk2dSprite>().SetSprite("coin_switch_star");
        }
    }

    public void GetCoinSwitch() {
        // The line is the grandparent object, and every CoinableBlock anywhere below it is
        // converted.
        GameObject line = transform.parent.parent.gameObject;
        CoinableBlock[] blocks = line.GetComponentsInChildren<CoinableBlock>();
        for (int i = 0; i < blocks.Length; i++) {
            blocks[i].ToCoin();            
        }
        gameObject.SetActive(false);
    }
}
