/*
 * Draws and drives a scrollable upgrade shop screen with Unity's immediate-mode GUI, shown only
 * while the game's menu state is the upgrade menu. Start builds the nine-slice backgrounds and
 * record buttons and derives the scroll limit from the row count. Update applies fling momentum to
 * the shared scroll offset, and OnGUI draws the upgrade rows and the animation-unlock rows inside
 * a clipped group at that offset. OnGUI then reads drag input and draws any open dialog. Clicking
 * an affordable row opens a purchase dialog, where paying with coins or notes either buys through
 * the user object and saves, or raises a not-enough dialog.
 */
using UnityEngine;

public class UIUpgrade : MyGameObject
{
	/// <summary>
	/// CLIP_Y and CLIP_HEIGHT define the clipped list band in unscaled screen units, from y 184 to
	/// 648; every row y inside OnGUI is relative to this band's top.
	/// </summary>
	public static int CLIP_Y = 184;
	public static int CLIP_HEIGHT = 464;
	public static int UPGRADE_HEIGHT = 150;
	public static int ANIM_UPGRADE_HEIGHT = 120;
	
	/// <summary>
	/// Scroll offsets are negative or zero: 0 shows the first row at the top, MIN_SCROLL_Y shows
	/// the last row at the bottom; Start recomputes MIN_SCROLL_Y.
	/// </summary>
	public float MAX_SCROLL_Y = 0;
	public float MIN_SCROLL_Y = -600;
	public float myCurrScrollY = 0;
	public float myScrollVelocity = 0;
	/// <summary>
	/// Speed lost per second by a fling, in the same units as myScrollVelocity; a fling of 500 per
	/// second stops after 0.5 seconds.
	/// </summary>
	public static float SCROLL_DECELEARTION = 1000;
	
	/// <summary>
	/// Drag state captured on mouse-down in detectScroll and read on hold and release to compute
	/// the drag offset and the fling speed.
	/// </summary>
	public bool myStartClick = false;
	public int myStartClickY = 0;
	public float myStartScrollY = 0;
	public float myStartClickTime = 0;
	
	public UIBG9 myTitle;
	public UIBG9 myBackground;
	public UIBG9 myFrame;
	
	/// <summary>
	/// One reusable clickable background per row; the buttons are created in Start and only
	/// repositioned each OnGUI call.
	/// </summary>
	public UIButton9[] myRecordBG = new UIButton9[UPGRADE_COUNT];
	public UIButton9[] myAnimRecordBG = new UIButton9[GlobalRes.UNLOCK_ANIM_COUNT];
	public UIBG9 myRecordB1;
	
	/// <summary>
	/// myDialogType and myUpgradeIndex are set together when myShowDialog turns on and tell
	/// drawDialog which row's purchase to show.
	/// </summary>
	public bool myShowDialog = false;
	public UIBG9 myDialogBG;
	public UIButton9[] myDialogButtonBG = new UIButton9[2];
	
	public static int DIALOG_TYPE_UPGRADE = 1;
	public static int DIALOG_TYPE_ANIM = 2;
	
	public int myDialogType;
	public int myUpgradeIndex;
	
	public static int UPGRADE_COUNT = 4;
	
	public bool myShowNotEnoughCoinsDialog = false;
	public bool myShowNotEnoughNotesDialog = false;		
	
	void Awake()
	{
		// Turns off Unity's GUILayout pass for OnGUI, so only fixed-rect GUI calls like the ones
		// below can be used.
		useGUILayout = false;
	}
	
