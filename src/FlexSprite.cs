/*
 * Stretches the UISprite, if present, to the screen width scaled to a 512-unit-high view, rounded
 * up.
 */
using UnityEngine;

public class FlexSprite : MonoBehaviour
{
    void Start()
    {
        float screenHeight = 512f;
        float width = Screen.width * (screenHeight / Screen.height);

        var sprite = GetComponent<UISprite>();
        if(sprite != null)
        {
            sprite.width = Mathf.CeilToInt(width);
        }
    }
}
