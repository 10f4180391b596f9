using UnityEngine;

/// <summary>
/// Animates one pooled puff of smoke. Over one second it drifts slowly, spins, grows from 1 to 1.5
/// times its size and fades out, then returns to the pool.
/// </summary>
public class VolStoneCloud : GoItem
{

	private Vector3 velocity;
	private float rotation;
	private float lifeTime = 1f;

	private Color fromColor = new Color (0.7f, 0.7f, 0.7f, 1f);
	private Color toColor = new Color (0.9f, 0.9f, 0.9f, 0f);

	private float life;
	private tk2dSprite sprite;

	private void Awake ()
	{
		sprite = GetComponent<tk2dSprite> ();
	}

	public void Play ()
	{
		velocity.x = Random.Range (-5f, 5f);
		// The drift is gentle, within ±5 units/s sideways and 5 to 15 units/s upward.
		velocity.y = 10f + Random.Range (-5f, 5f);
		rotation = Random.Range (-45, 45);
		life = 0f;
	}

	private void Update ()
	{
		life += Time.deltaTime;
		life = Mathf.Min (life, lifeTime);

		float p = life / lifeTime;

		Color c = Color.Lerp (fromColor, toColor, p);
		// The alpha from the colour lerp is replaced by an exponential ease from 1 to 0, so the
		// puff stays mostly visible and then fades quickly near the end.
		c.a = Ease.easeInExpo (1f, 0f, p);
		sprite.color = c;

		transform.localPosition += velocity * Time.deltaTime;
		transform.Rotate (0, 0, rotation * Time.deltaTime * 2);
		transform.localScale = Vector3.one + Ease.easeInQuad (0f, 0.5f, p) * Vector3.one;

		// Life is clamped, so the final frame renders at full progress before the puff is
		// returned.
		if (life >= lifeTime) {
			Return ();
		}
	}
}
