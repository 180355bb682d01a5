/*
 * Shows the in-app purchase list in a clipped, drag-scrollable panel, with a bouncing buy button
 * for each product and the player's coin and note totals along the bottom. Start builds the panels
 * and computes the scroll limit from the product count. Update applies fling deceleration and
 * advances the bounce. OnGUI draws the rows, starts a purchase when a buy button is hit, returns
 * to the screen chosen by myBackType, and then calls detectScroll. It does nothing outside the
 * bank menu state, and it starts disabled.
 */
using UnityEngine;

public class UIBank : MyGameObject {

	public static int CLIP_Y = 184;
	public static int CLIP_HEIGHT = 464;
	public static int BANK_HEIGHT = 100;

	public float MIN_SCROLL_Y = -600;
	public float MAX_SCROLL_Y = 0;
	public static float SCROLL_DECELEARTION = 1000;
	public float myCurrScrollY;
	public float myScrollVelocity;
	public bool myStartClick;
	public int myStartClickY;
	public float myStartScrollY;
	public float myStartClickTime;

	public UIBG9 myTitle;
	public UIBG9 myBackground;
	public UIBG9 myFrame;
	public UIBG9 myRecordBG;

	/// <summary>
	/// Bounce timer and the resulting vertical offset, between 0 and -4, shared by every buy
	/// button.
	/// </summary>
	public float myBuyMoveTime;
	public float myBuyMoveOffsetY;

	public int myBackType = 0; // 0 - start menu, 1 - gameover screen , 2- costumes menu, 3- upgrade menu

	private void Awake() {
		useGUILayout = false;
	}
	
	public override void Start () {
		base.Start();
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
		myRecordBG.setDimension(442,80);

		// Rows are a fixed 100 apart, plus 20 padding. Six products give 620, so MIN_SCROLL_Y =
		// 464-620 = -156; four or fewer (420) clamp to 0, which disables scrolling.
		float contentHeight = BANK_HEIGHT * InGamePurchase.PRODUCT_COUNT + 20;
		MIN_SCROLL_Y = CLIP_HEIGHT - contentHeight;
		if(MIN_SCROLL_Y > 0){
			MIN_SCROLL_Y = 0;
		}
	}
	
	void Update () {
		if(myGame.myMenuState != Game.MENU_STATE_BANK_MENU)
		{
			return;
		}
		// The fling's magnitude drops by 1000 per second and stops at zero without reversing
		// direction.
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

		myBuyMoveTime += Time.deltaTime;
		// The absolute sine gives a repeating hop with a period of 0.6 s, since the argument
		// reaches pi at 0.6 s. The offset peaks at -4 (raised) at 0.3 s, 0.9 s and so on.
		myBuyMoveOffsetY = -4 * Mathf.Abs(Mathf.Sin(myBuyMoveTime/0.3f*Mathf.PI/2));
	}

