// Stand-in for the Unity engine (UnityEngine.Rigidbody): a kinematic body stays put; a free one
// flies with its velocity under gravity. An impulse adds force / mass to the velocity.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		bool myKinematic;

		public float mass = 1;
		public Vector3 velocity;

		public bool isKinematic
		{
			get { return myKinematic; }
			set
			{
				myKinematic = value;
				if (value)
				{
					velocity = Vector3.zero;
				}
			}
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
		{
			if (!myKinematic)
			{
				velocity = velocity + force / mass;
			}
		}

		internal void step()
		{
			if (!myKinematic && !myDestroyed && gameObject.activeInHierarchy)
			{
				velocity.y += Physics.GRAVITY * Time.deltaTime;
				transform.position = transform.position + velocity * Time.deltaTime;
			}
		}
	}
}
