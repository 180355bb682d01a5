// Stand-in for the Unity engine (UnityEngine.Transform): position and rotation through a parent,
// children enumerated by foreach; scale is not kept.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal List<Transform> myChildren = new List<Transform>();
		Transform myParent;

		public Vector3 localPosition { get; set; }

		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Transform parent
		{
			get { return myParent; }
			// Unlike Unity, whose parent setter keeps the world pose, this stub keeps
			// localPosition and localRotation, so the world pose follows the new parent; the
			// setter is also internal.
			internal set
			{
				if (myParent != null)
				{
					myParent.myChildren.Remove(this);
				}
				myParent = value;
				if (value != null)
				{
					value.myChildren.Add(this);
				}
			}
		}

		public Transform root { get { return myParent == null ? this : myParent.root; } }

		public Vector3 position
		{
			get { return myParent == null ? localPosition : myParent.rotation * localPosition + myParent.position; }
			set { localPosition = myParent == null ? value : Quaternion.Inverse(myParent.rotation) * (value - myParent.position); }
		}

		public Quaternion rotation
		{
			get { return myParent == null ? localRotation : myParent.rotation * localRotation; }
			set { localRotation = myParent == null ? value : Quaternion.Inverse(myParent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }

		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}

		/// <summary>
		/// Turns about a world axis through the object's own position.
		/// </summary>
		public void RotateAround(Vector3 axis, float angle)
		{
			rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + (relativeTo == Space.World ? translation : rotation * translation);
		}

		public void LookAt(Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(myChildren).GetEnumerator();
		}
	}
}
