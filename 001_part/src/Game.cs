/*
 * Drives one run of the game: it holds the per-day values (HP, stamina, speed, timers, active item
 * effect, backpack slots) and the integer game and menu states, and ties the scene's managers,
 * character, bus, camera, UI and user data together. initLevel builds those objects from Resources
 * prefabs and gives each one a myGame reference back to this class. startGame resets the per-day
 * values for a given day. process then advances every object once and applies regeneration,
 * stamina drain or recovery, effect expiry and the win/lose distance checks. gameover and
 * finishLevel end a day by changing state, opening a menu, recording achievements and saving the
 * user.
 */
using UnityEngine;
using System.Collections;

public class Game : MonoBehaviour {

	/// <summary>
	/// Holds one of the STATE_* values below; most per-frame logic here runs only while it equals
	/// STATE_PLAY.
	/// </summary>
	public int myGameState;
	/// <summary>
	/// Holds one of the MENU_STATE_* values, or 0 while no menu is shown during play.
	/// </summary>
	public int myMenuState = 0;
	public bool myLoadingLevel;
	/// <summary>
	/// Set by pause and cleared by resume; the process* methods stop changing HP, stamina, effects
	/// and timers while it is set.
	/// </summary>
	public bool myPauseFlag = false;
	
	public WorldPartManager myWorldPartManager;
	public ObstacleManager myObstacleManager;
	public ItemManager myItemManager;
	public VehicleManager myVehicleManager;

	public MainChar myMainChar;
	public MainBus myMainBus;
	public MainCamera myMainCamera;
	
	public User myUser;
	public UIInterface myUIInterface;
	public InGamePurchase myInGamePurchase;
	public SoundManager mySoundManager;
	public ApplicationLogin myApplicationLogin;
	public AdvertisementManager myAdvertisementManager;
	public EtceteraAndroidManager myEtceteraManager;
	
	public GameObject myIntroScene;
	public GameObject myIntroChar;
	public GameObject myIntroLight;
	public GameObject myGameLight;
	
	// game data
	public float myMoveSpeed;
	public float mySpeedDistModifier = 1.0f;
	public float mySprintSpeedModifier = 1.0f;
	public float myHP;
	public float myStamina;
	public int myDay = 0;
	public int myCoinsCollectedToday = 0;
	public int myComboCount = 0;
	public int mySprintStartDistance = 0;
	/// <summary>
	/// Seconds of unpaused play in the current day; finishLevel compares it with 30 and 15 for the
	/// catch-bus achievements.
	/// </summary>
	public float myTimeUsed = 0;
	public int myContinueNotes = 0;
	/// <summary>
	/// 0 means no timed effect; otherwise it is the item type (7 to 11) set by useItem, and only
	/// one effect is active at a time.
	/// </summary>
	public int myEffectTypeID = 0;
	public float myEffectDuration = 0;
	public float myHPRegen = 0;
	public float myHPRegenDuration = 0;
	public float myStaminaRegen = 0;
	public float myStaminaRegenDuration = 0;
	public int myOneDayWorldPartCount = 0;
	
	/// <summary>
	/// One item ID per backpack slot, 1-based into ItemManager.ITEM_RES, with 0 meaning an empty
	/// slot.
	/// </summary>
	public int[] myBackPackItemID = new int[GlobalRes.BACKPACK_ITEM_COUNT] ;
	
	public static int STATE_START = 1; 
	public static int STATE_PLAY = 2; 
	public static int STATE_PAUSE = 3; 
	public static int STATE_GAMEOVER = 4;
	public static int STATE_DAY_CLEAR = 5;
	public static int STATE_COUNT_DOWN = 6;
	public static int STATE_TUTORIAL = 7;
	public static int STATE_TIP = 8;
	public static int STATE_IN_ROOM = 9;
	
	public static int MENU_STATE_MAIN_MENU = 1; 
	public static int MENU_STATE_LEVEL_MENU = 2; 
	public static int MENU_STATE_GAMEOVER_MENU = 3; 
	public static int MENU_STATE_DAY_CLEAR_MENU = 4; 
	public static int MENU_STATE_ITEM_SHOP_MENU = 5; 
	public static int MENU_STATE_IAP_MENU = 6; 
	public static int MENU_STATE_PAUSE_MENU = 7; 
	public static int MENU_STATE_TUTORIAL_MENU = 8; 
	public static int MENU_STATE_CHAR_SHOP_MENU = 9; 
	public static int MENU_STATE_ROOM_START_MENU = 10; 
	public static int MENU_STATE_ACHIEVEMENTS_MENU = 11; 
	public static int MENU_STATE_BANK_MENU = 12; 
	public static int MENU_STATE_COSTUMES_MENU = 13; 
	public static int MENU_STATE_UPGRADE_MENU = 14; 
	
