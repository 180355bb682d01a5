using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Does Unity's part for the game and no more: scene 0 is one object with s_bootstrap, scene 1 is
/// the "Main Camera" and one object with s_level. It runs frames of 1/60 s and plays typed
/// commands, one a line; GUI points have their origin at the top left of the 640x960 screen.
/// </summary>
public class Player
{
	public static string USAGE = "commands: wait S | click X Y | click NAME | hold X Y | release | swipe X1 Y1 X2 Y2 | tilt X | alert BUTTON | suspend | resume | screen | quit";

	TextWriter myOut;
	float myMouseX;
	float myMouseY;

	public Player(TextWriter output)
	{
		myOut = output;
		Engine.OUT = output;
		Engine.SCENE_BUILDER = buildScene;
	}

	/// <summary>
	/// The lasting Game that s_bootstrap made, once it exists.
	/// </summary>
	public Game game
	{
		get
		{
			GameObject o = GameObject.Find("Game");
			return o ? (Game)o.GetComponent("Game") : null;
		}
	}

	/// <summary>
	/// Loads scene 0 and runs the first second, by which the title menu is up.
	/// </summary>
	public void start()
	{
		Engine.loadLevel(0);
		run(1);
	}

	static void buildScene(int level)
	{
		if (level == 0)
		{
			new GameObject("Bootstrap").AddComponent<s_bootstrap>();
			return;
		}
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioListener>();
		camera.AddComponent<MainCamera>();
		new GameObject("Level").AddComponent<s_level>();
	}

	public void run(float seconds)
	{
		for (int i = (int)Math.Round(seconds / Engine.FRAME_TIME); i > 0; i--)
		{
			Engine.frame();
		}
	}

	/// <summary>
	/// Moves, presses or lifts the finger for a frame; after a lift, one more frame shows what the
	/// release did.
	/// </summary>
	void mouse(float x, float y, bool pressed)
	{
		myMouseX = x;
		myMouseY = y;
		Input.setMouse(x, Screen.height - y, pressed);
		Engine.frame();
		if (!pressed)
		{
			Engine.frame();
		}
	}

	/// <summary>
	/// Plays one typed command; false once the command is quit.
	/// </summary>
	public bool command(string line)
	{
		string[] w = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
		{
			return true;
		}
		float[] n = new float[w.Length];
		for (int i = 1; i < w.Length; i++)
		{
			float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]);
		}
		switch (w[0] + "/" + (w.Length - 1))
		{
		case "wait/1":
			run(n[1]);
			break;
		case "click/2":
			mouse(n[1], n[2], true);
			mouse(n[1], n[2], false);
			break;
		case "click/1":
			GUI.Entry button = GUI.SCREEN.FindLast(e => e.kind == "button" && e.text == w[1]);
			if (button == null)
			{
				myOut.WriteLine("no button " + w[1] + " on the screen");
				break;
			}
			mouse(button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2, true);
			mouse(myMouseX, myMouseY, false);
			break;
		case "hold/2":
			mouse(n[1], n[2], true);
			break;
		case "release/0":
			mouse(myMouseX, myMouseY, false);
			break;
		case "swipe/4":
			mouse(n[1], n[2], true);
			mouse(n[3], n[4], true);
			mouse(n[3], n[4], false);
			break;
		case "tilt/1":
			float x = Math.Max(-1, Math.Min(1, n[1]));
			Input.setAcceleration(new Vector3(x, -(float)Math.Sqrt(1 - x * x), 0));
			break;
		case "alert/1":
			if (!EtceteraAndroid.answerAlert(w[1]))
			{
				myOut.WriteLine("no alert is open");
			}
			break;
		case "suspend/0":
			Engine.applicationPause(true);
			break;
		case "resume/0":
			Engine.applicationPause(false);
			break;
		case "screen/0":
			foreach (GUI.Entry e in GUI.SCREEN)
			{
				myOut.WriteLine(e);
			}
			break;
		case "quit/0":
			return false;
		default:
			myOut.WriteLine(USAGE);
			break;
		}
		return true;
	}

	public static void Main(string[] args)
	{
		Player player = new Player(Console.Out);
		player.start();
		string line;
		while ((line = Console.ReadLine()) != null && player.command(line))
		{
		}
	}
}