	void OnGUI(){
		if(myGame.myMenuState != Game.MENU_STATE_BANK_MENU)
		{
			return;
		}

		myTitle.draw();
		GUI.Label(GlobalRes.scaleByPhone(new Rect(138,32,358,88)),"VELMEZO Bank",myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK));
		GUI.Label(GlobalRes.scaleByPhone(new Rect(140,30,358,88)),"VELMEZO Bank",myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW));
		
		myBackground.draw();

		GUI.BeginGroup(GlobalRes.scaleByPhone(new Rect(0,CLIP_Y,640,CLIP_HEIGHT)));

		float tempY = myCurrScrollY + 15;
		for(int i=0;i<InGamePurchase.PRODUCT_COUNT;i++){
			// One shared background panel is moved and drawn for every row, 7 units below the row
			// top.
			myRecordBG.setXY(113,(int)tempY+7);
			myRecordBG.draw();

			string priceStr;
			priceStr = InGamePurchase.myProductPara[i] + "N" ;
			GUI.Label(GlobalRes.scaleByPhone(new Rect(188,tempY + 2,100,BANK_HEIGHT - 5)),priceStr,myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK_LEFT));
			GUI.Label(GlobalRes.scaleByPhone(new Rect(190,tempY,100,BANK_HEIGHT - 5)),priceStr,myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_LEFT));
			
			GUI.Label(GlobalRes.scaleByPhone(new Rect(288,tempY + 2,100,BANK_HEIGHT - 5)),InGamePurchase.myProductPrice[i],myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK_LEFT));
			GUI.Label(GlobalRes.scaleByPhone(new Rect(290,tempY,100,BANK_HEIGHT - 5)),InGamePurchase.myProductPrice[i],myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_LEFT));

			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(82,tempY,94,94)),myGame.myUIInterface.imageContentCircle);
			// Integer division makes products 0 and 1 share the first note image, 2 and 3 the
			// second, and so on; imageBankNotes needs an entry for each pair.
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(82,tempY,94,94)),myGame.myUIInterface.imageBankNotes[i/2]);

			// The bounce offset shifts the drawn button and its hit area together.
			if(GUI.Button(GlobalRes.scaleByPhone(new Rect(448,tempY + 25 + myBuyMoveOffsetY,86,52)),string.Empty,myGame.myUIInterface.BtnBuy)){
				myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON_BUY);
				// Stores the chosen product id in the purchase component, initialises billing and
				// shows a loading dialog. The break skips the remaining rows for this GUI pass,
				// while EndGroup still runs.
				myGame.myInGamePurchase.myProductID = InGamePurchase.myProductList[i];
				IABAndroid.init("YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY");
				EtceteraAndroid.showProgressDialog(string.Empty,"Loading...");	
				break;
			}

			tempY += BANK_HEIGHT;
		}

		GUI.EndGroup();
		
		myFrame.draw();

		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(31,34,90,80)),string.Empty,myGame.myUIInterface.BtnHome)){
			myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
			enabled = false;
			// myBackType picks the return screen. The game-over case assigns myMenuState directly
			// rather than calling setMenuState, and values outside 0-3 leave the menu state
			// unchanged.
			if(myBackType == 0){
				myGame.setMenuState(Game.MENU_STATE_ROOM_START_MENU);
			}
			else if(myBackType == 1){
				myGame.myMenuState = Game.MENU_STATE_GAMEOVER_MENU;
			}
			else if(myBackType == 2){
				myGame.setMenuState(Game.MENU_STATE_COSTUMES_MENU);
			}
			else if(myBackType == 3){
				myGame.setMenuState(Game.MENU_STATE_UPGRADE_MENU);
			}
		}


		// The currency bar is drawn under a vertical translation from
		// GlobalRes.getOffsetYByScreenRatio, and the saved matrix is restored so later GUI is not
		// shifted.
		Matrix4x4 oldMatrix = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0f,GlobalRes.getOffsetYByScreenRatio(),0),Quaternion.identity,new Vector3(1f,1f,1f));
		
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
	/// On press, records the pointer y, offset and time. While held, the offset tracks the start
	/// offset minus pointer movement, with the pointer's y growing upward. A release within 0.5 s
	/// sets a fling velocity.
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
				myCurrScrollY = Mathf.Max(MIN_SCROLL_Y, Mathf.Min(MAX_SCROLL_Y, myStartScrollY - offsetY));	
			}
		}
		else if( Input.GetMouseButtonUp(0)){
			if(myStartClick){
				// end drag
				myStartClick = false;
				int offsetY = (int)Input.mousePosition.y - myStartClickY;
				float time = Time.time - myStartClickTime ;
				float offsetYPerSecond = offsetY/ time;
				// For example, 200 units up in 0.4 s gives velocity -500, which Update decays to
				// zero in 0.5 s.
				if(time < 0.5f)
				{
					myScrollVelocity = -offsetYPerSecond;
				}
			}
		}
	}

}
