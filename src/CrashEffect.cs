/*
 * A pooled effect that fades from alpha 0.8 at 0.3 per second, about 2.7 s, then resets its alpha
 * and returns to the pool.
 */
using UnityEngine;

public class CrashEffect : GoItem {
    private tk2dSprite sprite;
    private float alpha = 0.8f;
    
    private void Start() {
        sprite = GetComponent<tk2dSprite>();
    }

    private void Update() {
        if (alpha <= 0) {
            alpha = 0.8f;
            Return();
            return;
        }

        alpha -= Time.deltaTime * 0.3f;
        sprite.color = new Color(1, 1, 1, alpha);
    }
}
