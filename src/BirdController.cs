/*
 * Declares the bird's lifecycle states and six cannonball directions.
 */
using UnityEngine;

public enum BirdState {
	None,
	Ready,
	Fly,
	Dead,
	Clear,
}

public enum CannonBallDirection {
	Left,
	Right,
	LeftTop,
	LeftBottom,
	RightTop,
	RightBottom,
}
