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
	/// A data folder holding a saved profile: PlayerPrefs keys and their values.
	/// </summary>
	public static string savedProfile(params object[] keysAndValues)
	{
		string data = newData();
		string lines = string.Empty;
		for (int i = 0; i < keysAndValues.Length; i += 2)
		{
			lines += keysAndValues[i] + "\t" + keysAndValues[i + 1] + "\n";
		}
		File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), lines);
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
	/// Starts day 1 from the title and plays past the tip and the countdown.
	/// </summary>
	public static Game playing(string data = null, int seed = 7)
	{
		start(data, seed: seed);
		play("click btnStart", "click BtnClose", "wait 3.6");
		return game;
	}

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
	/// How the screen list shows a label of that text.
	/// </summary>
	public static string label(string text)
	{
		return "label " + text.Replace("\n", "\\n") + " ";
	}

	/// <summary>
	/// What the last frame drew, one entry a line.
	/// </summary>
	public static string screen()
	{
		return string.Join("\n", GUI.SCREEN);
	}
}

/// <summary>
/// A runner who plays a day: holds the sprint button while stamina lasts and, when an obstacle's
/// hint shows, lifts the finger and makes the gesture it asks for.
/// </summary>
public class Runner
{
	public static string[] GESTURES = { null, "click 320 300", "swipe 320 500 320 300", "swipe 400 400 200 400", "swipe 200 400 400 400", "swipe 320 300 320 500" };

	public static void playDay(bool gestures, bool sprint, float maxSeconds = 300)
	{
		Game g = Session.game;
		bool holding = false;
		for (float t = 0; t < maxSeconds && (g.myGameState == Game.STATE_PLAY || g.myPauseFlag); t += 0.05f)
		{
			Item armed = g.myObstacleTrigger;
			if (gestures && armed != null && !g.myMainChar.myPlayTriggerAnimFlag)
			{
				if (holding)
				{
					Session.play("release");
					holding = false;
				}
				Session.play(GESTURES[ObstacleManager.OBSTACLE_RES[armed.myID - 1].myAnimTriggerID]);
			}
			else if (sprint && !holding && armed == null && g.myStamina >= 30)
			{
				Session.play("hold 60 796");
				holding = true;
			}
			Session.PLAYER.run(0.05f);
		}
		if (holding)
		{
			Session.play("release");
		}
	}
}
