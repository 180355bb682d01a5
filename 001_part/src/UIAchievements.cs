/*
 * Shows a scrollable list of achievement rows inside a clipped panel, lets the player expand one
 * row for details, and lets them claim rewards; it also eases a coin value toward the user's real
 * coin count. Start builds the nine-slice panels and one UIButton9 per achievement, and derives
 * the lowest scroll offset from the content height. Update applies fling velocity with
 * deceleration and steps the coin value. OnGUI draws everything and then calls detectScroll, which
 * turns mouse drags into a scroll offset and a fling speed. Update and OnGUI both do nothing
 * unless the game's menu state is the achievements menu.
 */
using UnityEngine;

public class UIAchievements : MyGameObject {

	/// <summary>
	/// Top and height, in unscaled layout units, of the clipping group that the rows are drawn in.
	/// </summary>
	public static int CLIP_Y = 184;
	public static int CLIP_HEIGHT = 464;
	/// <summary>
	/// Vertical step between rows: a collapsed row advances the layout by 95 and the expanded one
	/// by 165. This leaves a 15-unit gap below each 80- or 150-tall record background.
	/// </summary>
	public static int ACHIEVEMENT_HEIGHT = 95;
	public static int ACHIEVEMENT_EXPAND_HEIGHT = 165;

	public static int ACHIEVEMENT_RECORD_HEIGHT = 80;
	public static int ACHIEVEMENT_RECORD_EXPAND_HEIGHT = 150;

	/// <summary>
	/// myCurrScrollY is kept between these limits, so content only moves up (negative offset) from
	/// its resting position; Start recomputes MIN_SCROLL_Y.
	/// </summary>
	public float MIN_SCROLL_Y = -600;
	public float MAX_SCROLL_Y = 0;
	public static float SCROLL_DECELEARTION = 1000;
	public float myCurrScrollY;
	/// <summary>
	/// Fling speed in units per second, set when a quick drag is released and decayed toward zero
	/// in Update.
	/// </summary>
	public float myScrollVelocity;
	/// <summary>
	/// Drag state captured on mouse-down by detectScroll: whether a drag is active, the starting
	/// pointer y, the scroll offset at that moment and the time. These give the drag offset and the
	/// fling speed.
	/// </summary>
	public bool myStartClick;
	public int myStartClickY;
	public float myStartScrollY;
	public float myStartClickTime;

	/// <summary>
	/// Float so Update can move it toward the user's coin count in fractional steps each frame.
	/// </summary>
	public float myDisplayCoin;

	public UIBG9 myTitle;
	public UIBG9 myBackground;
	public UIBG9 myFrame;
	public UIBG9 myRecordBG;
	/// <summary>
	/// 1-based number of the expanded row, or -1 for none; the initial 0 matches no row, so every
	/// row starts collapsed.
	/// </summary>
	public int myExpandIndex;
	public UIButton9[] myRecord = new UIButton9[GlobalRes.ACHIEVEMENT_COUNT];

	private void Awake() {
		useGUILayout = false;
	}
	
