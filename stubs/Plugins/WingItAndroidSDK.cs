// Stand-in for the WingIt Android SDK: keeps whether its banner is shown (AdBanners).
using UnityEngine;

public class WingItAndroidSDK
{
	public static void addwingItjavaclass()
	{
	}

	public static void wingItInit(string key)
	{
		Debug.Log("WingIt: init");
	}

	public static void showwingIt(bool show)
	{
		AdBanners.show("WingIt", show);
	}
}
