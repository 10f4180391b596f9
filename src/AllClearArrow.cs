/*
 * Scrolls the object upward at 128 units per second and snaps it back to the origin once its y
 * passes 512.
 */
using UnityEngine;

public class AllClearArrow : MonoBehaviour
{
    void Update()
    {
        transform.localPosition += new Vector3(0f, Time.deltaTime * 128f, 0f);

        if(transform.localPosition.y > 512)
        {
            transform.localPosition = Vector3.zero;
        }
    }
}
