/*
 * A flower that, once it scrolls left past x 124, rises or drops 96 units along a swaying path. It
 * then hides its sprite, fires all its child leaps and plays a sound, and it deactivates after
 * passing x -320.
 */
using System.Collections;
using UnityEngine;

public class Flower : GoItem {
    public bool down = false;

    private FlowerLeap[] leaps;

    private float nextSpawnX;

    private bool fired = false;

    private void Awake() {
        leaps = GetComponentsInChildren<FlowerLeap>();
    }

    private void Start() {
        nextSpawnX = 124f;
    }

    private IEnumerator FireInternal() {
        float deltaTimes = 0;
        float speed = 3.0f * 32;

        Vector3 from = transform.localPosition;
        Vector3 to = transform.localPosition;

        if (down) {
            to.y -= 96f;
        } else {
            to.y += 96f;
        }

        while (true) {
            yield return new WaitForEndOfFrame();

            // The break check comes before the time is added, so the frame that reaches 1 is still
            // drawn at the end point before the loop exits.
            if (deltaTimes >= 1) { break; }
            deltaTimes += Time.deltaTime;
            deltaTimes = Mathf.Min(1.0f, deltaTimes);
            float process = Ease.easeInOutQuad(0, 1, deltaTimes);
            Vector3 position = Vector3.Lerp(from, to, process);
            // x swings through one full sine period with amplitude 32. Since sin(2π) is 0, it ends
            // back at its start.
            position.x = from.x + SinWave(process, 32f);
            transform.localPosition = position;
        }

        yield return new WaitForSeconds(0.15f);

        // The flower turns transparent rather than inactive, so Update keeps running until it
        // passes x -320.
        GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
        foreach (FlowerLeap leap in leaps) {
            leap.Fire();
        }

        // fire sound
        Service.sound.PlayEffect("flower");
    }

    private void Update() {
        float currentPosX = transform.position.x;
        if (fired) {
            if (currentPosX < -320f) {
                gameObject.SetActive(false);
            }
        } else {
            if (currentPosX < nextSpawnX) {
                StartCoroutine(FireInternal());
                // fired stops the coroutine from starting again on later frames.
                fired = true;
            }
        }
    }

    private float SinWave(float process, float amplitude) {
        float sin = Mathf.Sin(2.0f * Mathf.PI * process);
        return sin * amplitude;
    }
}
