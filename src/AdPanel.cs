/*
 * Shows an ad panel and lets a coroutine wait until the close handler hides it; two other handlers
 * open store links whose addresses come from the string bundle.
 */
using System.Collections;
using UnityEngine;

public class AdPanel : MovingPanel
{
    bool isShown;

    public IEnumerator ShowAndWaitClosing()
    {
        Show();

        // Set after Show so the loop below keeps yielding until OnClickClose clears it.
        isShown = true;

        while (isShown)
        {
            yield return new WaitForEndOfFrame();
        }
    }

    public void OnClickClose()
    {
        isShown = false;
        Hide();
    }

    public void OnClickAppStore()
    {
        string url = Service.stringBundle.Get("common.appstore.url");
        Application.OpenURL(url);
    }

    public void OnClickGooglePlay()
    {
        string url = Service.stringBundle.Get("common.google.play.url");
        Application.OpenURL(url);
    }
}
