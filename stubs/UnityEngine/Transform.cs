// Stand-in for UnityEngine.Transform (the Unity engine is not available here). A 2D game: only the rotation about z enters
// world positions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 eulerAngles;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>
		/// Read back in 0..360 as Unity does; the angles are kept as set.
		/// </summary>
		public Vector3 localEulerAngles
		{
			get { return new Vector3(Wrap(eulerAngles.x), Wrap(eulerAngles.y), Wrap(eulerAngles.z)); }
			set { eulerAngles = value; }
		}

		static float Wrap(float angle)
		{
			angle %= 360f;
			return angle < 0f ? angle + 360f : angle;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			eulerAngles += new Vector3(xAngle, yAngle, zAngle);
		}

		float worldAngle
		{
			get { return eulerAngles.z + (ReferenceEquals(parentTransform, null) ? 0f : parentTransform.worldAngle); }
		}

		public Vector3 lossyScale
		{
			get
			{
				if (ReferenceEquals(parentTransform, null)) return localScale;
				Vector3 p = parentTransform.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}

		public Vector3 position
		{
			get
			{
				if (ReferenceEquals(parentTransform, null)) return localPosition;
				return parentTransform.TransformPoint(localPosition);
			}
			set
			{
				localPosition = ReferenceEquals(parentTransform, null) ? value : parentTransform.InverseTransformPoint(value);
			}
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 s = lossyScale;
			Vector3 scaled = new Vector3(point.x * s.x, point.y * s.y, point.z * s.z);
			float rad = worldAngle * Mathf.Deg2Rad;
			float cos = Mathf.Cos(rad);
			float sin = Mathf.Sin(rad);
			Vector3 rotated = new Vector3(cos * scaled.x - sin * scaled.y, sin * scaled.x + cos * scaled.y, scaled.z);
			return position + rotated;
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 d = point - position;
			float rad = -worldAngle * Mathf.Deg2Rad;
			float cos = Mathf.Cos(rad);
			float sin = Mathf.Sin(rad);
			Vector3 rotated = new Vector3(cos * d.x - sin * d.y, sin * d.x + cos * d.y, d.z);
			Vector3 s = lossyScale;
			return new Vector3(Divide(rotated.x, s.x), Divide(rotated.y, s.y), Divide(rotated.z, s.z));
		}

		static float Divide(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		/// <summary>
		/// Setting the parent keeps the world position and scale, as in Unity 4.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (ReferenceEquals(newParent, parentTransform)) return;
			Vector3 world = position;
			Vector3 worldScale = lossyScale;
			float angle = worldAngle;
			if (!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (!ReferenceEquals(newParent, null)) newParent.children.Add(this);
			if (worldPositionStays)
			{
				Vector3 p = ReferenceEquals(newParent, null) ? Vector3.one : newParent.lossyScale;
				localScale = new Vector3(Divide(worldScale.x, p.x), Divide(worldScale.y, p.y), Divide(worldScale.z, p.z));
				eulerAngles.z += angle - worldAngle;
				position = world;
			}
			Engine.Refresh(gameObject);
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			// An index out of range throws List's ArgumentOutOfRangeException here, where Unity
			// throws a UnityException.
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			// Enumerates a copy of the children, so a child detached during a foreach is still
			// visited and none is skipped; Unity's enumerator walks the live child list by index.
			return children.ToArray().GetEnumerator();
		}
	}
}