	public override void Start () {
		base.Start();
		// Unity calls neither Update nor OnGUI while the component is disabled, so something else
		// must set enabled to true to show this menu.
		enabled = false;
		myStartClick = false;

		myTitle = new UIBG9();
		myTitle.init(myGame.myUIInterface.imageTitle);
		myTitle.setXY(140,30);
		myTitle.setDimension(358,88);

		myBackground = new UIBG9();
		myBackground.init(myGame.myUIInterface.imageBlue);
		myBackground.setXY(32,151);
		myBackground.setDimension(576,530);

		myFrame = new UIBG9();
		myFrame.init(myGame.myUIInterface.imageBlueA);
		myFrame.setXY(32,151);
		myFrame.setDimension(576,530);

		myRecordBG = new UIBG9();
		myRecordBG.init(myGame.myUIInterface.imageContent);
		myRecordBG.setDimension(480,ACHIEVEMENT_RECORD_HEIGHT);

		// Buttons are indexed from 0, while OnGUI's loop numbers achievements from 1 and uses i-1
		// for the arrays.
		for(int i=0;i<GlobalRes.ACHIEVEMENT_COUNT;i++){
			myRecord[i] = new UIButton9();
			myRecord[i].init(myGame.myUIInterface.imageContent,null,480,ACHIEVEMENT_RECORD_HEIGHT);
		}

		// Every row at the collapsed step, plus 20 padding, plus the extra 70 an expanded record
		// adds. With 10 achievements: 950+20+150-80 = 1040, so MIN_SCROLL_Y = 464-1040 = -576; a
		// short list clamps to 0 and cannot scroll.
		float contentHeight = ACHIEVEMENT_HEIGHT * GlobalRes.ACHIEVEMENT_COUNT + 20 + ACHIEVEMENT_RECORD_EXPAND_HEIGHT - ACHIEVEMENT_RECORD_HEIGHT ;
		MIN_SCROLL_Y = CLIP_HEIGHT - contentHeight;
		if(MIN_SCROLL_Y > 0){
			MIN_SCROLL_Y = 0;
		}

		myDisplayCoin = myGame.myUser.myCoin;
	}
	
	void Update () {
		if(myGame.myMenuState != Game.MENU_STATE_ACHIEVEMENTS_MENU){
			return;
		}
		// Move by velocity times frame time and clamp to the range, then shrink the speed's
		// magnitude by 1000 per second, stopping at zero instead of crossing sign. For example,
		// 500 units/s stops after 0.5 s.
		if( myScrollVelocity != 0f ){
			myCurrScrollY += myScrollVelocity * Time.deltaTime;
			myCurrScrollY = Mathf.Max(MIN_SCROLL_Y, Mathf.Min(MAX_SCROLL_Y, myCurrScrollY));
			if(myScrollVelocity >0 ){
				myScrollVelocity -= SCROLL_DECELEARTION * Time.deltaTime;
				if(myScrollVelocity <=0){
					myScrollVelocity = 0;
				}
			}
			else{
				myScrollVelocity += SCROLL_DECELEARTION * Time.deltaTime;
				if(myScrollVelocity >=0){
					myScrollVelocity = 0;
				}
			}
		}

		// When more than 10 behind, the value closes 5 times the gap per second: a gap of 200 at
		// 60 fps adds about 16.7. Within 10 it adds 1 per frame, and overshoot is clamped. Any
		// drop in the real total is copied at once.
		if(myDisplayCoin < myGame.myUser.myCoin){
			if(myGame.myUser.myCoin - myDisplayCoin > 10){
				myDisplayCoin += (myGame.myUser.myCoin - myDisplayCoin) * 5f* Time.deltaTime;
			}
			else{
				myDisplayCoin ++;
			}
			if(myDisplayCoin > myGame.myUser.myCoin){
				myDisplayCoin = myGame.myUser.myCoin;
			}
		}
		else{
			myDisplayCoin = myGame.myUser.myCoin;
		}
	}

