// Stand-in for the Unity engine (UnityEngine.Resources): Load("Folder/Name") gives the prefab of
// section [Name] in Resources/Folder.txt beside the program, or null.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Dictionary<string, Prefab>> FILES = new Dictionary<string, Dictionary<string, Prefab>>();
		static Dictionary<string, GameObject> LOADED = new Dictionary<string, GameObject>();

		public static Object Load(string path)
		{
			GameObject asset;
			if (LOADED.TryGetValue(path, out asset))
			{
				return asset;
			}
			int slash = path.LastIndexOf('/');
			string folder = path.Substring(0, slash);
			Dictionary<string, Prefab> prefabs;
			if (!FILES.TryGetValue(folder, out prefabs))
			{
				// Unlike Unity, prefabs come from one text file per folder, which is read once and
				// kept; a missing file acts as an empty folder.
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", folder + ".txt");
				prefabs = File.Exists(file) ? Prefab.readFile(file) : new Dictionary<string, Prefab>();
				FILES[folder] = prefabs;
			}
			Prefab prefab;
			if (!prefabs.TryGetValue(path.Substring(slash + 1), out prefab))
			{
				return null;
			}
			asset = new GameObject(prefab);
			LOADED[path] = asset;
			return asset;
		}
	}
}
