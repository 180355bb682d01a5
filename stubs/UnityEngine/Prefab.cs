// Stand-in for the Unity engine: the prefab data that Resources.Load reads. Not a Unity class.
// Resources/<folder>.txt holds one section "[name]" a prefab, with lines:
//   component TYPE [field=value ...]     a component and its public field values
//   box cx cy cz sx sy sz [trigger]      a box collider (centre, size)
//   child NAME x y z [yaw]               a child transform; the indented lines below it are its own
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	internal class Prefab
	{
		internal string myName;
		internal Vector3 myPosition;
		internal float myYaw;
		internal List<string[]> myComponents = new List<string[]>();
		internal List<Prefab> myChildren = new List<Prefab>();

		internal static float number(string text)
		{
			return float.Parse(text, CultureInfo.InvariantCulture);
		}

		internal static Dictionary<string, Prefab> readFile(string path)
		{
			Dictionary<string, Prefab> prefabs = new Dictionary<string, Prefab>();
			Prefab root = null;
			Prefab child = null;
			foreach (string raw in File.ReadAllLines(path))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				if (line.StartsWith("["))
				{
					root = new Prefab { myName = line.Substring(1, line.Length - 2) };
					prefabs[root.myName] = root;
					child = null;
					continue;
				}
				string[] w = line.Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
				Prefab target = char.IsWhiteSpace(raw[0]) && child != null ? child : root;
				if (w[0] == "child")
				{
					child = new Prefab { myName = w[1], myPosition = new Vector3(number(w[2]), number(w[3]), number(w[4])), myYaw = w.Length > 5 ? number(w[5]) : 0 };
					root.myChildren.Add(child);
				}
				else if (w[0] == "box")
				{
					target.myComponents.Add(new string[] { "BoxCollider", "center=" + w[1] + "," + w[2] + "," + w[3], "size=" + w[4] + "," + w[5] + "," + w[6], "isTrigger=" + (w.Length > 7) });
				}
				else
				{
					string[] component = new string[w.Length - 1];
					System.Array.Copy(w, 1, component, 0, component.Length);
					target.myComponents.Add(component);
				}
			}
			return prefabs;
		}
	}
}
