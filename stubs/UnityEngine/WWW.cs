// Stand-in for the Unity engine (UnityEngine.WWW): real http(s) and file:// requests. The setting
// UNITY_WWW_URL_MAP holds "prefix=replacement" pairs, separated by spaces, that rewrite a URL
// before it is fetched, so an address the game names can point at this machine. A downloaded
// texture is named after the URL's file name.
using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static HttpClient CLIENT = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		Task<byte[]> myRequest;
		byte[] myBytes;
		string myName;

		public string error { get; private set; }

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			string target = map(url);
			myName = url.Substring(url.LastIndexOf('/') + 1);
			if (target.StartsWith("file://"))
			{
				read(() => File.ReadAllBytes(new Uri(target).LocalPath));
				return;
			}
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
			}
			if (headers != null)
			{
				foreach (DictionaryEntry h in headers)
				{
					if (!request.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value) && request.Content != null)
					{
						request.Content.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value);
					}
				}
			}
			myRequest = Task.Run(async () => await (await CLIENT.SendAsync(request)).EnsureSuccessStatusCode().Content.ReadAsByteArrayAsync());
		}

		static string map(string url)
		{
			string setting = Environment.GetEnvironmentVariable("UNITY_WWW_URL_MAP") ?? string.Empty;
			foreach (string pair in setting.Split(new char[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0 && url.StartsWith(pair.Substring(0, eq)))
				{
					// A pair A=B turns a URL that starts with A into B plus the rest of the URL
					// after A. The first matching pair wins, and a pair with no = or an empty A is
					// skipped.
					return pair.Substring(eq + 1) + url.Substring(eq);
				}
			}
			return url;
		}

		void read(Func<byte[]> fetch)
		{
			try
			{
				myBytes = fetch();
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
				myBytes = new byte[0];
			}
		}

		public bool isDone
		{
			get
			{
				if (myBytes == null && myRequest != null && myRequest.IsCompleted)
				{
					read(() => myRequest.Result);
				}
				return myBytes != null;
			}
		}

		public byte[] bytes { get { return isDone ? myBytes : new byte[0]; } }

		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(0, 0) { name = myName };
				t.LoadImage(bytes);
				return t;
			}
		}

		public void LoadImageIntoTexture(Texture2D tex)
		{
			tex.LoadImage(bytes);
		}
	}
}
