// Stand-in for the AMoAd Android SDK: keeps whether its banner is shown (AdBanners).
using UnityEngine;

public class AmoadAndroidSDK
{
	public static void addamoadjavaclass()
	{
	}

	public static void amoadInit(string sid)
	{
		Debug.Log("AMoAd: init");
	}

	public static void showAmoad(bool show)
	{
		AdBanners.show("AMoAd", show);
	}
}
