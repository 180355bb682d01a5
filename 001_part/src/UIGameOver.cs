/*
 * Draws the game-over screen with Unity's immediate-mode GUI. It shows a failed banner, today's
 * coin total and a clipped, drag-scrollable list of newly awarded achievements, with buttons to
 * continue for notes, go home or retry. OnGUI does all drawing while the game is in the game-over
 * menu state. Each call it recomputes the scroll limit from the achievement count, then calls
 * detectScroll, which moves the offset while dragging and sets a fling velocity on release. Update
 * moves the offset by that velocity until it slows to a stop, and a not-enough-notes dialog is
 * drawn on top while its flag is set.
 */
using UnityEngine;

public class UIGameOver : MyGameObject {

	/// <summary>
	/// Top and height of the achievement list's clip area, in the same units as every other
	/// rectangle passed to GlobalRes.scaleByPhone; each row takes ACHIEVEMENT_HEIGHT units.
	/// </summary>
	public static int CLIP_Y = 377;
	public static int CLIP_HEIGHT = 165;
	public static int ACHIEVEMENT_HEIGHT = 50;
	public UIBG9 myRecordBG;
	public UIButton9 myContinueBG;

	/// <summary>
	/// Lowest allowed scroll offset; OnGUI overwrites it on every call from the achievement count,
	/// so this initial value holds only until the first draw.
	/// </summary>
	public float MIN_SCROLL_Y = -600.0f;
	public float MAX_SCROLL_Y = 0.0f;
	/// <summary>
	/// Vertical position of the first achievement row inside the clip group; zero shows the top of
	/// the list and negative values move rows up.
	/// </summary>
	public float myCurrScrollY;
	/// <summary>
	/// Fling speed in units per second, set by a quick release in detectScroll; its sign is the
	/// direction in which the offset keeps moving.
	/// </summary>
	public float myScrollVelocity;
	/// <summary>
	/// Units per second by which Update reduces the size of the fling speed.
	/// </summary>
	public static float SCROLL_DECELEARTION = 1000.0f;
	/// <summary>
	/// Press state recorded on mouse down, so that dragging and release are measured from the press
	/// point, time and offset.
	/// </summary>
	public bool myStartClick;
	public int myStartClickY;
	public float myStartScrollY;
	public float myStartClickTime;
	public UIBG9 myDialogBG;

	public bool myShowNotEnoughCoinsDialog;
	/// <summary>
	/// Set when Continue is pressed without enough notes; the dialog stays up until its close or
	/// bank button clears the flag.
	/// </summary>
	public bool myShowNotEnoughNotesDialog;

	void Awake () {
		// No GUILayout calls are made here, so Unity can skip the layout pass before OnGUI.
		useGUILayout = false;
	}

	public override void Start () {
		base.Start ();
		// Starts disabled; Unity calls Update and OnGUI only once the component is enabled.
		enabled = false;
		myRecordBG = new UIBG9();
		myRecordBG.init(myGame.myUIInterface.imageContent);
		myRecordBG.setDimension(464, 80);
		myContinueBG = new UIButton9();
		myContinueBG.init(myGame.myUIInterface.imageTitle, null, 402, 88);
		myContinueBG.setXY(118, 557);
		myCurrScrollY = 0;
		myDialogBG = new UIBG9();
		myDialogBG.init(myGame.myUIInterface.imageBlue);
		myDialogBG.setXY(60, 248);
		myDialogBG.setDimension(520, 282);
	}

	void Update () {
		// Moves the offset by the fling velocity, clamps it to the scroll range, then reduces the
		// speed toward zero without crossing it. Example: a velocity of -400 loses 1000 per
		// second, so it stops after 0.4 s, having moved the offset about 80 units unless the clamp
		// stops it first.
		if (myScrollVelocity != 0) {
			myCurrScrollY += myScrollVelocity * Time.deltaTime;
			myCurrScrollY = Mathf.Max(MIN_SCROLL_Y, Mathf.Min(MAX_SCROLL_Y, myCurrScrollY));

			if (myScrollVelocity > 0) {
				myScrollVelocity -= SCROLL_DECELEARTION * Time.deltaTime;
				if (myScrollVelocity <= 0) {
					myScrollVelocity = 0;
				}
			} else {
				myScrollVelocity += SCROLL_DECELEARTION * Time.deltaTime;
				if (myScrollVelocity >= 0) {
					myScrollVelocity = 0;
				}
			}
		}
	}
	