	// Use this for initialization
	public override void Start()
	{
		base.Start();
		// Starts disabled, so Unity calls neither Update nor OnGUI until something else enables
		// this component.
		enabled = false;
		
		myStartClick = false;
		
		myTitle = new UIBG9();
		myTitle.init(myGame.myUIInterface.imageTitle);
		myTitle.setXY(140, 30);
		myTitle.setDimension(358, 88);
		
		myBackground = new UIBG9();
		myBackground.init(myGame.myUIInterface.imageBlue);
		myBackground.setXY(32, 151);
		myBackground.setDimension(576, 530);
		
		myFrame = new UIBG9();
		myFrame.init(myGame.myUIInterface.imageBlueA);
		myFrame.setXY(32, 151);
		myFrame.setDimension(576, 530);
		
		myRecordB1 = new UIBG9();
		myRecordB1.init(myGame.myUIInterface.imageContentB1);
		myRecordB1.setDimension(404, 68);
		
		for (int i = 0; i < UPGRADE_COUNT; i++)
		{
			myRecordBG[i] = new UIButton9();
			myRecordBG[i].init(myGame.myUIInterface.imageContent, null, 480, 100);
		}
		
		for (int i = 0; i < GlobalRes.UNLOCK_ANIM_COUNT; i++)
		{
			myAnimRecordBG[i] = new UIButton9();
			myAnimRecordBG[i].init(myGame.myUIInterface.imageContent, null, 480, 100);
		}

		// Total list height: four upgrade rows of 150 plus one 120 row per animation, plus 20 of
		// padding; with three animations that is 600 + 360 + 20 = 980.
		float height = UPGRADE_HEIGHT * UPGRADE_COUNT + GlobalRes.UNLOCK_ANIM_COUNT * ANIM_UPGRADE_HEIGHT + 20;

		// Lowest allowed offset is the clip height minus the content height, e.g. 464 - 980 =
		// -516; content shorter than the band would give a positive value, which is clamped to 0
		// so the list cannot scroll.
		MIN_SCROLL_Y = CLIP_HEIGHT - height;
		
		if (MIN_SCROLL_Y > 0)
		{
			MIN_SCROLL_Y = 0;
		}
		
		myShowDialog = false;
		
		myDialogBG = new UIBG9();
		myDialogBG.init(myGame.myUIInterface.imageBlue);
		myDialogBG.setXY(60, 248);
		myDialogBG.setDimension(520, 282);
		
		for (int i = 0; i < 2; i++)
		{
			myDialogButtonBG[i] = new UIButton9();
			myDialogButtonBG[i].init(myGame.myUIInterface.imageContent, null, 188, 78);
		}
	}
	
	void Update()
	{
		if (myGame.myMenuState != Game.MENU_STATE_UPGRADE_MENU)
		{
			return;
		}
		
		// Moves the list by the fling velocity and then decays that velocity toward zero without
		// overshooting; the offset is clamped each frame, so a fling at the edge stops visually
		// while its velocity keeps running out.
		if (myScrollVelocity != 0)
		{
			myCurrScrollY += myScrollVelocity * Time.deltaTime;
			myCurrScrollY = Mathf.Max(MIN_SCROLL_Y, Mathf.Min(MAX_SCROLL_Y, myCurrScrollY));
			
			if (myScrollVelocity > 0)
			{
				myScrollVelocity -= SCROLL_DECELEARTION * Time.deltaTime;
				if (myScrollVelocity <= 0)
				{
					myScrollVelocity = 0;
				}
			}
			else
			{
				myScrollVelocity += SCROLL_DECELEARTION * Time.deltaTime;
				if (myScrollVelocity >= 0)
				{
					myScrollVelocity = 0;
				}
			}
		}
	}
	
