// Stand-in for the Unity engine (UnityEngine.Physics): free bodies fall, trigger events are sent,
// and a ray is cast against the colliders' boxes.
using System;

namespace UnityEngine
{
	public static class Physics
	{
		public const float GRAVITY = -9.81f;

		internal static void step()
		{
			foreach (Rigidbody b in Engine.BODIES.ToArray())
			{
				b.step();
			}
			Engine.triggers();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit { distance = distance };
			foreach (Collider c in Engine.COLLIDERS)
			{
				if (c.myDestroyed || !c.gameObject.activeInHierarchy)
				{
					continue;
				}
				Vector3 min, max;
				c.bounds(out min, out max);
				float near = 0;
				float far = distance;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
				float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { min.x, min.y, min.z };
				float[] hi = { max.x, max.y, max.z };
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (Math.Abs(d[i]) < 1e-6f)
					{
						if (o[i] < lo[i] || o[i] > hi[i])
						{
							far = -1;
						}
						continue;
					}
					float t1 = (lo[i] - o[i]) / d[i];
					float t2 = (hi[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < hitInfo.distance)
				{
					hitInfo = new RaycastHit { collider = c, distance = near };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
