// Stand-in for the Unity engine (UnityEngine.Renderer): draws nothing; keeps its own material.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material myMaterial;

		public bool enabled = true;

		public Material material
		{
			get { return myMaterial ?? (myMaterial = new Material()); }
			set { myMaterial = value; }
		}
	}
}
