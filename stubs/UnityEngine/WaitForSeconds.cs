// Stand-in for the Unity engine (UnityEngine.WaitForSeconds): a wait in scaled game time.
namespace UnityEngine
{
	public class WaitForSeconds
	{
		internal float mySeconds;

		public WaitForSeconds(float seconds)
		{
			mySeconds = seconds;
		}
	}
}
