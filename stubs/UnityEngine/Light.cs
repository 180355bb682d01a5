// Stand-in for the Unity engine (UnityEngine.Light): enabled or not, nothing else.
namespace UnityEngine
{
	public class Light : Behaviour
	{
	}
}
