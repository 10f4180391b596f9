// Stand-in for UnityEngine.Input (the Unity engine is not available here): keys, buttons and the touch are set by the host
// (Engine.SetKey, SetButton, SetMouseButton); presses and releases are the changes from one frame to the next.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		Space = 32,
		LeftControl = 306,
		Mouse0 = 323,
	}

	public class Input
	{
		static readonly HashSet<string> held = new HashSet<string>();
		static readonly HashSet<string> heldLastFrame = new HashSet<string>();
		static readonly HashSet<string> heldThisFrame = new HashSet<string>();

		internal static void Set(string id, bool down)
		{
			if (down) held.Add(id); else held.Remove(id);
		}

		internal static void BeginFrame()
		{
			heldLastFrame.Clear();
			heldLastFrame.UnionWith(heldThisFrame);
			heldThisFrame.Clear();
			heldThisFrame.UnionWith(held);
		}

		static bool Held(string id) { return heldThisFrame.Contains(id); }
		static bool Down(string id) { return heldThisFrame.Contains(id) && !heldLastFrame.Contains(id); }
		static bool Up(string id) { return !heldThisFrame.Contains(id) && heldLastFrame.Contains(id); }

		public static bool GetKey(KeyCode key) { return Held("key:" + key); }
		public static bool GetKeyDown(KeyCode key) { return Down("key:" + key); }
		public static bool GetKeyUp(KeyCode key) { return Up("key:" + key); }
		public static bool GetButton(string buttonName) { return Held("button:" + buttonName); }
		public static bool GetMouseButton(int button) { return Held("mouse:" + button); }
		public static bool GetMouseButtonDown(int button) { return Down("mouse:" + button); }
	}
}