	void detectScroll() {
		// Press: record the start point, time and offset, and cancel any fling in progress.
		if (Input.GetMouseButtonDown(0)) {
			myStartClickY = (int)Input.mousePosition.y;
			myStartScrollY = myCurrScrollY;
			myStartClick = true;
			myScrollVelocity = 0;
			myStartClickTime = Time.time;
		} else if (Input.GetMouseButton(0)) {
			if (myStartClick) {
				// Unity's mouse y grows upward while GUI y grows downward, so subtracting the drag
				// distance makes the rows follow the pointer.
				int dif = (int)Input.mousePosition.y - myStartClickY;
				myCurrScrollY = Mathf.Max(MIN_SCROLL_Y, Mathf.Min(MAX_SCROLL_Y, myStartScrollY - dif));
			}
		} else if (Input.GetMouseButtonUp(0)) {
			if (myStartClick) {
				myStartClick = false;
				int dif = (int)Input.mousePosition.y - myStartClickY;
				float timeDif = Time.time - myStartClickTime;
				// Release: the average speed over the whole press becomes a fling only if the
				// press lasted under 0.5 s. Example: 100 units upward in 0.25 s gives s = 400 and
				// a velocity of -400, which continues the upward motion.
				float s = dif / timeDif;
				if (timeDif < 0.5f) {
					myScrollVelocity = -s;
				} 
			}
		}
	}
	
	/// <summary>
	/// Returns the list to its top and ends any drag; the fling velocity is left as it was.
	/// </summary>
	public void reset() {
		myStartClick = false;
		myCurrScrollY = 0;
	}

