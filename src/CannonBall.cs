/*
 * A pooled projectile that moves each frame in one of six directions at a fixed speed. It returns
 * itself to the pool once it leaves a square around the world origin.
 */
using UnityEngine;

public class CannonBall : GoItem {
    private CannonBallDirection direction;
    private float lifeWidth = 9.0f * 32;
    private float speed = 60f;

    /// <summary>
    /// Sets only the direction and the sprite, named "cannon_ball" plus imageNo. The spawner sets
    /// the position.
    /// </summary>
    public void InitializeBall(CannonBallDirection direction, int imageNo) {
        this.direction = direction;

        tk2dSprite sprite = GetComponent<tk2dSprite>();
        sprite.SetSprite("cannon_ball" + imageNo.ToString());
    }

    private void Move(Vector3 adder) {
        transform.localPosition += adder;
    }

    private void Update() {
        float delta = 1 * speed * Time.deltaTime;
        // 0.707213 is about 1/√2, so a diagonal step has about the same length as a straight one.
        float diagonalDelta = 0.707213f * speed * Time.deltaTime;

        // For any other direction value the ball does not move. It then returns only if it already
        // sits outside the bounds.
        if (direction == CannonBallDirection.Left) {
            Move(new Vector3(-delta, 0, 0));
        } else if (direction == CannonBallDirection.Right) {
            Move(new Vector3(delta, 0, 0));
        } else if (direction == CannonBallDirection.LeftTop) {
            Move(new Vector3(-diagonalDelta, diagonalDelta, 0));
        } else if (direction == CannonBallDirection.LeftBottom) {
            Move(new Vector3(-diagonalDelta, -diagonalDelta, 0));
        } else if (direction == CannonBallDirection.RightTop) {
            Move(new Vector3(diagonalDelta, diagonalDelta, 0));
        } else if (direction == CannonBallDirection.RightBottom) {
            Move(new Vector3(diagonalDelta, -diagonalDelta, 0));
        }

        // lifeWidth is 9 * 32 = 288, so the ball returns once either world coordinate passes ±288.
        if (transform.position.x < -lifeWidth || transform.position.y < -lifeWidth || transform.position.x > lifeWidth || transform.position.y > lifeWidth) {
            Return();
        }
    }
}
