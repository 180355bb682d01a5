/*
 * Receives Android in-app billing callbacks. Once billing is reported supported, it requests a
 * purchase of myProductID; on a successful purchase it finds the GameObject named "Game" and
 * credits the product through its user, and without that object nothing is credited here. The
 * three static arrays are parallel, five entries each, indexed by product.
 */
using UnityEngine;

public class InGamePurchase : IABAndroidEventListener {
	public static int PRODUCT_COUNT = 5;
	public static string[] myProductList = new string[]{
		"crazychaseitem0001",
		"crazychaseitem0002",
		"crazychaseitem0003",
		"crazychaseitem0004",
		"crazychaseitem0005"
	};
	public static int[] myProductPara = new int[]{
		20,
		50,
		120,
		200,
		300
	};
	public static string[] myProductPrice = new string[]{
		"US$0.99",
		"US$1.99",
		"US$2.99",
		"US$3.99",
		"US$4.99"
	};
	
	public string myProductID = string.Empty;
	
	// Use this for initialization
	void Start () 
	{
		
	}
		
	public override void billingSupportedEvent( bool isSupported )
	{
		Debug.Log( "TESTing buy Item" );
		if( isSupported )
			IABAndroid.purchaseProduct( myProductID );
		
		EtceteraAndroid.hideProgressDialog();
		Debug.Log( "purchaseProduct: " + myProductID );
	}
	
	public override void purchaseSucceededEvent( string productId, string developerPayload )
	{
		base.purchaseSucceededEvent( productId, developerPayload );
		
		GameObject gameObject = GameObject.Find( "Game" );
		if( gameObject )
		{
			Game g = (Game) gameObject.GetComponent( "Game" );
			g.myUser.purchaseIAP( productId );
		}
	}
	
	
}