	void OnGUI() {
		// Draws nothing unless the game is in the game-over menu state.
		if (myGame.myMenuState != Game.MENU_STATE_GAMEOVER_MENU) {
			return;
		}
		
		// Content is 50 units per new achievement plus 20, and the lowest offset lets the list's
		// bottom reach the clip bottom. Example: 5 achievements give 270, so MIN_SCROLL_Y = 165 -
		// 270 = -105. With 2 achievements (120) it would be 45, which is clamped to 0, so the list
		// cannot scroll.
		float contentHeight = ACHIEVEMENT_HEIGHT * myGame.myUser.getNewAchievementCount() + 20;
		MIN_SCROLL_Y = CLIP_HEIGHT - contentHeight;
		
		if (MIN_SCROLL_Y > 0){ 
			MIN_SCROLL_Y = 0;
		}
		
		//Darw BG
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), myGame.myUIInterface.imageAlphaBG);
		
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(181, 56, 278, 88)), 
					myGame.myUIInterface.imageFailed);
		

		myRecordBG.setXY(87, 187);
		myRecordBG.draw();
		// Each text is drawn twice: first a dark copy offset by 2 units, then the coloured text on
		// top, which gives a drop shadow.
		GUI.Label(GlobalRes.scaleByPhone(new Rect(115, 189, 300, 80)), LocalizationManager.getCoinsCollected(), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK_LEFT));
		GUI.Label(GlobalRes.scaleByPhone(new Rect(117, 187, 300, 80)), LocalizationManager.getCoinsCollected(), myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_LEFT));
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(405, 209, 34, 36)), myGame.myUIInterface.imageCoinsSmall);
		GUI.Label(GlobalRes.scaleByPhone(new Rect(448, 189, 60, 80)), myGame.myCoinsCollectedToday.ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK));
		GUI.Label(GlobalRes.scaleByPhone(new Rect(450, 187, 60, 80)), myGame.myCoinsCollectedToday.ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_PALE_YELLOW));
		
		myRecordBG.setXY(87, 287);
		myRecordBG.draw();
		GUI.Label(GlobalRes.scaleByPhone(new Rect(85, 289, 464, 80)), LocalizationManager.getAchievementAwarded(), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK));
		GUI.Label(GlobalRes.scaleByPhone(new Rect(87, 287, 464, 80)), LocalizationManager.getAchievementAwarded(), myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW));
		
		// The group clips rows to the list area and makes row positions relative to its top; only
		// achievements flagged as new get a row, each 50 units below the previous one.
		GUI.BeginGroup(GlobalRes.scaleByPhone(new Rect(0, CLIP_Y, 640, CLIP_HEIGHT)));
		float currY = myCurrScrollY;
		for (int i = 0; i < GlobalRes.ACHIEVEMENT_COUNT; ++i) {
			if (!myGame.myUser.myNewAchievement[i]) {
				continue;
			}
			GUI.Label(GlobalRes.scaleByPhone(new Rect(85, currY + 2, 464, 40)), LocalizationManager.getAchievements(i + 1), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK));
			GUI.Label(GlobalRes.scaleByPhone(new Rect(87, currY, 464, 40)), LocalizationManager.getAchievements(i + 1), myGame.myUIInterface.getColorFont(UIInterface.FONT_PALE_YELLOW));
			currY += ACHIEVEMENT_HEIGHT;
		}
		GUI.EndGroup();
		
		// Continue costs myContinueNotes notes, then raises that price by one for the next
		// continue. For example, with a price of 3 and 5 notes, the user keeps 2 and the next
		// price is 4. Data is saved and the same day restarts.
		if (myContinueBG.OnGUI()) {
            
			if (myGame.myUser.myGameNote >= myGame.myContinueNotes) {
				myGame.mySoundManager.stopAllSound();
				myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON_START);
                myGame.myUser.changeGameNote(-myGame.myContinueNotes);
                myGame.myContinueNotes++;
				myGame.myUser.saveData();
				enabled = false;
				myGame.setMenuState(0);
				myGame.startGame(myGame.myDay);
				// Returns at once so that nothing more of this screen is drawn after the game
				// restarts.
				return;
			} else {
                myShowNotEnoughNotesDialog = true;
			}

		}
		GUI.Label(GlobalRes.scaleByPhone(new Rect(116, 559, 300, 88)), LocalizationManager.getContinueFor(), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK));
		GUI.Label(GlobalRes.scaleByPhone(new Rect(118, 557, 300, 88)), LocalizationManager.getContinueFor(), myGame.myUIInterface.getColorFont(UIInterface.FONT_WHITE));
        GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(416, 584, 34, 36)), myGame.myUIInterface.imageNotesSmall);
        GUI.Label(GlobalRes.scaleByPhone(new Rect(458, 559, 20, 88)), myGame.myContinueNotes.ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK));
        GUI.Label(GlobalRes.scaleByPhone(new Rect(460, 557, 20, 88)), myGame.myContinueNotes.ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_WHITE));

        // Home and Retry are drawn under a matrix shifted down by
        // GlobalRes.getOffsetYByScreenRatio(); the earlier matrix is restored afterwards for the
        // scroll input and the dialog.
        var oldMatrix = GUI.matrix;
        GUI.matrix = Matrix4x4.TRS( new Vector3(0, GlobalRes.getOffsetYByScreenRatio(), 0), Quaternion.identity, new Vector3(1, 1, 1) );

		
		GUIStyle tempStyle = myGame.myUIInterface.BtnHome;
		// Home stops sound and music, saves, resets the day and loads scene index 1.
		if (GUI.Button(GlobalRes.scaleByPhone(new Rect(201, 744, 90, 80)), "", tempStyle)) {
			myGame.mySoundManager.stopAllSound();
            myGame.mySoundManager.stopMusic();
			myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
			enabled = false;
            myGame.setMenuState(0);
			myGame.myUser.saveData();
			myGame.myLoadingLevel = true;
            myGame.resetDay();
			myGame.myAdvertisementManager.needShowHouseAds(true);
            
			Application.LoadLevel (1);
			return;
		}
		
		tempStyle = myGame.myUIInterface.btnRetry;
		// Retry resets the day and the continue price to GlobalRes.CONTINUE_NOTE, then starts day
		// myDay + 1, with myDay read after resetDay has run.
		if (GUI.Button(GlobalRes.scaleByPhone(new Rect(356, 744, 90, 80)), "", tempStyle)) {
			myGame.mySoundManager.stopAllSound();
			myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
			enabled = false;
			myGame.setMenuState(0);
			myGame.resetDay();
            myGame.myContinueNotes = GlobalRes.CONTINUE_NOTE;
			myGame.startGame(myGame.myDay + 1);
			return;
		}



        GUI.matrix = oldMatrix;

		// Scroll input is polled after drawing, so a drag changes the offset seen on the next GUI
		// call.
		detectScroll();

        if (myShowNotEnoughNotesDialog) {
            drawNotesDialog();
        }
	}

    /// <summary>
    /// Called last in OnGUI, so the dialog is drawn above the whole screen.
    /// </summary>
    void drawNotesDialog() {
        myDialogBG.setXY(80, 240);
        myDialogBG.setDimension(480, 300);
        myDialogBG.draw();
        myDialogBG.draw();
        GUIStyle tempStyle = myGame.myUIInterface.BtnClose;
        if (GUI.Button(GlobalRes.scaleByPhone(new Rect(465, 255, 80, 80)), "", tempStyle)) {
            myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
            myShowNotEnoughNotesDialog = false;
        }
        
        // UIInterface.ShowBank selects both the message text and whether the bank button appears.
        if (myGame.myUIInterface.ShowBank) {
            GUI.Label(GlobalRes.scaleByPhone(new Rect(120, 215, 400, 300)), LocalizationManager.getNotEnoughNotes(), myGame.myUIInterface.getColorFont(UIInterface.FONT_WHITE_SIZE2));
        }
        else {
            GUI.Label(GlobalRes.scaleByPhone(new Rect(120, 215, 400, 300)), LocalizationManager.getNotEnoughNotesNoBank(), myGame.myUIInterface.getColorFont(UIInterface.FONT_WHITE_SIZE2));
        }

        if (myGame.myUIInterface.ShowBank) {
            // Two overlapping buttons, the wide bar and its icon, each open the bank menu with
            // myBackType set to 1 and close this dialog.
            if (GUI.Button(GlobalRes.scaleByPhone(new Rect(145, 425, 366, 55)), "", myGame.myUIInterface.btnBank) ||
                GUI.Button(GlobalRes.scaleByPhone(new Rect(145, 415, 72, 72)), "", myGame.myUIInterface.btnBankIcon)) {
                myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
                myGame.setMenuState(Game.MENU_STATE_BANK_MENU);
                myGame.myUIInterface.myUIBank.myBackType = 1;
                myShowNotEnoughNotesDialog = false;
                myGame.myUser.saveData();
            }
        }
    }
}
