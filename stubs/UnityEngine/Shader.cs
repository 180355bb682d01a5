// Stand-in for the Unity engine (UnityEngine.Shader): one named shader per name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static Dictionary<string, Shader> SHADERS = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			Shader s;
			if (!SHADERS.TryGetValue(name, out s))
			{
				s = new Shader { name = name };
				SHADERS[name] = s;
			}
			return s;
		}
	}
}
