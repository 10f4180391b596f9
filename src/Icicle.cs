/*
 * A pooled icicle that falls 512 units in local space over 2 seconds with an exponential ease-in,
 * returning to the pool on arrival.
 */
using UnityEngine;

public class Icicle : GoItem {
    private float deltaTimes = 0;    
    private float duration = 2f;
    private Vector3 from = Vector3.zero;
    private Vector3 to = Vector3.zero;

    /// <summary>
    /// Call this after positioning, since it captures the start point from the current local
    /// position.
    /// </summary>
    public void Initialize() {
        from = transform.localPosition;
        to = from;
        to.y -= 512f;
        deltaTimes = 0;
    }

    private void Update() {
        deltaTimes += Time.deltaTime;
        float process = deltaTimes / duration;
        process = Mathf.Min(process, 1.0f);
        process = Ease.easeInExpo(0, 1, process);
        transform.localPosition = Vector3.Lerp(from, to, process);        
        if (process >= 1.0f) {
            Return();
        }
    }
}
