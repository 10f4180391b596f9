/*
 * Each frame, fits this camera's viewport to the screen rectangle spanned by two world-space
 * markers as seen by a source camera, which defaults to the main camera, and scales its
 * orthographic size by that rectangle's height.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;
    private Camera mCam;

    void Start()
    {
        mCam = camera;
        if (sourceCamera == null)
        {
            sourceCamera = Camera.main;
        }
    }

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 p0 = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 p1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Normalised rect with its origin at the bottom-right marker's screen y; e.g. on a
            // 1000-pixel-high screen, markers at y 800 and 300 give y 0.3 and height 0.5.
            Rect rect = new Rect(p0.x / Screen.width, p1.y / Screen.height, (p1.x - p0.x) / Screen.width, (p0.y - p1.y) / Screen.height);

            // With fullSize 1 and height 0.5, the size becomes 0.5.
            float s = fullSize * rect.height;

            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != s) mCam.orthographicSize = s;
        }
    }
}
