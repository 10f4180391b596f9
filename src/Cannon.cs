/*
 * Spawns pooled cannon balls as children of this cannon at its origin, one each time it scrolls
 * left past a threshold.
 */
using UnityEngine;

public class Cannon : MonoBehaviour {
    public int ballImage;
    public CannonBallDirection direction;
    public float interval = 7.0f;
    public int ballWidth = 1;

    private string ballPath = "Prefabs/Etc/CannonBall";
    private float nextSpawnX = 256f;

    private void Update() {
        float currentPosX = transform.position.x;

        if (currentPosX < nextSpawnX && currentPosX > -144f) {
            // The spacing includes the ball width: interval 7 and width 1 give (7 + 1) * 32 = 256
            // units between shots.
            nextSpawnX -= (interval + ballWidth) * 32f;

            CannonBall ball = Service.goPooler.Get<CannonBall>(ballPath, gameObject);
            ball.transform.localPosition = Vector3.zero;
            ball.InitializeBall(direction, ballImage);
        }
    }
}
