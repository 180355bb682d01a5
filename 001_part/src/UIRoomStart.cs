/*
 * Draws the title menu with Unity's immediate-mode GUI and animates a column of setting buttons
 * that pops up from the setting button. Update starts the title music once, drives the ad manager
 * and advances the setting animation. OnGUI runs only while the game is in the room start menu
 * state and the tutorial is off. It draws the title, the menu entries and the setting column.
 * Choosing an entry changes the game's menu state and disables this component. The setting arrays
 * are shared: openSettingMenu and closeSettingMenu set targets and speeds, processSettingMneu
 * moves the positions each frame, and drawSettingMenu draws the buttons at those positions.
 */
using UnityEngine;

public class UIRoomStart : MyGameObject
{
	public UIButton9 myTestButton;
	
	/// <summary>
	/// Length of the three per-button setting arrays; drawSettingMenu draws the buttons at indices
	/// 0, 2 and 3.
	/// </summary>
	public static int SETTING_BUTTON_COUNT = 4;
	
	/// <summary>
	/// True while the setting column is open or opening; the setting button flips it through
	/// openSettingMenu and closeSettingMenu.
	/// </summary>
	public bool mySettingStatus = false;
	/// <summary>
	/// True while any setting button or the alpha is still changing; taps on the setting buttons
	/// are ignored while it is set, and processSettingMneu clears it after a frame in which nothing
	/// moved.
	/// </summary>
	public bool mySettingMovingFlag = false;
	/// <summary>
	/// Opacity of the setting column, from 0 to 1, changed at 2 per second, so a full fade takes
	/// half a second.
	/// </summary>
	public float mySettingAlpha = 0;
	/// <summary>
	/// Vertical speed per button in design units per second; a negative value moves the button up,
	/// and zero means it has reached its target.
	/// </summary>
	public float[] mySettingCurrSpeedY = new float[SETTING_BUTTON_COUNT];
	public float[] mySettingCurrY = new float[SETTING_BUTTON_COUNT];
	public float[] mySettingTargetY = new float[SETTING_BUTTON_COUNT];
	
	public bool myStartGameFlag = false;
	
	public UIButton9[] myTempButton = new UIButton9[5];
	
	
	/// <summary>
	/// Vertical shift added to every menu and setting button y; Awake sets it, so Start and the
	/// open/close targets already include the -20.
	/// </summary>
	private float andOffset;
	/// <summary>
	/// Extra downward shift for the entries above the bank row; OnGUI only ever sets it to 90, and
	/// does so when the bank button is hidden.
	/// </summary>
	public float NoBankOffset;

	private void Awake()
	{
		// Skips Unity's GUILayout pass, since OnGUI places every control with fixed rectangles.
		useGUILayout = false;

		andOffset = -20;
	}
	
	public override void Start ()
	{
		base.Start ();
		
		//test
		myTestButton = new UIButton9();
		myTestButton.init(myGame.myUIInterface.imageTestBtnImage, myGame.myUIInterface.imageTestBtnLogo, 200, 80);
		myTestButton.setXY(50, 50);
		
		for(int t=0; t<5; t++)
		{
			myTempButton[t] = new UIButton9();
			myTempButton[t].init(myGame.myUIInterface.imageTestBtnImage, null, 200, 80);
			// Stacks the five placeholder buttons 100 units apart from y 150, so index 4 sits at
			// 550.
			myTempButton[t].setXY(50, 150+t*100);
		}
		
		// init setting menu default value
		for(int i=0; i<SETTING_BUTTON_COUNT; i++)
		{
			// Every setting button starts hidden at the setting button's row, 776 + -20 = 756.
			mySettingCurrY[i] = 776 + andOffset;
			mySettingCurrSpeedY[i] = 0;
		}
		mySettingStatus = false;
		mySettingMovingFlag = false;
		
	}
	
	private void Update()
	{
		// The music starts only on the first Update, because the flag is set on every frame after
		// the check.
		if(!myStartGameFlag)
		{
			myGame.mySoundManager.playTitleMusic();
		}
		myStartGameFlag = true;
		
		myGame.myAdvertisementManager.process();
		myGame.myAdvertisementManager.showAds();

		// Positions advance here using Time.deltaTime, while OnGUI only reads them.
		processSettingMneu();
	}
	


