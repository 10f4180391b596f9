/*
 * A coin that pops upward with a random velocity, falls under gravity and destroys itself below
 * local y -520. CoinToHeart swaps its UI sprite to a heart.
 */
using UnityEngine;

public class DropCoinEffect : GoItem {
    private Vector3 velocity = Vector3.zero;
    private Vector3 gravity = new Vector3(0, -500f, 0);

    private void Awake() {
        velocity.x = Random.Range(-150f, 150f);
        velocity.y = Random.Range(150f, 400f);
        var spriteAnimator = GetComponent<tk2dSpriteAnimator>();
        if (spriteAnimator != null) {
            // A random start frame keeps coins spawned together from animating in step.
            spriteAnimator.PlayFrom(Random.Range(0, 30));
        }
    }

    private void Update() {
        velocity += gravity * Time.deltaTime;
        transform.localPosition += velocity * Time.deltaTime;

        if (transform.localPosition.y < -520f)
        {
            Destroy(gameObject);
        }
    }

    public void CoinToHeart() {
        GetComponentInChildren<UISprite>().spriteName = "heart";
    }
}
