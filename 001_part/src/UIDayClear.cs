/*
 * Shows the end-of-day summary: coins collected today, a day bonus of ONE_DAY_BONUS times myDay,
 * and the new achievements in a clipped list that can be dragged or flicked. OnGUI draws only in
 * the day-clear menu state, recomputes the lower scroll bound and then calls detectScroll, while
 * Update applies flick velocity and runs the fade. Pressing next starts a fade to black, and when
 * it completes Update starts the following day and disables the component. reset clears the fade
 * and scroll state so the screen can be shown again.
 */
using UnityEngine;

public class UIDayClear : MyGameObject{
	/// <summary>
	/// Achievement rows are drawn inside a group whose top is CLIP_Y and whose height is
	/// CLIP_HEIGHT, so row y values are relative to that top.
	/// </summary>
	public static int CLIP_Y = 437;
	public static int CLIP_HEIGHT = 175;
	public static int ACHIEVEMENT_HEIGHT = 50;
	public bool myStartFadeOut;
	public float myAlpha;
	public static float SCROLL_DECELEARTION = 1000f;
	public UIBG9 myRecordBG;
	/// <summary>
	/// myCurrScrollY is clamped to [MIN_SCROLL_Y, MAX_SCROLL_Y]; this class leaves MAX_SCROLL_Y at
	/// its default 0.
	/// </summary>
	public float MAX_SCROLL_Y;
	public float MIN_SCROLL_Y = -600f;
	public float myCurrScrollY;
	public float myScrollVelocity;
	public bool myStartClick;
	public int myStartClickY;
	public float myStartScrollY;
	public float myStartClickTime;

	private void Awake (){
		useGUILayout = false;
	}
	
	public override void Start () {
		base.Start();
		this.enabled = false;
		myStartClick = false;
		
		myRecordBG = new UIBG9();
		myRecordBG.init(myGame.myUIInterface.imageContent);
		myRecordBG.setDimension(464, 80);
		
		myCurrScrollY = 0f;
	}
	
