/*
 * Scrolls the panel left each frame at the play's current speed.
 */
using UnityEngine;

public class ClearPanel : MonoBehaviour {

    private void Update() {
        transform.localPosition -= new Vector3(Time.deltaTime * Service.play.speed, 0, 0);
    }
}
