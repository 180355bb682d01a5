// Stand-in for the Unity engine (UnityEngine.Screen): a 640x960 phone screen.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 640; } }

		public static int height { get { return 960; } }
	}
}
