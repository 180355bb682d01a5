// Stand-in for the Unity engine (UnityEngine.GameObject): components are found by type name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal List<Component> myComponents = new List<Component>();
		internal bool myActive = true;
		internal bool myKeep;
		internal Prefab myPrefab;

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)addComponent(typeof(Transform), false);
			Engine.OBJECTS.Add(this);
		}

		/// <summary>
		/// A prefab asset from Resources.Load: not in the scene, only a source for Instantiate.
		/// </summary>
		internal GameObject(Prefab prefab)
		{
			name = prefab.myName;
			myPrefab = prefab;
		}

		public bool activeSelf { get { return myActive; } }

		public bool activeInHierarchy
		{
			get { return myActive && !myDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			List<MonoBehaviour> behaviours = Engine.behavioursUnder(this);
			bool[] before = behaviours.ConvertAll(b => b.isActiveAndEnabled).ToArray();
			myActive = value;
			for (int i = 0; i < behaviours.Count; i++)
			{
				if (before[i] != behaviours[i].isActiveAndEnabled)
				{
					behaviours[i].call(before[i] ? "OnDisable" : "OnEnable");
				}
			}
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public Component GetComponent(string type)
		{
			foreach (Component c in myComponents)
			{
				for (Type t = c.GetType(); t != null; t = t.BaseType)
				{
					if (t.Name == type)
					{
						return c;
					}
				}
			}
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in myComponents)
			{
				if (c is T)
				{
					return (T)c;
				}
			}
			return null;
		}

		public Component AddComponent(string type)
		{
			return addComponent(Engine.findType(type), true);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)addComponent(typeof(T), true);
		}

		internal Component addComponent(Type type, bool wake)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			myComponents.Add(c);
			Engine.attach(c, wake);
			return c;
		}

		/// <summary>
		/// The first active object of that name, as Unity finds it.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.OBJECTS)
			{
				if (g.name == name && g.activeInHierarchy)
				{
					return g;
				}
			}
			return null;
		}
	}
}
