// Stand-in for small UnityEngine types (the Unity engine is not available here): Screen, Debug, Texture2D, colliders and
// the component attributes.
using System;

namespace UnityEngine
{
	public sealed class Screen
	{
		public static int width { get { return 1136; } }
		public static int height { get { return 640; } }
	}

	public class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.Error.WriteLine("warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("error: " + message);
		}
	}

	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	/// <summary>
	/// A box in world space around the object's position, its size scaled by the object's scale.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent)
		{
		}
	}

	public sealed class ExecuteInEditMode : Attribute
	{
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
