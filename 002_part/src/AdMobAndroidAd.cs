/// <summary>
/// 	admob android ad.
/// </summary>
public enum AdMobAndroidAd
{
	/// <summary>
	/// Names give fixed banner dimensions in pixels, width by height.
	/// </summary>
	phone320x50,
	tablet300x250,
	tablet468x60,
	tablet728x90,
	/// <summary>
	/// Only entry without a fixed size.
	/// </summary>
	smartBanner
}
