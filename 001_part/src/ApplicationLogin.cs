/*
 * Fetches ad configuration from a remote server at login and pushes it into the scene's
 * AdvertisementManager. startLogin finds the manager, applies its defaults and starts the login
 * coroutine. The coroutine posts device and user details with a Basic Authorization header and
 * waits for the reply. The reply is wrapped in one root element, parsed as XML, and each known ad
 * tag is read through findNodeValue and handed to a matching setter on the manager. House and
 * dialog ads fall back through numbered variants via getHouseAds and getDialogAds, and the
 * returned user ID is kept in PlayerPrefs for the next login.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Xml;
using System;
using System.Runtime.InteropServices;

public class ApplicationLogin : MonoBehaviour
{
	
	/// <summary>
	/// Resolved in startLogin, so login and the two ad helpers depend on startLogin having run
	/// first.
	/// </summary>
	public AdvertisementManager adsManager;
	/// <summary>
	/// Set false when a login starts and true once a reply arrives without error, so other code can
	/// poll it to tell whether the server answered.
	/// </summary>
	public bool connection;
	/// <summary>
	/// Loaded from PlayerPrefs before each request and overwritten by the USERID element of a
	/// reply, so one ID carries across launches.
	/// </summary>
	String mySpalsUserID;
	/// <summary>
	/// Static, so it is shared by every ApplicationLogin instance and survives scene loads for the
	/// life of the process.
	/// </summary>
	private static bool inited = false;
    /// <summary>
    /// Upper bound on the numbered icon slots read from ICONAD, IMG1_URL through IMG10_URL.
    /// </summary>
    private static int MAXLINKS = 10;
	
	[DllImport("__Internal")]
    public static extern int isApplicationInstalled_(string urlscheme);
	
    /// <summary>
    /// Entry point: it must run before login, because login and the ad helpers call adsManager
    /// without checking it. The defaults are applied before the request, so they stay in place when
    /// the request fails or the reply has no ad tags.
    /// </summary>
    public void startLogin()
    {
        GameObject AdsobjectManager;
        AdsobjectManager = GameObject.Find("AdvertisementManager");
        adsManager = (AdvertisementManager)AdsobjectManager.GetComponent("AdvertisementManager");
        adsManager.defualtads();

        connection = false;

        StartCoroutine(login());


    }

    /// <summary>
    /// GetElementsByTagName searches every descendant of root, not only its direct children. The
    /// value returned is the text of the first matching element's first child node. It returns null
    /// when no element has that tag, and every caller uses that null to skip a setting.
    /// </summary>
    String findNodeValue(XmlElement root, String key)
    {

        XmlNodeList nodeList = root.GetElementsByTagName(key);
        if (nodeList != null && nodeList.Count > 0 && nodeList.ToString().Length > 0)
        {

            XmlElement node = (XmlElement)nodeList.Item(0);

            return node.FirstChild.Value;
        }
        return null;
    }

    /// <summary>
    /// The request runs asynchronously inside a coroutine, so the caller of startLogin gets control
    /// back before any reply is applied.
    /// </summary>
    IEnumerator login()
    {
        WWWForm form = new WWWForm();
        Hashtable headers = form.headers;
        // GetString returns an empty string when the key was never saved, which is what the check
        // before the id field relies on.
        mySpalsUserID = PlayerPrefs.GetString("KEY_SPALS_ID");
        // Unity's form.headers returns a table the caller may extend; the Authorization header is
        // added to it further down and sent with the post.
        string auth = "Basic " + System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("API_USER:API_PASSWORD"));
        
        
        form.AddField("pn", "com.jalnotia.crazychase");
        form.AddField("pv", "1.0.2");
        form.AddField("ov", SystemInfo.operatingSystem);
        form.AddField("model", SystemInfo.deviceModel);


        // Application.systemLanguage.ToString() yields enum names such as "Japanese" or "French".
        // Only Japanese maps to "ja"; every other language, Chinese included, is sent as "en".
        String lang = Application.systemLanguage.ToString();

        if (lang.CompareTo("jp") == 0 || lang == SystemLanguage.Japanese.ToString())
        {
            lang = "ja";
        }
        else
        {
            lang = "en";
        }

        form.AddField("lang", lang);
        Debug.Log("Lang: " + lang);
        

        // A first launch has no saved ID, so no id field is sent and the server's reply is
        // expected to supply one in USERID.
        if (mySpalsUserID != string.Empty)
        {
            form.AddField("id", mySpalsUserID);
        }
        Debug.Log("UserID=" + mySpalsUserID);
        
        headers.Add("Authorization", auth);

        
        WWW w = new WWW("https://www.adconfig-server.example/spals/post/post_android.php", form.data, headers);

        yield return w;
        Debug.Log("Login success! getting data");
        // The WWW request has already completed after the yield above, so isDone is true on the
        // first pass and the loop exits through one of its breaks.
        while (true)
        {
            
            if (w.isDone)
            {

                // Login Process
                Debug.Log("W.text: " + w.text);
                // Escaping every ampersand lets raw URLs with query strings load as XML, but it
                // also turns any entity already escaped by the server, such as "&amp;", into a
                // double-escaped "&amp;amp;".
                String newW = w.text.Replace("&", "&amp;");
                Debug.Log("W.text: " + newW);

                // A failed request leaves connection false and inited unset, so a later login
                // tries again.
                if (w.error != null)
                {
                    break;
                }

                // inited is static, so the reply is applied at most once per process even when
                // startLogin runs again from another scene or object; later runs send the request,
                // mark the connection and discard the answer.
                if (inited)
                {
                    connection = true;
                    break;
                }

                else
                {

                    connection = true;
                    if (newW != string.Empty)
                    {
                        //Load in xml format
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        //For Android
                        doc.Load(new StringReader("<ROOT>" + newW + "</ROOT>"));

                        // The string starts with the added ROOT tag and has no XML declaration, so
                        // the document's first child is that wrapper element.
                        XmlNodeList rootList = doc.ChildNodes;
                        XmlElement root = (XmlElement)rootList.Item(0);
                        
                        // GetElementsByTagName returns an empty list rather than null when a tag
                        // is absent. In the blocks below, Item(0) returning null is what skips a
                        // missing provider.
                        XmlNodeList userID = root.GetElementsByTagName("USERID");
                        if (userID != null && userID.Count > 0 && userID.ToString().Length > 0)
                        {

                            XmlElement nod = (XmlElement)userID.Item(0);
                            mySpalsUserID = nod.FirstChild.Value;
                            // Persisting the ID here means the next login sends it as the id
                            // field.
                            PlayerPrefs.SetString("KEY_SPALS_ID", mySpalsUserID);

                        }
                        
                        XmlNodeList adwhirlAds = root.GetElementsByTagName("ADWHIRL");
                        if (adwhirlAds != null)
                        {
                            Debug.Log("In adwhirl");
                            XmlElement nod = (XmlElement)adwhirlAds.Item(0);
                            if (nod != null)
                            {
                                String key = findNodeValue(nod, "KEY");
                                // RATIO is parsed before the key is checked, so a RATIO value is
                                // read even when the KEY element is absent.
                                int ratio = int.Parse(findNodeValue(nod, "RATIO"));
                                
                                if (key != null)
                                {
                                    adsManager.setAdwhirlKey(key, ratio);
                                }


                                
                            }
                        }
                        
                        XmlNodeList nendAds = root.GetElementsByTagName("NEND");
                        if (nendAds != null)
                        {
                            XmlElement nod = (XmlElement)nendAds.Item(0);
                            if (nod != null)
                            {
                                // Both the spot and the API key must be present for this provider
                                // to be configured; the ratio alone is not applied.
                                String key = findNodeValue(nod, "APIKEY");
                                String spot = findNodeValue(nod, "SPOTID");
                                Debug.Log("nendkey: " + key);
                                Debug.Log("nendspot: " + spot);
                                int ratio = int.Parse(findNodeValue(nod, "RATIO"));
                                Debug.Log("nendAds:" + ratio);
                                if (key != null && spot != null)
                                {


                                    adsManager.setNendAndroidKey(spot, key, ratio);


                                }
                            }
                        }
                        
                        XmlNodeList NendAppBankAds = root.GetElementsByTagName("APPBANK");
                        if (NendAppBankAds != null)
                        {
                            XmlElement nod = (XmlElement)NendAppBankAds.Item(0);
                            if (nod != null)
                            {
                                String key = findNodeValue(nod, "APIKEY");
                                String spot = findNodeValue(nod, "SPOTID");
                                Debug.Log("NendAppBankkey: " + key);
                                Debug.Log("NendAppBankspot: " + spot);
                                int ratio = int.Parse(findNodeValue(nod, "RATIO"));
                                Debug.Log("NendAppBankAds:" + ratio);
                                if (key != null && spot != null)
                                {


                                    adsManager.setNendAppBankKey(spot, key, ratio);

                                }
                            }
                        }

                        // ADMEDIATION and ADMOB both call setAdmobKey. When a reply has both tags,
                        // the ADMOB values are passed in last.
                        XmlNodeList admediationAds = root.GetElementsByTagName("ADMEDIATION");
                        if (admediationAds != null)
                        {
                            Debug.Log("In admediation");


                            XmlElement nod = (XmlElement)admediationAds.Item(0);
                            if (nod != null)
                            {
                                String key = findNodeValue(nod, "KEY");
                                int ratio = int.Parse(findNodeValue(nod, "RATIO"));

                                if (key != null)
                                {
                                    adsManager.setAdmobKey(key, ratio);
                                }

                            }
                        }
                        
                        XmlNodeList AdmobAds = root.GetElementsByTagName("ADMOB");
                        if (AdmobAds != null)
                        {
                            XmlElement nod = (XmlElement)AdmobAds.Item(0);
                            if (nod != null)
                            {

                                Debug.Log("has key");
                                String key = findNodeValue(nod, "PUBLISHERID");
                                int ratio = int.Parse(findNodeValue(nod, "RATIO"));
                                Debug.Log("admob:" + ratio);
                                if (key != null)
                                {
                                    adsManager.setAdmobKey(key, ratio);
                                }
                                Debug.Log("admob: " + key);
                            }
                        }
                        
                        XmlNodeList WingItAds = root.GetElementsByTagName("WINGIT");
                        if (WingItAds != null)
                        {
                            XmlElement nod = (XmlElement)WingItAds.Item(0);
                            if (nod != null)
                            {

                                Debug.Log("has key");
                                String key = findNodeValue(nod, "ID");
                                int ratio = int.Parse(findNodeValue(nod, "RATIO"));
                                Debug.Log("WingIt:" + ratio);
                                if (key != null)
                                {
                                    adsManager.setWingItKey(key, ratio);
                                }
                                Debug.Log("WingIt: " + key);
                            }
                            
                        }
                        // This branch depends only on the device language, not on the reply, and
                        // passes fixed identifiers with a ratio of 100.
                        if (Application.systemLanguage.ToString() == SystemLanguage.Chinese.ToString())
                        {

                            adsManager.setSmartMadAndroidKey("SMARTMAD_SPOT_ID", "SMARTMAD_APP_ID", 100);

                        }
                        
                        XmlNodeList AmoadAds = root.GetElementsByTagName("AMOAD");
                        if (AmoadAds != null)
                        {
                            XmlElement nod = (XmlElement)AmoadAds.Item(0);
                            if (nod != null)
                            {

                                Debug.Log("has key");
                                String key = findNodeValue(nod, "SID");
                                int ratio = int.Parse(findNodeValue(nod, "RATIO"));
                                Debug.Log("AMOAD:" + ratio);
                                if (key != null)
                                {
                                    adsManager.setAmoadKey(key, ratio);
                                }
                                Debug.Log("AMOAD: " + key);
                            }
                            
                        }
                        
                        
                        // All three identifiers must be present before setImobileKey is called;
                        // any missing one skips the provider while the values are still logged.
                        XmlNodeList IMobileAds = root.GetElementsByTagName("IMOBILE");
                        if (IMobileAds != null)
                        {
                            XmlElement nod = (XmlElement)IMobileAds.Item(0);
                            if (nod != null)
                            {

                                Debug.Log("has key");
                                String key1 = findNodeValue(nod, "PUBLISHERID");
                                String key2 = findNodeValue(nod, "MEDIAID");
                                String key3 = findNodeValue(nod, "SPOTID");
                                int ratio = int.Parse(findNodeValue(nod, "RATIO"));

                                Debug.Log("Imobile:" + ratio);

                                if (key1 != null && key2 != null && key3 != null)
                                {
                                    adsManager.setImobileKey(key1, key2, key3, ratio);
                                }
                                Debug.Log("IMobile: " + key1);
                                Debug.Log("IMobile: " + key2);
                                Debug.Log("IMobile: " + key3);
                            }

                        }

                        // Tries HOUSEAD, then HOUSEAD2, then HOUSEAD3, stopping at the first that
                        // getHouseAds accepts. For example, if HOUSEAD promotes an app the device
                        // reports as installed, it returns false and HOUSEAD2 is tried.
                        XmlNodeList houseAds = root.GetElementsByTagName("HOUSEAD");
                        bool rc = getHouseAds(houseAds);
                        if (rc == false)
                        {
                            houseAds = root.GetElementsByTagName("HOUSEAD2");
                            rc = getHouseAds(houseAds);
                        }
                        if (rc == false)
                        {
                            houseAds = root.GetElementsByTagName("HOUSEAD3");
                            rc = getHouseAds(houseAds);
                        }

                        XmlNodeList iconAds = root.GetElementsByTagName("ICONAD");
                        if (iconAds != null)
                        {
                            Debug.Log("has Icon ad");

                            XmlElement nod = (XmlElement)iconAds.Item(0);
                            if (nod != null)
                            {
                                int iconAdsCount = 0;
                                
                                // Slot numbers in the reply run from 1 to MAXLINKS. iconAdsCount
                                // packs the accepted ones into consecutive indexes: if only
                                // IMG1_URL and IMG3_URL are present, they become indexes 0 and 1,
                                // and the total is 2.
                                for (int i = 0; i < MAXLINKS; i++)
                                {
                                    Debug.Log("get icon and link");
                                    String iconURL = findNodeValue(nod, "IMG" + (i + 1) + "_URL");
                                    String linkURL = findNodeValue(nod, "LINK" + (i + 1) + "_URL");
                                    String urlScheme = findNodeValue(nod, "URL_SCHEME" + (i + 1));

                                    // isApplicationInstalled returns 0 for a null scheme, so an
                                    // icon without URL_SCHEME is still shown.
                                    if (iconURL != null && isApplicationInstalled(urlScheme) == 0)
                                    {
                                        // setIconImage is started as its own coroutine, so images
                                        // load in the background while the loop continues.
                                        StartCoroutine(adsManager.setIconImage(iconURL, iconAdsCount));
                                        if (linkURL != null)
                                        {
                                            adsManager.setIconLink(linkURL, iconAdsCount);
                                        }
                                        
                                        iconAdsCount = iconAdsCount + 1;
                                        
                                    }
                                }

                                // Called even when no icon was accepted, which sends a total of 0.
                                adsManager.setTotalIcon(iconAdsCount);
                                
                            }
                        }
                        

                        // Same three-step fallback as the house ads, through DIALOGAD, DIALOGAD2
                        // and DIALOGAD3; rc is reused from the house ad step and reassigned here.
                        XmlNodeList dialogAds = root.GetElementsByTagName("DIALOGAD");
                        rc = getDialogAds(dialogAds);
                        if (rc == false)
                        {
                            dialogAds = root.GetElementsByTagName("DIALOGAD2");
                            rc = getDialogAds(dialogAds);
                        }
                        if (rc == false)
                        {
                            dialogAds = root.GetElementsByTagName("DIALOGAD3");
                            rc = getDialogAds(dialogAds);
                        }
                    }
                    // Set only on the non-error path, including when the reply text is empty, so
                    // an empty reply also counts as initialised.
                    inited = true;
                    break;
                }
                
            }
            
        }
        
    }

    /// <summary>
    /// Returns true only when the element exists, does not promote an installed app, and has an
    /// IMG_URL. A false result tells login to try the next HOUSEAD variant. The link and frequency
    /// are optional and are set only when present.
    /// </summary>
    public bool getHouseAds(XmlNodeList houseAds)
    {
        if (houseAds != null)
        {
            XmlElement nod = (XmlElement)houseAds.Item(0);
            if (nod != null)
            {
                String iconURL = findNodeValue(nod, "IMG_URL");
                String linkURL = findNodeValue(nod, "LINK_URL");
                String frequency = findNodeValue(nod, "FREQUENCY");
                String urlScheme = findNodeValue(nod, "URL_SCHEME");
                // A missing URL_SCHEME skips this check, so the ad is accepted on the other
                // conditions alone.
                if (urlScheme != null && isApplicationInstalled(urlScheme) == 1)
                {
                    return false;
                }
                if (iconURL != null)
                {
                    // The image loads in a separate coroutine, so this method returns true before
                    // the image has arrived.
                    StartCoroutine(adsManager.setHouseImage(iconURL));

                    if (linkURL != null)
                    {
                        adsManager.setHouseLink(linkURL);

                    }
                    if (frequency != null)
                    {
                        adsManager.setHouseFreq(int.Parse(frequency));

                    }

                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Unlike getHouseAds, this accepts the element even when TEXT is missing. Once a DIALOGAD
    /// variant exists and its scheme is not reported as installed, no later variant is tried. Each
    /// field is passed on only when present.
    /// </summary>
    public bool getDialogAds(XmlNodeList dialogAds)
    {
        if (dialogAds != null)
        {
            XmlElement nod = (XmlElement)dialogAds.Item(0);
            if (nod != null)
            {
                String text = findNodeValue(nod, "TEXT");
                String linkURL = findNodeValue(nod, "LINK_URL");
                String frequency = findNodeValue(nod, "FREQUENCY");
                String urlScheme = findNodeValue(nod, "URL_SCHEME");
                if (urlScheme != null && isApplicationInstalled(urlScheme) == 1)
                {
                    return false;
                }
                if (text != null)
                {
                    adsManager.setDialogText(text);

                }
                if (linkURL != null)
                {
                    adsManager.setDialogLink(linkURL);

                }
                if (frequency != null)
                {
                    adsManager.setDialogFreq(int.Parse(frequency));

                }


                return true;
            }
            else { return false; }
        }
        else { return false; }
    }
    /// <summary>
    /// Returns 1 only when the scheme matches the game's own package name and 0 for anything else,
    /// null included. Both ad helpers therefore reject only entries that promote this game itself.
    /// </summary>
    public int isApplicationInstalled(String urlscheme)
    {
        if (urlscheme != null && urlscheme.CompareTo("com.jalnotia.crazychase") == 0)
        {
            return 1;
        }
        return 0;
    }
}
