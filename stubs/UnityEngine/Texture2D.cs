// Stand-in for the Unity engine (UnityEngine.Texture2D): keeps the PNG bytes it is given and the size
// they give.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		byte[] myPng = new byte[0];

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
		{
		}

		/// <summary>
		/// Takes a PNG: its size is read from the IHDR header. Anything else is refused.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
			{
				return false;
			}
			myPng = data;
			width = bigEndian(data, 16);
			height = bigEndian(data, 20);
			return true;
		}

		static int bigEndian(byte[] d, int at)
		{
			return d[at] << 24 | d[at + 1] << 16 | d[at + 2] << 8 | d[at + 3];
		}

		public byte[] EncodeToPNG()
		{
			return myPng;
		}
	}
}
