/*
 * Throws a pooled curved ball from (-16, 40) relative to itself each time it scrolls past a
 * threshold that moves 7 * 32 = 224 units per throw.
 */
using UnityEngine;

public class Igloo : MonoBehaviour {
    public float interval = 7.0f;

    private string ballPath = "Prefabs/Etc/Curvedball";
    private float nextSpawnX = 256f;

    private void Update() {
        float currentPosX = transform.position.x;

        if (currentPosX < nextSpawnX) {
            nextSpawnX -= interval * 32f;

            var ball = Service.goPooler.Get<CurvedBall>(ballPath, gameObject);
            ball.transform.localPosition = new Vector3(-16f, 
                                                       40f, 0);
            ball.InitializeBall();
        }
    }
}
