// Stand-in for the Unity engine: the frame loop that Unity runs. Each frame: Start for scripts not
// yet started, Update, FixedUpdate, coroutines, physics and trigger events, OnGUI, then a level
// load asked for during the frame. Not a Unity class; the player drives it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FRAME_TIME = 1f / 60;

		/// <summary>
		/// Where the stand-ins print: Debug.Log, OpenURL and the plugins.
		/// </summary>
		public static TextWriter OUT = Console.Out;

		/// <summary>
		/// Builds scene n; the player sets it, as Unity's build settings would.
		/// </summary>
		public static Action<int> SCENE_BUILDER;

		/// <summary>
		/// Every exception a script threw, logged and passed over as Unity does.
		/// </summary>
		public static List<Exception> ERRORS = new List<Exception>();

		internal static List<GameObject> OBJECTS = new List<GameObject>();
		internal static List<MonoBehaviour> BEHAVIOURS = new List<MonoBehaviour>();
		internal static List<Collider> COLLIDERS = new List<Collider>();
		internal static List<Rigidbody> BODIES = new List<Rigidbody>();
		internal static List<Camera> CAMERAS = new List<Camera>();
		internal static List<Coroutine> COROUTINES = new List<Coroutine>();
		internal static int PENDING_LEVEL = -1;
		static Dictionary<string, Type> TYPES = new Dictionary<string, Type>();
		static Dictionary<GameObject, List<Collider>> TOUCHING = new Dictionary<GameObject, List<Collider>>();

		public static void print(string text)
		{
			OUT.WriteLine(text);
		}

		internal static void logError(Exception e)
		{
			ERRORS.Add(e);
			print("error: " + e);
		}

		public static void loadLevel(int level)
		{
			foreach (GameObject g in OBJECTS.ToArray())
			{
				if (g.transform.parent == null && !g.myKeep)
				{
					destroy(g);
				}
			}
			COLLIDERS.RemoveAll(c => c.myDestroyed);
			BODIES.RemoveAll(b => b.myDestroyed);
			CAMERAS.RemoveAll(c => c.myDestroyed);
			Application.loadedLevel = level;
			SCENE_BUILDER(level);
		}

		public static void frame()
		{
			Time.advance();
			Input.beginFrame();
			GUI.beginFrame();
			MonoBehaviour[] list = BEHAVIOURS.ToArray();
			foreach (MonoBehaviour b in list)
			{
				if (!b.myStarted && b.isActiveAndEnabled)
				{
					b.myStarted = true;
					b.call("Start");
				}
			}
			callAll(list, "Update");
			callAll(list, "FixedUpdate");
			foreach (Coroutine c in COROUTINES.ToArray())
			{
				if (!c.myOwner.gameObject.activeInHierarchy)
				{
					c.myDone = true;
				}
				else if (!c.waiting())
				{
					c.advance();
				}
			}
			COROUTINES.RemoveAll(c => c.myDone);
			Physics.step();
			foreach (MonoBehaviour b in list)
			{
				if (b.myStarted && b.isActiveAndEnabled)
				{
					GUI.call(b);
				}
			}
			if (PENDING_LEVEL >= 0)
			{
				int level = PENDING_LEVEL;
				PENDING_LEVEL = -1;
				loadLevel(level);
			}
		}

		static void callAll(MonoBehaviour[] list, string method)
		{
			foreach (MonoBehaviour b in list)
			{
				if (b.myStarted && b.isActiveAndEnabled)
				{
					b.call(method);
				}
			}
		}

		/// <summary>
		/// Tells every live script that the app is suspended (true) or back (false).
		/// </summary>
		public static void applicationPause(bool paused)
		{
			foreach (MonoBehaviour b in BEHAVIOURS.ToArray())
			{
				if (b.isActiveAndEnabled)
				{
					b.call("OnApplicationPause", paused);
				}
			}
		}

		internal static void attach(Component c, bool wake)
		{
			if (c is Collider)
			{
				COLLIDERS.Add((Collider)c);
			}
			else if (c is Rigidbody)
			{
				BODIES.Add((Rigidbody)c);
			}
			else if (c is Camera)
			{
				CAMERAS.Add((Camera)c);
			}
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				BEHAVIOURS.Add(b);
				if (wake)
				{
					b.wake();
				}
			}
		}

		internal static List<MonoBehaviour> behavioursUnder(GameObject g)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in g.myComponents)
			{
				if (c is MonoBehaviour)
				{
					list.Add((MonoBehaviour)c);
				}
			}
			foreach (Transform child in g.transform.myChildren)
			{
				list.AddRange(behavioursUnder(child.gameObject));
			}
			return list;
		}

		internal static void destroy(GameObject g)
		{
			if (g.myDestroyed)
			{
				return;
			}
			foreach (MonoBehaviour b in behavioursUnder(g))
			{
				if (b.isActiveAndEnabled)
				{
					b.call("OnDisable");
				}
			}
			markDestroyed(g);
			g.transform.parent = null;
		}

		static void markDestroyed(GameObject g)
		{
			foreach (Transform child in g.transform.myChildren)
			{
				markDestroyed(child.gameObject);
			}
			g.myDestroyed = true;
			foreach (Component c in g.myComponents)
			{
				c.myDestroyed = true;
				if (c is MonoBehaviour)
				{
					BEHAVIOURS.Remove((MonoBehaviour)c);
				}
			}
			OBJECTS.Remove(g);
			TOUCHING.Remove(g);
		}

		internal static GameObject instantiate(GameObject original)
		{
			List<MonoBehaviour> woken = new List<MonoBehaviour>();
			GameObject g = build(original.myPrefab, null, woken);
			g.name = original.name + "(Clone)";
			foreach (MonoBehaviour b in woken)
			{
				b.wake();
			}
			return g;
		}

		static GameObject build(Prefab p, Transform parent, List<MonoBehaviour> woken)
		{
			GameObject g = new GameObject(p.myName);
			g.transform.parent = parent;
			g.transform.localPosition = p.myPosition;
			g.transform.localRotation = Quaternion.Euler(0, p.myYaw, 0);
			foreach (string[] line in p.myComponents)
			{
				Component c = g.addComponent(findType(line[0]), false);
				for (int i = 1; i < line.Length; i++)
				{
					int eq = line[i].IndexOf('=');
					setValue(c, line[i].Substring(0, eq), line[i].Substring(eq + 1));
				}
				if (c is MonoBehaviour)
				{
					woken.Add((MonoBehaviour)c);
				}
			}
			foreach (Prefab child in p.myChildren)
			{
				build(child, g.transform, woken);
			}
			return g;
		}

		static void setValue(Component c, string key, string text)
		{
			FieldInfo f = c.GetType().GetField(key);
			PropertyInfo p = f == null ? c.GetType().GetProperty(key) : null;
			Type t = f != null ? f.FieldType : p.PropertyType;
			object value;
			if (t == typeof(Vector3))
			{
				string[] v = text.Split(',');
				value = new Vector3(Prefab.number(v[0]), Prefab.number(v[1]), Prefab.number(v[2]));
			}
			else
			{
				value = Convert.ChangeType(text, t, System.Globalization.CultureInfo.InvariantCulture);
			}
			if (f != null)
			{
				f.SetValue(c, value);
			}
			else
			{
				p.SetValue(c, value);
			}
		}

		/// <summary>
		/// A component type by its class name, among the assemblies of this load context.
		/// </summary>
		internal static Type findType(string name)
		{
			Type type;
			if (!TYPES.TryGetValue(name, out type))
			{
				foreach (Assembly a in AssemblyLoadContext.GetLoadContext(typeof(Engine).Assembly).Assemblies)
				{
					type = a.GetType(name) ?? a.GetType("UnityEngine." + name);
					if (type != null && type.IsSubclassOf(typeof(Component)))
					{
						break;
					}
					type = null;
				}
				if (type == null)
				{
					throw new ArgumentException("no component type " + name);
				}
				TYPES[name] = type;
			}
			return type;
		}

		/// <summary>
		/// Sends OnTriggerEnter and OnTriggerExit to the scripts of each object whose colliders begin
		/// or stop overlapping another active collider this frame.
		/// </summary>
		internal static void triggers()
		{
			List<Collider> active = COLLIDERS.FindAll(c => !c.myDestroyed && c.gameObject.activeInHierarchy);
			List<GameObject> done = new List<GameObject>();
			foreach (MonoBehaviour b in BEHAVIOURS.ToArray())
			{
				GameObject g = b.gameObject;
				if (done.Contains(g) || !g.activeInHierarchy || !(b.has("OnTriggerEnter") || b.has("OnTriggerExit")))
				{
					continue;
				}
				done.Add(g);
				List<Collider> own = active.FindAll(c => c.gameObject == g);
				List<Collider> now = active.FindAll(c => c.gameObject != g && own.Exists(o => o.overlaps(c)));
				List<Collider> before;
				if (!TOUCHING.TryGetValue(g, out before))
				{
					before = new List<Collider>();
				}
				TOUCHING[g] = now;
				foreach (MonoBehaviour receiver in g.myComponents.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c))
				{
					foreach (Collider c in now.FindAll(c => !before.Contains(c)))
					{
						receiver.call("OnTriggerEnter", c);
					}
					foreach (Collider c in before.FindAll(c => !now.Contains(c) && active.Contains(c)))
					{
						receiver.call("OnTriggerExit", c);
					}
				}
			}
		}
	}
}
