/*
 * Pulls the object toward the bird once the bird has a magnet and is within range, easing from a
 * start point to the bird over half a second.
 */
using UnityEngine;

public class Iron : MonoBehaviour {
    public bool isMagnetEnabled {
        get;
        set;
    }

    private Bird bird;
    private bool isInMagnetField;
    private float magnetTimes;
    /// <summary>
    /// The squared radius is 1024 * 8 * 2 = 16384, so the pull starts within 128 units.
    /// </summary>
    private float sqrMagnetFieldLength = 1024 * 8 * 2;
    private float magnetEffetTime = 0.5f;
    private Vector3 magnetStarting = Vector3.zero;

    private void Awake() {
        bird = GameObject.Find("Bird").GetComponent<Bird>();
        isInMagnetField = false;
        isMagnetEnabled = true;
    }

    private void Update() {
        if (!isMagnetEnabled) { return; }

        if (bird.hasMagnet && !isInMagnetField) {
            Vector3 vec = bird.transform.position - transform.position;
            if (vec.sqrMagnitude < sqrMagnetFieldLength) {
                isInMagnetField = true;
                magnetStarting = transform.position;
            }                
        }

        if (isInMagnetField) {            
            magnetTimes += Time.deltaTime;
            // The start point scrolls left with the stage, so the pull does not drift back toward
            // where the object was captured.
            magnetStarting.x -= Service.play.speed * Time.deltaTime;
            // The ease on elapsed / 0.5 is clamped to 1, after which the object simply follows the
            // bird.
            float process = Ease.easeInExpo(0, 1, magnetTimes / magnetEffetTime);
            process = Mathf.Min(process, 1.0f);
            transform.position = Vector3.Lerp(magnetStarting, bird.transform.position, process); 
        }
    }
}
