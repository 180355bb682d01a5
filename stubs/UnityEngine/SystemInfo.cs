// Stand-in for the Unity engine (UnityEngine.SystemInfo): read from this machine.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }

		public static string deviceModel { get { return Environment.MachineName; } }
	}
}
