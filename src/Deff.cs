/*
 * Builds chainable, inspector-configured UI effects that animate a target object and then start
 * other effects. Each subclass runs its own Update timer: it waits `delay` seconds after Play,
 * animates or acts, then calls FireDone. FireDone plays every enabled Deff on the objects listed
 * in `trigger`, so effects form chains. DeffRoot resets a whole hierarchy before starting its
 * chain. Play restarts an effect from zero, Stop freezes it in place, and Clear also restores the
 * target's starting state.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

public abstract class Deff : MonoBehaviour
{
    public string comment;
    public float duration = 1f;
    public GameObject target;
    public float delay;
    public EaseType easeType = EaseType.easeInOutQuad;
    public EaseDirection direction;
    public int iteration = 1;
    public bool skipClearOnPlay = false;
    public bool autoStart = false;

    public abstract void Play();
    public abstract void Stop();
    public abstract void Clear();

    public List<GameObject> trigger = new List<GameObject>();

    protected GameObject safeTarget
    {
        get
        {
            // Falls back to the component's own object when no target is assigned.
            return (target != null) ? target : gameObject;
        }
    }

    /// <summary>
    /// Plays every enabled Deff on each non-null trigger object, so one object may start several
    /// effects at once.
    /// </summary>
    protected void FireDone()
    {
        foreach (var nextObj in trigger)
        {
            if (nextObj == null) continue;

            foreach (var deff in nextObj.GetComponents<Deff>())
            {
                if (deff.enabled) deff.Play();
            }
        }
    }
    
    /// <summary>
    /// Plays only the effects on one trigger entry, logging an error and doing nothing when the
    /// index is out of range or the entry is null.
    /// </summary>
    protected void FireDone(int index)
    {
        if (index < 0 || index >= trigger.Count)
        {
            Debug.LogError("invalid condition");
            return;
        }

        var nextObj = trigger[index];

        if (nextObj == null)
        {
            Debug.LogError("invalid trigger object");
            return;
        }

        foreach (var deff in nextObj.GetComponents<Deff>())
        {
            if (deff.enabled) deff.Play();
        }
    }

    void Start()
    {
        if (autoStart)
        {
            Play();
        }
    }
}

/// <summary>
/// Press feedback in two phases. The first takes 34% of `duration` and shrinks from 1 to `lowScale`
/// with easeInBack. The second takes 66% and springs back with easeOutElastic. With duration 1 that
/// is 0.34 s down and 0.66 s back.
/// </summary>
public class DeffButtonScale : Deff
{
    private bool run;
    private float runTimes;
    private float delayTimes;
    private Vector3 low = Vector3.one;
    public float lowScale = 0.88f;
    private int phase;

    void Update()
    {
        if (!run) return;

        // The delay is counted once per Play; it is not reset between phases.
        if (delayTimes < delay)
        {
            delayTimes += Time.deltaTime;
            return;
        }

        if (phase == 0)
        {
            var d = duration * 0.34f;
            runTimes += Time.deltaTime;
            // Clamping to the phase length keeps t at most 1 on the final frame.
            runTimes = Mathf.Min(d, runTimes);
            var t = runTimes / d;
            var e = Ease.easeInBack(0f, 1f, t);
            safeTarget.transform.localScale = Vector3.Lerp(Vector3.one, low, e);

            // The switch to the second phase is tested on the eased value, while the end of the
            // second phase is tested on the raw time ratio.
            if (e >= 1f)
            {
                phase = 1;
                runTimes = 0f;
            }

        }
        else
        {
            var d = duration * 0.66f;
            runTimes += Time.deltaTime;
            runTimes = Mathf.Min(d, runTimes);
            var t = runTimes / d;
            var e = Ease.easeOutElastic(0f, 1f, t);
            safeTarget.transform.localScale = Vector3.Lerp(low, Vector3.one, e);

            if (t >= 1f)
            {
                FireDone();
                phase = 0;
                run = false;
            }
        }
    }

    public override void Stop()
    {
        run = false;
        phase = 0;
    }

    public override void Clear()
    {
        run = false;
        runTimes = 0f;
        delayTimes = 0f;
        phase = 0;
        safeTarget.transform.localScale = Vector3.one;
    }

    public override void Play()
    {
        run = true;
        runTimes = 0f;
        delayTimes = 0f;
        phase = 0;
        // `low` is rebuilt here, so changes to `lowScale` apply from the next Play.
        low = Vector3.one * lowScale;
    }
}

/// <summary>
/// Pure timer: waits `delay` seconds, then fires the triggers once.
/// </summary>
public class DeffDelay : Deff
{
    private bool run;
    private float delayTimes;

    void Update()
    {
        if (!run) return;

        if (delayTimes < delay)
        {
            delayTimes += Time.deltaTime;
            return;
        }

        FireDone();
        delayTimes = 0f;
        run = false;
    }

    public override void Stop()
    {
        run = false;
    }

    public override void Clear()
    {
        run = false;
        delayTimes = 0f;
    }

    public override void Play()
    {
        run = true;
        delayTimes = 0f;
    }
}

/// <summary>
/// Moves the target's local position from `from` to `to`, shaped by `easeType` through Ease.Run.
/// </summary>
public class DeffMove : Deff
{
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.zero;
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
        var t = runTimes / duration;
        var p = Ease.Run(easeType, 0f, 1f, t);
        safeTarget.transform.localPosition = Vector3.Lerp(from, to, p);

        if (t >= 1f)
        {
            FireDone();
            run = false;
        }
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
        // Clear snaps back to the start point so a replay does not jump.
        safeTarget.transform.localPosition = from;
    }

    public override void Play()
    {
        run = true;
        runTimes = 0f;
        delayTimes = 0f;
    }
}

/// <summary>
/// Resets and starts a hierarchy of effects. GetComponentsInChildren also returns components on
/// this object, hence the check that skips itself.
/// </summary>
public class DeffRoot : Deff
{
    public override void Clear()
    {
        var comps = GetComponentsInChildren<Deff>();
        foreach (var comp in comps)
        {
            // Effects marked `skipClearOnPlay` keep their current state when the root replays.
            if (comp != this && !comp.skipClearOnPlay)
            {
                comp.Clear();
            }
        }
    }

    public override void Stop()
    {
        var comps = GetComponentsInChildren<Deff>();
        foreach (var comp in comps)
        {
            if (comp != this)
            {
                comp.Stop();
            }
        }
    }

    public override void Play()
    {
        // The object is activated first because Unity cannot start a coroutine on an inactive
        // GameObject.
        gameObject.SetActive(true);
        StartCoroutine(PlayInteranl());
    }

    /// <summary>
    /// Waits `delay`, clears the descendants, then starts the chain.
    /// </summary>
    private IEnumerator PlayInteranl() {
        yield return new WaitForSeconds(delay);
        Clear();
        FireDone();
    }

}

/// <summary>
/// Same timing as DeffMove, applied to local scale; Clear restores `from`.
/// </summary>
public class DeffScale : Deff
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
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
        var t = Mathf.Min(1f, runTimes / duration);
        var p = Ease.Run(easeType, 0f, 1f, t);
        safeTarget.transform.localScale = Vector3.Lerp(from, to, p);

        if (t >= 1f)
        {
            FireDone();
            run = false;
        }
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
        safeTarget.transform.localScale = from;
    }

    public override void Play()
    {
        run = true;
        runTimes = 0f;
        delayTimes = 0f;
    }
}

public class DeffSound : Deff
{
    public string sound;
    private bool run;
    private float delayTimes;

    void Update()
    {
        if (!run) return;

        if (delayTimes < delay)
        {
            delayTimes += Time.deltaTime;
            return;
        }

        // Triggers fire and the sound plays in the same frame.
        FireDone();
        Service.sound.PlayEffect(sound);
        delayTimes = 0f;
        run = false;
    }

    public override void Stop()
    {
        run = false;
    }

    public override void Clear()
    {
        run = false;
        delayTimes = 0f;
    }

    public override void Play()
    {
        run = true;
        delayTimes = 0f;
    }
}