	private void Update () {
		// At 1.1 per second the alpha reaches 1 after about 0.91 s; startGame runs once because
		// myAlpha stops below-1 checks and the component is disabled.
		if(myStartFadeOut && myAlpha < 1.0f){
			myAlpha += 1.1f * Time.deltaTime;
			if(myAlpha >= 1.0f){
				myAlpha = 1.0f;
				myGame.startGame(myGame.myDay + 1);
				this.enabled = false;
			}
		}
		
		// Velocity shrinks toward zero by 1000 units per second, so a flick of 500 stops after 0.5
		// s; the offset stays clamped even while velocity remains.
		if(myScrollVelocity != 0){
			myCurrScrollY += myScrollVelocity * Time.deltaTime;
			myCurrScrollY = Mathf.Max(MIN_SCROLL_Y, Mathf.Min(MAX_SCROLL_Y, myCurrScrollY));
			if(myScrollVelocity > 0){
				myScrollVelocity -= SCROLL_DECELEARTION * Time.deltaTime;
				if(myScrollVelocity <= 0){
					myScrollVelocity = 0;
				}
			}else{
				myScrollVelocity += SCROLL_DECELEARTION * Time.deltaTime;
				if(myScrollVelocity >= 0){
					myScrollVelocity = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Screen mouse y grows upward and GUI y grows downward, so the drag offset is subtracted:
	/// dragging up 100 moves rows up by 100.
	/// </summary>
	private void detectScroll(){
		if(Input.GetMouseButtonDown(0)){
			myStartClickY = (int)Input.mousePosition.y;
			myStartScrollY = myCurrScrollY;
			myStartClick = true;
			myScrollVelocity = 0;
			myStartClickTime = Time.time;
		}else if(Input.GetMouseButton(0)){
			if(myStartClick){
				int offset = (int)Input.mousePosition.y - myStartClickY;

				myCurrScrollY = Mathf.Max(MIN_SCROLL_Y, Mathf.Min(MAX_SCROLL_Y, (float)myStartScrollY - offset));
			}
		}else if(Input.GetMouseButtonUp(0)){
			if(myStartClick){
				myStartClick = false;
				
				int offset = (int)Input.mousePosition.y - myStartClickY;
				float timeDifferential = Time.time - myStartClickTime;
				
				// A release 200 units above the press after 0.25 s gives 800, so velocity becomes
				// -800; releases after 0.5 s or more start no flick.
				float flickSpeed = offset / timeDifferential;
				
				if(timeDifferential < 0.5f){
					myScrollVelocity = -flickSpeed;
				}
			}
		}
	}
	
	public void reset(){
		myAlpha = 0;
		myStartFadeOut = false;
		myStartClick = false;
		myCurrScrollY = 0;
		myScrollVelocity = 0;
	}
	
	private void OnGUI () {	
		if(myGame.myMenuState != Game.MENU_STATE_DAY_CLEAR_MENU){
			return;
		}
		
		// Example: 5 new achievements give height 270 and a bound of 175 - 270 = -95; 3 give 170,
		// a bound of 5 clamped to 0, so the list cannot scroll.
		float height = ACHIEVEMENT_HEIGHT * myGame.myUser.getNewAchievementCount() + 20;
		MIN_SCROLL_Y = CLIP_HEIGHT - height;
		if(MIN_SCROLL_Y > 0){
			MIN_SCROLL_Y = 0;
		}
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), myGame.myUIInterface.imageAlphaBG);
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(133, 56, 368, 82)), myGame.myUIInterface.imageSuccess);
		
		myRecordBG.setDimension(464, 130);
		myRecordBG.setXY(87, 187);
		myRecordBG.draw();
		GUI.Label(GlobalRes.scaleByPhone(new Rect(115, 189, 300, 80)), LocalizationManager.getCoinsCollected(), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK_LEFT));
		GUI.Label(GlobalRes.scaleByPhone(new Rect(117, 187, 300, 80)), LocalizationManager.getCoinsCollected(), myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_LEFT));
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(405, 209, 34, 36)), myGame.myUIInterface.imageCoinsSmall);
		GUI.Label(GlobalRes.scaleByPhone(new Rect(448, 189, 60, 80)), myGame.myCoinsCollectedToday.ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK));
		GUI.Label(GlobalRes.scaleByPhone(new Rect(450, 187, 60, 80)), myGame.myCoinsCollectedToday.ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_PALE_YELLOW));
		GUI.Label(GlobalRes.scaleByPhone(new Rect(115, 234, 300, 80)), LocalizationManager.getEndDayBonus(), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK_LEFT));
		GUI.Label(GlobalRes.scaleByPhone(new Rect(117, 232, 300, 80)), LocalizationManager.getEndDayBonus(), myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_LEFT));
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(405, 254, 34, 36)), myGame.myUIInterface.imageCoinsSmall);
		GUI.Label(GlobalRes.scaleByPhone(new Rect(448, 234, 60, 80)), (GlobalRes.ONE_DAY_BONUS * myGame.myDay).ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK));
		GUI.Label(GlobalRes.scaleByPhone(new Rect(450, 232, 60, 80)), (GlobalRes.ONE_DAY_BONUS * myGame.myDay).ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_PALE_YELLOW));
		
		myRecordBG.setDimension(464, 80);
		myRecordBG.setXY(87, 337);
		myRecordBG.draw();
		GUI.Label(GlobalRes.scaleByPhone(new Rect(85, 339, 464, 80)), LocalizationManager.getAchievementAwarded(), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK));
		GUI.Label(GlobalRes.scaleByPhone(new Rect(87, 337, 464, 80)), LocalizationManager.getAchievementAwarded(), myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW));
		
		// Rows skip achievements not flagged new, so y only advances for shown rows; achievement
		// text is fetched with i+1.
		GUI.BeginGroup(GlobalRes.scaleByPhone(new Rect(0, CLIP_Y, 640, CLIP_HEIGHT)));
		float y = myCurrScrollY;
		for(int i = 0; i < GlobalRes.ACHIEVEMENT_COUNT; i++){
			if(!myGame.myUser.myNewAchievement[i]){
				continue;
			}
			GUI.Label(GlobalRes.scaleByPhone(new Rect(85, y + 2, 464, 40)), LocalizationManager.getAchievements(i+1), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK));
			GUI.Label(GlobalRes.scaleByPhone(new Rect(87, y , 464, 40)), LocalizationManager.getAchievements(i+1), myGame.myUIInterface.getColorFont(UIInterface.FONT_PALE_YELLOW));
			y += ACHIEVEMENT_HEIGHT;
		}
		GUI.EndGroup();
		
		// The translation moves only the next button by a screen-ratio offset; restoring the
		// matrix keeps the fade overlay unshifted.
		Matrix4x4 backup = GUI.matrix;
	    GUI.matrix = Matrix4x4.TRS(new Vector3(0, GlobalRes.getOffsetYByScreenRatio(), 0), Quaternion.identity, new Vector3(1f, 1f, 1f));
		
		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(273, 744, 90, 80)),"", myGame.myUIInterface.btnNext)){
			// The guard stops repeated clicks from restarting the fade and the sound.
			if(!myStartFadeOut){
				myGame.mySoundManager.stopAllSound();
				myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
				myStartFadeOut = true;
				myAlpha = 0;
			}
		}
		
		GUI.matrix = backup;
		
		// The overlay is drawn last, tinted black with myAlpha, so it covers the whole screen; the
		// previous GUI.color is restored afterwards.
		if(myStartFadeOut){
			Color color = GUI.color;
			GUI.color = new Color(0, 0, 0, myAlpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), myGame.myUIInterface.TextureTest);
			GUI.color = color;
		}

		detectScroll();
	}
}
