// Stand-in for the Unity engine (UnityEngine.Collider): what the physics stand-in needs of any
// collider, its world-space bounding box.
namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool isTrigger;

		internal abstract void bounds(out Vector3 min, out Vector3 max);

		internal bool overlaps(Collider other)
		{
			Vector3 a0, a1, b0, b1;
			bounds(out a0, out a1);
			other.bounds(out b0, out b1);
			return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
		}
	}
}
