/// <summary>
/// Easing curves that Ease.Run dispatches on; one member per Ease function, same names.
/// </summary>
public enum EaseType
{
	easeInQuad,
	easeOutQuad,
	easeInOutQuad,
	easeInSine,
	easeOutSine,
	easeInOutSine,
	easeInExpo,
	easeOutExpo,
	easeInBack,
	easeOutElastic,
}