	public Shader myTransparent;
	
	/// <summary>
	/// Time scale that resume restores, so a value from setTimeScale survives a pause.
	/// </summary>
	public float myTimeScale;
	
	public Item myObstacleTrigger = null;
	public float myBusDistanceDuration = 0;
	
	public static string myStatusText;
	
	// Use this for initialization
	void Start () 
	{
		// Unity calls Start once before the first frame; ads are set up before login begins.
		myTransparent = Shader.Find("Transparent/Diffuse");
		
		myAdvertisementManager.init();
		
		myApplicationLogin.startLogin();
	}
	
	IEnumerator startGameCenter()
	{
		// Authenticates the local Game Center player only when the binding reports it available,
		// and logs either case.
		if (GameCenterBinding.isGameCenterAvailable())
		{
			Debug.Log("GameCenterAvailable");

			GameCenterBinding.authenticateLocalPlayer();
		}
		else
		{
			Debug.Log("NOT GameCenterAvailable");
		}
		
		return null;
	}
	
	void OnApplicationPause(bool pauseFlag)
	{
		// Only pauses in STATE_PLAY or STATE_COUNT_DOWN, only when loaded level index 1 is active,
		// and never while a level is loading.
		if (pauseFlag)
		{
			if (myGameState == STATE_PLAY && Application.loadedLevel == 1 && !myLoadingLevel)
			{
				pause();
			}
			else if (myGameState == STATE_COUNT_DOWN && Application.loadedLevel == 1 && !myLoadingLevel)
			{
				pause();
			}
		}	
		else
		{
			// On returning to the app, login is restarted and the user's login checked; in
			// count-down state only the pause flag is cleared, and resume is not called.
			myApplicationLogin.startLogin();
			myUser.checkLogin();
			
			if (myGameState == STATE_COUNT_DOWN && Application.loadedLevel == 1)
			{
				myPauseFlag = false;
			}
		}
	}
	
