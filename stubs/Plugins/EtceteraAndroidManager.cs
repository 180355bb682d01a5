// Stand-in for the Etcetera Android plugin's manager (EtceteraAndroidManager): raises the native
// dialogs' events.
using System;
using UnityEngine;

public class EtceteraAndroidManager : MonoBehaviour
{
	public static event Action<string> alertButtonClickedEvent;
	public static event Action webViewCancelledEvent;

	internal static void alertButtonClicked(string button)
	{
		if (alertButtonClickedEvent != null)
		{
			alertButtonClickedEvent(button);
		}
	}
}
