// Stand-in for UnityEngine.Camera (the Unity engine is not available here): no rendering, only what the game reads and sets.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Color backgroundColor { get; set; }
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize { get; set; } = 1f;

		/// <summary>
		/// The first enabled camera on an active object.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					if (!go.activeInHierarchy) continue;
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled) return camera;
				}
				return null;
			}
		}

		/// <summary>
		/// An orthographic view whose half height is orthographicSize world units, centred on the camera.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			float halfHeight = orthographicSize;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			return new Vector3((d.x / halfWidth + 1f) * 0.5f * Screen.width, (d.y / halfHeight + 1f) * 0.5f * Screen.height, d.z);
		}
	}
}
