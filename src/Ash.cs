/*
 * Drives one pooled ash particle. Play puts it back at the parent's origin with a random upward
 * launch, then Update applies gravity, fades its colour and returns it to the pool once its
 * lifetime ends.
 */
using UnityEngine;

public class Ash : GoItem
{
	private Vector3 velocity;
	private float rotation;
	private float lifeTime = 3.2f;

	private Color fromColor = new Color (1f, 1f, 0f, 1f);
	private Color toColor = new Color (0.2f, 0.2f, 0.2f, 0.7f);

	private float life;
	private tk2dSprite sprite;

	private void Awake ()
	{
		sprite = GetComponent<tk2dSprite> ();
	}

	public void Play ()
	{
		transform.localPosition = Vector3.zero;
		// The sideways drift is within ±27 units/s and the upward speed is between 50 and 60
		// units/s.
		velocity.x = Random.Range (-27f, 27f);
		velocity.y = 55f + Random.Range (-5f, 5f);
		rotation = Random.Range (-180, 180);
		life = 0f;
	}

	private void Update ()
	{
		life += Time.deltaTime;
		// Clamping keeps p at or below 1, so the colour lerp never overshoots toColor.
		life = Mathf.Min (life, lifeTime);

		float p = life / lifeTime;

		// accel
		velocity.y -= Time.deltaTime * 65;

		sprite.color = Color.Lerp (fromColor, toColor, p);

		// The particle moves and spins only for the first 70% of its life (about 2.24 s of 3.2 s),
		// then only fades in place until it is returned.
		if (p < 0.7f) {
			transform.localPosition += velocity * Time.deltaTime;
			transform.Rotate (0, 0, rotation * Time.deltaTime * 2);
		}

		if (life >= lifeTime) {
			Return ();
		}
	}
}
