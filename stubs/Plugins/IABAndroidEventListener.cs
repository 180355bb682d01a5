// Stand-in for the billing plugin's listener base (IABAndroidEventListener): while enabled it
// receives the manager's events through these virtual handlers.
using UnityEngine;

public class IABAndroidEventListener : MonoBehaviour
{
	void OnEnable()
	{
		IABAndroidManager.billingSupportedEvent += billingSupportedEvent;
		IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
		IABAndroidManager.purchaseFailedEvent += purchaseFailedEvent;
	}

	void OnDisable()
	{
		IABAndroidManager.billingSupportedEvent -= billingSupportedEvent;
		IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		IABAndroidManager.purchaseFailedEvent -= purchaseFailedEvent;
	}

	public virtual void billingSupportedEvent(bool isSupported)
	{
	}

	public virtual void purchaseSucceededEvent(string productId, string developerPayload)
	{
		Debug.Log("billing: paid " + productId);
	}

	public virtual void purchaseFailedEvent(string error)
	{
		Debug.Log("billing: " + error);
	}
}
