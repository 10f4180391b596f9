/*
 * Animates a beam sprite through a cycle driven by phase: 0 is idle, 1 grows its y-scale and fades
 * it in, 2 holds it, and 3 shrinks and fades it before hiding the object. Fire restarts the cycle
 * at phase 1 and plays a sound. Start caches and hides the "Sprite" child, so Fire needs Start to
 * have run first.
 */
using UnityEngine;

public class Beam : MonoBehaviour
{
    tk2dSlicedSprite beam;
    float deltaTimes;
    int phase;
    float durationShow = 0.5f;
    float durationStay = 0.5f;
    float durationHide = 0.5f;

    public void Fire()
    {
        phase = 1;
        deltaTimes = 0f;
        // The object is activated here and deactivated only when phase 3 ends.
        beam.gameObject.SetActive(true);
        Service.sound.PlayEffect("beam");
    }

    void Start()
    {
        beam = this.FirstDescendantComponent<tk2dSlicedSprite>("Sprite");
        beam.gameObject.SetActive(false);
    }

    void Update()
    {
        if(phase == 0)
            return;

        deltaTimes += Time.deltaTime;

        if(phase == 1)
        {
            // show
            float process = deltaTimes / durationShow;
            float ease = Ease.easeOutExpo(0f, 1f, process);

            beam.transform.localScale = new Vector3(1f, ease, 1f);
            // Alpha rises twice as fast as the scale: at process 0.25 alpha is 0.5, and it is
            // fully opaque from process 0.5 onward.
            beam.color = new Color(1f, 1f, 1f, Mathf.Min(1f, process * 2f));

            if(process >= 1f)
            {
                phase = 2;
                deltaTimes = 0f;
            }
        }
        else if(phase == 2)
        {
            // stay
            if(deltaTimes >= durationStay)
            {
                phase = 3;
                deltaTimes = 0f;
            }
        }
        else if(phase == 3)
        {
            // hide
            float process = deltaTimes / durationHide;
            float ease = Ease.easeOutExpo(0f, 1f, process);

            // The y-scale mirrors the show curve, going from 1 down to 0 as the ease goes from 0
            // to 1.
            beam.transform.localScale = new Vector3(1f, 1f - ease, 1f);
            beam.color = new Color(1f, 1f, 1f, 1f - process);

            if(deltaTimes >= durationHide)
            {
                phase = 0;
                deltaTimes = 0f;
                beam.gameObject.SetActive(false);
            }
        }
    }
}
