// Stand-in for the Unity engine (UnityEngine.TrackedReference): compared with null like a Unity
// object.
namespace UnityEngine
{
	public class TrackedReference
	{
		public static bool operator ==(TrackedReference a, TrackedReference b)
		{
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(TrackedReference a, TrackedReference b)
		{
			return !ReferenceEquals(a, b);
		}
	}
}
