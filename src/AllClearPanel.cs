/*
 * Slides the panel left at the play speed until its x reaches zero, then parks it at (0, -256) and
 * runs a one-shot sequence. The sequence plays the "Scenario" DeffRoot, flashes the camera 1.7 s
 * later, and a second after that sprays pooled coin effects from the panel. The doingPlay flag
 * stops Update once the sequence has begun, so it starts only once.
 */
using UnityEngine;
using System.Collections;

public class AllClearPanel : MonoBehaviour
{
    bool doingPlay;

    void Update()
    {
        if(doingPlay) return;

        transform.localPosition -= new Vector3(Time.deltaTime * Service.play.speed, 0f, 0f);

        if(transform.localPosition.x <= 0f)
        {
            doingPlay = true;
            transform.localPosition = new Vector3(0f, -256f, 0f);
            StartCoroutine(Play());
        }
    }

    IEnumerator Play()
    {
        DeffRoot root = this.FirstDescendantComponent<DeffRoot>("Scenario");
        root.Play();

        yield return new WaitForSeconds(1.7f);

        StartCoroutine(CameraFade.instance.Flash(0.5f));

        yield return new WaitForSeconds(1f);
        StartCoroutine(ShowDropCoinEffect());
    }

    IEnumerator ShowDropCoinEffect()
    {
        string path = "Prefabs/Etc/DropCoin";

        Vector3 staring = new Vector3(0f, 256f, 0f);
        
        Service.sound.PlayEffect("star");
        
        // An instant burst of 15 coins comes first, then 40 more spaced 0.05 s apart, about two
        // seconds in all, each with a star sound.
        for(int count = 0; count < 15; count++)
        {
            DropCoinEffect item = Service.goPooler.Get<DropCoinEffect>(path, gameObject);
            item.transform.localPosition = staring + RandomPosition(20f);
            item.transform.localScale = Vector3.one * 2f;
        }

        for(int count = 0; count < 40; count++)
        {
            DropCoinEffect item = Service.goPooler.Get<DropCoinEffect>(path, gameObject);
            item.transform.localPosition = staring + RandomPosition(20f);
            item.transform.localScale = Vector3.one * 2f;

            Service.sound.PlayEffect("star");

            yield return new WaitForSeconds(0.05f);
        }
    }

    Vector3 RandomPosition(float range)
    {
        Vector3 result = new Vector3(0, range, 0);
        // The int overload of Random.Range excludes its maximum, so the angle is -180 to 179
        // degrees, placing the point on a circle of radius range.
        result = result.RotateZ(Mathf.Deg2Rad * UnityEngine.Random.Range(-180, 180));
        return result;
    }
}
