// Stand-in for the Unity engine (UnityEngine.Behaviour): enabling a script runs its OnEnable, and
// disabling it its OnDisable.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool myEnabled = true;

		public bool enabled
		{
			get { return myEnabled; }
			set
			{
				bool before = isActiveAndEnabled;
				myEnabled = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b != null && b.myAwake && before != isActiveAndEnabled)
				{
					b.call(value ? "OnEnable" : "OnDisable");
				}
			}
		}

		public bool isActiveAndEnabled
		{
			get { return myEnabled && !myDestroyed && gameObject.activeInHierarchy; }
		}
	}
}
