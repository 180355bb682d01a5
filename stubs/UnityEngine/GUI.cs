// Stand-in for the Unity engine (UnityEngine.GUI): nothing is drawn; each call is kept in the frame's
// screen list, in screen coordinates after the group offset and the matrix. A Button is true in
// the frame the mouse goes up inside it, when the mouse went down inside it; the first button
// under the mouse-down takes the press, as in Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public class Entry
		{
			public string kind;
			public string text;
			public Rect rect;
			public float alpha;

			public override string ToString()
			{
				return kind + " " + text.Replace("\n", "\\n") + " " + rect + (alpha < 1 ? " alpha " + alpha.ToString("0.##") : string.Empty);
			}
		}

		/// <summary>
		/// What the last frame drew, in order.
		/// </summary>
		public static List<Entry> SCREEN = new List<Entry>();

		public static Matrix4x4 matrix;
		public static Color color = Color.white;

		static List<Rect> CLIPS = new List<Rect>();
		static MonoBehaviour OWNER;
		static MonoBehaviour HOT_OWNER;
		static object HOT_CONTROL;

		internal static void beginFrame()
		{
			SCREEN = new List<Entry>();
			if (Input.GetMouseButtonDown(0) || !(Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)))
			{
				HOT_OWNER = null;
				HOT_CONTROL = null;
			}
		}

		internal static void call(MonoBehaviour b)
		{
			matrix = new Matrix4x4();
			color = Color.white;
			CLIPS.Clear();
			OWNER = b;
			b.call("OnGUI");
		}

		static Rect toScreen(Rect r)
		{
			Vector3 t = matrix.myTranslation;
			Rect clip = CLIPS.Count > 0 ? CLIPS[CLIPS.Count - 1] : new Rect(0, 0, 0, 0);
			return new Rect(r.x + clip.x + t.x, r.y + clip.y + t.y, r.width, r.height);
		}

		/// <summary>
		/// Keeps the part that shows inside the group; false when none does.
		/// </summary>
		static bool record(string kind, string text, Rect screen)
		{
			if (CLIPS.Count > 0)
			{
				Rect clip = CLIPS[CLIPS.Count - 1];
				if (!screen.Overlaps(clip))
				{
					return false;
				}
				float x = Mathf.Max(screen.x, clip.x);
				float y = Mathf.Max(screen.y, clip.y);
				screen = new Rect(x, y, Mathf.Min(screen.xMax, clip.xMax) - x, Mathf.Min(screen.yMax, clip.yMax) - y);
			}
			SCREEN.Add(new Entry { kind = kind, text = text ?? string.Empty, rect = screen, alpha = color.a });
			return true;
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect screen = toScreen(position);
			if (!record("button", style != null ? style.name : text, screen))
			{
				return false;
			}
			Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			bool inside = screen.Contains(mouse) && (CLIPS.Count == 0 || CLIPS[CLIPS.Count - 1].Contains(mouse));
			object control = style != null ? (object)style : text;
			if (inside && Input.GetMouseButtonDown(0) && HOT_OWNER == null)
			{
				HOT_OWNER = OWNER;
				HOT_CONTROL = control;
			}
			return inside && Input.GetMouseButtonUp(0) && HOT_OWNER == OWNER && HOT_CONTROL == control;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			record("label", text, toScreen(position));
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			record("texture", image == null ? "null" : image.name, toScreen(position));
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			DrawTexture(position, image);
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
			DrawTexture(position, image);
		}

		public static void BeginGroup(Rect position)
		{
			CLIPS.Add(toScreen(position));
		}

		public static void EndGroup()
		{
			CLIPS.RemoveAt(CLIPS.Count - 1);
		}
	}
}
