using UnityEngine;

public class UICostumes : MyGameObject{
	public static int CLIP_Y = 184;
	public static int CLIP_HEIGHT = 464;
	public static int COSTUMES_HEIGHT = 110;
	public static float SCROLL_DECELEARTION = 1000f;
	public float MAX_SCROLL_Y;
	public float MIN_SCROLL_Y = -600f;
	public float myCurrScrollY;
	public float myScrollVelocity;
	public bool myStartClick;
	public int myStartClickY;
	public float myStartScrollY;
	public float myStartClickTime;

	public UIBG9 myTitle;
	public UIBG9 myBackground;
	public UIBG9 myFrame;
	public UIBG9 myRecordB1;
	public UIButton9[] myRecordBG = new UIButton9[5];

	public float myBuyMoveTime;
	public float myBuyMoveOffsetY;
	
	public bool myShowDialog;
	public UIBG9 myDialogBG;
	public int myDialogCostumeIndex;
	public UIButton9[] myDialogButtonBG = new UIButton9[2];
	
	public bool myShowNotEnoughCoinsDialog;
	public bool myShowNotEnoughNotesDialog;

	private void Awake (){
		useGUILayout = false;
	}
	
	public override void Start () {
		base.Start();
		this.enabled = false;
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
		myRecordB1.setDimension(162, 104);

		for(int i = 0; i < 5; i++){
		myRecordBG[i] = new UIButton9();
			myRecordBG[i].init(myGame.myUIInterface.imageContent, null, 480, 100);
		}
		
		float height = COSTUMES_HEIGHT * 5 + 20;
		MIN_SCROLL_Y = CLIP_HEIGHT - height;
		if(MIN_SCROLL_Y > 0f){
			MIN_SCROLL_Y = 0;
		}
		
		myShowDialog = false;
		
		myDialogBG = new UIBG9();
		myDialogBG.init(myGame.myUIInterface.imageBlue);
		myDialogBG.setXY(60, 97);
		myDialogBG.setDimension(520, 660);
		
		for(int i = 0; i < 2; i++){
		myDialogButtonBG[i] = new UIButton9();
			myDialogButtonBG[i].init(myGame.myUIInterface.imageContent, null, 188, 76);
		}
		
	}
	
	private void Update () {
		if(myGame.myMenuState != Game.MENU_STATE_COSTUMES_MENU){
			return;
		}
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
	
		myBuyMoveTime += Time.deltaTime;
		myBuyMoveOffsetY = -4 * Mathf.Abs(Mathf.Sin(myBuyMoveTime/0.3f * Mathf.PI/2));
		
	}
	
	private void OnGUI () {
		if(myGame.myMenuState != Game.MENU_STATE_COSTUMES_MENU){
			return;
		}

		myTitle.draw();

		GUI.Label(GlobalRes.scaleByPhone(new Rect(138, 32, 358, 88)), "Costumes", myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK));
		GUI.Label(GlobalRes.scaleByPhone(new Rect(140, 30, 358, 88)), "Costumes", myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW));
		
		myBackground.draw();

		GUI.BeginGroup(GlobalRes.scaleByPhone(new Rect(0, CLIP_Y, 640, CLIP_HEIGHT)));
		float y = myCurrScrollY+ 15;
		for(int i = 0; i < 5; i++){
			myRecordBG[i].setXY(79, (int)y + 7);
			myRecordBG[i].setParent(0, CLIP_Y);
			if(myRecordBG[i].OnGUI()){
				if(!myShowDialog){
					myShowDialog = true;
					myDialogCostumeIndex = i;
				}
			}
			string costume = LocalizationManager.getCostume(i);
			GUI.Label(GlobalRes.scaleByPhone(new Rect(108, y + 2, 200, COSTUMES_HEIGHT-5)), costume, myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK_LEFT));
			GUI.Label(GlobalRes.scaleByPhone(new Rect(110, y + 0, 200, COSTUMES_HEIGHT-5)), costume, myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_LEFT));
			if(!myGame.myUser.isUnlockCostumes(myGame.myUser.myUseChar, i)){
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(396, y + 17, 34, 36)), myGame.myUIInterface.imageCoinsSmall);
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(396, y + 57, 34, 36)), myGame.myUIInterface.imageNotesSmall);
				GUI.Label(GlobalRes.scaleByPhone(new Rect(418, y + 19 + 2, 110, 30)), GlobalRes.UNLOCK_COSTUMES_COIN[i].ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK_RIGHT));
				GUI.Label(GlobalRes.scaleByPhone(new Rect(420, y + 19, 110, 30)), GlobalRes.UNLOCK_COSTUMES_COIN[i].ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_RIGHT));
				GUI.Label(GlobalRes.scaleByPhone(new Rect(418, y + 59 + 2, 110, 30)), GlobalRes.UNLOCK_COSTUMES_NOTE[i].ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK_RIGHT));
				GUI.Label(GlobalRes.scaleByPhone(new Rect(420, y + 59, 110, 30)), GlobalRes.UNLOCK_COSTUMES_NOTE[i].ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_RIGHT));
			}else if(myGame.myUser.myUseCostumes == i){
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(406, y + 34, 122, 52)), myGame.myUIInterface.imageEquip);
			}else{
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(421, y + 34, 102, 44)), myGame.myUIInterface.imageOwn);
			}
			
			y += COSTUMES_HEIGHT;
		}
		GUI.EndGroup();
			
		myFrame.draw();

		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(31, 34, 90, 80)),"", myGame.myUIInterface.BtnHome)){
			this.enabled = false;
			myGame.setMenuState(Game.MENU_STATE_ROOM_START_MENU);
			myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
		}

	Matrix4x4 backup = GUI.matrix;
	    GUI.matrix = Matrix4x4.TRS(new Vector3(0, GlobalRes.getOffsetYByScreenRatio(), 0), Quaternion.identity, new Vector3(1f, 1f, 1f));	
		int coinY = 0;
