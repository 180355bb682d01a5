// Stand-in for the Unity engine (UnityEngine.AnimationState): a clip's wrap mode, speed and time.
namespace UnityEngine
{
	public class AnimationState : TrackedReference
	{
		public string name;
		public WrapMode wrapMode;
		public float speed = 1;
		public float time;
	}
}