	/// <summary>
	/// Each block instantiates a prefab from Resources, takes its component by name and sets its
	/// myGame back-reference; a null instance skips that block and leaves the field unchanged.
	/// </summary>
	public void initLevel()
	{
		GameObject o1;
		o1 = Instantiate(Resources.Load("GameObject/WorldPartManager")) as GameObject;
		if (o1)
		{
			myWorldPartManager = o1.GetComponent("WorldPartManager") as WorldPartManager;
			myWorldPartManager.myGame = this;
		}
		o1 = Instantiate(Resources.Load("GameObject/ObstacleManager")) as GameObject;
		if (o1)
		{
			myObstacleManager = o1.GetComponent("ObstacleManager") as ObstacleManager;
			myObstacleManager.myGame = this;
		}
		o1 = Instantiate(Resources.Load("GameObject/ItemManager")) as GameObject;
		if (o1)
		{
			myItemManager = o1.GetComponent("ItemManager") as ItemManager;
			myItemManager.myGame = this;
		}
		o1 = Instantiate(Resources.Load("GameObject/VehicleManager")) as GameObject;
		if (o1)
		{
			myVehicleManager = o1.GetComponent("VehicleManager") as VehicleManager;
			myVehicleManager.myGame = this;
		}
		
		// The character prefab path comes from the user's chosen character, so it depends on
		// myUser being set.
		o1 = Instantiate(Resources.Load(myUser.getCharString())) as GameObject;
		if (o1)
		{
			myMainChar = o1.GetComponent("MainChar") as MainChar;
			myMainChar.myGame = this;
		}
		
		o1 = Instantiate(Resources.Load("GameObject/MainBus")) as GameObject;
		if (o1)
		{
			myMainBus = o1.GetComponent("MainBus") as MainBus;
			myMainBus.myGame = this;
		}
		
		o1 = GameObject.Find("Main Camera");
		if (o1)
		{
			myMainCamera = o1.GetComponent("MainCamera") as MainCamera;
			myMainCamera.myGame = this;
		}
		
		// Initiate UI
		
		o1 = Instantiate(Resources.Load("GameObject/UIGameOver")) as GameObject;
		if (o1)
		{
			myUIInterface.myUIGameOver = o1.GetComponent("UIGameOver") as UIGameOver;
			myUIInterface.myUIGameOver.myGame = this;
		}
		
		o1 = Instantiate(Resources.Load("GameObject/UIDayClear")) as GameObject;
		if (o1)
		{
			myUIInterface.myUIDayClear = o1.GetComponent("UIDayClear") as UIDayClear;
			myUIInterface.myUIDayClear.myGame = this;
		}
		
		o1 = Instantiate(Resources.Load("GameObject/UIRoomStart")) as GameObject;
		if (o1)
		{
			myUIInterface.myUIRoomStart = o1.GetComponent("UIRoomStart") as UIRoomStart;
			myUIInterface.myUIRoomStart.myGame = this;
			
			// Besides the instantiated prefab, a UIRoomStart component is also added to the object
			// named "Main Camera".
			GameObject o = GameObject.Find("Main Camera");
			o.AddComponent("UIRoomStart"); 
		}
		
		o1 = Instantiate(Resources.Load("GameObject/UIAchievements")) as GameObject;
		if (o1)
		{
			myUIInterface.myUIAchievements = o1.GetComponent("UIAchievements") as UIAchievements;
			myUIInterface.myUIAchievements.myGame = this;
		}
		
		o1 = Instantiate(Resources.Load("GameObject/UIBank")) as GameObject;
		if (o1)
		{
			myUIInterface.myUIBank = o1.GetComponent("UIBank") as UIBank;
			myUIInterface.myUIBank.myGame = this;
		}

		o1 = Instantiate(Resources.Load("GameObject/UICostumes")) as GameObject;
		if (o1)
		{
			myUIInterface.myUICostumes = o1.GetComponent("UICostumes") as UICostumes;
			myUIInterface.myUICostumes.myGame = this;
		}
		
		o1 = Instantiate(Resources.Load("GameObject/UIUpgrade")) as GameObject;
		if (o1)
		{
			myUIInterface.myUIUpgrade = o1.GetComponent("UIUpgrade") as UIUpgrade;
			myUIInterface.myUIUpgrade.myGame = this;
		}
		
		o1 = Instantiate(Resources.Load("GameObject/UIMainGame")) as GameObject;
		if (o1)
		{
			myUIInterface.myUIMainGame = o1.GetComponent("UIMainGame") as UIMainGame;
			myUIInterface.myUIMainGame.myGame = this;
		}
		
		o1 = Instantiate(Resources.Load("GameObject/UITutorial")) as GameObject;
		if (o1)
		{
			myUIInterface.myUITutorial = o1.GetComponent("UITutorial") as UITutorial;
			myUIInterface.myUITutorial.myGame = this;
			myUIInterface.myUITutorial.enabled = false;
		}
		
		myIntroScene = GameObject.Find("intro-scene01");
		myIntroLight = GameObject.Find("introLight");
		myGameLight = GameObject.Find("gameLight");

	   	// Intro Char
	   	myIntroChar = Instantiate(Resources.Load(myUser.getIntroCharString())) as GameObject;
		myIntroChar.transform.position = GlobalRes.INTRO_CHAR_POS;
		myIntroChar.transform.eulerAngles = GlobalRes.INTRO_CHAR_ANGLE;
		
		// These initLevel calls run only after every manager and the character have their myGame
		// reference set.
		myObstacleManager.initLevel();
		myItemManager.initLevel();
		myVehicleManager.initLevel();
		myWorldPartManager.initLevel();
		
		myMainChar.initLevel();
		
		// Empties every backpack slot so a new level starts with nothing equipped.
		for(int i = 0; i < GlobalRes.BACKPACK_ITEM_COUNT; i++)
		{
			myBackPackItemID[i] = 0;
		}
		
		// Forces a garbage collection after the loading work.
		System.GC.Collect();
	}
	
	/// <summary>
	/// Replaces both the playable character and the intro-scene character with the new
	/// character/costume choice stored on myUser; the intro character is placed at the fixed intro
	/// pose.
	/// </summary>
	public void changeChar(int useChar, int useCostumes)
	{
		if (myMainChar != null)
		{
			Destroy (myMainChar.gameObject);
		}
		
		myUser.myUseChar = useChar;
		myUser.myUseCostumes = useCostumes;
		
		GameObject o = Instantiate(Resources.Load(myUser.getCharString())) as GameObject;
		if (o)
		{
			myMainChar = o.GetComponent("MainChar") as MainChar;
			myMainChar.myGame = this;
		}
		
		if (myIntroChar != null)
		{
			DestroyObject (myIntroChar);
		}
		
		myIntroChar = Instantiate(Resources.Load(myUser.getIntroCharString())) as GameObject;
		myIntroChar.transform.position = GlobalRes.INTRO_CHAR_POS;
		myIntroChar.transform.eulerAngles = GlobalRes.INTRO_CHAR_ANGLE;
	}
	
	public void resetDay()
	{
		myDay = 0;
	}
	