#if UNITY_IOS
		coinY = -20;
#endif
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(91, 787 + coinY, 60, 64)), myGame.myUIInterface.imageCoins);
		GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(377, 787 + coinY, 60, 64)), myGame.myUIInterface.imageNotes);
		myGame.myUIInterface.drawNumber2(160, 800 + coinY, myGame.myUser.myCoin);
		myGame.myUIInterface.drawNumber2(457, 800 + coinY, myGame.myUser.myGameNote);	
	    GUI.matrix = backup;
		
		if(myShowDialog){
			drawDialog();
		}
		if(myShowNotEnoughCoinsDialog){
			drawCoinsDialog();
		}
		if(myShowNotEnoughNotesDialog){
			drawNotesDialog();
		}

		detectScroll();
	}
	
	private void drawCoinsDialog(){
  		myDialogBG.setXY(80, 240);
		myDialogBG.setDimension(480, 300);
		myDialogBG.draw();
		myDialogBG.draw();
	
		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(460, 260, 80, 80)),"", myGame.myUIInterface.BtnClose)){
			myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
			myShowNotEnoughCoinsDialog = false;
		}
		
		GUI.Label(GlobalRes.scaleByPhone(new Rect(120, 240, 400, 300)), LocalizationManager.getNotEnoughCoins(), myGame.myUIInterface.getColorFont(UIInterface.FONT_WHITE_SIZE2));
	}
	
	private void drawNotesDialog(){
  		myDialogBG.setXY(80, 240);
		myDialogBG.setDimension(480, 300);
		myDialogBG.draw();
		myDialogBG.draw();
	
		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(465, 255, 80, 80)),"", myGame.myUIInterface.BtnClose)){
			myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
			myShowNotEnoughNotesDialog = false;
		}
		
		if(myGame.myUIInterface.ShowBank)
		{
			GUI.Label(GlobalRes.scaleByPhone(new Rect(120, 215, 400, 300)), LocalizationManager.getNotEnoughNotes(), myGame.myUIInterface.getColorFont(UIInterface.FONT_WHITE_SIZE2));
		}
		else
		{
			GUI.Label(GlobalRes.scaleByPhone(new Rect(120, 215, 400, 300)), LocalizationManager.getNotEnoughNotesNoBank(), myGame.myUIInterface.getColorFont(UIInterface.FONT_WHITE_SIZE2));
		}
		
		if(myGame.myUIInterface.ShowBank){
			if(GUI.Button(GlobalRes.scaleByPhone(new Rect(145, 425, 366, 55)), "", myGame.myUIInterface.btnBank)
				|| GUI.Button(GlobalRes.scaleByPhone(new Rect(145, 415, 72, 72)), "", myGame.myUIInterface.btnBankIcon)){
	
				myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
				myGame.setMenuState(Game.MENU_STATE_BANK_MENU);
				myGame.myUIInterface.myUIBank.myBackType = 2;
				myShowNotEnoughNotesDialog = false;
			}
		}
	}
	
	private void drawDialog(){
  		myDialogBG.setXY(60, 97);
		myDialogBG.setDimension(520, 660);
		myDialogBG.draw();
	
		if(GUI.Button(GlobalRes.scaleByPhone(new Rect(482, 117, 80, 80)),"", myGame.myUIInterface.BtnClose)){
			if(myShowNotEnoughCoinsDialog || myShowNotEnoughNotesDialog){
				return;
			}
			myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
			myShowDialog = false;
		}
	
		if(!myGame.myUser.isUnlockCostumes(myGame.myUser.myUseChar, myDialogCostumeIndex)){
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(170, 130, 300, 450)), myGame.myUIInterface.imageCostume[myDialogCostumeIndex]);
			myRecordB1.setXY(135, 596);
			myRecordB1.draw();
			myDialogButtonBG[0].setXY(122, 579);
			if(myDialogButtonBG[0].OnGUI()){
				if(myShowNotEnoughCoinsDialog || myShowNotEnoughNotesDialog){
					return;
				}
				if(myGame.myUser.canUnlockCostumes(myGame.myUser.myUseChar, myDialogCostumeIndex, GlobalRes.USAGE_COIN)){
					myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON_BUY);
					myGame.myUser.unlockCostumes(myGame.myUser.myUseChar, myDialogCostumeIndex, GlobalRes.USAGE_COIN);
					myGame.myUser.saveData();
				}else{
					myShowNotEnoughCoinsDialog = true;
				}
			}
			if(GUI.Button(GlobalRes.scaleByPhone(new Rect(172, 592, 86, 52)),"", myGame.myUIInterface.BtnBuy)){
			}
			myRecordB1.setXY(344, 596);
			myRecordB1.draw();
			myDialogButtonBG[1].setXY(331, 579);
			if(myDialogButtonBG[1].OnGUI()){
				if(myShowNotEnoughCoinsDialog || myShowNotEnoughNotesDialog){
					return;
				}
				if(myGame.myUser.canUnlockCostumes(myGame.myUser.myUseChar, myDialogCostumeIndex, GlobalRes.USAGE_NOTE)){
					myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON_BUY);
					myGame.myUser.unlockCostumes(myGame.myUser.myUseChar, myDialogCostumeIndex, GlobalRes.USAGE_NOTE);
					myGame.myUser.saveData();
				}else{
					myShowNotEnoughNotesDialog = true;
				}
			}
			if(GUI.Button(GlobalRes.scaleByPhone(new Rect(381, 592, 86, 52)),"", myGame.myUIInterface.BtnBuy)){
			}
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(151, 657, 34, 36)), myGame.myUIInterface.imageCoinsSmall);
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(367, 657, 34, 36)), myGame.myUIInterface.imageNotesSmall);
			GUI.Label(GlobalRes.scaleByPhone(new Rect(186, 662, 95, 30)), GlobalRes.UNLOCK_COSTUMES_COIN[myDialogCostumeIndex].ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK_RIGHT));
			GUI.Label(GlobalRes.scaleByPhone(new Rect(188, 660, 95, 30)), GlobalRes.UNLOCK_COSTUMES_COIN[myDialogCostumeIndex].ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_RIGHT));
			GUI.Label(GlobalRes.scaleByPhone(new Rect(386, 662, 95, 30)), GlobalRes.UNLOCK_COSTUMES_NOTE[myDialogCostumeIndex].ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_DARK_RIGHT));
			GUI.Label(GlobalRes.scaleByPhone(new Rect(388, 660, 95, 30)), GlobalRes.UNLOCK_COSTUMES_NOTE[myDialogCostumeIndex].ToString(), myGame.myUIInterface.getColorFont(UIInterface.FONT_YELLOW_RIGHT));
		}else if(myGame.myUser.myUseCostumes != myDialogCostumeIndex){
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(170, 170, 300, 450)), myGame.myUIInterface.imageCostume[myDialogCostumeIndex]);
			myDialogButtonBG[0].setXY(226, 619);
			if(myDialogButtonBG[0].OnGUI()){
				myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
				myGame.changeChar(myGame.myUser.myUseChar, myDialogCostumeIndex);
				myGame.myUser.saveData();
				myShowDialog = false;
			}
			GUI.Button(GlobalRes.scaleByPhone(new Rect(259, 632, 122, 52)),"", myGame.myUIInterface.BtnEquip);
		}else{
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(170, 200, 300, 450)), myGame.myUIInterface.imageCostume[myDialogCostumeIndex]);
		}
	}
	
	private void detectScroll(){
		
		if(myShowDialog){
			return;
		}
		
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
				
				if(timeDifferential == 0){return;}
				float flickSpeed = offset / timeDifferential;
				
				if(timeDifferential < 0.5f){
					myScrollVelocity = -flickSpeed;
				}
			}
		}
	}	
}
