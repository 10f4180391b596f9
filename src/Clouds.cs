/*
 * Scrolls left at 10 units per second and jumps right by 384 once x passes -384, looping a
 * repeating strip.
 */
using UnityEngine;

public class Clouds : MonoBehaviour
{
    float speed = 10f;
    float width = 768 * 0.5f;

    void Update()
    {
        transform.localPosition -= new Vector3(Time.deltaTime * speed, 0f, 0f);

        if(transform.localPosition.x < -width)
        {
            transform.localPosition += new Vector3(width, 0f, 0f);
        }
    }
}
