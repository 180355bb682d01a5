/*
 * Exposes native iOS functions to Unity scripts through a set of static wrappers. Each public
 * method forwards its arguments to a matching extern function, but skips the call when running in
 * the macOS editor. The wrappers hold no state of their own.
 */
using UnityEngine;
using System.Runtime.InteropServices;



/// <summary>
/// Native iOS plugin Binding Script
/// </summary>
public class Binding
{
	/// <summary>
	/// The "__Internal" library name binds to symbols statically linked into the iOS player build,
	/// not to a separately loaded library.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void initNEND_( string nendID, string spotID );
	
	
	[DllImport ("__Internal")]
	private static extern void showAdMediation_();
	
	[DllImport ("__Internal")]
	private static extern void hideAdMediation_();
	
	
	
	[DllImport ("__Internal")]
	private static extern void initAdMediation_( string adID );
	
	
	[DllImport ("__Internal")]
	private static extern void showNEND_();
	
	[DllImport ("__Internal")]
	private static extern void hideNEND_();
	
	
	
	// Initialization
	
	public static void initNEND( string nendID, string spotID )
	{
		// In the macOS editor these native symbols are not linked, so calling the extern would
		// fail; the check makes the call a no-op there.
		if( Application.platform != RuntimePlatform.OSXEditor )
			initNEND_( nendID, spotID );
	}
	
	
	public static void showNEND()
	{
		if( Application.platform != RuntimePlatform.OSXEditor )
			showNEND_();
	}
	
	public static void hideNEND()
	{
		if( Application.platform != RuntimePlatform.OSXEditor )
			hideNEND_();
	}
	
	
	
	
	
	
	public static void initAdMediation( string adID )
	{
		if( Application.platform != RuntimePlatform.OSXEditor )
			initAdMediation_( adID );
	}
	
	
	public static void showAdMediation()
	{
		if( Application.platform != RuntimePlatform.OSXEditor )
			showAdMediation_();
	}
	
	
	public static void hideAdMediation()
	{
		if( Application.platform != RuntimePlatform.OSXEditor )
			hideAdMediation_();
	}
}
