using UnityEngine;

/// <summary>
/// Helpers every MonoBehaviour calls through `this`: lookups by name under its transform, UI prefab
/// instantiation, touch state and a picture of the screen.
/// </summary>
public static class GameObjectExtensions
{
	/// <summary>
	/// Depth-first, pre-order search of the descendants (not self), inactive ones included; null
	/// when no descendant has that name.
	/// </summary>
	public static GameObject FirstDescendant(this MonoBehaviour self, string name)
	{
		Transform found = FindDescendant(self.transform, name, null);
		return (found != null) ? found.gameObject : null;
	}

	/// <summary>
	/// The T of the first descendant named name that has one; descendants of that name without a T
	/// are skipped.
	/// </summary>
	public static T FirstDescendantComponent<T>(this MonoBehaviour self, string name) where T : Component
	{
		Transform found = FindDescendant(self.transform, name, typeof(T));
		return (found != null) ? found.GetComponent<T>() : null;
	}

	static Transform FindDescendant(Transform parent, string name, System.Type component)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (child.gameObject.name == name &&
				(component == null || child.gameObject.GetComponent(component) != null))
			{
				return child;
			}
			Transform found = FindDescendant(child, name, component);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// True while the screen is touched (mouse button 0 held).
	/// </summary>
	public static bool HasTouch(this MonoBehaviour self)
	{
		return Input.GetMouseButton(0);
	}

	/// <summary>
	/// True only in the frame the touch starts.
	/// </summary>
	public static bool HasOneTouch(this MonoBehaviour self)
	{
		return Input.GetMouseButtonDown(0);
	}

	/// <summary>
	/// Instantiates the prefab "Prefabs/UI/" + path under parent at local zero with scale one and
	/// returns its T.
	/// </summary>
	public static T InstantiateUI<T>(this MonoBehaviour self, string path, Transform parent) where T : Component
	{
		GameObject prefab = Resources.Load<GameObject>("Prefabs/UI/" + path);
		GameObject go = Object.Instantiate(prefab) as GameObject;
		go.transform.SetParent(parent, false);
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go.GetComponent<T>();
	}

	/// <summary>
	/// A picture of the screen. Nothing is rendered here, so it is a blank texture of the screen's
	/// size.
	/// </summary>
	public static Texture2D CamToTexture(this MonoBehaviour self)
	{
		return new Texture2D(Screen.width, Screen.height);
	}

	/// <summary>
	/// Destroys every child of self (at the end of the frame, as Object.Destroy does).
	/// </summary>
	public static void ClearChildren(this MonoBehaviour self)
	{
		foreach (Transform child in self.transform)
		{
			Object.Destroy(child.gameObject);
		}
	}
}
