// Stand-in for the Unity engine (UnityEngine.Texture): no pixels, only a name and a size.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }

		public int height { get; protected set; }
	}
}
