using UnityEngine;

/// <summary>
/// Builds the blank objects that the scenes and prefabs are made of, as Unity deserializes them: a
/// named object under its parent at a local position, with the components the game looks up. No art:
/// sprites carry a name only where the game itself sets one.
/// </summary>
static class Build
{
	/// <summary>
	/// A new object named name under parent (none: a root) at local (x, y).
	/// </summary>
	public static GameObject Node(string name, GameObject parent, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
		}
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	/// <summary>
	/// Deactivates go (the game activates it later) and returns it.
	/// </summary>
	public static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	public static T Add<T>(GameObject parent, string name, float x = 0f, float y = 0f) where T : Component
	{
		return Node(name, parent, x, y).AddComponent<T>();
	}

	public static UILabel Label(GameObject parent, string name, float x = 0f, float y = 0f)
	{
		return Add<UILabel>(parent, name, x, y);
	}

	public static UISprite Sprite(GameObject parent, string name, float x = 0f, float y = 0f)
	{
		return Add<UISprite>(parent, name, x, y);
	}

	public static tk2dSprite Tk2dSprite(GameObject parent, string name, float x = 0f, float y = 0f)
	{
		return Add<tk2dSprite>(parent, name, x, y);
	}

	public static tk2dTextMesh TextMesh(GameObject parent, string name, float x = 0f, float y = 0f)
	{
		return Add<tk2dTextMesh>(parent, name, x, y);
	}

	/// <summary>
	/// An NGUI button (sprite + UIButton) whose click calls target's method of that name.
	/// </summary>
	public static UIButton Button(GameObject parent, string name, float x, float y, MonoBehaviour target, string method)
	{
		GameObject go = Node(name, parent, x, y);
		go.AddComponent<UISprite>();
		UIButton button = go.AddComponent<UIButton>();
		Wire(button, target, method);
		return button;
	}

	/// <summary>
	/// Adds target.method to the button's onClick list, as the inspector's Notify field does.
	/// </summary>
	public static void Wire(UIButton button, MonoBehaviour target, string method)
	{
		button.onClick.Add(new EventDelegate(target, method));
	}

	/// <summary>
	/// A slide-in part (ResultItemInner) named name under item; background ones carry a sprite.
	/// </summary>
	public static GameObject Inner(GameObject item, string name, bool withSprite)
	{
		GameObject go = Node(name, item);
		go.AddComponent<ResultItemInner>();
		if (withSprite)
		{
			go.AddComponent<UISprite>();
		}
		return go;
	}

	/// <summary>
	/// The scene's main camera: orthographic, 512 units high, at z -10 where PlayCamera rests it.
	/// </summary>
	public static GameObject MainCamera()
	{
		GameObject go = new GameObject("Main Camera");
		go.transform.localPosition = new Vector3(0f, 0f, -10f);
		Camera camera = go.AddComponent<Camera>();
		camera.orthographicSize = 256f;
		go.AddComponent<PlayCamera>();
		return go;
	}

	/// <summary>
	/// A box collider of the given size, centred on the object.
	/// </summary>
	public static BoxCollider Collider(GameObject go, float width, float height)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = Vector3.zero;
		box.size = new Vector3(width, height, 10f);
		return box;
	}
}
