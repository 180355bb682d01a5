// Stand-in for the Unity engine (UnityEngine.Input): the mouse and the accelerometer, set by the
// player; mousePosition has its origin at the bottom left, as in Unity.
namespace UnityEngine
{
	public static class Input
	{
		static bool PRESSED;
		static bool WAS_PRESSED;
		static bool DOWN;
		static bool UP;

		public static Vector3 mousePosition { get; private set; }

		public static Vector3 acceleration { get; private set; } = new Vector3(0, -1, 0);

		public static bool GetMouseButtonDown(int button) { return button == 0 && DOWN; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && UP; }

		public static bool GetMouseButton(int button) { return button == 0 && PRESSED; }

		/// <summary>
		/// Puts the finger at a point (Unity's screen coordinates) and presses or lifts it; the
		/// change shows in the next frame.
		/// </summary>
		public static void setMouse(float x, float y, bool pressed)
		{
			mousePosition = new Vector3(x, y, 0);
			PRESSED = pressed;
		}

		public static void setAcceleration(Vector3 value)
		{
			acceleration = value;
		}

		internal static void beginFrame()
		{
			DOWN = PRESSED && !WAS_PRESSED;
			UP = !PRESSED && WAS_PRESSED;
			WAS_PRESSED = PRESSED;
		}
	}
}
