// Stand-in for the Unity engine (UnityEngine.Time): a fixed frame of 1/60 s times timeScale.
namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;

		public static float deltaTime { get { return Engine.FRAME_TIME * timeScale; } }

		public static float time { get; private set; }

		public static float realtimeSinceStartup { get; private set; }

		public static int frameCount { get; private set; }

		internal static void advance()
		{
			frameCount++;
			time += deltaTime;
			realtimeSinceStartup += Engine.FRAME_TIME;
		}
	}
}
