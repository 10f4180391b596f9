/*
 * Fire thrusts the object from the local position captured in Awake to the parent's origin, easing
 * in over 0.2 s. It holds there for 0.6 s, then returns linearly over 0.2 s.
 */
using UnityEngine;
using System.Collections;

public class Awl : MonoBehaviour
{
    Vector3 from;
    Vector3 to;

    void Awake()
    {
        from = transform.localPosition;
        to = Vector3.zero;
    }

    public IEnumerator Fire()
    {
        float duration = 0.2f;
        float deltaTimes = 0f;

        while(true)
        {
            deltaTimes += Time.deltaTime;
            // Clamping makes the final step land exactly on process 1, so the object is drawn at
            // the target before the loop breaks.
            deltaTimes = Mathf.Min(deltaTimes, duration);

            float process = Ease.easeInQuad(0, 1f, deltaTimes / duration);
            transform.localPosition = Vector3.Lerp(from, to, process);
    
            yield return new WaitForEndOfFrame();

            if(process >= 1)
                break;
        }

        yield return new WaitForSeconds(0.6f);

        deltaTimes = 0f;

        while(true)
        {
            deltaTimes += Time.deltaTime;
            deltaTimes = Mathf.Min(deltaTimes, duration);
            float process = deltaTimes / duration;

            transform.localPosition = Vector3.Lerp(to, from, process);

            yield return new WaitForEndOfFrame();

            if(process >= 1)
                break;
        }
    }
}
