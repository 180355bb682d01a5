// Stand-in for the Unity engine (UnityEngine.Camera): renders nothing; turns a screen point into a
// ray through a 60 degree vertical field of view.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main
		{
			get { return Engine.CAMERAS.Find(c => c.isActiveAndEnabled); }
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float x = (position.x / Screen.width * 2 - 1) * h * Screen.width / Screen.height;
			float y = (position.y / Screen.height * 2 - 1) * h;
			Transform t = transform;
			Vector3 up = Vector3.Cross(t.forward, t.right);
			return new Ray(t.position, (t.forward + t.right * x + up * y).normalized);
		}
	}
}
