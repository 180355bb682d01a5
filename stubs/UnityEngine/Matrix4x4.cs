// Stand-in for the Unity engine (UnityEngine.Matrix4x4): the game sets GUI.matrix to a translation
// only, so only the translation is kept.
namespace UnityEngine
{
	public struct Matrix4x4
	{
		public Vector3 myTranslation;

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Matrix4x4 m = new Matrix4x4();
			m.myTranslation = pos;
			return m;
		}
	}
}
