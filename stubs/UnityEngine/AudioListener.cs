// Stand-in for the Unity engine (UnityEngine.AudioListener): enabled or not, nothing else.
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
	}
}
