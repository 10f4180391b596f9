/// <summary>
/// A single method that returns Unix time as a long.
/// </summary>
public interface TimeService
{
	long GetUnixTime();
}
