// Stand-in shared by the ad SDK stand-ins: no ads are fetched; it keeps which banners are shown
// and prints each change.
using System.Collections.Generic;
using UnityEngine;

public class AdBanners
{
	public static List<string> SHOWN = new List<string>();

	public static void show(string network, bool visible)
	{
		if (visible == SHOWN.Contains(network))
		{
			return;
		}
		if (visible)
		{
			SHOWN.Add(network);
		}
		else
		{
			SHOWN.Remove(network);
		}
		Debug.Log("banner " + network + (visible ? " shown" : " hidden"));
	}
}
