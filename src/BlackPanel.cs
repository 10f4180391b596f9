/*
 * Dims the screen behind a stack of observers with a single black panel that fades in and out.
 * Each push or pop re-parents the panel visually by placing it just below the top observer's
 * target panel and adopting that observer's alpha. Only the first push starts a fade-in and only
 * the last pop starts a fade-out. Update drives the fade and forwards Escape presses and clicks to
 * whichever observer is on top.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class BlackPanel : MonoBehaviour {
    private UIPanel panel;
    private UISprite background;
    /// <summary>
    /// The top of the stack decides the panel's depth, tint alpha and who receives back-key and
    /// click events.
    /// </summary>
    private Stack<BlackPanelObserver> observers = new Stack<BlackPanelObserver>();
    private bool doingShow = false;
    private bool doingHide = false;
    private float fromAlpha = 0f;
    private float toAlpha = 0f;
    private float duration = 1.0f;
    private float deltaTimes = 0f;

    void Awake() {
        panel = GetComponent<UIPanel>();
        background = GetComponentInChildren<UISprite>();
    }

    public void PushObserver(BlackPanelObserver ob) {
        if (!observers.Contains(ob)) {
            observers.Push(ob);
            // Sits five depth units under the observer's panel, e.g. a target at depth 20 puts the
            // black panel at 15, so it covers everything behind that panel only.
            panel.depth = ob.QueryBlackTargetPanel().depth - 5;
            background.color = new Color(0f, 0f, 0f, ob.QeuryBlackPanelAlpha());
        }

        // Activation and the tk2d call still run for an observer already in the stack, even though
        // it is not pushed again.
        if (!gameObject.activeSelf) {
            gameObject.SetActive(true);
        }

        // Starting from the current alpha lets a fade-out still in progress turn into a fade-in
        // without a jump.
        if (observers.Count == 1) {
            doingShow = true;
            doingHide = false;
            fromAlpha = panel.alpha;
            toAlpha = 1f;
            duration = 0.2f;
            deltaTimes = 0f;
        }

        Service.sceneController.ShowTk2dBlackPanel(true);
    }

    public void PopObserver() {
        if (observers.Count == 0) {
            return;
        }

        observers.Pop();

        // With observers left, the panel only moves under the new top and changes tint; the
        // fade-out happens only once the stack is empty.
        if (observers.Count > 0) {
            var ob = observers.Peek();
            panel.depth = ob.QueryBlackTargetPanel().depth - 5;
            background.color = new Color(0f, 0f, 0f, ob.QeuryBlackPanelAlpha());
        } else {
            doingShow = false;
            doingHide = true;
            fromAlpha = panel.alpha;
            toAlpha = 0f;
            duration = 0.2f;
            deltaTimes = 0f;
            Service.sceneController.ShowTk2dBlackPanel(false);
        }
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape) && Service.sceneController.CanUseEsc()) {
            if (observers.Count > 0) {
                observers.Peek().OnAndroidBack();
            }
        }

        if (doingShow || doingHide) {
            deltaTimes += Time.deltaTime;
            var t = deltaTimes / duration;
            t = Mathf.Min(1f, t);
            t = Ease.easeOutQuad(0f, 1f, t);
            panel.alpha = Mathf.Lerp(fromAlpha, toAlpha, t);

            // Completion is tested on the eased value; the object is deactivated only after a
            // fade-out.
            if (t >= 1f) {
                if (doingHide) {
                    gameObject.SetActive(false);
                }
                doingShow = false;
                doingHide = false;
            }
        }
    }

    public void OnClickClose() {
        if (observers.Count == 0) {
            return;
        }

        observers.Peek().OnClickBlackPanel();
    }
}
