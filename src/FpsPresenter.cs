/*
 * Counts the frames rendered during each one-second wait and shows that count as the FPS on this
 * object's text mesh, if it has one.
 */
using System.Collections;
using UnityEngine;

public class FpsPresenter : MonoBehaviour {

    private IEnumerator Start() {
        while (true) {
            int oldFrameCount = Time.frameCount;
            yield return new WaitForSeconds(1.0f);
            int fps = Time.frameCount - oldFrameCount;
            tk2dTextMesh label = GetComponent<tk2dTextMesh>();
            if (label != null) {
                label.text = "FPS: " + fps;
            }
        }
    }
}
