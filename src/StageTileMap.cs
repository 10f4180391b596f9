/*
 * Moves one pooled tile map section left at the play speed. Before it is ready, a caller steps it
 * through OnHeartBeat. That call returns true once, when the section first comes within x 240 and
 * is switched on. After that, Update moves it every frame until it passes off the left edge and is
 * deactivated for good.
 */
using UnityEngine;

public class StageTileMap : GoItem
{
	public int stageNo { get; set; }
	public int width = 6;

	private float lifeWidth;

	private bool done = false;
	private bool ready = false;
	private bool firstSkip = true;

	private void Start ()
	{
		// lifeWidth is half the screen width, scaled so the screen height spans 512 units, plus
		// the section's width at 32 units per tile. A 1920x1080 screen with width 6 gives about
		// 455 + 192 = 647.
		lifeWidth = Screen.width * (512f / Screen.height) * 0.5f + width * 32f;

		done = false;
	}

	private void Move ()
	{
		transform.localPosition -= new Vector3 (Time.deltaTime * Service.play.speed, 0, 0);
	}

	private void Update ()
	{
		if (!ready) {
			return;
		}
		Move ();
		
		if (transform.localPosition.x < -lifeWidth) {
			done = true;
			gameObject.SetActive (false);
		}
	}

	public bool OnHeartBeat ()
	{
		if (done || ready) {
			return false;
		}

		// The first heartbeat is ignored and moves nothing.
		if (firstSkip) {
			firstSkip = false;
			return false;
		}

		// Before it is ready, each heartbeat moves the section by one frame's worth of play speed.
		Move ();

		if (transform.localPosition.x < 240) {
			gameObject.SetActive (true);
			ready = true;
			return true;
		}

		return false;
	}
}