	void OnGUI()
	{
		if (myGame.myMenuState != Game.MENU_STATE_UPGRADE_MENU)
		{
			return;
		}

		myTitle.draw();
		// Each text is drawn twice, a dark copy offset by two units first and the colored copy on
		// top, to give a drop shadow; the same pattern repeats for every label below.
		GUI.Label(GlobalRes.scaleByPhone(new Rect(138, 32, 358, 88)), "Gym Booking", myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK));
		GUI.Label(GlobalRes.scaleByPhone(new Rect(140, 30, 358, 88)), "Gym Booking", myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW));
		
		myBackground.draw();
		
		// Everything drawn until EndGroup is clipped to the list band and positioned relative to
		// its top-left corner.
		GUI.BeginGroup(GlobalRes.scaleByPhone(new Rect(0, CLIP_Y, 640, CLIP_HEIGHT)));
		
		// Row y starts at the scroll offset plus a 15-unit top margin and advances by each row's
		// height whether or not the row is drawn.
		float y = myCurrScrollY + 15;
		
		for (int i = 0; i < UPGRADE_COUNT; i++)
		{
			// Skips rows lying wholly above or below the band; with y = -200 an upgrade row ends
			// at -50 and is skipped, though y still advances so later rows stay in place. A
			// skipped row's button is not polled, so it cannot be clicked.
			if (y + UPGRADE_HEIGHT < 0 || y > CLIP_HEIGHT)
			{
				y += UPGRADE_HEIGHT;
				continue;
			}
			
			myRecordB1.setDimension(404, 68);
			myRecordB1.setXY(117, (int)y + 75);
			myRecordB1.draw();
			
			myRecordBG[i].setXY(79, (int)y + 7);
			// Gives the button the group origin it is drawn inside, since its own position is
			// relative to the clipped group.
			myRecordBG[i].setParent(0, CLIP_Y);
			int level = myGame.myUser.getUpgradeCurrLevel(i);
			// A click opens the dialog only if no dialog is already open and the upgrade has not
			// reached the maximum level; maxed rows stay inert.
			if (myRecordBG[i].OnGUI() && !myShowDialog && level < GlobalRes.MAX_UPGRADE_LEVEL)
			{
				myShowDialog = true;
				myDialogType = DIALOG_TYPE_UPGRADE;
				myUpgradeIndex = i;				
			}
			
			if (level < GlobalRes.MAX_UPGRADE_LEVEL)
			{
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(396, y + 17, 34, 36)), myGame.myUIInterface.imageCoinsSmall);
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(396, y + 57, 34, 36)), myGame.myUIInterface.imageNotesSmall);

				// Costs shown for the next purchase are read from the price tables at the current
				// level, so level 0 shows the first entry.
				GUI.Label(GlobalRes.scaleByPhone(new Rect(418, y + 21, 110, 30)), GlobalRes.UPGRADE_CHAR_COIN[level].ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK_RIGHT));
				GUI.Label(GlobalRes.scaleByPhone(new Rect(420, y + 19, 110, 30)), GlobalRes.UPGRADE_CHAR_COIN[level].ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_RIGHT));
				
				GUI.Label(GlobalRes.scaleByPhone(new Rect(418, y + 61, 110, 30)), GlobalRes.UPGRADE_CHAR_NOTE[level].ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK_RIGHT));
				GUI.Label(GlobalRes.scaleByPhone(new Rect(420, y + 59, 110, 30)), GlobalRes.UPGRADE_CHAR_NOTE[level].ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_RIGHT));
			}
			else
			{
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(443, y + 39, 78, 36)),  myGame.myUIInterface.imageMax);
			}
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(95, y + 20, 86, 74)),  myGame.myUIInterface.imageUpgrade[i]);

			GUI.Label(GlobalRes.scaleByPhone(new Rect(178, y + 9, 110, 100)), LocalizationManager.getUpgrade(i), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK_LEFT));
			GUI.Label(GlobalRes.scaleByPhone(new Rect(180, y + 7, 110, 100)), LocalizationManager.getUpgrade(i), myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_LEFT));
			
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(160, y + 112, 160, 20)),  myGame.myUIInterface.imageBar0[i]);
			
			// Draws an empty slot for every possible level, then overdraws the first level slots
			// with the filled bar; at level 2 slots 0 and 1 at x 320 and 352 are filled.
			for (int j = 0; j < GlobalRes.MAX_UPGRADE_LEVEL; j++)
			{
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(320 + j * 32, y + 112, 32, 20)),  myGame.myUIInterface.imageBlankBar);
			}
			
			for (int j = 0; j < level; j++)
			{
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(320 + j * 32, y + 112, 32, 20)),  myGame.myUIInterface.imageBar1[i]);
			}
			y += UPGRADE_HEIGHT;
		}
		
		for (int i = 0; i < GlobalRes.UNLOCK_ANIM_COUNT; i++)
		{
			if (y + ANIM_UPGRADE_HEIGHT < 0 || y > CLIP_HEIGHT)
			{
				y += ANIM_UPGRADE_HEIGHT;
				continue;
			}
			
			myAnimRecordBG[i].setXY(79, (int)y + 7);
			myAnimRecordBG[i].setParent(0, CLIP_Y);
			// Animations are purchasable only while their unlock flag is 0; unlocked ones show no
			// price and ignore clicks.
			if (myAnimRecordBG[i].OnGUI() && !myShowDialog && myGame.myUser.myUnlockedAnim[i] == 0)
			{
				myShowDialog = true;
				myDialogType = DIALOG_TYPE_ANIM;
				myUpgradeIndex = i;
			}
			
			GUI.Label(GlobalRes.scaleByPhone(new Rect(108, y + 9, 110, 100)), LocalizationManager.getAnim(i), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK_LEFT));
			GUI.Label(GlobalRes.scaleByPhone(new Rect(110, y + 7, 110, 100)), LocalizationManager.getAnim(i), myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_LEFT));
			
			

			if (myGame.myUser.myUnlockedAnim[i] == 0)
			{
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(396, y + 17, 34, 36)), myGame.myUIInterface.imageCoinsSmall);
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(396, y + 57, 34, 36)), myGame.myUIInterface.imageNotesSmall);
				
				GUI.Label(GlobalRes.scaleByPhone(new Rect(418, y + 21, 110, 30)), GlobalRes.UNLOCK_ANIM_COIN[i].ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK_RIGHT));
				GUI.Label(GlobalRes.scaleByPhone(new Rect(420, y + 19, 110, 30)), GlobalRes.UNLOCK_ANIM_COIN[i].ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_RIGHT));
				
				GUI.Label(GlobalRes.scaleByPhone(new Rect(418, y + 61, 110, 30)), GlobalRes.UNLOCK_ANIM_NOTE[i].ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK_RIGHT));
				GUI.Label(GlobalRes.scaleByPhone(new Rect(420, y + 59, 110, 30)), GlobalRes.UNLOCK_ANIM_NOTE[i].ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_RIGHT));
			}
			
			y += ANIM_UPGRADE_HEIGHT;
		
		}
		GUI.EndGroup();
		
		// The frame is drawn after the group closes so it sits over the list edges that scroll
		// under it.
		myFrame.draw();
		
		// The home button disables this component before switching menu state, stopping Update and
		// OnGUI here.
		if (GUI.Button(GlobalRes.scaleByPhone(new Rect(31, 34, 90, 80)),  string.Empty, myGame.myUIInterface.BtnHome))
		{
			myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);			
			enabled = false;
			myGame.setMenuState(Game.MENU_STATE_ROOM_START_MENU);
		}
		
		// The currency bar is drawn under a vertical translation that depends on screen aspect
		// ratio; the previous matrix is saved and restored afterward so the dialogs drawn later
		// are not shifted.
		var background = GUI.matrix;        
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, GlobalRes.getOffsetYByScreenRatio(), 0), Quaternion.identity, Vector3.one);
		int iOffsetY = 0;
		
		// Lifts the coin and note counters 20 units above their base position of 787 and 800.
		iOffsetY = -20;
		
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(91, 787 + iOffsetY, 60, 64)), myGame.myUIInterface.imageCoins);
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(377, 787 + iOffsetY, 60, 64)), myGame.myUIInterface.imageNotes);
		
		myGame.myUIInterface.drawNumber2(160 , 800 + iOffsetY, myGame.myUser.myCoin);
		myGame.myUIInterface.drawNumber2(457, 800 + iOffsetY, myGame.myUser.myGameNote);   		
		
		GUI.matrix = background;

		
		// Drag input is handled after the list is drawn, so a new offset shows on the next OnGUI
		// pass.
		detectScroll();
		
		// Dialogs are drawn last so they overlay the list, and the not-enough dialogs come after
		// the purchase dialog so they appear above it.
		if (myShowDialog)
		{
			drawDialog();
		}
		
		if (myShowNotEnoughCoinsDialog)
		{
			drawCoinsDialog();		
		}
		
		if (myShowNotEnoughNotesDialog)
		{
			drawNotesDialog();		
		}	
	}
	
	/// <summary>
	/// Shows the not-enough-coins message in a larger box; its close button clears only its own
	/// flag, leaving the purchase dialog open beneath.
	/// </summary>
	void drawCoinsDialog()
	{
		myDialogBG.setXY(80, 240);
		myDialogBG.setDimension(480, 300);

		myDialogBG.draw();
		myDialogBG.draw();
		
		if (GUI.Button(GlobalRes.scaleByPhone(new Rect(460, 260, 80, 80)), string.Empty, myGame.myUIInterface.BtnClose))
		{
			myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
			myShowNotEnoughCoinsDialog = false;
		}
		GUI.Label(GlobalRes.scaleByPhone(new Rect(120, 240, 400, 300)), LocalizationManager.getNotEnoughCoins(), myGame.myUIInterface.getColorFont(UIInterface.FONT_WHITE_SIZE2));
	}
	
	void drawNotesDialog()
	{
		myDialogBG.setXY(80, 240);
		myDialogBG.setDimension(480, 300);

		myDialogBG.draw();
		myDialogBG.draw();
		
		if (GUI.Button(GlobalRes.scaleByPhone(new Rect(465, 255, 80, 80)), string.Empty, myGame.myUIInterface.BtnClose))
		{
			myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
			myShowNotEnoughNotesDialog = false;
		}


        // The message text depends on whether the bank is available, and only then is a bank
        // button offered.
        if (myGame.myUIInterface.ShowBank)
        {
            GUI.Label(GlobalRes.scaleByPhone(new Rect(120, 215, 400, 300)), LocalizationManager.getNotEnoughNotes(), myGame.myUIInterface.getColorFont(UIInterface.FONT_WHITE_SIZE2));
        }
        else
        {
            GUI.Label(GlobalRes.scaleByPhone(new Rect(120, 215, 400, 300)), LocalizationManager.getNotEnoughNotesNoBank(), myGame.myUIInterface.getColorFont(UIInterface.FONT_WHITE_SIZE2));
        }

        if (myGame.myUIInterface.ShowBank)
        {
            // Either the wide bank button or its icon opens the bank menu; the bank's back type is
            // set before the dialog flag is cleared.
            if (GUI.Button(GlobalRes.scaleByPhone(new Rect(145, 425, 366, 55)), string.Empty, myGame.myUIInterface.btnBank)
                || GUI.Button(GlobalRes.scaleByPhone(new Rect(145, 415, 72, 72)), string.Empty, myGame.myUIInterface.btnBankIcon))
            {
                myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
                myGame.setMenuState(Game.MENU_STATE_BANK_MENU);

                myGame.myUIInterface.myUIBank.myBackType = 3;

                myShowNotEnoughNotesDialog = false;
            }
        }
	}
	
	/// <summary>
	/// Draws the purchase dialog for the row chosen in OnGUI, with a coin option on the left and a
	/// note option on the right; each option's background button performs the purchase.
	/// </summary>
	void drawDialog()
	{
		myDialogBG.setXY(60, 248);
		myDialogBG.setDimension(520, 282);
		myDialogBG.draw();
		
		// The close button is omitted while a not-enough dialog is open, so that dialog must be
		// closed first.
		if (myShowNotEnoughCoinsDialog || myShowNotEnoughNotesDialog)
		{
		}
		else
		{
			if (GUI.Button(GlobalRes.scaleByPhone(new Rect(490, 260, 80, 80)), string.Empty, myGame.myUIInterface.BtnClose))
			{
				myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
				myShowDialog = false;
			}
		}
		
		if (myDialogType == DIALOG_TYPE_UPGRADE)
		{
			GUI.Label(GlobalRes.scaleByPhone(new Rect(120, 300, 400, 30)), LocalizationManager.getUpgrade2(myUpgradeIndex), myGame.myUIInterface.getColorFont(UIInterface.FONT_WHITE));
			
			myRecordB1.setDimension(162, 118);
			myRecordB1.setXY(135, 354);
			myRecordB1.draw();
			
			myDialogButtonBG[0].setXY(122, 348);
			
			if (myDialogButtonBG[0].OnGUI())
			{

				// While a not-enough dialog is open, a click on this option does nothing and the
				// rest of the dialog is not drawn this pass.
				if (myShowNotEnoughCoinsDialog || myShowNotEnoughNotesDialog)
				{
					return;
				}
				
				// On success the upgrade is applied, saved at once, and the dialog closed;
				// returning skips the rest of the dialog draw for this pass. On failure the coin
				// dialog opens and this dialog remains behind it.
				if (myGame.myUser.canUpgrade(myUpgradeIndex, GlobalRes.USAGE_COIN))
				{
					myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON_BUY);
					
					myGame.myUser.upgrade(myUpgradeIndex, GlobalRes.USAGE_COIN);
					
					myGame.myUser.saveData();				
					
					myShowDialog = false;
					return;
				}
				else
				{
					myShowNotEnoughCoinsDialog = true;
				}
			}
			
			// Drawn over the record button as its visible caption; the purchase is handled by the
			// record button above.
			if (GUI.Button(GlobalRes.scaleByPhone(new Rect(140, 366, 154, 46)),  string.Empty, myGame.myUIInterface.btnUpgrade))
			{
			}
			
			myRecordB1.setDimension(162, 118);
			myRecordB1.setXY(344, 354);
			myRecordB1.draw();
			
			myDialogButtonBG[1].setXY(331, 348);
					
			if (myDialogButtonBG[1].OnGUI())
			{	

				if (myShowNotEnoughCoinsDialog || myShowNotEnoughNotesDialog)
				{
					return;
				}
				
				if (myGame.myUser.canUpgrade(myUpgradeIndex, GlobalRes.USAGE_NOTE))
				{
					myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON_BUY);
					
					myGame.myUser.upgrade(myUpgradeIndex, GlobalRes.USAGE_NOTE);
					
					myGame.myUser.saveData();				
					
					myShowDialog = false;
					return;
				}
				else
				{
					myShowNotEnoughNotesDialog = true;
				}
			}
			
			if (GUI.Button(GlobalRes.scaleByPhone(new Rect(349, 366, 154, 46)),  string.Empty, myGame.myUIInterface.btnUpgrade))
			{
			}
			
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(151, 428, 34, 36)), myGame.myUIInterface.imageCoinsSmall);
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(367, 428, 34, 36)), myGame.myUIInterface.imageNotesSmall);
			
			// Upgrade costs here come from the user object, while the row list in OnGUI reads the
			// price tables directly by level.
			GUI.Label(GlobalRes.scaleByPhone(new Rect(188, 431, 95, 30)), myGame.myUser.getUpgradeCoinCost(myUpgradeIndex).ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_RIGHT));
			GUI.Label(GlobalRes.scaleByPhone(new Rect(388, 431, 95, 30)), myGame.myUser.getUpgradeNoteCost(myUpgradeIndex).ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_RIGHT));

		}
		else if (myDialogType == DIALOG_TYPE_ANIM)
		{
			GUI.Label(GlobalRes.scaleByPhone(new Rect(120, 300, 400, 30)), LocalizationManager.getAnim(myUpgradeIndex), myGame.myUIInterface.getColorFont(UIInterface.FONT_WHITE));
			
			myRecordB1.setDimension(162, 118);
			myRecordB1.setXY(135, 354);
			myRecordB1.draw();
			
			myDialogButtonBG[0].setXY(122, 348);
			if (myDialogButtonBG[0].OnGUI())
			{
				if (myShowNotEnoughCoinsDialog || myShowNotEnoughNotesDialog)
				{
					return;
				}
				
				// Animation purchases pass myUpgradeIndex + 1 to the user object, while the prices
				// shown below index the unlock tables with myUpgradeIndex itself.
				if (myGame.myUser.canLearnAnim(myUpgradeIndex + 1, GlobalRes.USAGE_COIN))
				{
					myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON_BUY);
					
					myGame.myUser.learnAnim(myUpgradeIndex + 1, GlobalRes.USAGE_COIN);
					
					myGame.myUser.saveData();								
					
					myShowDialog = false;
					return;
				}
				else
				{
					myShowNotEnoughCoinsDialog = true;
				}

			}
			
			if (GUI.Button(GlobalRes.scaleByPhone(new Rect(165, 370, 104, 38)),  string.Empty, myGame.myUIInterface.btnLearn))
			{
			}
			
			myRecordB1.setDimension(162, 118);
			myRecordB1.setXY(344, 354);
			myRecordB1.draw();
			
			myDialogButtonBG[1].setXY(331, 348);
			if (myDialogButtonBG[1].OnGUI())
			{

				if (myShowNotEnoughCoinsDialog || myShowNotEnoughNotesDialog)
				{
					
					
					return;
				}
				
				if (myGame.myUser.canLearnAnim(myUpgradeIndex + 1, GlobalRes.USAGE_NOTE))
				{
					myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON_BUY);
					
					myGame.myUser.learnAnim(myUpgradeIndex + 1, GlobalRes.USAGE_NOTE);
					
					myGame.myUser.saveData();								
					
					myShowDialog = false;
					return;
				}
				else
				{
					myShowNotEnoughNotesDialog = true;
				}

			}
			
			if (GUI.Button(GlobalRes.scaleByPhone(new Rect(374, 370, 104, 38)),  string.Empty, myGame.myUIInterface.btnLearn))
			{
			}
			
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(151, 428, 34, 36)), myGame.myUIInterface.imageCoinsSmall);
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(367, 428, 34, 36)), myGame.myUIInterface.imageNotesSmall);
			
			GUI.Label(GlobalRes.scaleByPhone(new Rect(188, 431, 95, 30)), GlobalRes.UNLOCK_ANIM_COIN[myUpgradeIndex].ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_RIGHT));
			GUI.Label(GlobalRes.scaleByPhone(new Rect(388, 431, 95, 30)), GlobalRes.UNLOCK_ANIM_NOTE[myUpgradeIndex].ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_RIGHT));

		}
	}
	
	/// <summary>
	/// Turns mouse or touch input into list scrolling: a drag follows the pointer directly, and a
	/// quick release starts a fling for Update to decay. Nothing happens while the purchase dialog
	/// is open.
	/// </summary>
	void detectScroll()
	{
		if (myShowDialog)
		{
			return;
		}
		
		if (Input.GetMouseButtonDown(0))
		{
			// Records the press point and the current offset; any running fling is stopped so the
			// list holds under the finger.
			myStartClickY = (int)Input.mousePosition.y;
			myStartScrollY = myCurrScrollY;
			
			myStartClick = true;
			
			myScrollVelocity = 0;
			myStartClickTime = Time.time;
			
		}
		else if (Input.GetMouseButton(0))
		{
			if (myStartClick)
			{
				// Unity's mouse y grows upward while GUI y grows downward, so the drag distance is
				// subtracted: dragging up by 100 moves the offset from -50 to -150, clamped to the
				// scroll limits.
				int diffY = (int)Input.mousePosition.y - myStartClickY;
				
				myCurrScrollY = Mathf.Max(MIN_SCROLL_Y, Mathf.Min(MAX_SCROLL_Y, myStartScrollY - diffY));
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			if (myStartClick)
			{
				myStartClick = false;
				
				int diffY = (int)Input.mousePosition.y - myStartClickY;
				float diffTime = Time.time - myStartClickTime;
				
				// Average drag speed over the whole press; 200 units in 0.25 seconds gives 800.
				float moveSpeed = diffY / diffTime;
				
				// Only releases within half a second of the press start a fling, negated for the
				// same axis reason as the drag; slower drags just stop where they were released.
				if (diffTime < 0.5f)
				{
					myScrollVelocity = -moveSpeed;
				}
			}
		}
	}
}
