using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of the three scene controllers. The controller of the loaded scene registers itself as
/// Service.sceneController and owns the scene's modal stack, black panels and alert boxes.
/// </summary>
public abstract class SceneControllerBase : MonoBehaviour, SceneController
{
	private bool useMediaButton = true;
	private bool loadingLevel = false;
	private List<string> modals = new List<string>();
	private int tk2dBlackPanelCount = 0;
	private GameObject tk2dBlackPanel;
	private BlackPanel blackPanel;

	/// <summary>
	/// useMediaButton allows the Escape (Android back) key in this scene; regSoundBGM starts the
	/// background music unless it is already playing.
	/// </summary>
	protected void InitController(bool useMediaButton = true, bool regSoundBGM = false)
	{
		Service.sceneController = this;
		this.useMediaButton = useMediaButton;

		tk2dBlackPanel = this.FirstDescendant("Tk2dBlackPanel");
		UpdateTk2dBlackPanel();

		if (regSoundBGM && !Service.sound.isBgmPlaying)
		{
			Service.sound.PlayBGM();
		}
	}

	/// <summary>
	/// Fades the screen out, then loads the scene. Escape is refused from the start of the fade.
	/// </summary>
	public IEnumerator LoadLevel(Scene scene)
	{
		loadingLevel = true;
		yield return StartCoroutine(CameraFade.instance.FadeOut());
		Application.LoadLevel((int)scene);
	}

	public void PushModal(string name)
	{
		modals.Add(name);
	}

	public void PopModal()
	{
		if (modals.Count == 0)
		{
			return;
		}
		modals.RemoveAt(modals.Count - 1);
	}

	public string TopModal()
	{
		return (modals.Count > 0) ? modals[modals.Count - 1] : "";
	}

	public int CountModal()
	{
		return modals.Count;
	}

	public bool CanUseEsc()
	{
		return useMediaButton && !loadingLevel;
	}

	/// <summary>
	/// Shows and hides are counted; the tk2d black panel stays active while shows outnumber hides.
	/// Extra hides do not take the count below zero.
	/// </summary>
	public void ShowTk2dBlackPanel(bool show)
	{
		if (show)
		{
			tk2dBlackPanelCount++;
		}
		else
		{
			tk2dBlackPanelCount = Mathf.Max(0, tk2dBlackPanelCount - 1);
		}
		UpdateTk2dBlackPanel();
	}

	void UpdateTk2dBlackPanel()
	{
		// The scene may have no tk2d black panel.
		if (tk2dBlackPanel == null)
		{
			return;
		}
		bool active = tk2dBlackPanelCount > 0;
		if (tk2dBlackPanel.activeSelf != active)
		{
			tk2dBlackPanel.SetActive(active);
		}
	}

	/// <summary>
	/// The NGUI black panel is made on first use, under this controller, and kept for the scene.
	/// </summary>
	public void ShowBlackPanel(BlackPanelObserver ob)
	{
		if (blackPanel == null)
		{
			GameObject go = Object.Instantiate(Resources.Load<GameObject>("Prefabs/UI/Common/BlackPanel")) as GameObject;
			go.transform.SetParent(transform, false);
			blackPanel = go.GetComponent<BlackPanel>();
		}
		blackPanel.PushObserver(ob);
	}

	public void HideBlackPanel()
	{
		if (blackPanel != null)
		{
			blackPanel.PopObserver();
		}
	}

	public bool HasBlackPanel()
	{
		return blackPanel != null && blackPanel.gameObject.activeSelf;
	}

	/// <summary>
	/// Shows a new alert box under this controller and waits until it is answered; the box writes
	/// the answer into result and destroys itself.
	/// </summary>
	public IEnumerator ShowAlertBox(string message, AlertBoxType type = AlertBoxType.Ok, AlertBoxOutResult result = null)
	{
		GameObject go = Object.Instantiate(Resources.Load<GameObject>("Prefabs/UI/Common/AlertBox")) as GameObject;
		go.transform.SetParent(transform, false);
		AlertBox box = go.GetComponent<AlertBox>();
		yield return StartCoroutine(box.Show(message, type, result));
	}

	public IEnumerator ShowAlertBoxKey(string key, AlertBoxType type = AlertBoxType.Ok, AlertBoxOutResult result = null)
	{
		return ShowAlertBox(Service.stringBundle.Get(key), type, result);
	}
}