	void OnGUI(){
		if(myGame.myMenuState != Game.MENU_STATE_ACHIEVEMENTS_MENU){
			return;
		}

		myTitle.draw();
		// Each label is drawn twice, a dark copy shifted left 2 and down 2 and then the yellow
		// text on top, giving a drop shadow; the same pattern recurs below.
		GUI.Label(GlobalRes.scaleByPhone(new Rect(138,32,358,88)),"Achievements",myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK));
		GUI.Label(GlobalRes.scaleByPhone(new Rect(140,30,358,88)),"Achievements",myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW));

		myBackground.draw();

		// Everything up to EndGroup is clipped to the list area and placed relative to its
		// top-left corner, so tempY is in group coordinates.
		GUI.BeginGroup(GlobalRes.scaleByPhone(new Rect(0,CLIP_Y,640,CLIP_HEIGHT)));
		// Clicks are gathered in newExpand and applied only after the loop, so the whole pass lays
		// out rows with one consistent expanded index.
		int newExpand = myExpandIndex;
		float tempY = myCurrScrollY + 15;
		for(int i = 1 ;i<= GlobalRes.ACHIEVEMENT_COUNT; i++){


			// Only rows overlapping the visible band are drawn. The test uses the expanded height
			// so that a partly visible tall row still draws; rows outside the band still advance
			// tempY below.
			if( tempY + ACHIEVEMENT_RECORD_EXPAND_HEIGHT>=0 && tempY <= CLIP_HEIGHT){
				if(i == myExpandIndex)
				{
					myRecord[i-1].setDimension(480,ACHIEVEMENT_RECORD_EXPAND_HEIGHT);
				}
				else
				{
					myRecord[i-1].setDimension(480,ACHIEVEMENT_RECORD_HEIGHT);
				}

				myRecord[i-1].setXY(79,(int)tempY);
				// The button hit-tests in screen space, so it needs the group origin added back to
				// its group-relative position.
				myRecord[i-1].setParent(0,CLIP_Y);

				// Clicking the expanded row collapses it (-1); clicking any other row expands that
				// row instead.
				if(myRecord[i-1].OnGUI()){
					if(myExpandIndex == i){
						newExpand = -1;
					}
					else
					{
						newExpand = i;
					}
				}

				GUI.Label(GlobalRes.scaleByPhone(new Rect(118,tempY +2,300,80)),LocalizationManager.getAchievements(i),myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK_LEFT_SIZE2));
				GUI.Label(GlobalRes.scaleByPhone(new Rect(120,tempY,300,80)),LocalizationManager.getAchievements(i),myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_LEFT_SIZE2));
				// Status per achievement: 2 shows a tick, 1 shows a claim button, and any other
				// value draws nothing here.
				if(myGame.myUser.myAchievement[i-1] == 2){ //claimed
					GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(400,tempY + 12,130,54)),myGame.myUIInterface.imageTick);
				}
				else if(myGame.myUser.myAchievement[i-1] == 1){ // pass , can claim
					if(GUI.Button(GlobalRes.scaleByPhone(new Rect(400,tempY + 12,130,54)),string.Empty,myGame.myUIInterface.btnReward)){
						// Receives the 1-based achievement number, not the array index.
						myGame.myUser.claimAchievementReward(i);
						myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
					}
					if(myExpandIndex == i){
						// An expanded, claimable row previews its reward: coins when the coin
						// reward is positive, otherwise the note reward.
						if(Achievements.ACHIEVEMENT_RES[i-1].myRewardCoin >0){
							GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(400 + 5 ,tempY + 95,34,36)),myGame.myUIInterface.imageCoinsSmall);
							GUI.Label(GlobalRes.scaleByPhone(new Rect(400 + 40,tempY + 97 +2,95,30)),Achievements.ACHIEVEMENT_RES[i-1].myRewardCoin.ToString(),myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK_LEFT_SIZE2));
							GUI.Label(GlobalRes.scaleByPhone(new Rect(400 + 42,tempY + 97,95,30)),Achievements.ACHIEVEMENT_RES[i-1].myRewardCoin.ToString(),myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_LEFT_SIZE2));
						}
						else{
							GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(400 + 5 ,tempY + 95,34,36)),myGame.myUIInterface.imageNotesSmall);
							GUI.Label(GlobalRes.scaleByPhone(new Rect(400 + 40,tempY + 97 +2,95,30)),Achievements.ACHIEVEMENT_RES[i-1].myRewardNote.ToString(),myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK_LEFT_SIZE2));
							GUI.Label(GlobalRes.scaleByPhone(new Rect(400 + 42,tempY + 97,95,30)),Achievements.ACHIEVEMENT_RES[i-1].myRewardNote.ToString(),myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_LEFT_SIZE2));

						}
					}
				} // else not complete


				if(myExpandIndex == i){
					GUI.Label(GlobalRes.scaleByPhone(new Rect(118,tempY + 35 +2,300,80)),LocalizationManager.getAchievementsDesc(i),myGame.myUIInterface.getColorFontSmall(UIInterface.FONT_DARK_LEFT_SIZE3));
					GUI.Label(GlobalRes.scaleByPhone(new Rect(120,tempY + 35,300,80)),LocalizationManager.getAchievementsDesc(i),myGame.myUIInterface.getColorFontSmall(UIInterface.FONT_YELLOW_LEFT_SIZE3));
					// Progress such as 3/10 is shown only for targets above 1, where a count means
					// something.
					if(Achievements.ACHIEVEMENT_RES[i-1].myTarget>1){
						string progressStr = myGame.myUser.myAchievementPara[i-1] + "/" + Achievements.ACHIEVEMENT_RES[i-1].myTarget;
						GUI.Label(GlobalRes.scaleByPhone(new Rect(118,tempY + 70 +2,300,80)),progressStr,myGame.myUIInterface.getColorFontSmall(UIInterface.FONT_DARK_LEFT_SIZE3));
						GUI.Label(GlobalRes.scaleByPhone(new Rect(120,tempY + 70,300,80)),progressStr,myGame.myUIInterface.getColorFontSmall(UIInterface.FONT_YELLOW_LEFT_SIZE3));
					}
				}
				
			}

			// Steps by the index in effect while drawing, not newExpand, so positions match what
			// was drawn this pass.
			if(i == myExpandIndex){
				tempY+= ACHIEVEMENT_EXPAND_HEIGHT;
			}
			else
			{
				tempY+= ACHIEVEMENT_HEIGHT;
			}

		}
		myExpandIndex = newExpand;
		GUI.EndGroup();

		myFrame.draw();

		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(31,34,90,80)),string.Empty,myGame.myUIInterface.BtnHome)){
			// Disabling before switching menus stops further Update and OnGUI calls on this
			// component.
			enabled = false;
			myGame.setMenuState(Game.MENU_STATE_ROOM_START_MENU);
			myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
		}

		// The bottom currency bar is drawn under a vertical translation by the screen-ratio
		// offset, and the saved matrix is restored afterwards so later GUI is not shifted.
		Matrix4x4 oldMatrix = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0f,GlobalRes.getOffsetYByScreenRatio(),0f),Quaternion.identity,new Vector3(1f,1f,1f));

		int offsetY = 0;
		offsetY = - 20;
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(91,787 + offsetY,60,64)),myGame.myUIInterface.imageCoins);
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(377,787 + offsetY,60,64)),myGame.myUIInterface.imageNotes);
		myGame.myUIInterface.drawNumber2(160,800 + offsetY,myGame.myUser.myCoin);
		myGame.myUIInterface.drawNumber2(457,800 + offsetY,myGame.myUser.myGameNote);

		GUI.matrix = oldMatrix;

		detectScroll();
	}

	/// <summary>
	/// Input.mousePosition.y grows upward, so dragging up gives a positive offset, and subtracting
	/// it lowers the scroll offset, moving content up with the pointer.
	/// </summary>
	void detectScroll(){
		if( Input.GetMouseButtonDown(0)){

			// start drag
			myStartClickY = (int)Input.mousePosition.y;
			myStartScrollY = myCurrScrollY;
			myStartClick = true;
			myScrollVelocity = 0;
			myStartClickTime = Time.time;
		}
		else if( Input.GetMouseButton(0)){
			if(myStartClick){
				// draging
				int offsetY = (int)Input.mousePosition.y - myStartClickY;
				// Position follows the pointer absolutely from the drag start, clamped to the
				// range, rather than adding up per-frame deltas.
				myCurrScrollY = Mathf.Max(MIN_SCROLL_Y, Mathf.Min(MAX_SCROLL_Y, myStartScrollY - offsetY));	
			}
		}
		else if( Input.GetMouseButtonUp(0)){
			if(myStartClick){
				// end drag
				myStartClick = false;
				int offsetY = (int)Input.mousePosition.y - myStartClickY;
				float time = Time.time - myStartClickTime ;
				// A release within 0.5 s of the press becomes a fling at the drag's average speed,
				// negated to match the scroll direction. For example, 300 units up in 0.25 s gives
				// -1200 per second. Slower drags simply stop where released.
				float offsetYPerSecond = offsetY/ time;
				if(time < 0.5f)
				{
					myScrollVelocity = -offsetYPerSecond;
				}
			}
		}
	}
}
