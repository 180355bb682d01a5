// Stand-in for the Unity engine (UnityEngine.AudioClip): a named blank clip.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
