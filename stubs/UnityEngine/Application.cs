// Stand-in for the Unity engine (UnityEngine.Application). Settings: UNITY_PERSISTENT_DATA_PATH
// chooses the data folder; the language comes from LC_ALL or LANG (ja... is Japanese, zh...
// Chinese, anything else English).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static bool runInBackground;
		public static int targetFrameRate;

		public static int loadedLevel { get; internal set; }

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "runner");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LC_ALL");
				if (string.IsNullOrEmpty(lang))
				{
					lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
				}
				if (lang.StartsWith("ja"))
				{
					return SystemLanguage.Japanese;
				}
				return lang.StartsWith("zh") ? SystemLanguage.Chinese : SystemLanguage.English;
			}
		}

		public static void LoadLevel(int level)
		{
			Engine.PENDING_LEVEL = level;
		}

		public static void OpenURL(string url)
		{
			Engine.print("OpenURL " + url);
		}
	}
}
