// Stand-in for the Google Play billing plugin (IABAndroid). It never takes money: billing is
// reported supported, and every purchase is reported not paid.
using UnityEngine;

public class IABAndroid
{
	public static void init(string publicKey)
	{
		Debug.Log("billing: init");
		IABAndroidManager.post(() => IABAndroidManager.raiseBillingSupported(true));
	}

	public static void purchaseProduct(string productId)
	{
		Debug.Log("billing: purchase " + productId + " not paid");
		IABAndroidManager.post(() => IABAndroidManager.raisePurchaseFailed("not paid: " + productId));
	}
}
