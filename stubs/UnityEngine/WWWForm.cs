// Stand-in for the Unity engine (UnityEngine.WWWForm): a url-encoded form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		List<string> myFields = new List<string>();

		public Hashtable headers
		{
			get
			{
				Hashtable h = new Hashtable();
				h.Add("Content-Type", "application/x-www-form-urlencoded");
				return h;
			}
		}

		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", myFields)); } }

		public void AddField(string fieldName, string value)
		{
			myFields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? string.Empty));
		}
	}
}
