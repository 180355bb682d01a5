using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;

// The settings are process-wide environment variables, so the tests take turns.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the README's start command does. Unity keeps static state for the life of
/// the process, so each test runs in a load context of its own, as a fresh process would.
/// </summary>
public class Session : AssemblyLoadContext
{
	public static StringWriter OUT = new StringWriter();
	public static Player PLAYER;

	public static string ROOT
	{
		get
		{
			string dir = AppContext.BaseDirectory;
			while (!Directory.Exists(Path.Combine(dir, "stubs", "adconfig")))
			{
				dir = Path.GetDirectoryName(dir);
			}
			return dir;
		}
	}

	protected override Assembly Load(AssemblyName name)
	{
		string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
		return name.Name.StartsWith("xunit") || !File.Exists(path) ? null : LoadFromAssemblyPath(path);
	}

	/// <summary>
	/// In the test's own call: runs the calling test again in a fresh load context and returns
	/// true. In that fresh context: returns false, so the test goes on.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static bool isolate()
	{
		if (GetLoadContext(typeof(Session).Assembly) != Default)
		{
			return false;
		}
		MethodBase test = new StackFrame(1).GetMethod();
		runFresh(test.DeclaringType, test.Name);
		return true;
	}

	/// <summary>
	/// Runs a method of a test class in a fresh load context: a restart of the game.
	/// </summary>
	public static void runFresh(Type type, string method)
	{
		Type fresh = new Session().LoadFromAssemblyPath(typeof(Session).Assembly.Location).GetType(type.FullName);
		try
		{
			fresh.GetMethod(method).Invoke(Activator.CreateInstance(fresh), null);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
	}

	/// <summary>
	/// A new data folder for a new profile.
	/// </summary>
	public static string newData()
	{
		string data = Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		return data;
	}

	/// <summary>
	/// Starts the game from scene 0 on the player and runs its first second. Ads come from the
	/// ad-config stand-in (reply: a file of stubs/adconfig, or any path); without, the request
	/// fails as it would offline.
	/// </summary>
	public static Player start(string data = null, string reply = "reply.xml", string lang = "en_US.UTF-8", int seed = 7)
	{
		string adconfig = "file://" + Path.Combine(ROOT, "stubs", "adconfig") + "/";
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data ?? newData());
		Environment.SetEnvironmentVariable("UNITY_WWW_URL_MAP", "https://www.adconfig-server.example/spals/post/post_android.php="
			+ (reply == null ? "file:///offline" : Path.IsPathRooted(reply) ? "file://" + reply : adconfig + reply)
			+ " http://ads.example/=" + adconfig);
		Environment.SetEnvironmentVariable("LC_ALL", null);
		Environment.SetEnvironmentVariable("LANG", lang);
		GlobalRes.m_rand = new System.Random(seed);
		UnityEngine.Random.GENERATOR = new System.Random(seed);
		PLAYER = new Player(OUT);
		PLAYER.start();
		return PLAYER;
	}

	public static Game game { get { return PLAYER.game; } }

	/// <summary>
	/// Plays typed commands, one a line, as a user types them.
	/// </summary>
	public static void play(params string[] commands)
	{
		foreach (string c in commands)
		{
			PLAYER.command(c);
		}
	}

	/// <summary>
	/// What the last frame drew, one entry a line.
	/// </summary>
	public static string screen()
	{
		return string.Join("\n", GUI.SCREEN);
	}
}
