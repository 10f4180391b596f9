/*
 * A pooled ball thrown up and to the left at (-80, 80) under gravity 60, returned to the pool once
 * it falls below world y -256.
 */
using UnityEngine;

public class CurvedBall : GoItem {
    private float gravity = 60f;
    private Vector3 velocity = Vector3.zero;

    public void InitializeBall() {
        velocity = new Vector3(-80f, 80f, 0);
    }

    private void Update() {
        velocity.y -= gravity * Time.deltaTime;

        transform.position += velocity * Time.deltaTime;

        if (transform.position.y < -256f) {
            Return();
        }
    }
}
