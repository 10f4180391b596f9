/*
 * A platform that waits right of its bound, then drifts left at 60 units per second and destroys
 * itself once it passes the left bound.
 */
using UnityEngine;

public class FloatingWood : MonoBehaviour {
    public int width = 3;

    private float lifeWidth = 9.0f * 32;
    private float speed = 60f;

    private void Start() {
        // The bound is 256 plus the width in 32-unit tiles; width 3 gives 352.
        lifeWidth = 256 + width * 32;
    }

    private void Update() {
        // 스폰 전이라면. 응당 좌측에 들어온 것 이므로 조건체크가 간단하다.
        if (transform.position.x > lifeWidth) {
            return;
        }

        Vector3 localPos = transform.localPosition;
        localPos.x -= speed * Time.deltaTime;
        transform.localPosition = localPos;

        if (transform.position.x < -lifeWidth) {
            Destroy(gameObject);
        }
    }
}