	/// <summary>
	/// Speed and route length grow by one step per day past the first: on day 3 myMoveSpeed is
	/// FORWARD_SPEED + 2 * FORWARD_SPEED_DAY_CONSTANT and the day has
	/// LEVEL_ONE_DAY_WORLD_PART_COUNT + 2 world parts.
	/// </summary>
	public void startGame(int day)
	{
		myDay = day;
		
		myCoinsCollectedToday = 0;
		myComboCount = 0;
		
		mySpeedDistModifier = 1;
		mySprintSpeedModifier = 1;
		
		myMoveSpeed = GlobalRes.FORWARD_SPEED + GlobalRes.FORWARD_SPEED_DAY_CONSTANT * (day - 1); 
		myOneDayWorldPartCount = GlobalRes.LEVEL_ONE_DAY_WORLD_PART_COUNT + day - 1;
		
		myHP = myUser.getMaxHealth(); 
		myStamina = myUser.getMaxStamina();
		
		
		myObstacleTrigger = null;
		myHPRegen = 0;
		myHPRegenDuration = 0;
		myStaminaRegen = 0;
		myStaminaRegenDuration = 0;
		// Clears any timed item effect left from the previous day.
		cancelItemEffect();
		// Set before resume below, so Time.timeScale comes back to 1 at the start of each day.
		myTimeScale = 1;
		myTimeUsed = 0;
		
		myBusDistanceDuration = 0;
		
		myObstacleManager.clearAll();
		myItemManager.clearAll();
		myVehicleManager.clearAll();
		
		myWorldPartManager.startGame();
		myMainChar.startGame();
		myMainBus.startGame();
		
		// Menu state 0 means play with no menu, which also makes the ad manager ignore refreshes.
		setGameState(STATE_PLAY);
		setMenuState(0);
		
		resume();
		
		myUIInterface.myUIMainGame.myTargetHP = (int)myHP;
		myUIInterface.myUIMainGame.myTargetCoin = myUser.myCoin;
		myUIInterface.myUIMainGame.startGame();

		myUser.resetNewAchievement();
		
		// intro scene
		if (myIntroScene != null) 
		{
			DestroyObject (myIntroScene);
			myIntroScene = null;
		}
		
		if (myIntroChar != null) 
		{
			DestroyObject (myIntroChar);
			myIntroChar = null;
		}
		
		if (myIntroLight != null) 
		{
			DestroyObject (myIntroLight);
			myIntroLight = null;
		}
		
		if (myGameLight != null) 
		{
			Light l = myGameLight.GetComponent("Light") as Light;
			l.enabled = true;
		}

		RenderSettings.ambientLight = GlobalRes.GAME_AMBIENT;
	}
	
