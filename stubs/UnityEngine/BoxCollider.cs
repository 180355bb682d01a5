// Stand-in for the Unity engine (UnityEngine.BoxCollider): a box (centre, size) turned with its
// transform, taken as the world-aligned box around it.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void bounds(out Vector3 min, out Vector3 max)
		{
			Quaternion q = transform.rotation;
			Vector3 c = transform.position + q * center;
			Vector3 h = size / 2;
			Vector3 e = new Vector3(0, 0, 0);
			foreach (Vector3 axis in new Vector3[] { q * new Vector3(h.x, 0, 0), q * new Vector3(0, h.y, 0), q * new Vector3(0, 0, h.z) })
			{
				e = e + new Vector3(Mathf.Abs(axis.x), Mathf.Abs(axis.y), Mathf.Abs(axis.z));
			}
			min = c - e;
			max = c + e;
		}
	}
}
