// Stand-in for the AdMob Android plugin: keeps whether its banner is shown (AdBanners).
using UnityEngine;

public class AdMobAndroid
{
	public static void init(string publisherId)
	{
		Debug.Log("admob: init " + publisherId);
	}

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		AdBanners.show("admob " + type + " " + placement, true);
	}

	public static void destroyBanner()
	{
		foreach (string banner in AdBanners.SHOWN.ToArray())
		{
			if (banner.StartsWith("admob"))
			{
				AdBanners.show(banner, false);
			}
		}
	}

	public static void refreshAd()
	{
	}
}
