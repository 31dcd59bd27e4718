// Stand-in for Unity (UnityEngine), not Unity itself: Transform, a position, rotation and scale under a parent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform()
		{
		}

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = Vector3.one;

		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Transform parent { get; private set; }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 v3Position = position;
			Quaternion qRotation = rotation;
			if (parent != null)
			{
				parent.children.Remove(this);
			}
			parent = newParent;
			if (parent != null)
			{
				parent.children.Add(this);
			}
			if (worldPositionStays)
			{
				position = v3Position;
				rotation = qRotation;
			}
		}

		public Transform root
		{
			get { return parent == null ? this : parent.root; }
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set
			{
				if (parent == null)
				{
					localPosition = value;
					return;
				}
				Vector3 v3 = Quaternion.Inverse(parent.rotation) * (value - parent.position);
				Vector3 v3Scale = parent.lossyScale;
				localPosition = new Vector3(v3.x / v3Scale.x, v3.y / v3Scale.y, v3.z / v3Scale.z);
			}
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		// The box that a collider or renderer fills: the object's unit cube, scaled and turned, as a box along the world's axes.
		internal Bounds worldBox()
		{
			Vector3 v3Size = Vector3.zero;
			foreach (Vector3 v3Axis in new[] { new Vector3(lossyScale.x, 0, 0), new Vector3(0, lossyScale.y, 0), new Vector3(0, 0, lossyScale.z) })
			{
				Vector3 v3 = rotation * v3Axis;
				v3Size = v3Size + new Vector3(Math.Abs(v3.x), Math.Abs(v3.y), Math.Abs(v3.z));
			}
			return new Bounds(position, v3Size);
		}

		// Turns the forward axis to the target, keeping the up axis upward.
		public void LookAt(Transform target)
		{
			Vector3 v3 = target.position - position;
			float yaw = (float)(Math.Atan2(v3.x, v3.z) * 180 / Math.PI);
			float pitch = (float)(-Math.Atan2(v3.y, Math.Sqrt(v3.x * v3.x + v3.z * v3.z)) * 180 / Math.PI);
			rotation = Quaternion.Euler(pitch, yaw, 0);
		}

		// A direct child by name, inactive ones too.
		public Transform Find(string name)
		{
			return children.FirstOrDefault(c => c.name == name);
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}
}
