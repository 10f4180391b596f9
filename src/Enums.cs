/// <summary>
/// Game-wide enums for easing, logging, moving level pieces, play and scene states, screen anchors
/// and sound playback rules.
/// </summary>
public enum EaseDirection
{
	Forward = 0,
	Backward = 1,
	Alternative = 2,
}

public enum LogLevel
{
	Debug = 0,
	Info = 1,
	Warning = 2,
	Error = 3,
}

public enum MovingWoodType
{
	UpDown = 0,
	Diagonal45 = 1,
	Diagonal135 = 2,
}

public enum PlayState
{
	None = 0,
	Ready = 1,
	Play = 2,
	Over = 3,
	Clear = 4,
}

public enum RailWheelDiskType
{
	Horizontal = 0,
	Vertical = 1,
	Diagonal45 = 2,
	Diagonal135 = 3,
}

public enum Scene
{
	Loading = 0,
	Stage = 1,
	Play = 2,
}

/// <summary>
/// The nine positions run row by row from top to bottom and left to right, so the value divided by
/// three gives the row and the remainder gives the column.
/// </summary>
public enum ScreenPosition
{
	UpperLeft = 0,
	UpperMiddle = 1,
	UpperRight = 2,
	Left = 3,
	Middle = 4,
	Right = 5,
	LowerLeft = 6,
	LowerMiddle = 7,
	LowerRight = 8,
}

public enum SoundPlayType
{
	PlayForce = 0,
	PlayIfNotSameSong = 1,
	NotPlayIfAlreadyPlaying = 2,
}

public enum WheelAxis
{
	Z = 0,
	Y = 1,
	X = 2,
}
