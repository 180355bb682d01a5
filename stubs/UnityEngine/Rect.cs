// Stand-in for the Unity engine (UnityEngine.Rect): only the members the game calls.
namespace UnityEngine
{
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }

		public void Set(float x, float y, float width, float height) { this = new Rect(x, y, width, height); }

		public bool Contains(Vector2 p) { return p.x >= x && p.x < xMax && p.y >= y && p.y < yMax; }

		public bool Contains(Vector3 p) { return Contains(new Vector2(p.x, p.y)); }

		public bool Overlaps(Rect r) { return r.xMax > x && r.x < xMax && r.yMax > y && r.y < yMax; }

		/// <summary>
		/// Unity prints labelled fields with decimals, but this stub prints truncated whole numbers
		/// as x,y WxH.
		/// </summary>
		public override string ToString() { return (int)x + "," + (int)y + " " + (int)width + "x" + (int)height; }
	}
}