	private void OnGUI()
	{
		// Nothing is drawn outside the room start state or while the tutorial overlay is showing.
		if(myGame.myMenuState != Game.MENU_STATE_ROOM_START_MENU || myGame.myUIInterface.myUITutorial.enabled)
		{
			return;
		}
		
		if(!myGame.myUIInterface.ShowBank)
		{
			NoBankOffset = 90;
		}

		// Taller screens draw the title 20 units lower; for example, 1920/1080 ≈ 1.78 is not below
		// 1.5, so y 59 is used.
		float var_ratio = (float)Screen.height / (float)Screen.width;
		if (var_ratio < 1.5f)
		{
			GUI.DrawTexture (GlobalRes.scaleByPhone(new Rect(37f, 39f, 566f, 208f)),
			                 myGame.myUIInterface.imageMainMenuTitle);
		}
		else
		{
			GUI.DrawTexture (GlobalRes.scaleByPhone(new Rect(37f, 59f, 566f, 208f)),
			                 myGame.myUIInterface.imageMainMenuTitle);
		}
		
		// backup matrix
		Matrix4x4 var_temp_matrix = GUI.matrix; 

		// Shifts every following control vertically by a screen-ratio offset; the saved matrix is
		// restored before the ad calls, so the ads are not shifted.
		GUI.matrix = Matrix4x4.TRS (new Vector3(0, GlobalRes.getOffsetYByScreenRatio(), 0),
		                            Quaternion.identity,
		                            new Vector3 (1.0f, 1.0f, 1.0f));

		// Each menu entry is a wide button plus an icon button at x 16 with the same action; with
		// the bank hidden, this one sits at 430 - 20 + 90 = 500.
		if ( GUI.Button(GlobalRes.scaleByPhone(new Rect(24, 430+andOffset+NoBankOffset,
		                                                              440, 66)),
      			                        string.Empty,
                     			    myGame.myUIInterface.btnStart) ||
             GUI.Button (GlobalRes.scaleByPhone(new Rect(16, 428+andOffset+NoBankOffset,
		                                                              72,
		                                               72)),
      			                        string.Empty,
                     			    myGame.myUIInterface.btnStartIcon) )
		{
			if(!myGame.myUIInterface.myUITutorial.enabled)
			{
				myGame.mySoundManager.stopMusic();
				myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON_START);
				myGame.myContinueNotes = GlobalRes.CONTINUE_NOTE;
				// Starts the next day; the return skips drawing the rest of the menu in this
				// frame, after this component has been disabled.
				myGame.startGame(myGame.myDay+1);
				enabled = false;
				return;
			}
		}
		
		GameObject var_detect_object =  getDetectObject();
		// The upgrade entry sits on the bottom row next to the setting button and does not use
		// NoBankOffset.
		if((GUI.Button(GlobalRes.scaleByPhone(new Rect(24, 778 + andOffset, 440, 66)),
                       string.Empty,
                       myGame.myUIInterface.btnUpgradeBooking)) ||
		   (GUI.Button(GlobalRes.scaleByPhone(new Rect(16, 776 + andOffset,
		                                               72,
		                                               72)),
                       string.Empty,
                       myGame.myUIInterface.btnUpgradeBookingIcon)) )
		{
			if(!myGame.myUIInterface.myUITutorial.enabled)
			{
				myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
				myGame.setMenuState(Game.MENU_STATE_UPGRADE_MENU);
				enabled = false;
			}
		}
		
		if((GUI.Button(GlobalRes.scaleByPhone(new Rect(24, 603 + andOffset+NoBankOffset, 440, 66)), 
                      string.Empty,
                      myGame.myUIInterface.btnCostume)) ||
		   (GUI.Button (GlobalRes.scaleByPhone(new Rect(16, 601 + andOffset+NoBankOffset,
		                                                              72,
		                                               72)),
                        string.Empty,
                        myGame.myUIInterface.btnCostumeIcon)) )
		{
			if(!myGame.myUIInterface.myUITutorial.enabled)
			{
				myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
				myGame.setMenuState(Game.MENU_STATE_COSTUMES_MENU);
				enabled = false;
			}
		}
		
		if((GUI.Button(GlobalRes.scaleByPhone(new Rect(24, 519 + andOffset+NoBankOffset, 440, 66)),
                       string.Empty,
                       myGame.myUIInterface.btnAchievement)) ||
		   (GUI.Button (GlobalRes.scaleByPhone(new Rect(16, 517 + andOffset+NoBankOffset,
		                                                 72,
		                                                 72)),
                        string.Empty,
                        myGame.myUIInterface.btnAchievementIcon)))
		{
			if(!myGame.myUIInterface.myUITutorial.enabled)
			{
				myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
				myGame.setMenuState(Game.MENU_STATE_ACHIEVEMENTS_MENU);
				enabled = false;
			}
		}