	/// <summary>
	/// The order matters: the world and managers move first, then the character, bus and camera,
	/// and only then are HP, stamina, effects and the finish checks applied to the updated
	/// positions.
	/// </summary>
	public void process()
	{
		myWorldPartManager.process();
		myObstacleManager.process();
		myItemManager.process();
		myVehicleManager.process();
		
		myMainChar.process();
		myMainBus.process();
		myMainCamera.process();

		processHP();
		processStamina();
		
		processItemEffect();
		
		processFinish();
		
		
		if (myGameState == STATE_PLAY && !myPauseFlag)
		{
			myTimeUsed += Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Applies HP regeneration at myHPRegen per second until myHPRegenDuration runs out. The last
	/// frame is capped at the time left: with regen 5, 0.01 s left and a 0.02 s frame, it adds
	/// 0.05, the duration drops to -0.01 and both values reset to 0.
	/// </summary>
	private void processHP()
	{
		if (myGameState != STATE_PLAY)
		{
			return;
		}
		
		if (myPauseFlag)
		{
			return;
		}
		
		
		if (myHPRegenDuration <= 0)
		{
			return;
		}
		
		if (myHPRegenDuration > Time.deltaTime)
		{
			changeHP(myHPRegen * Time.deltaTime);
		}
		else
		{
			changeHP(myHPRegen * myHPRegenDuration);
		}
		
		myHPRegenDuration -= Time.deltaTime;
		
		
		if (myHPRegenDuration <= 0)
		{
			myHPRegen = 0;
			myHPRegenDuration = 0;
		}
	}
	
	public void processStamina()
	{
		if (myGameState != STATE_PLAY)
		{
			return;
		}
		
		if (myPauseFlag)
		{
			return;
		}
		
		// Below the sprint modifier the character is not sprinting and recovers stamina at the
		// user's recovery rate; while sprinting it adds STAMINA_DEC_SPEED per second, unless
		// effect type 11 is active.
		if (mySprintSpeedModifier < GlobalRes.SPRINT_SPEED_MODIFIER)
		{
			changeStamina(myUser.getStaminaRecovery(GlobalRes.STAMINA_INC_SPEED) * Time.deltaTime);
		}
		else if (myEffectTypeID != 11)
		{
			changeStamina(GlobalRes.STAMINA_DEC_SPEED * Time.deltaTime);
		}
		
		// Stamina regeneration after that works like processHP: the last frame is capped at the
		// time remaining, then both values reset to 0.
		if (myStaminaRegenDuration <= 0)
		{
			return;
		}
		
		if (myStaminaRegenDuration > Time.deltaTime)
		{
			changeStamina(myStaminaRegen * Time.deltaTime);
		}
		else
		{
			changeStamina(myStaminaRegen * myStaminaRegenDuration);
		}
		
		myStaminaRegenDuration -= Time.deltaTime;
		
		if (myStaminaRegenDuration <= 0)
		{
			myStaminaRegen = 0;
			myStaminaRegenDuration = 0;
		}
	}
	
	/// <summary>
	/// Counts the active effect down each unpaused frame and clears it at or below zero; unlike HP
	/// and stamina it does not check the game state.
	/// </summary>
	private void processItemEffect()
	{
		if (myEffectTypeID == 0)
		{
			return;
		}
		
		if (myPauseFlag)
		{
			return;
		}
		
		myEffectDuration -= Time.deltaTime;
		
		if (myEffectDuration <= 0)
		{
			cancelItemEffect();
		}
	}
	
	/// <summary>
	/// Decides the end of a day. On the last world part past the finish percentage, the character
	/// wins if it has moved at least as far as the bus, and loses otherwise. Before that point it
	/// loses once the bus is more than FAIL_DISTANCE ahead, and wins once the gap drops below
	/// REACH_DISTANCE, which includes a negative gap when the character is ahead.
	/// </summary>
	public void processFinish()
	{
		if (myGameState != STATE_PLAY)
		{
			return;
		}		
			
		// This countdown runs before the character, animation and pause checks, so it moves on
		// whenever the state is STATE_PLAY.
		myBusDistanceDuration -= Time.deltaTime;
		
		if (myMainChar.myCurrWorldPart == null)
		{
			return;
		}
		
		
		
		// The checks run only while the character is running or playing its hit animation.
		if (! (myMainChar.isRunning() || myMainChar.myCurrAnimID == MainChar.ANIM_HIT))
		{
			return;
		}
		
		if (myPauseFlag)
		{
			return;
		}
		
		
		// reach last 
		
		if (myMainChar.myCurrWorldPart.myWorldPartIndex == myOneDayWorldPartCount && myMainChar.myCurrWorldPartPercentage >= GlobalRes.LEVEL_ONE_DAY_FINISH_PERCENTAGE)
		{
			// finish & extend
			
			if (myMainChar.getTotalDistanceMoved() >= myMainBus.getTotalDistanceMoved())
			{
				myMainChar.playAnim(MainChar.ANIM_WIN1);
				finishLevel();
			}
			else
			{
				myMainChar.playAnim(MainChar.ANIM_TIMEOUT1);
				gameover();
			}
			
			return;
		}
		
		float d = myMainBus.getTotalDistanceMoved() - myMainChar.getTotalDistanceMoved();
		
		if (d > GlobalRes.FAIL_DISTANCE)
		{
			myMainChar.playAnim(MainChar.ANIM_TIMEOUT1);
			gameover();
			
			return;
		}
		
		
		if (d < GlobalRes.REACH_DISTANCE)
		{
			// finish
			
			myMainChar.playAnim(MainChar.ANIM_WIN1);
			finishLevel();
			
			return;
		}
	}
	
	/// <summary>
	/// Length of a full day in distance units: every world part but the last, plus the finish
	/// percentage of the last one. For example, with 10 parts, a part distance of 100 and a finish
	/// percentage of 50, it gives 9 * 100 + 50 * 100 / 100 = 950.
	/// </summary>
	public int getTotalDistance()
	{
		return (int)((myOneDayWorldPartCount - 1) * GlobalRes.WORLD_PART_DISTANCE + GlobalRes.LEVEL_ONE_DAY_FINISH_PERCENTAGE * GlobalRes.WORLD_PART_DISTANCE / 100f);
	}
	
	public void detect()
	{
		myMainChar.detect();
	}
	
	/// <summary>
	/// A Time.timeScale of 0 freezes scaled time, so Time.deltaTime-based updates stop as well as
	/// the pause flag checks.
	/// </summary>
	public void pause()
	{
		myPauseFlag = true;
		
		myMainChar.pause();
		mySoundManager.pauseMusic();
		
		Time.timeScale = 0.0f;
	}
	
	public void resume()
	{
		myPauseFlag = false;
		
		myMainChar.resume();
		mySoundManager.resumeMusic();
		
		Time.timeScale = myTimeScale;
	}
	
	public void setGameState(int s)
	{
		myGameState = s;
	}
	
	/// <summary>
	/// Every call asks the ad manager to show ads; refreshes are ignored only in state 0. Only the
	/// gameover and day-clear UIs are also reset. This method enables the matching UI component but
	/// never disables any.
	/// </summary>
	public void setMenuState(int s)
	{
		myMenuState = s;
		
		myAdvertisementManager.showAds();
		
		if (myMenuState == 0)
		{
			myAdvertisementManager.ignoreRefreshAds(true);
		}
		else
		{
			myAdvertisementManager.ignoreRefreshAds(false);
		}
		
		if (myMenuState == MENU_STATE_GAMEOVER_MENU)
		{
			myUIInterface.myUIGameOver.enabled = true;
			myUIInterface.myUIGameOver.reset();
		}
		
		else if (myMenuState == MENU_STATE_DAY_CLEAR_MENU)
		{
			myUIInterface.myUIDayClear.enabled = true;
			myUIInterface.myUIDayClear.reset();
		}
		else if (myMenuState == MENU_STATE_ROOM_START_MENU)
		{
			myUIInterface.myUIRoomStart.enabled = true;
		}
		else if (myMenuState == MENU_STATE_ACHIEVEMENTS_MENU)
		{
			myUIInterface.myUIAchievements.enabled = true;
		}
		else if (myMenuState == MENU_STATE_BANK_MENU)
		{
			myUIInterface.myUIBank.enabled = true;
		}
		else if (myMenuState == MENU_STATE_COSTUMES_MENU)
		{
			myUIInterface.myUICostumes.enabled = true;
		}
		else if (myMenuState == MENU_STATE_UPGRADE_MENU)
		{
			myUIInterface.myUIUpgrade.enabled = true;
		}
	}

	public bool canSprint()
	{
		if (myStamina >= GlobalRes.SPRINT_MIN_STAMINA)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// The start distance is recorded only on the change into sprinting, so calling again
	/// mid-sprint keeps the original start; with too little stamina nothing changes.
	/// </summary>
	public void startSprint()
	{
		if (myStamina >= GlobalRes.SPRINT_MIN_STAMINA)
		{
			if (! isSprinting())
			{
				mySprintStartDistance = myMainChar.getTotalDistanceMoved();
			}
			
			mySprintSpeedModifier = GlobalRes.SPRINT_SPEED_MODIFIER;
		}	
	}
	
	/// <summary>
	/// A start distance of 0 counts as no sprint in progress, so no sprint achievement is reported
	/// for it.
	/// </summary>
	public void stopSprint()
	{
		mySprintSpeedModifier = 1;
	
		if (mySprintStartDistance > 0)
		{
			int d = Mathf.FloorToInt(myMainChar.getTotalDistanceMoved() - mySprintStartDistance);
			myUser.updateAchievement(Achievements.ACHIEVEMENT_TYPE_SPRINT, d);
			
			mySprintStartDistance = 0;
		}
	}
	
	/// <summary>
	/// True once the sprint modifier is at or above GlobalRes.SPRINT_SPEED_MODIFIER; stopSprint
	/// sets it back to 1.
	/// </summary>
	public bool isSprinting()
	{
		if (mySprintSpeedModifier < GlobalRes.SPRINT_SPEED_MODIFIER)
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Returns true only when this change ended the game. At HP 0 or below, useContinue may spend a
	/// full-recover backpack item, which re-enters this method with +9999 and clamps HP to the
	/// maximum; otherwise gameover runs and HP stays at its non-positive value.
	/// </summary>
	public bool changeHP(float hp)
	{
		myHP += hp;
		
		if (myHP <= 0)
		{
			if (! useContinue())
			{
				gameover();
				return true;
			}
		}
		else if (myHP > myUser.getMaxHealth())
		{
			myHP = myUser.getMaxHealth();
		}
		
		return false;
	}
	
	public void changeStamina(float sta)
	{
		myStamina += sta;
		
		// Running out of stamina ends the sprint, switches a sprint animation back to running, and
		// clamps stamina to 0.
		if (myStamina <= 0)
		{
			if (isSprinting() && myMainChar.myCurrAnimID == MainChar.ANIM_SPRINT)
			{
				myMainChar.playAnim(MainChar.ANIM_RUN);
			}
			
			stopSprint();
			myStamina = 0;
		}
		else if (myStamina > myUser.getMaxStamina())
		{
			myStamina = myUser.getMaxStamina();
		}
	}
	
	/// <summary>
	/// itemID is 1-based into ItemManager.ITEM_RES; the switch acts on the item's type ID, not on
	/// its ID.
	/// </summary>
	public void useItem(int itemID)
	{
		if (ItemManager.ITEM_RES[itemID - 1].myAchievementID > 0)
		{
			myUser.updateAchievementByID(ItemManager.ITEM_RES[itemID - 1].myAchievementID, 1);
		}
		
		switch(ItemManager.ITEM_RES[itemID - 1].myTypeID)
		{
			// TYPE_COINS
			case 1:				
				int c = ItemManager.ITEM_RES[itemID - 1].randomizePara();
				myUser.changeCoin(c);
				myCoinsCollectedToday += c;
				
				// Item ID 4 gets the bag sound; every other coin item gets the plain coin sound.
				if (itemID == 4)
				{
					mySoundManager.playSound(SoundManager.TYPE_GET_ITEM_COINS_BAGS);
				}
				else
				{
					mySoundManager.playSound(SoundManager.TYPE_GET_ITEM_COINS);
				}
				
				
				break;
				
			// TYPE_HEALTH
			case 2:
				changeHP(ItemManager.ITEM_RES[itemID - 1].randomizePara());
				mySoundManager.playSound(SoundManager.TYPE_GET_ITEM_HP);
				break;
				
			// TYPE_STAMINA
			case 3:
				changeStamina(ItemManager.ITEM_RES[itemID - 1].randomizePara());
				mySoundManager.playSound(SoundManager.TYPE_GET_ITEM_SP);
				break;
				
			// TYPE_FULL_RECOVER
			case 4:
				// Adding 9999 relies on changeHP and changeStamina clamping to the user's
				// maximums.
				changeHP(9999);
				changeStamina(9999);
				break;
				
			// TYPE_HEALTH_REGEN
			case 5:
				// Overwrites any running HP regeneration; myPara1 is the per-second amount and
				// myPara2 the duration that processHP uses.
				myHPRegen = ItemManager.ITEM_RES[itemID - 1].myPara1;
				myHPRegenDuration = ItemManager.ITEM_RES[itemID - 1].myPara2;
				break;
				
			// TYPE_STAMINA_REGEN
			case 6:
				myStaminaRegen = ItemManager.ITEM_RES[itemID - 1].myPara1;
				myStaminaRegenDuration = ItemManager.ITEM_RES[itemID - 1].myPara2;
				break;
				
			// TYPE_MAGNET
			case 7:
				// Types 7 to 11 replace whatever effect was active, and the effect lasts for a
				// randomized number of seconds.
				cancelItemEffect();
				myEffectTypeID = 7;
				myEffectDuration = ItemManager.ITEM_RES[itemID - 1].randomizePara();
				break;
				
			// TYPE_SPEED
			case 8: 
				cancelItemEffect();
				myEffectTypeID = 8;
				myEffectDuration = ItemManager.ITEM_RES[itemID - 1].randomizePara();
				break;
				
			// TYPE_SUPER_SPEED
			case 9: 
				cancelItemEffect();
				myEffectTypeID = 9;
				myEffectDuration = ItemManager.ITEM_RES[itemID - 1].randomizePara();
				break;
				
			// TYPE_INVINCIBLE
			case 10: 
				cancelItemEffect();
				
				changeHP(9999);
				
				myEffectTypeID = 10;
				myEffectDuration = ItemManager.ITEM_RES[itemID - 1].randomizePara();
				break;
				
			// This effect also fills stamina and, while it lasts, stops processStamina from
			// draining stamina during a sprint.
			case 11: 
				cancelItemEffect();
				
				changeStamina(9999);
				
				myEffectTypeID = 11;
				myEffectDuration = ItemManager.ITEM_RES[itemID - 1].randomizePara();
				break;
		}
	}
	
	public void cancelItemEffect()
	{
		myEffectTypeID = 0;
		myEffectDuration = 0;
	}
	
	/// <summary>
	/// An item is usable when its slot is filled and the user still owns at least one. Health and
	/// stamina items are refused at full value, and regeneration items while the same regeneration
	/// is running; full-recover and effect items have no extra check.
	/// </summary>
	public bool canUseBackPackItem(int index)
	{
		if (myBackPackItemID[index] == 0)
		{
			return false;
		}
		
		int itemID = myBackPackItemID[index];
		
		if (myUser.myInventory[itemID - 1] == 0)
		{
			return false;
		}
		
		if (ItemManager.ITEM_RES[itemID - 1].myTypeID == 2)	// Health
		{
			if (myHP == myUser.getMaxHealth())
			{
				return false;
			}
		}
		else if (ItemManager.ITEM_RES[itemID - 1].myTypeID == 3)	// Stamina
		{
			if (myStamina == myUser.getMaxStamina())
			{
				return false;
			}
		}
		else if (ItemManager.ITEM_RES[itemID - 1].myTypeID == 5)	// Health regen
		{
			if (myHPRegenDuration > 0)
			{
				return false;
			}
		}
		else if (ItemManager.ITEM_RES[itemID - 1].myTypeID == 6)	// Stamina regen
		{
			if (myStaminaRegenDuration > 0)
			{
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Does not call canUseBackPackItem itself; useContinue checks that first. It takes the item
	/// from the user's inventory, applies its effect and empties the slot.
	/// </summary>
	public void useBackPackItem(int index)
	{
		if (myBackPackItemID[index] == 0)
		{
			return;
		}
		
		int itemID = myBackPackItemID[index];
		
		myUser.useItem(itemID);
		
		useItem(itemID);
		
		myBackPackItemID[index] = 0;
	}
	
	public void setBackPackItem(int index, int itemID)
	{
		myBackPackItemID[index] = itemID;
	}
	
	/// <summary>
	/// Scans slots in order for a full-recover item (type 4) and uses it as a continue; only the
	/// first such slot found is tried.
	/// </summary>
	public bool useContinue()
	{
		for(int i = 0; i < GlobalRes.BACKPACK_ITEM_COUNT; i++)
		{
			int itemID = myBackPackItemID[i];
			
			if (itemID == 0)
			{
				continue;
			}
			
			if (ItemManager.ITEM_RES[itemID - 1].myTypeID != 4)  // TYPE_FULL_RECOVER
			{
				continue;
			}
			
			if (canUseBackPackItem(i))
			{
				useBackPackItem(i);
				return true;
			}
			else
			{
				// only use first back pack item
				break;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Multiplies base speed by both modifiers, then by SUPER_SPEED_MODIFIER for effect types 8 and
	/// 9. For example, speed 10 with modifiers 1 and 1.5 gives 15 before any effect.
	/// </summary>
	public float getCurrentSpeed()
	{
		float s = myMoveSpeed * mySpeedDistModifier * mySprintSpeedModifier;
		
		if (myEffectTypeID == 8 || myEffectTypeID == 9)
		{
			s *= GlobalRes.SUPER_SPEED_MODIFIER;
		}
		
		return s;
	}
	
	/// <summary>
	/// Reports the current day number as the Game Center score and saves the day's coin count
	/// toward achievements before saving user data.
	/// </summary>
	public void gameover()
	{
		setGameState(STATE_GAMEOVER);
		setMenuState(MENU_STATE_GAMEOVER_MENU);
		
		myObstacleManager.stopWalk();
		
		GameCenterBinding.reportScore(myDay, GlobalRes.GAME_CENTER_MAX_DAY);
		
		myUser.updateAchievement(Achievements.ACHIEVEMENT_TYPE_COINS, myCoinsCollectedToday);
		myUser.saveData();
		
		mySoundManager.stopMusic();
		mySoundManager.playSound(SoundManager.TYPE_LOSE);
	}
	
	public void finishLevel()
	{
		setGameState(STATE_DAY_CLEAR);
		setMenuState(MENU_STATE_DAY_CLEAR_MENU);
		
		myObstacleManager.stopWalk();
		
		myUser.updateAchievement(Achievements.ACHIEVEMENT_TYPE_DAYS_PASSED, 1);
		myUser.updateAchievement(Achievements.ACHIEVEMENT_TYPE_COINS, myCoinsCollectedToday);
		
		// Both checks can pass at once, so finishing within 15 seconds also counts toward the
		// 30-second achievement.
		if (myTimeUsed <= 30)
		{
			myUser.updateAchievement(Achievements.ACHIEVEMENT_TYPE_CATCH_BUS_30, 1);
		}
		
		if (myTimeUsed <= 15)
		{
			myUser.updateAchievement(Achievements.ACHIEVEMENT_TYPE_CATCH_BUS_15, 1);
		}
		
		// The day bonus grows with the day number: day 3 pays three times ONE_DAY_BONUS.
		myUser.changeCoin(GlobalRes.ONE_DAY_BONUS * myDay);
		
		myUser.saveData();
		
		mySoundManager.stopMusic();
		mySoundManager.playSound(SoundManager.TYPE_WIN);
	}
	
	/// <summary>
	/// Applies at once even while paused, and is the value resume will restore later.
	/// </summary>
	public void setTimeScale(float s)
	{
		myTimeScale = s;
		
		Time.timeScale = s;
	}
}
