// Stand-in for the SmartMad Android SDK: keeps whether its banner is shown (AdBanners).
using UnityEngine;

public class SmartMadAndroidSDK
{
	public static void addSmartMadjavaclass()
	{
	}

	public static void SmartMadInit(string appId, string adSpaceId)
	{
		Debug.Log("SmartMad: init");
	}

	public static void showSmartMad(bool show)
	{
		AdBanners.show("SmartMad", show);
	}
}
