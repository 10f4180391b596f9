using UnityEngine;

/// <summary>
/// Counts the UILabel of the target from `from` to `to` over duration, after delay, along easeType.
/// Numbers are written with digit grouping, e.g. 12,345.
/// </summary>
public class DeffUILabelCounter : Deff
{
	public int from = 0;
	public int to = 0;
	private bool run;
	private float runTimes;
	private float delayTimes;

	void Update()
	{
		if (!run) return;

		if (delayTimes < delay)
		{
			delayTimes += Time.deltaTime;
			return;
		}

		runTimes += Time.deltaTime;
		runTimes = Mathf.Min(duration, runTimes);
		// A zero duration jumps straight to the end.
		float t = (duration > 0f) ? Mathf.Min(1f, runTimes / duration) : 1f;

		if (t >= 1f)
		{
			// The last value is `to` exactly, whatever the ease returns.
			SetValue(to);
			FireDone();
			run = false;
			return;
		}

		SetValue(Mathf.RoundToInt(Ease.Run(easeType, from, to, t)));
	}

	void SetValue(int value)
	{
		UILabel label = safeTarget.GetComponent<UILabel>();
		label.text = value.ToString("#,#0");
	}

	public override void Stop()
	{
		run = false;
	}

	public override void Clear()
	{
		run = false;
		runTimes = 0f;
		delayTimes = 0f;
		SetValue(from);
	}

	/// <summary>
	/// Starts over from `from`, also when a count is still running.
	/// </summary>
	public override void Play()
	{
		run = true;
		runTimes = 0f;
		delayTimes = 0f;
	}
}
