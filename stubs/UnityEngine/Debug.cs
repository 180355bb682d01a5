// Stand-in for the Unity engine (UnityEngine.Debug): Log prints the message.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.print(message == null ? "Null" : message.ToString());
		}
	}
}
