// Stand-in for the Unity engine (UnityEngine.RenderSettings): keeps the ambient light it is given.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static Color ambientLight;
	}
}
