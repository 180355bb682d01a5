// Stand-in for the Unity engine (UnityEngine.Random): int Range excludes its upper bound.
namespace UnityEngine
{
	public static class Random
	{
		public static System.Random GENERATOR = new System.Random();

		public static int Range(int min, int max) { return max <= min ? min : GENERATOR.Next(min, max); }
	}
}
