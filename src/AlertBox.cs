/*
 * A modal alert that a caller runs as a coroutine. Show writes the message, enables only the
 * footer button group for the alert type, then yields every frame until a button handler records a
 * result and clears doingShow. It then copies the result into the optional out object and destroys
 * its own GameObject. Enabling and disabling the component shows and hides the shared black
 * backdrop, and a click on that backdrop or the Android back key both count as Cancel.
 */
using Model;
using System.Collections;
using UnityEngine;

public class AlertBoxOutResult : OutResult<AlertBoxResult>
{
}

public class AlertBox : MonoBehaviour, BlackPanelObserver
{
    bool doingShow;
    AlertBoxResult result;

    public IEnumerator Show(string message, AlertBoxType type, AlertBoxOutResult result)
    {
        this.FirstDescendantComponent<UILabel>("Message").text = message;

        SetFooter(type);

        this.doingShow = true;

        while (this.doingShow)
        {
            yield return new WaitForEndOfFrame();
        }

        // A null out object means the caller ignores which button was pressed.
        if (result != null)
        {
            result.value = this.result;
        }

        Destroy(gameObject);
    }

    void SetFooter(AlertBoxType type)
    {
        GameObject footer = this.FirstDescendant("Footer");
        foreach (Transform transform in footer.transform)
        {
            // Only the child whose name equals type.ToString() stays active; if no child matches,
            // the footer shows no buttons.
            transform.gameObject.SetActive(transform.gameObject.name == type.ToString());
        }
    }

    public void OnClickOk()
    {
        Service.sound.PlayEffect("button");
        result = AlertBoxResult.Ok;
        doingShow = false;
    }

    public void OnClickYes()
    {
        Service.sound.PlayEffect("button");
        result = AlertBoxResult.Yes;
        doingShow = false;
    }

    public void OnClickNo()
    {
        Service.sound.PlayEffect("button");
        result = AlertBoxResult.No;
        doingShow = false;
    }

    public void OnClickCancel()
    {
        Service.sound.PlayEffect("button");
        result = AlertBoxResult.Cancel;
        doingShow = false;
    }

    void OnEnable()
    { 
        Service.sceneController.ShowBlackPanel(this);
    }

    void OnDisable()
    { 
        Service.sceneController.HideBlackPanel();
    }

    public void OnAndroidBack()
    {
        OnClickCancel();
    }

    public UIPanel QueryBlackTargetPanel()
    {
        return GetComponent<UIPanel>();
    }

    public float QeuryBlackPanelAlpha()
    {
        return 0.6f;
    }

    public void OnClickBlackPanel()
    {
        OnClickCancel();
    }
}
