// Stand-in for the Unity engine (UnityEngine.Object): a destroyed object compares equal to null and
// is false as a bool, as in Unity.
namespace UnityEngine
{
	public class Object
	{
		internal bool myDestroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.myDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(b, null))
			{
				return !a;
			}
			if (ReferenceEquals(a, null))
			{
				return !b;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static Object Instantiate(Object original)
		{
			return Engine.instantiate((GameObject)original);
		}

		public static void Destroy(Object o)
		{
			GameObject g = o as GameObject;
			if (g != null)
			{
				Engine.destroy(g);
			}
		}

		public static void DestroyObject(Object o)
		{
			Destroy(o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			((GameObject)o).transform.root.gameObject.myKeep = true;
		}
	}
}
