/*
 * Drops a pooled icicle each time it scrolls left past a threshold, and hides its own sprite for
 * two seconds after each drop.
 */
using UnityEngine;

public class IcicleBase : MonoBehaviour {
    private GameObject sprite;
    private float deltaTimes;

    public float interval = 10.0f;

    private string ballPath = "Prefabs/Etc/Icicle";
    private float nextSpawnX = 256f;

    private void Start() {
        sprite = this.FirstDescendant("Sprite");
    }

    private void Update() {
        float currentPosX = transform.position.x;

        if (currentPosX < nextSpawnX) {
            // The threshold moves left by interval * 32, so the default of 10 spaces drops 320
            // units apart.
            nextSpawnX -= interval * 32f;

            Icicle ball = Service.goPooler.Get<Icicle>(ballPath, gameObject);
            ball.transform.localPosition = Vector3.zero;
            ball.Initialize();

            sprite.SetActive(false);
            deltaTimes = 0;
        }

        // deltaTimes is reset on every drop, so the sprite reappears 2 s after the latest one.
        if (!sprite.activeSelf) {
            deltaTimes += Time.deltaTime;
            if (deltaTimes > 2) {
                sprite.SetActive(true);
                deltaTimes = 0;
            }
        }      
    }
}
