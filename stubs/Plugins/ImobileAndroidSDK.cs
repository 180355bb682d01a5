// Stand-in for the i-mobile Android SDK: keeps whether its banner is shown (AdBanners).
using UnityEngine;

public class ImobileAndroidSDK
{
	public static void addIMobilejavaclass()
	{
	}

	public static void IMobileInit(string publisherId, string mediaId, string spotId)
	{
		Debug.Log("i-mobile: init");
	}

	public static void showIMobile(bool show)
	{
		AdBanners.show("i-mobile", show);
	}
}
