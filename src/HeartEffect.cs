/*
 * Plays a pooled heart animation whose parts may use either tk2d or NGUI components. Awake looks
 * up both kinds on the "Icon" and "Text" children, and the alpha setters update whichever ones are
 * present. Display floats the icon up 64 units with a sideways sway while growing it to 1.5x over
 * 0.5 s. It then starts BlinkText in parallel and pops the icon a further 1.5x. Finally it shrinks
 * the icon to half size while moving it to (0, 38), fades it out, and deactivates it.
 */
using UnityEngine;
using System.Collections;

public class HeartEffect : GoItem
{
    GameObject icon;

    tk2dSprite spriteTk2d;
    UISprite spriteUI;
    
    tk2dTextMesh textMesh;
    UILabel text;

    void Awake()
    {
        icon = this.FirstDescendant("Icon");
        
        textMesh = this.FirstDescendantComponent<tk2dTextMesh>("Text");
        text = this.FirstDescendantComponent<UILabel>("Text");

        spriteTk2d = icon.GetComponent<tk2dSprite>();
        spriteUI = icon.GetComponent<UISprite>();
    }

    void SetAlpha(float alpha)
    {
        if(spriteTk2d != null)
        {
            spriteTk2d.color = new Color(1f, 1f, 1f, alpha);
        }

        if(spriteUI != null)
        {
            spriteUI.color = new Color(1f, 1f, 1f, alpha);
        }
    }

    void SetTextAlpha(float alpha)
    {
        if(textMesh != null)
        {
            textMesh.color = new Color(1f, 1f, 1f, alpha);
        }

        if(text != null)
        {
            text.color = new Color(1f, 1f, 1f, alpha);
        }
    }

    public IEnumerator BlinkText()
    {
        yield return new WaitForSeconds(0.05f);

        // fade in
        float duration = 0.25f;
        // Clamping deltaTimes to duration makes the last step land on process 1, so each fade ends
        // exactly at its target alpha before the loop condition fails.
        for(float deltaTimes = 0f; deltaTimes < duration;)
        {
            deltaTimes += Time.deltaTime;
            deltaTimes = Mathf.Min(deltaTimes, duration);
            var process = deltaTimes / duration;
            var ease = Ease.easeOutQuad(0f, 1f, process);

            SetTextAlpha(ease);

            yield return new WaitForEndOfFrame();
        }
    
        yield return new WaitForSeconds(0.15f);

        // fade out
        for(float deltaTimes = 0f; deltaTimes < duration;)
        {
            deltaTimes += Time.deltaTime;
            deltaTimes = Mathf.Min(deltaTimes, duration);
            var process = deltaTimes / duration;
            var ease = Ease.easeOutQuad(1f, 0f, process);

            SetTextAlpha(ease);

            yield return new WaitForEndOfFrame();
        }
    }

    public IEnumerator Display()
    {
        float duration;
        float deltaTimes;

        duration = 0.5f;

        for(deltaTimes = 0; deltaTimes < duration;)
        {
            deltaTimes += Time.deltaTime;
            deltaTimes = Mathf.Min(deltaTimes, duration);
            float process = deltaTimes / duration;

            var position = Vector3.zero;
            // process * 1 spans one sine period, so x sways to +10 at a quarter, -10 at three
            // quarters, and back to 0.
            position.x = SinWave(process * 1, 10);
            position.y = Ease.easeInQuad(0, 1, process) * 64; 

            icon.transform.localPosition = position;
            // Scale grows linearly from 1 at the start to 1.5 at the end.
            icon.transform.localScale = Vector3.one + Vector3.one * process * 0.5f;

            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(0.1f);

        StartCoroutine(BlinkText());

        duration = 0.25f;
        var from = icon.transform.localScale;
        // The pop scales from the current size, so 1.5 becomes 2.25.
        var to = from * 1.5f;
        for(deltaTimes = 0; deltaTimes < duration;)
        {
            deltaTimes += Time.deltaTime;
            deltaTimes = Mathf.Min(deltaTimes, duration);
            float process = deltaTimes / duration;
            float ease = Ease.easeInQuad(0, 1, process);

            icon.transform.localScale = Vector3.Lerp(from, to, ease);

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(0.2f);

        duration = 0.2f;
        deltaTimes = 0;

        // The move starts from wherever the float left the icon, about (0, 64).
        Vector3 fromPosition = icon.transform.localPosition;
        Vector3 toPosition = new Vector3(0, 38, 0);

        from = icon.transform.localScale;
        to = Vector3.one * 0.5f;
        for(deltaTimes = 0; deltaTimes < duration;)
        {
            deltaTimes += Time.deltaTime;
            deltaTimes = Mathf.Min(deltaTimes, duration);
            float process = deltaTimes / duration;
            float ease = Ease.easeOutQuad(0, 1, process);

            icon.transform.localScale = Vector3.Lerp(from, to, ease);

            icon.transform.localPosition = Vector3.Lerp(fromPosition, toPosition, ease);
            // The icon's alpha falls from 1 to 0 along the same ease as its scale and position.
            SetAlpha(1f - ease);

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds (0.1f);
        icon.SetActive(false);
        // Display ends roughly 1.25 s after starting BlinkText, which needs about 0.7 s, so the
        // text fade finishes before Display returns.
        yield return new WaitForSeconds(0.5f);
    }

    float SinWave(float process, float amplitude)
    {
        float w = Mathf.Sin(2 * Mathf.PI * process);
        return w * amplitude;
    }
}
