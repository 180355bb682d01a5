/*
 * Shows ads in several forms: a weighted rotation among native Android banner networks, plus three
 * forms it handles itself, which are a full-screen house image, a small corner icon and a native
 * alert dialog. Key setters record each network's weight and flag in static arrays; once any flag
 * is set, FixedUpdate picks a network by weight every 30 seconds and swaps banners through
 * setCurrAds. process() advances the refresh and house-ad timers and raises the icon and dialog
 * show flags; showHouseAds and showIconAds draw with GUI calls, so they belong in a GUI pass.
 * House and dialog gaps persist in PlayerPrefs as tick counts, and downloaded images are cached
 * under persistentDataPath/ads for offline use. init() must run first, because it allocates the
 * icon arrays and dialog buttons that later calls index.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class AdvertisementManager : MonoBehaviour
{		
	/// <summary>
	/// Found by name in init; its connection flag decides whether showHouseAds falls back to the
	/// cached house image and link.
	/// </summary>
	public ApplicationLogin appLogin;
	
	/// <summary>
	/// Static, so after any instance runs init, every later call on any instance returns at once,
	/// and another instance's fields keep their defaults.
	/// </summary>
	private static bool inited = false;
	
	public static int MAXLINKS = 10;
	
	/// <summary>
	/// Seconds left until processAds refreshes the banner. It starts at 0, so the first processAds
	/// call refreshes at once unless a key setter has already reset it to REFRESH_DURATION.
	/// </summary>
	float refreshDuration;
	string myAdwhirlKey;
	string myNendID;
	string mySpotID;
	string myAdmobKey;
	/// <summary>
	/// Set by any key setter; until then showAds, hideAds and ignoreRefreshAds change nothing.
	/// </summary>
	bool myAdLoaded;
	bool myShowAds;
	
	public void init()
	{
		if (inited) return;
		GameObject loginObj = GameObject.Find("ApplicationLogin");
		appLogin = (ApplicationLogin)loginObj.GetComponent("ApplicationLogin");
		
		myHideAllAds = false;
		
		myHouseImage = new Texture2D(0, 0);
		myHouseLink = string.Empty;
		myShowHouseAds = false;
		myHouseAdsLoaded = false;
		myHouseFreq = 2 * 60;	//	default to 2 hour
		
		myAdsDelay = 0;
		
		// Stored as the tick count of the last showing. The default "0" gives the minimum
		// DateTime, so the first gap check passes at once. long.Parse throws if the stored text is
		// not a number.
		string final_key_last_house_ads_time = PlayerPrefs.GetString("KEY_LAST_HOUSE_ADS_TIME", "0");
		long key_last_house_ads_time = long.Parse(final_key_last_house_ads_time);
		myLastShowHouseAdsTime = new System.DateTime(key_last_house_ads_time);
		
		myIconImage = new Texture2D[MAXLINKS];
		myIconLink = new string[MAXLINKS];
		myChangeIconAd = false;
		myShowIconAds = false;
		myIconAdsLoaded = false;
		
		myShowDialogAds = false;
		myDialogAdsLoaded = false;

		// Index 1 is passed as the alert's positive button, and alertButtonClicked matches that
		// same "Install" text.
		myDialogButton = new string[2];
		myDialogButton[0] = "Cancel";
		myDialogButton[1] = "Install";

		string final_key_last_dialog_ads_time = PlayerPrefs.GetString("KEY_LAST_DIALOG_ADS_TIME", "0");
		long key_last_dialog_ads_time = long.Parse(final_key_last_dialog_ads_time);
		myLastShowDialogAdsTime = new System.DateTime(key_last_dialog_ads_time);
		
		inited = true;
	}

	private float REFRESH_DURATION = 30f;
	
	public void showAds()
	{
		if (myShowAds || !myAdLoaded || myHideAllAds) return;
		myShowAds = true;
	}
	
	public void hideAds()
	{
		if (!myShowAds || !myAdLoaded) return;
		myShowAds = false;
	}
	
	public void ignoreRefreshAds(bool ignoreRefresh)
	{
		if (!myShowAds || !myAdLoaded) return;
	}
	
	/// <summary>
	/// Only ever set to true, in FixedUpdate, so once the rotation starts it keeps running for the
	/// rest of the process on every instance.
	/// </summary>
	static bool ShowRotateAds = false;
	static int TYPE_COUNT = 9;										//Type 總數
	static int TYPE_APPBANK = 0;								//安卓 Banner Type 方便判定
	static int TYPE_NEND = 1;
	static int TYPE_IMOBILE = 2;
	static int TYPE_ADMOB = 3;
	static int TYPE_ADWHIRL = 4;
	static int TYPE_WINGIT = 5;
	static int TYPE_AMOAD = 6;
	static int TYPE_ADMEDIATION = 7;
	static int TYPE_SMARTMAD = 8;
	/// <summary>
	/// Starts at 0, so the first rotation happens on the first FixedUpdate after ShowRotateAds
	/// turns on.
	/// </summary>
	static float ROTATE_TIME = 0f;
	/// <summary>
	/// Both arrays are indexed by the TYPE_ constants: relative pick weights for randomRotateAds,
	/// and the networks that hideBannerAds must hide.
	/// </summary>
	static int[] allAdsFreqArray = new int[TYPE_COUNT];		//TYPE_coun 種類
	static bool[] allAdsboolArray  = new bool[TYPE_COUNT];		//TYPE_coun 種類
	/// <summary>
	/// Base icon position, which showIconAds passes through GlobalRes.scaleByPhone before drawing.
	/// </summary>
	static int myIconPosX = 520;	//480 width	or 960 hd
	static int myIconPosY = 280;	//80		or 160
	/// <summary>
	/// Hides every flagged network, not just the one on screen, so a swap never leaves two banners
	/// up. TYPE_ADWHIRL, TYPE_ADMEDIATION and TYPE_ADMOB share one destroyBanner call.
	/// </summary>
	public void hideBannerAds()
	{
		if (allAdsboolArray[TYPE_ADWHIRL])
			AdMobAndroid.destroyBanner();
		if (allAdsboolArray[TYPE_ADMEDIATION])
			AdMobAndroid.destroyBanner();
		if (allAdsboolArray[TYPE_ADMOB])			//Hide admob
			AdMobAndroid.destroyBanner();
		if (allAdsboolArray[TYPE_WINGIT])			//Hide WingItAndroidSDK
			WingItAndroidSDK.showwingIt(false);	
		if (allAdsboolArray[TYPE_AMOAD])			//Hide AmoadAndroidSDK
			AmoadAndroidSDK.showAmoad(false);		
		if (allAdsboolArray[TYPE_IMOBILE])			//Hide ImobileAndroidSDK
			ImobileAndroidSDK.showIMobile(false);
		if (allAdsboolArray[TYPE_NEND])				//Hide NendAndroidSDK
			NendAndroidSDK.showNend(false);
		if (allAdsboolArray[TYPE_APPBANK])			//Hide NendAndroidSDK
			NendAndroidSDK.showNendAppBank(false);
		if (allAdsboolArray[TYPE_SMARTMAD])			//Hide SmartMadAndroidSDK....
			SmartMadAndroidSDK.showSmartMad(false);
		
		myShowAds = false;
	}
	
	public void randomRotateAds()
	{	
		int allFreqOn = 0;
		for(int i=0; i<TYPE_COUNT; i++)
			allFreqOn += allAdsFreqArray[i];
		
		int pickI = -1;
		// The int overload of Random.Range excludes the max, giving 1..sum of weights. Example:
		// weights 1 at TYPE_NEND and 3 at TYPE_ADMOB make a sum of 4; a draw of 3 falls to 2 at
		// index 1, then to -1 at index 3, which is picked.
		int randomInt = (int)Mathf.Round(Random.Range( 1, allFreqOn + 1));
		Debug.Log("randIndex:" + randomInt);
		for(int i=0; i<TYPE_COUNT; i++)
		{
			randomInt -= allAdsFreqArray[i];
			if (randomInt <= 0)
			{
				pickI = i;
				Debug.Log("pickI:" + pickI);
				break;
			}
		}
		// If every weight is zero, the subtractions never bring the draw to zero, pickI stays -1,
		// and setCurrAds only hides banners.
		setCurrAds(pickI);
	}


	/// <summary>
	/// Time.deltaTime inside FixedUpdate is the fixed step, so ROTATE_TIME counts down real seconds
	/// of physics time.
	/// </summary>
	void FixedUpdate()
	{
		if(ShowRotateAds)
		{
			ROTATE_TIME -= Time.deltaTime;
			if(ROTATE_TIME <= 0)
			{
				Debug.Log("ROTATE_TIME:"+ROTATE_TIME);
				randomRotateAds();
				ROTATE_TIME = 30f;    //Reset ROTATE_TIME POOL    30 seconds
			}
		}
		else
		{
			//Main things
			for(int i=0; i<TYPE_COUNT; i++)
			{
				if (allAdsboolArray[i])
				{
					ShowRotateAds = true;    //Show it rotate....
				}
			}
		}
	}
	
	/// <summary>
	/// Hides first so that only one network shows. Cases 3, 4 and 7 all create the same bottom
	/// banner, and a value outside 0..8 leaves nothing shown.
	/// </summary>
	public void setCurrAds(int pickI)
	{
		hideBannerAds();
		
		switch(pickI)
		{
		case 0:    //appbank....
			NendAndroidSDK.showNendAppBank(true);
			Debug.Log("showads:nendAppBank");
			break;
		case 1:     //nend
			NendAndroidSDK.showNend(true);
			Debug.Log("showads:nend");
			break;
		case 2:     //imobile
			ImobileAndroidSDK.showIMobile(true);
			Debug.Log("showads:IMobile");
			break;
		case 3:    //NetworkLibrary		admob是最特別的
			AdMobAndroid.createBanner(AdMobAndroidAd.phone320x50, AdMobAdPlacement.BOTTOM);
			Debug.Log("showads:Admob");
			break;
		case 4:    //adwirl	
			AdMobAndroid.createBanner(AdMobAndroidAd.phone320x50, AdMobAdPlacement.BOTTOM);
			Debug.Log("showads:adwirl");
			break;
		case 5:     //wingit
			WingItAndroidSDK.showwingIt(true);
			Debug.Log("showads:wingIt");
			break;
		case 6:    //amoad
			AmoadAndroidSDK.showAmoad(true);
			Debug.Log("showads:Amoad");
			break;
		case 7:    //mediation NetworkLibrary
			AdMobAndroid.createBanner(AdMobAndroidAd.phone320x50, AdMobAdPlacement.BOTTOM);
			Debug.Log("showads:AdmobMediation");
			break;
		case 8:    //smartmad
			SmartMadAndroidSDK.showSmartMad(true);
			Debug.Log("showads:SmartMad");
			break;
		}
	}
	
	/// <summary>
	/// Advances both timers, then raises the icon and dialog flags that showIconAds and
	/// showDialogAds act on.
	/// </summary>
	public void process()
	{
		processAds();
		processHouseAds();
		
		if (canShowIcon()) myShowIconAds = true;
		if (canShowDialog()) myShowDialogAds = true;
	}

	private void processAds()
	{
		refreshDuration -= Time.deltaTime;
		if (refreshDuration <= 0)
		{
			AdMobAndroid.refreshAd();
			// Each refresh also asks showIconAds to pick a new random icon on its next draw.
			myChangeIconAd = true;
			refreshDuration = REFRESH_DURATION;
		}
	}
	
	private void processHouseAds()
	{
		// Set to 1 by an ad click and cleared on the next call here, so isShowingHouseAds reports
		// true for that short interval.
		if (myAdsDelay > 0) myAdsDelay--;			//Impossible play ads parallel run games
		// The request is used up even when a later check fails, so a caller must call
		// needShowHouseAds(true) again to retry.
		if (!myNeedShowHouseAds) return;
		myNeedShowHouseAds = false;
		if (!myHouseAdsLoaded) return;
		if (myShowHouseAds) return;
		// check the last ads show is reach the time limited
		System.DateTime timecheck = new System.DateTime(myLastShowHouseAdsTime.Ticks);
		// myHouseFreq is the gap in minutes: the reply's FREQUENCY, or 2 hours by default.
		timecheck=timecheck.AddMinutes(myHouseFreq);
		// Example: with myHouseFreq 120 and a last showing at 10:00, the ad stays hidden until
		// 12:00.
		if (System.DateTime.Now < timecheck) return;
		
		myShowHouseAds = true;
		// The house ad and the icon are exclusive: the icon is hidden while the house ad is up,
		// and closing or clicking the house ad turns it back on.
		myShowIconAds = false;
		myLastShowHouseAdsTime = System.DateTime.Now;
		long values = myLastShowHouseAdsTime.Ticks;
		PlayerPrefs.SetString("KEY_LAST_HOUSE_ADS_TIME", values.ToString());
	}
	
	public void defualtads()
	{
		SmartMadAndroidSDK.addSmartMadjavaclass();
		WingItAndroidSDK.addwingItjavaclass();
		AmoadAndroidSDK.addamoadjavaclass();
		ImobileAndroidSDK.addIMobilejavaclass();
		NendAndroidSDK.addNendjavaclass();
	}
	
	/// <summary>
	/// Each key setter follows the same pattern: set the weight and flag, start the plugin, restart
	/// the refresh timer and mark ads shown. A ratio of 0 keeps the network flagged, so it is
	/// hidden on swaps, but never picked.
	/// </summary>
	public void  setSmartMadAndroidKey(string SM_APP_ID,string AdSpaceId,int ratio)
	{
		allAdsFreqArray[TYPE_SMARTMAD] = ratio;
		allAdsboolArray[TYPE_SMARTMAD] = true;			//ex allAdsboolArray[0] = true means SMARTMAD.......
		SmartMadAndroidSDK.SmartMadInit( SM_APP_ID,AdSpaceId);
		refreshDuration = REFRESH_DURATION;
		myShowAds = true;
		if (!myAdLoaded) myAdLoaded = true;
	}
	
	public void setNendAndroidKey(string NendSpotID, string NendApiKey,int ratio)
	{
		allAdsFreqArray[TYPE_NEND] = ratio;
		allAdsboolArray[TYPE_NEND] = true;			//ex allAdsboolArray[0] = true means NEND.......
		NendAndroidSDK.NendInit(NendSpotID, NendApiKey);
		refreshDuration = REFRESH_DURATION;
		myShowAds = true;
		if (!myAdLoaded) myAdLoaded = true;
	}
	public void setNendAppBankKey(string NendAppBankSpotID, string NendAppBankApiKey,int ratio)
	{
		allAdsFreqArray[TYPE_APPBANK] = ratio;
		allAdsboolArray[TYPE_APPBANK] = true;			//ex allAdsboolArray[0] = true means NENDAPPBANK.......
		NendAndroidSDK.NendAppBankInit(NendAppBankSpotID,NendAppBankApiKey);
		refreshDuration = REFRESH_DURATION;
		myShowAds = true;
		if (!myAdLoaded) myAdLoaded = true;
	}
	public void setImobileKey(string IMobilepublisherID, string IMobilemediaID, string IMobilespotID,int ratio)
	{
		allAdsFreqArray[TYPE_IMOBILE] = ratio;
		allAdsboolArray[TYPE_IMOBILE] = true;			//ex allAdsboolArray[0] = true means IMOBILE.......
		ImobileAndroidSDK.IMobileInit(IMobilepublisherID, IMobilemediaID,IMobilespotID);
		refreshDuration = REFRESH_DURATION;
		myShowAds = true;
		if (!myAdLoaded) myAdLoaded = true;
	}
	public void setWingItKey(string key,int ratio)
	{
		allAdsFreqArray[TYPE_WINGIT] = ratio;
		allAdsboolArray[TYPE_WINGIT] = true;			//ex allAdsboolArray[0] = true means WINGIT.......
		WingItAndroidSDK.wingItInit(key);
		refreshDuration = REFRESH_DURATION;
		myShowAds = true;
		if (!myAdLoaded) myAdLoaded = true;
	}
	public void setAmoadKey(string key,int ratio)
	{
		allAdsFreqArray[TYPE_AMOAD] = ratio;
		allAdsboolArray[TYPE_AMOAD] = true;			//ex allAdsboolArray[0] = true means AMOAD.......
		AmoadAndroidSDK.amoadInit(key);
		refreshDuration = REFRESH_DURATION;
		myShowAds = true;
		if (!myAdLoaded) myAdLoaded = true;
	}
	public void setAdwhirlKey(string key,int ratio)
	{
		// Fills the TYPE_ADMOB slot, so the weight and flag go there rather than to TYPE_ADWHIRL.
		setAdmobKey(key,ratio);		//for API 2.2
	}
	
	public void setAdmediationKey(string key)
	{
	}
	
	public void setNendKey(string nend, string spot)
	{
	}
	
	public void setAdmobKey(string key,int ratio)
	{
		allAdsFreqArray[TYPE_ADMOB] = ratio;
		allAdsboolArray[TYPE_ADMOB] = true;
		myAdmobKey = key;
		AdMobAndroid.init( myAdmobKey );
		
		refreshDuration = REFRESH_DURATION;
		// Unlike the other setters, this one hides instead of showing. hideAds acts only if
		// myAdLoaded was already true from an earlier setter.
		hideAds();
		if (!myAdLoaded) myAdLoaded = true;
	}
	
	bool canShowAds()
	{
		if (myAdLoaded && !myShowAds) return true; else return false;
	}
	
	int myAdsDelay;
	
	//	
	//	HOUSE ADS
	//
	bool myHideAllAds;
	Texture2D myHouseImage;
	string myHouseLink;
	int myHouseFreq;
	bool myNeedShowHouseAds;
	bool myShowHouseAds;
	bool myHouseAdsLoaded;
	public GUIStyle btnHouseAdsClose;
	System.DateTime myLastShowHouseAdsTime;
	
	
	public IEnumerator setHouseImage(string imageURL)
	{
		//	load image from URL
		WWW image = new WWW("http://" + imageURL);
		
		// Wait for download to complete
        yield return image;

		// After yield return image the download is done, so the loop body runs once and exits.
		while (true)
		{
			//	if image already done load, set it to texture
			if(image.isDone)
			{
				// A failed download keeps the cached image and leaves the house ad unloaded.
				if (image.error != null) yield break;
				myHouseImage = new Texture2D(image.texture.width, image.texture.height, TextureFormat.ARGB32, false);
				image.LoadImageIntoTexture(myHouseImage);
				myHouseImage = (Texture2D)image.texture;
				// showHouseAds reloads this saved copy when there is no connection.
				saveAdImage("houseAd.png", myHouseImage);
				
				if (!myHouseAdsLoaded) myHouseAdsLoaded = true;
				//	end
				yield break;
			}
		}
	}
	
	public void setHouseLink(string linkURL)
	{
		myHouseLink = linkURL;
		PlayerPrefs.SetString("ADS_HOUSE_ADS_LINK", linkURL);
	}
	
	public void setHouseFreq(int freq)
	{
		myHouseFreq = freq;
	}
	
	public void showHouseAds()
	{
		if (myHideAllAds) return;
		
		// While offline, a cached image and the stored link stand in for a fresh download. This
		// happens at most once, since it only runs while nothing is loaded.
		if (!appLogin.connection) 
		{
			if (isAdImageExist("houseAd.png") && !myHouseAdsLoaded)
			{
				myHouseImage = (Texture2D)loadAdImage("houseAd.png");
				myHouseLink = PlayerPrefs.GetString("ADS_HOUSE_ADS_LINK", string.Empty);
				if (!myHouseAdsLoaded) myHouseAdsLoaded = true;
			}
		}
		
		if (!myHouseAdsLoaded) return;
		
		if (myShowHouseAds)
		{
			//	draw gray background
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), imgBG);
			//	draw image to about 80% of width height
			GUI.DrawTexture(new Rect((Screen.width - (Screen.width * 0.8f)) / 2, 
									(Screen.height - (Screen.height * 0.8f)) / 2,
									Screen.width * 0.8f, Screen.height * 0.8f), 
									myHouseImage, ScaleMode.ScaleToFit);
			
			Rect closeRect = GlobalRes.scaleByPhone(new Rect (0, 0, 100, 100));
			// Centres the close button on the top-right corner of the image area. Example: a
			// screen width of 800 gives a left margin of 80 and an area width of 640, so x = 720 -
			// width/2.
			closeRect.x = ((Screen.width - (Screen.width * 0.8f)) / 2) + (Screen.width * 0.8f) - (closeRect.width / 2);
			closeRect.y = ((Screen.height - (Screen.height * 0.8f)) / 2) - (closeRect.height / 2);
			if (GUI.Button(closeRect, string.Empty, btnHouseAdsClose))
			{
				myShowHouseAds = false;
				myShowIconAds = true;
			}
			else 
			{
				//	detect mouse click
				bool clickIgnore = ((Input.mousePosition.x >= closeRect.xMin) && 
									(Input.mousePosition.x <= closeRect.xMax) &&
									((Screen.height - Input.mousePosition.y) >= closeRect.yMin) &&
									((Screen.height - Input.mousePosition.y) <= closeRect.yMax));
				// A press outside the close button opens the link. myAdsDelay = 1 then keeps
				// isShowingHouseAds true until processHouseAds clears it.
				if ((!clickIgnore) && (detectHouseAds())) myAdsDelay = 1;
			}
		}
	}
	
	bool detectHouseAds()
	{
		if (!myShowHouseAds) return false;
		if (Input.GetMouseButtonDown(0))
		{
			// Any left-button press anywhere counts as a click. The stored link has no scheme, so
			// one is prefixed.
			Application.OpenURL("http://" + myHouseLink);
			myShowHouseAds = false;
			myShowIconAds = true;
			showAds();
			//	click
			return true;
		}
		return false;
	}
	
	public void needShowHouseAds(bool show)
	{
		myNeedShowHouseAds = show;
	}
	
	public bool isShowingHouseAds()
	{
		// Counts the short interval after a click as still showing.
		if (myAdsDelay != 0) return true;
		return myShowHouseAds;
	}
	
	//	
	//	ICON ADS
	//
	Texture2D[] myIconImage;
	string[] myIconLink;
	Texture2D myIconAd;
	int myTotalIcon;
	int myIconAdNo;
	bool myChangeIconAd;
	bool myShowIconAds;
	bool myIconAdsLoaded;
	/// <summary>
	/// index must be below MAXLINKS (10), the size init gives the arrays.
	/// </summary>
	public IEnumerator setIconImage(string imageURL, int index)
	{
		//	load image from URL
		WWW image = new WWW("http://" + imageURL);
				
		// Wait for download to complete
        yield return image;

		while (true)
		{
			//	if image already done load, set it to texture
			if(image.isDone)
			{
				float scale = 320.0f / Screen.width;
				
				myIconImage[index] = new Texture2D(image.texture.width, image.texture.height, TextureFormat.ARGB32, false);
				image.LoadImageIntoTexture(myIconImage[index]);
				myIconImage[index]= (Texture2D)image.texture;
				saveAdImage("iconAd" + index + ".png", myIconImage[index]);
				
				// Example: with myTotalIcon 3, only index 2 finishing marks the icons as loaded,
				// whatever order the downloads finish in.
				if ((index+1) == myTotalIcon) 
				{
					myIconAdsLoaded = true;
				}
				
				//	end
				yield break;
			}
		}
	}
	
	public void setIconLink(string linkURL, int index)
	{
		myIconLink[index] = linkURL;
		PlayerPrefs.SetString("ADS_ICON_ADS_LINK_" + index, linkURL);
	}
	
	public void setTotalIcon(int total)
	{
		myTotalIcon = total;
	}
	
	public void showIconAds()
	{
		if (myHideAllAds) return;
		if (!myIconAdsLoaded) return;
		
		if (myShowIconAds)
		{
			if (myChangeIconAd && (myTotalIcon > 0))
			{
				// The int overload excludes the max, giving slots 0..myTotalIcon-1.
				int iconAdNo = Random.Range(0, myTotalIcon);
				// If the chosen slot has no image yet, the previous icon stays on screen with its
				// link.
				if (myIconImage[iconAdNo] != null)
				{
					myIconAd = myIconImage[iconAdNo];
					myIconAdNo = iconAdNo;
				}
				myChangeIconAd = false;
			}
			
			float size = 64 + 8;
			// 72 reference units square before scaling. The hit test flips mouse y with
			// Screen.height - y because mouse input counts from the bottom while GUI rects count
			// from the top.
			Rect iconPos = GlobalRes.scaleByPhone(new Rect(myIconPosX, myIconPosY, size, size));
			GUI.DrawTexture(iconPos, myIconAd);
			
			//	click to open link
			if ((Input.mousePosition.x >= iconPos.x) && (Input.mousePosition.x <= (iconPos.x + iconPos.width))
				&& ((Screen.height - Input.mousePosition.y) >= iconPos.y) && ((Screen.height - Input.mousePosition.y) <= (iconPos.y + iconPos.height))
				&& detectIconAds()) myAdsDelay = 1;
		}		
	}
	
	bool detectIconAds()
	{
		if (!myShowIconAds) return false;
		if (Input.GetMouseButtonDown(0))
		{
			Application.OpenURL("http://" + myIconLink[myIconAdNo]);
			return true;
		}
		return false;
	}
	
	bool canShowIcon()
	{
		// The icon turns on only when it is loaded, not already shown, and no house ad is up.
		if (!myShowIconAds && myIconAdsLoaded && !myShowHouseAds) return true;
		return false;
	}
	
	//	
	//	DIALOG ADS
	//
	
	string myDialogText;
	string myDialogLink;
	int myDialogFreq;
	bool myShowDialogAds;
	bool myDialogAdsLoaded;
	string[] myDialogButton;
	System.DateTime myLastShowDialogAdsTime;
	
	public void setDialogText(string text)
	{
		myDialogText = text;
	}
	
	public void setDialogLink(string link)
	{
		myDialogLink = "http://" + link;
	}
	
	public void setDialogFreq(int freq)
	{
		myDialogFreq = freq;
		// Setting the frequency is what marks the dialog as loaded, so set the text and link
		// before it.
		myDialogAdsLoaded = true;
	}
	
	public void showDialogAds()
	{
		if (myHideAllAds) return;
		if (!myDialogAdsLoaded) return;
		
		if (myShowDialogAds)
		{
			EtceteraAndroid.showAlert(string.Empty, myDialogText, myDialogButton[1], myDialogButton[0]);
			// The handler is added on each showing and removed after any button press, so only one
			// subscription is active per alert.
			EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClicked;
			myShowDialogAds = false;
		}		
	}
	
	void alertButtonClicked(string text)
	{
		if (text == "Install")
		{
			Application.OpenURL(myDialogLink);
		}
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClicked;
	}
	
	void dismissingViewControllerEvent()
	{
		showAds();
		EtceteraAndroidManager.webViewCancelledEvent -= dismissingViewControllerEvent;
	}

	bool canShowDialog()
	{
		if (!myDialogAdsLoaded) return false;
		System.DateTime timecheck = new System.DateTime(myLastShowDialogAdsTime.Ticks);		
		timecheck=timecheck.AddMinutes(myDialogFreq);
		if (System.DateTime.Now < timecheck) return false;

		// Calling this check records now as the last showing and persists it, so a true result
		// also starts the next gap.
		myLastShowDialogAdsTime = System.DateTime.Now;
		long values = myLastShowDialogAdsTime.Ticks;
		PlayerPrefs.SetString("KEY_LAST_DIALOG_ADS_TIME", values.ToString());
		
		return true;
	}
	
	//
	// SAVE TEXTURE
	//
	
	bool isAdImageExist(string name)
	{
		// Creates the cache directory as a side effect even when only checking.
		if (!Directory.Exists(Application.persistentDataPath + "/ads/")) 
		{
			Directory.CreateDirectory(Application.persistentDataPath + "/ads/");
		}
		
		if (File.Exists(Application.persistentDataPath + "/ads/" + name))
			return true;
		return false;
	}
	
	void saveAdImage(string name, Texture2D image)
	{
		Debug.Log(name);
		byte[] date = image.EncodeToPNG();
		if (!Directory.Exists(Application.persistentDataPath + "/ads/")) 
		{
			Directory.CreateDirectory(Application.persistentDataPath + "/ads/");
		}
		File.WriteAllBytes(Application.persistentDataPath + "/ads/" + name, date);
	}
	
	Texture2D loadAdImage(string name)
	{
		if (!Directory.Exists(Application.persistentDataPath + "/ads/")) 
		{
			Directory.CreateDirectory(Application.persistentDataPath + "/ads/");
		}
		
		byte[] date = File.ReadAllBytes(Application.persistentDataPath + "/ads/" + name);
		// LoadImage resizes the 0x0 texture to the decoded PNG's size.
		Texture2D image = new Texture2D(0,0);
		image.LoadImage (date);
		return image;
	}
	
	//	
	//	MISC
	//
	public Texture imgBG;
	/// <summary>
	/// While set, showAds and the house, icon and dialog draws all return early. Banners already on
	/// screen are not hidden by this flag.
	/// </summary>
	public void hideAllAds(bool hide)
	{
		myHideAllAds = hide;
	}
	
}
