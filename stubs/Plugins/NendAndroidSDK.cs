// Stand-in for the Nend Android SDK: keeps whether its banners are shown (AdBanners).
using UnityEngine;

public class NendAndroidSDK
{
	public static void addNendjavaclass()
	{
	}

	public static void NendInit(string spotId, string apiKey)
	{
		Debug.Log("nend: init " + spotId);
	}

	public static void NendAppBankInit(string spotId, string apiKey)
	{
		Debug.Log("nend appbank: init " + spotId);
	}

	public static void showNend(bool show)
	{
		AdBanners.show("nend", show);
	}

	public static void showNendAppBank(bool show)
	{
		AdBanners.show("nend appbank", show);
	}
}
