// Stand-in for the Etcetera Android plugin (native dialogs and web view): prints what it would
// show and keeps the open alert, which the player's "alert BUTTON" answers.
using UnityEngine;

public class EtceteraAndroid
{
	public static string OPEN_ALERT;

	public static void showProgressDialog(string title, string message)
	{
		Debug.Log("progress dialog: " + message);
	}

	public static void hideProgressDialog()
	{
		Debug.Log("progress dialog hidden");
	}

	public static void showWebView(string url)
	{
		Debug.Log("web view: " + url);
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		OPEN_ALERT = message;
		Debug.Log("alert: " + message + " [" + positiveButton + "] [" + negativeButton + "]");
	}

	/// <summary>
	/// The user taps a button of the open alert; false when no alert is open.
	/// </summary>
	public static bool answerAlert(string button)
	{
		if (OPEN_ALERT == null)
		{
			return false;
		}
		OPEN_ALERT = null;
		EtceteraAndroidManager.alertButtonClicked(button);
		return true;
	}
}
