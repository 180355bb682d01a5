/*
 * Runs at startup to create the persistent manager objects, then hands over to scene 1. Each
 * manager is looked up by name and instantiated from Resources/GameObject/<name> only when absent.
 * It is renamed to drop Unity's "(Clone)" suffix so later Find calls match, and marked
 * DontDestroyOnLoad so it survives scene changes. References to newly created components are kept
 * in locals and written into Game at the end, after which the bootstrap object destroys itself.
 */
using System;
using UnityEngine;

public class s_bootstrap : MonoBehaviour
{
    private void Awake()
    {
        // The player stops updating while the application is in the background.
        Application.runInBackground = false;
        GameObject gameObject = GameObject.Find("Game");
        Game game = null;
        User user = null;
        UIInterface uIInterface = null;
        AdvertisementManager advertisementManager = null;
        InGamePurchase inGamePurchase = null;
        ApplicationLogin applicationLogin = null;
        SoundManager soundManager = null;
        // Game is created first so that the EtceteraAndroidManager branch and the final wiring can
        // reach it.
        if (gameObject == null)
        {
            GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GameObject/Game"));
            gameObject2.name = "Game";
            game = (Game)gameObject2.GetComponent("Game");
            UnityEngine.Object.DontDestroyOnLoad(gameObject2);
        }
        gameObject = GameObject.Find("User");
        if (gameObject == null)
        {
            GameObject gameObject3 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GameObject/User"));
            gameObject3.name = "User";
            user = (User)gameObject3.GetComponent("User");
            // The user's saved data is loaded immediately after the object is created.
            user.loadData();
            UnityEngine.Object.DontDestroyOnLoad(gameObject3);
        }
        gameObject = GameObject.Find("UIInterface");
        if (gameObject == null)
        {
            GameObject gameObject4 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GameObject/UIInterface"));
            gameObject4.name = "UIInterface";
            uIInterface = (UIInterface)gameObject4.GetComponent("UIInterface");
            UnityEngine.Object.DontDestroyOnLoad(gameObject4);
        }
        gameObject = GameObject.Find("ApplicationLogin");
        if (gameObject == null)
        {
            GameObject gameObject5 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GameObject/ApplicationLogin"));
            gameObject5.name = "ApplicationLogin";
            applicationLogin = (ApplicationLogin)gameObject5.GetComponent("ApplicationLogin");
            UnityEngine.Object.DontDestroyOnLoad(gameObject5);
        }
        gameObject = GameObject.Find("AdvertisementManager");
        if (gameObject == null)
        {
            GameObject gameObject6 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GameObject/AdvertisementManager"));
            gameObject6.name = "AdvertisementManager";
            advertisementManager = (AdvertisementManager)gameObject6.GetComponent("AdvertisementManager");
            UnityEngine.Object.DontDestroyOnLoad(gameObject6);
            // Initialisation runs only when the manager is created here, so a surviving instance
            // is not initialised again.
            advertisementManager.init();
        }
        gameObject = GameObject.Find("StoreKitManager");
        if (gameObject == null)
        {
            GameObject gameObject7 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GameObject/StoreKitManager"));
            gameObject7.name = "StoreKitManager";
            UnityEngine.Object.DontDestroyOnLoad(gameObject7);
        }
        gameObject = GameObject.Find("IABAndroidManager");
        if (gameObject == null)
        {
            GameObject gameObject8 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GameObject/IABAndroidManager"));
            gameObject8.name = "IABAndroidManager";
            UnityEngine.Object.DontDestroyOnLoad(gameObject8);
        }
        gameObject = GameObject.Find("InGamePurchase");
        if (gameObject == null)
        {
            GameObject gameObject9 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GameObject/InGamePurchase"));
            gameObject9.name = "InGamePurchase";
            inGamePurchase = (InGamePurchase)gameObject9.GetComponent("InGamePurchase");
            UnityEngine.Object.DontDestroyOnLoad(gameObject9);
        }
        gameObject = GameObject.Find("SoundManager");
        if (gameObject == null)
        {
            GameObject gameObject10 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GameObject/SoundManager"));
            gameObject10.name = "SoundManager";
            soundManager = (SoundManager)gameObject10.GetComponent("SoundManager");
            UnityEngine.Object.DontDestroyOnLoad(gameObject10);
            soundManager.initSource();
        }
        gameObject = GameObject.Find("EtceteraAndroidManager");
        if (gameObject == null)
        {
            GameObject gameObject11 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GameObject/EtceteraAndroidManager"));
            gameObject11.name = "EtceteraAndroidManager";
            EtceteraAndroidManager etceteraManager = (EtceteraAndroidManager)gameObject11.GetComponent("EtceteraAndroidManager");
            UnityEngine.Object.DontDestroyOnLoad(gameObject11);
            // The link is made only when Game was created in this same call.
            if (game != null)
            {
                game.myEtceteraManager = etceteraManager;
            }
        }
        gameObject = GameObject.Find("GameCenterManager");
        if (gameObject == null)
        {
            GameObject gameObject12 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GameObject/GameCenterManager"));
            gameObject12.name = "GameCenterManager";
            UnityEngine.Object.DontDestroyOnLoad(gameObject12);
        }
        // Each reference assigned here stays null unless that manager was also created in this
        // call.
        if (game != null)
        {
            game.myUser = user;
            game.myUIInterface = uIInterface;
            game.myInGamePurchase = inGamePurchase;
            game.myApplicationLogin = applicationLogin;
            game.myAdvertisementManager = advertisementManager;
            game.mySoundManager = soundManager;
        }
        // Destroy is deferred to the end of the frame, so the frame-rate setting and the scene
        // load below still run.
        UnityEngine.Object.Destroy(base.gameObject);
        Application.targetFrameRate = 60;
        // Loads the scene at build index 1 through the LoadLevel API.
        Application.LoadLevel(1);
    }
}
