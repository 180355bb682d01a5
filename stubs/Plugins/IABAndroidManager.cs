// Stand-in for the billing plugin's manager (IABAndroidManager): the native side's answers reach
// the game through its events on a later frame. Only purchaseSucceeded, which a test may call as
// the billing service would, reports a paid purchase.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IABAndroidManager : MonoBehaviour
{
	static List<Action> PENDING = new List<Action>();

	public static event Action<bool> billingSupportedEvent;
	public static event Action<string, string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	internal static void post(Action answer)
	{
		PENDING.Add(answer);
	}

	void Update()
	{
		Action[] answers = PENDING.ToArray();
		PENDING.Clear();
		foreach (Action a in answers)
		{
			a();
		}
	}

	internal static void raiseBillingSupported(bool supported)
	{
		if (billingSupportedEvent != null)
		{
			billingSupportedEvent(supported);
		}
	}

	internal static void raisePurchaseFailed(string error)
	{
		if (purchaseFailedEvent != null)
		{
			purchaseFailedEvent(error);
		}
	}

	public void purchaseSucceeded(string productId)
	{
		if (purchaseSucceededEvent != null)
		{
			purchaseSucceededEvent(productId, string.Empty);
		}
	}
}
