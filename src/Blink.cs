/*
 * Replays its tk2d animation and returns itself to the pool 0.7 seconds later.
 */
using UnityEngine;

public class Blink : GoItem
{
    public void Display()
    {
        tk2dSpriteAnimator animator = GetComponent<tk2dSpriteAnimator>();
        
        animator.Stop();
        animator.Play();

        Return(0.7f);
    }
}
