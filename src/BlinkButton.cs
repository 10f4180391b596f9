/*
 * Alternates a UI button between two sprite names every 0.25 s while blinking, setting both the
 * button's normal sprite and the UISprite so they stay in step. StartBlink is ignored while a
 * blink is already running, and StopBlink restores the off sprite.
 */
using UnityEngine;

public class BlinkButton : MonoBehaviour
{
    string blinkOffSprite;
    string blinkOnSprite;
    float deltaTimes;
    int phase;
    bool doingBlink;
    float duration = 0.25f;

    UIButton button;
    UISprite sprite;

    void Awake()
    {
        button = GetComponent<UIButton>();
        sprite = GetComponent<UISprite>();
    }

    public void StartBlink(string blinkOffSprite, string blinkOnSprite)
    {
        if(doingBlink) return;

        this.blinkOnSprite = blinkOnSprite;
        this.blinkOffSprite = blinkOffSprite;
        doingBlink = true;
        deltaTimes = 0;
        phase = 0;
    }

    public void StopBlink()
    {
        if(!doingBlink) return;

        UpdateSprite(blinkOffSprite);
        doingBlink = false;
        deltaTimes = 0;
        phase = 0;
    }

    void Update()
    {
        if(!doingBlink)
            return;

        deltaTimes += Time.deltaTime;

        if(deltaTimes > duration)
        {
            deltaTimes = 0;
            phase++;
            // Odd phases show the on sprite, so the first switch, just over 0.25 s after
            // StartBlink, turns it on.
            if(phase % 2 == 1)
            {
                UpdateSprite(blinkOnSprite);
            }
            else
            {
                UpdateSprite(blinkOffSprite);
            }
        }
    }

    void UpdateSprite(string name)
    {
        button.normalSprite = name;
        sprite.spriteName = name;
    }
}