		if (myGame.myUIInterface.ShowBank) 
		{
			// The bank row at 693 is the space that the entries above fill, by moving down 90,
			// when the bank is hidden.
			if ((GUI.Button (
					GlobalRes.scaleByPhone (new Rect (24, 693 + andOffset, 440, 66)),
						string.Empty,
						myGame.myUIInterface.btnBank)) ||
					(GUI.Button (GlobalRes.scaleByPhone (new Rect (16, 691 + andOffset,
					                                               72,
					                                               72)),
					             string.Empty,
					             myGame.myUIInterface.btnBankIcon))) {
				if (!myGame.myUIInterface.myUITutorial.enabled) {
					myGame.mySoundManager.playSound (SoundManager.TYPE_BUTTON);
					myGame.setMenuState (Game.MENU_STATE_BANK_MENU);
					// Clears the bank's back type before the bank menu opens; how it is used is up
					// to UIBank.
					myGame.myUIInterface.myUIBank.myBackType = 0;
					enabled = false;
				}
			}
		}
		
		// draw setting menu 
		drawSettingMenu();
		
		// restore
		GUI.matrix = var_temp_matrix;

		myGame.myAdvertisementManager.showDialogAds();
		myGame.myAdvertisementManager.showIconAds();
		myGame.myAdvertisementManager.showHouseAds();
	}
	
	
	
	//////////////////////////////////////////////////////
	//
	//
	//  Setting Menu Function
	//
	//
	//////////////////////////////////////////////////////
	
	private void processSettingMneu()
	{
		// Moves each setting button toward its target at its own speed and fades the alpha; it
		// returns at once after the animation has settled.
		if(!mySettingMovingFlag)
		{
			return;
		}	
	
		bool moveFlag = false;	
		for(int i=0; i<SETTING_BUTTON_COUNT; i++)
		{
			// A zero speed marks a button that has already arrived.
			if(mySettingCurrSpeedY[i] == 0)
			{
				continue;
			}
			if(mySettingCurrY[i] > mySettingTargetY[i])
			{
				mySettingCurrY[i] += mySettingCurrSpeedY[i] * Time.deltaTime;
				// Clamps at the target so a long frame cannot overshoot; for example, y 756 at
				// speed -800 with a frame time of 0.2 reaches 596 and is clamped to the target
				// 671.
				if(mySettingCurrY[i] <= mySettingTargetY[i])
				{
					mySettingCurrY[i] = mySettingTargetY[i];
					mySettingCurrSpeedY[i] = 0;
				}
				moveFlag = true;
			}
			else if(mySettingCurrY[i] < mySettingTargetY[i])
			{
				mySettingCurrY[i] += mySettingCurrSpeedY[i] * Time.deltaTime;
				if(mySettingCurrY[i] >= mySettingTargetY[i])
				{
					mySettingCurrY[i] = mySettingTargetY[i];
					mySettingCurrSpeedY[i] = 0;
				}
				moveFlag = true;
			}
		}

		// alpha
		if(mySettingStatus)
		{		
			if(mySettingAlpha < 1)
			{
				mySettingAlpha = Mathf.Min(mySettingAlpha+Time.deltaTime*2, 1);
				moveFlag = true;
			}
		}
		else
		{
			if(mySettingAlpha > 0)
			{
				mySettingAlpha = Mathf.Max(mySettingAlpha-Time.deltaTime*2, 0);
				moveFlag = true;
			}
		}		
		
		// moveFlag stays false only when every button has arrived and the alpha is at its end
		// value, so the moving flag clears one frame after the last change.
		if(!moveFlag)
		{
			mySettingMovingFlag = moveFlag;
		}
	}
	
	public void drawSettingMenu()
	{
		// The column is drawn while it is open or still animating, so when it closes it keeps
		// fading and sliding down until it settles.
		if(mySettingMovingFlag || mySettingStatus)
		{
			Color var_temp_color = GUI.color;
			// Only the alpha is changed for the column; the saved colour is restored after its
			// three buttons.
			GUI.color = new Color(var_temp_color.r, var_temp_color.g, var_temp_color.b, mySettingAlpha);
			if(GUI.Button(GlobalRes.scaleByPhone(new Rect(551, mySettingCurrY[0],
			                                              72, 72)),
                          string.Empty,
                          myGame.myUIInterface.btnMoreApps))
			{
				// Taps during the animation are ignored.
				if(!mySettingMovingFlag)
				{
					// Opens a web view and passes the current language as a query parameter.
					EtceteraAndroid.showWebView("http://apps.example/app/apps.php?pn=com.jalnotia.crazyboss" +
		            			"&os=android&l=" + LocalizationManager.getLang());
					myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
				}
			}
			
			// A value of 1 means sound is on; tapping the button stores 2, stops the music and
			// saves the user data.
			if(myGame.myUser.mySound == 1)
			{
				if(GUI.Button(GlobalRes.scaleByPhone(new Rect(551, mySettingCurrY[2],
				                                              72, 72)),
                              string.Empty,
                              myGame.myUIInterface.btnSoundOnMainMenu))
				{
					if(!mySettingMovingFlag && !myGame.myUIInterface.myUITutorial.enabled)
					{
						myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
						myGame.myUser.mySound = 2;
						myGame.mySoundManager.stopMusic();
						myGame.myUser.saveData();
					}
				}
			}
			else
			{
				if( GUI.Button(GlobalRes.scaleByPhone(new Rect(551, mySettingCurrY[2], 72, 72)), 
                               string.Empty,
                               myGame.myUIInterface.btnSoundOffMainMenu) )
				{
					if(!mySettingMovingFlag && !myGame.myUIInterface.myUITutorial.enabled)
					{
						// Turning sound back on restarts the title music at once.
						myGame.myUser.mySound = 1;
						myGame.mySoundManager.playTitleMusic();
						myGame.myUser.saveData();
					}
				}
			}
			
			if(GUI.Button(GlobalRes.scaleByPhone(new Rect(551, mySettingCurrY[3], 72, 72)), 
                          string.Empty,
                          myGame.myUIInterface.btnTutorialMainMenu))
            {
				if(!mySettingMovingFlag && !myGame.myUIInterface.myUITutorial.enabled)
				{
					myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
					// Rewinds the tutorial to its first page before showing it, so it always
					// reopens at the start.
					myGame.myUIInterface.myUITutorial.reset();
					myGame.myUIInterface.myUITutorial.enabled = true;
				}
			}
			GUI.color = var_temp_color;
		}
		
		// set button
		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(551, 776 + andOffset, 72, 72)),
                      string.Empty,
                      myGame.myUIInterface.btnSetting))
		{
			// The toggle is ignored during the animation, so an open and a close cannot overlap.
			if(!mySettingMovingFlag && !myGame.myUIInterface.myUITutorial.enabled)
			{
				myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
				if(!mySettingStatus)
				{
					openSettingMenu();
				}
				else
				{
					closeSettingMenu();
				}
			}
		}
	}
	
	private void openSettingMenu()
	{
		// The alpha restarts at 0 and every button rises at 800 per second; button 0 goes from 756
		// to 671 in about 0.11 s, and button 3 goes to 497 in about 0.32 s.
		mySettingStatus = true;
		mySettingAlpha = 0;
		mySettingMovingFlag = true;
		
		for(int i=0; i<SETTING_BUTTON_COUNT; i++)
		{
			mySettingCurrSpeedY[i] = -800;
		}
		// The targets line up with the bank, costume and achievement rows (691, 601 and 517, minus
		// 20); indices 1 and 2 share a row.
		mySettingTargetY[0] = 691+andOffset;
		mySettingTargetY[1] = 601+andOffset;
		mySettingTargetY[2] = 601+andOffset;
		mySettingTargetY[3] = 517+andOffset;
	}
	
	private void closeSettingMenu()
	{
		mySettingStatus = false;
		// Closing starts the fade from fully opaque and sends every button back down to the
		// resting row at 756.
		mySettingAlpha = 1;
		mySettingMovingFlag = true;
		
		for(int i=0; i<SETTING_BUTTON_COUNT; i++)
		{
			mySettingCurrSpeedY[i] = 800;
		}
		
		mySettingTargetY[0] = 776+andOffset;
		mySettingTargetY[1] = 776+andOffset;
		mySettingTargetY[2] = 776+andOffset;
		mySettingTargetY[3] = 776+andOffset;
	}
	
	
	private GameObject getDetectObject()
	{
		// Casts a ray from the pointer position through the main camera, up to 100 units, and
		// returns the object hit, or null.
		Vector2 var_screen_touch_point = new Vector2(Input.mousePosition.x, Input.mousePosition.y); 
		Ray var_ray = Camera.main.ScreenPointToRay(var_screen_touch_point); 
		RaycastHit var_hit;
		
		if (Physics.Raycast(var_ray, out var_hit, 100))
		{
			return var_hit.collider.gameObject;
		}
		
		return null;
	}

	public void dismissingViewControllerEvent()
	{
		// Shows the ads again after the web view is cancelled, then unsubscribes so that each
		// subscription runs this handler only once.
		myGame.myAdvertisementManager.showAds();
		EtceteraAndroidManager.webViewCancelledEvent -= dismissingViewControllerEvent;
	}
}
