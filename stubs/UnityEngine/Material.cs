// Stand-in for the Unity engine (UnityEngine.Material): a colour and a shader, white and "Diffuse"
// at first.
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;

		public Shader shader = Shader.Find("Diffuse");
	}
}
