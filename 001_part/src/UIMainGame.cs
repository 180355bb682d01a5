/*
 * Draws and drives the in-run HUD with Unity's immediate-mode OnGUI: health and stamina bars, a
 * coin counter, a progress track, a pause button and timed overlays. Update runs a small stage
 * machine on myDuration, going from the tip dialog to the day banner, then the 3-2-1 countdown,
 * then stage 0 for normal play. It also eases the displayed HP and coin values toward the values
 * held on myGame. showCombo opens a combo banner, and when that banner fades or another combo
 * arrives, showBonusAnim moves its reward into a fly-off that giveReward pays when the fly-off
 * ends. startGame resets the stage and combo state for a run, and OnGUI draws nothing while
 * myGame.myMenuState is nonzero.
 */
using UnityEngine;
using System.Collections;


public class UIMainGame : MyGameObject{
		
		/// <summary>
		/// Values for myStage; 0 means no intro overlay is active and normal play runs.
		/// </summary>
		public static int STAGE_SHOW_DAY = 1;
		public static int STAGE_COUNT_DOWN = 2;
		public static int STAGE_SHOW_TIP = 3;
		
		/// <summary>
		/// Times in seconds. SCALE_DURATION and SCALE_DURATION2 are how long the day banner and
		/// each countdown digit shrink from 3x to 1x; COUNT_DOWN_DURATION of 2.1 equals three
		/// ONE_DURATION slots of 0.7.
		/// </summary>
		public static float SCALE_DURATION = 0.4f;
		public static float SCALE_DURATION2 = 0.3f;
		public static float FLASH_DURATION = 0.25f;
		public static float SHOW_DAY_DURATION = 1.2f;
		public static float COUNT_DOWN_DURATION = 2.1f;
		public static float ONE_DURATION = 0.7f;
		/// <summary>
		/// Combo banner timeline, counted from showCombo: it scales up until COMBO_STAY1_TIME,
		/// holds at 1.5x until COMBO_SCALE_DOWN_TIME, eases back to 1x by COMBO_STAY2_TIME, then
		/// fades from COMBO_FADE_OUT_TIME until it hides at COMBO_DURATION.
		/// </summary>
		public static float COMBO_DURATION = 2f;
		public static float COMBO_STAY1_TIME = 0.3f;
		public static float COMBO_SCALE_DOWN_TIME = 0.4f;
		public static float COMBO_STAY2_TIME = 0.5f;
		public static float COMBO_FADE_OUT_TIME = 1.7f;
		public static float COMBO_SCALE_UP_TIME = 0f;
		public static float BONUS_DURATION = 0.4f;
		
 
		/// <summary>
		/// Written by the FPS coroutine about ten times a second.
		/// </summary>
		public int FramesPerSec;
		/// <summary>
		/// Displayed HP and coins. Update moves them toward myGame.myHP and myGame.myUser.myCoin so
		/// the bar and counter animate instead of jumping.
		/// </summary>
		public int myTargetHP;
		public float myTargetCoin;
		
		/// <summary>
		/// Seconds spent in the current myStage; set back to 0 on each stage change.
		/// </summary>
		public float myDuration;
		
		public int myStage;
		/// <summary>
		/// Combo banner state. myComboReward is the reward already multiplied by the combo bonus in
		/// showCombo.
		/// </summary>
		public float myComboDuration;
		public bool myComboFlag;
		public int myComboCount;
		public int myComboReward;
		/// <summary>
		/// Bonus fly-off state. myBonus is a copy of the combo reward taken when the fly-off
		/// starts, so a new combo can change myComboReward without changing the amount in flight.
		/// </summary>
		public float myBonusDuration;
		public bool myBonusFlag;
		public int myBonus;
		public int myOffsetY;
		
		/// <summary>
		/// Nine-slice dialog backgrounds built in Start: the 222-high one sits behind the pause
		/// menu and the 440-high one behind the tip dialog.
		/// </summary>
		public UIBG9 myDialogBG;
		public UIBG9 myDialogBG2;
		// Use this for initialization
		void Awake () {
        	// Every control here uses an explicit Rect, so turning off GUILayout lets Unity skip
        	// the layout pass of OnGUI.
        	useGUILayout = false;
    	}
		/// <summary>
		/// drawPauseMenu and drawTip draw the dialog backgrounds made here, so they depend on Start
		/// having run.
		/// </summary>
		public override void Start () {
			base.Start();
			StartCoroutine(FPS());
			myDialogBG = new UIBG9();
			myDialogBG.init(myGame.myUIInterface.imageBlue);
			myDialogBG.setXY(60, 577);
			myDialogBG.setDimension(520, 222);
			myDialogBG2 = new UIBG9();
			myDialogBG2.init(myGame.myUIInterface.imageBlue);
			myDialogBG2.setXY(60, 260);
			myDialogBG2.setDimension(520, 440);
		}
		
		// Update is called once per frame
		void Update () {
			// HP moves one unit per frame toward the real value, so a loss of 30 HP takes 30
			// frames to show.
			if(myTargetHP < myGame.myHP)
				myTargetHP++;
			else if(myTargetHP > myGame.myHP)
				myTargetHP--;
			// Coins only count up. More than 10 behind, the gap closes at 5x per second: at 60 fps
			// a gap of 100 gains about 8.3 in one frame. Within 10 it adds 1 per frame, and the
			// clamp stops overshoot. If myCoin drops below the shown value, the display stays
			// where it is.
			if(myTargetCoin < myGame.myUser.myCoin){
				if(myGame.myUser.myCoin - myTargetCoin >10)
					myTargetCoin += (myGame.myUser.myCoin - myTargetCoin) * 5 * Time.deltaTime;
				else
					myTargetCoin++;
				if(myTargetCoin > myGame.myUser.myCoin)
					myTargetCoin = myGame.myUser.myCoin;
			}
			// oldDuration keeps last frame's time, so each sound fires once, on the frame where
			// myDuration crosses its mark.
			float oldDuration = myDuration;
			myDuration += Time.deltaTime;
			if(myStage == STAGE_SHOW_DAY){
				// The day sound and the looping run sound start once, as time passes 0.2 s.
				if(oldDuration < 0.2f && myDuration > 0.2f){
					myGame.mySoundManager.playSound(SoundManager.TYPE_DAY);
					myGame.mySoundManager.playEffectLoopSound(SoundManager.TYPE_CHAR_RUN);
				}
				if(myDuration >= SHOW_DAY_DURATION){
					myStage = STAGE_COUNT_DOWN;
					myDuration = 0;
				}
			}else if(myStage == STAGE_COUNT_DOWN){
				// One tick per digit as it finishes shrinking, at 0.3, 1.0 and 1.7 s.
				if(oldDuration <0 + SCALE_DURATION2 && myDuration >0 + SCALE_DURATION2
					|| oldDuration <= ONE_DURATION + SCALE_DURATION2 && myDuration > ONE_DURATION + SCALE_DURATION2
					|| oldDuration <= ONE_DURATION*2 + SCALE_DURATION2 && myDuration > ONE_DURATION*2 + SCALE_DURATION2)
					myGame.mySoundManager.playSound(SoundManager.TYPE_EFFECT_COUNT_DOWN);
				// After 2.1 s game music starts, and stage 0 ends the intro overlays.
				if(myDuration >= COUNT_DOWN_DURATION){
					myGame.mySoundManager.playGameMusic();
					myStage = 0;
					myDuration = 0;
				}
			}
			// After COMBO_FADE_OUT_TIME, showBonusAnim is called every frame, but its guard lets
			// only the first call start the fly-off. The banner hides at 2 s, while the fly-off it
			// started runs on until 2.1 s.
			if(myComboFlag){
				myComboDuration += Time.deltaTime;
				if(myComboDuration > COMBO_DURATION)
					myComboFlag = false;
				if(myComboDuration > COMBO_FADE_OUT_TIME)
					showBonusAnim();
			}
			if(myBonusFlag){
				myBonusDuration += Time.deltaTime;
				// The flag is cleared before payment, so giveReward runs once per fly-off.
				if(myBonusDuration > BONUS_DURATION){
					myBonusFlag = false;
					giveReward();
				}
			}
		}
		/// <summary>
		/// Pays the reward that showBonusAnim took when this fly-off began.
		/// </summary>
		public void giveReward(){
			myGame.myUser.changeCoin(myBonus);
			myGame.myCoinsCollectedToday += myBonus;
		}
		/// <summary>
		/// Ignored while a fly-off runs, so a repeat request within the 0.4 s cannot restart it or
		/// replace myBonus before it is paid.
		/// </summary>
		public void showBonusAnim(){
			if(myBonusFlag)
				return;
			myBonusFlag = true;
			myBonusDuration = 0;
			myBonus = myComboReward;
		}
		/// <summary>
		/// With a pending tip the game is paused in STAGE_SHOW_TIP until drawTip's close button
		/// moves on to STAGE_SHOW_DAY and resumes; otherwise the day banner starts at once.
		/// Clearing myBonusFlag drops a running fly-off without calling giveReward.
		/// </summary>
		public void startGame(){
			myDuration = 0;
			if(myGame.myUser.myNeedShowTip){
				myStage = STAGE_SHOW_TIP;
				myGame.pause();
			}else{
				myStage = STAGE_SHOW_DAY;
			}
			myComboFlag = false;
			myComboCount = 0;
			myComboReward = 0;
			myBonusFlag = false;
		}
		/// <summary>
		/// HP and coins draw in plain GUI space. Stamina, the progress track and pause are drawn
		/// under a matrix shifted down by GlobalRes.getOffsetYByScreenRatio. The matrix is restored
		/// before the overlays, and later draws appear on top of the HUD.
		/// </summary>
		void OnGUI(){
			if(myGame.myMenuState != 0)
				return;
			drawHP();
			drawCoin();
			Matrix4x4 oldMatrix = GUI.matrix;
			GUI.matrix = Matrix4x4.TRS(new Vector3(0, GlobalRes.getOffsetYByScreenRatio(),0), Quaternion.identity, new Vector3(1,1,1));
			
			// Drawn as a button with an empty handler; drawStamina paints over it next.
			if( GUI.Button(GlobalRes.scaleByPhone(new Rect(5, 741, 110, 110)), string.Empty, myGame.myUIInterface.btnStamina)){
			}
			drawStamina();
			drawTarget();
			if( GUI.Button(GlobalRes.scaleByPhone(new Rect(532, 766, 90, 80)), string.Empty, myGame.myUIInterface.btnPause)){
				myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
				myGame.pause();
			}
			GUI.matrix = oldMatrix;
			drawCombo();
			drawBonus();
			if(myStage == STAGE_SHOW_DAY)
				drawDay();
			else if(myStage == STAGE_COUNT_DOWN)
				drawCountDown();
			// The tip dialog takes precedence over the pause menu.
			if(myStage == STAGE_SHOW_TIP)
				drawTip();
			else if(myGame.myPauseFlag)
				drawPauseMenu();
			// pred flips between 0 and 1 every FLASH_DURATION (0.25 s) of Time.time. Tap prompts
			// alternate between two textures, while direction arrows show only on phase 0 and so
			// blink. OBSTACLE_RES is indexed by myID-1, so obstacle IDs are read as starting at 1.
			if(myGame.myObstacleTrigger != null){
				Texture2D tex = null;
				int pred = (int)Mathf.Floor(Time.time / FLASH_DURATION) ;
				pred = pred%2;
				if(ObstacleManager.OBSTACLE_RES[myGame.myObstacleTrigger.myID-1].myAnimTriggerID == MainChar.ANIM_TRIGGER_TYPE_TAP){
					if(pred == 0){
						GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(209, 121, 220, 226)), myGame.myUIInterface.imageTapUp);
					}
					else{
						GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(209, 121, 220, 226)), myGame.myUIInterface.imageTapDown);
					}
				}else if(ObstacleManager.OBSTACLE_RES[myGame.myObstacleTrigger.myID-1].myAnimTriggerID == MainChar.ANIM_TRIGGER_TYPE_MOVE_DOWN){
					// imageDirection order used here: 0 up, 1 left, 2 right, 3 down.
					tex = myGame.myUIInterface.imageDirection[3];
				}else if(ObstacleManager.OBSTACLE_RES[myGame.myObstacleTrigger.myID-1].myAnimTriggerID == MainChar.ANIM_TRIGGER_TYPE_MOVE_UP){
					tex = myGame.myUIInterface.imageDirection[0];
				}else if(ObstacleManager.OBSTACLE_RES[myGame.myObstacleTrigger.myID-1].myAnimTriggerID == MainChar.ANIM_TRIGGER_TYPE_MOVE_LEFT){
					tex = myGame.myUIInterface.imageDirection[1];
				}else if(ObstacleManager.OBSTACLE_RES[myGame.myObstacleTrigger.myID-1].myAnimTriggerID == MainChar.ANIM_TRIGGER_TYPE_MOVE_RIGHT){
					tex = myGame.myUIInterface.imageDirection[2];
				}
				if(tex != null && pred == 0){
					GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(212, 100, 214, 210)), tex);
				}
			}
		}
		private void drawTip(){
			myDialogBG2.draw();
			GUI.Label(GlobalRes.scaleByPhone(new Rect(120, 250, 400, 460)), LocalizationManager.getTips(myGame.myUser.myTipNo), myGame.myUIInterface.getColorFont(UIInterface.FONT_WHITE_SIZE2));
			if( GUI.Button(GlobalRes.scaleByPhone(new Rect(482, 280, 80, 80)), string.Empty, myGame.myUIInterface.BtnClose)){
				myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
				myStage = STAGE_SHOW_DAY;
				myGame.resume();
				// Clearing this flag sends the next startGame straight to the day banner.
				myGame.myUser.myNeedShowTip = false;
			}
		}
		/// <summary>
		/// comboScale and alpha come from myComboDuration. Scale-up at 0.15 s gives sin(π/4)*1.5 ≈
		/// 1.06. Scale-down at 0.45 s gives t=0.05, d=0.1 and 1+cos(π/4)*0.5 ≈ 1.35. Fade at 1.85 s
		/// gives alpha cos(π/4) ≈ 0.71.
		/// </summary>
		private void drawCombo(){
			if(!myComboFlag)
				return;
			
			float alphaScale = 1;
			float comboScale = 1;
			float maxScale = 1.5f;
			if(myComboDuration >= COMBO_FADE_OUT_TIME){ //fade out
				float fade_out_time = (myComboDuration - COMBO_FADE_OUT_TIME);
				float duration = COMBO_DURATION - COMBO_FADE_OUT_TIME;
				alphaScale = Mathf.Cos(fade_out_time/duration * Mathf.PI/2);
			}else {
				if(myComboDuration > COMBO_STAY2_TIME){ //stay
					//nothing
				}else {
					if(myComboDuration >= COMBO_SCALE_DOWN_TIME){//scale down
						float t = (myComboDuration - COMBO_SCALE_DOWN_TIME);
						float d = COMBO_STAY2_TIME - COMBO_SCALE_DOWN_TIME;
						comboScale = 1 + Mathf.Cos(t/d * Mathf.PI/2) * (maxScale-1);
						Debug.Log(comboScale);
					}else if(myComboDuration >= COMBO_STAY1_TIME){ //stay
						float t = (myComboDuration - COMBO_STAY1_TIME);
						float d = COMBO_SCALE_DOWN_TIME - COMBO_STAY1_TIME;
						comboScale = maxScale;
					}else if(myComboDuration >= COMBO_SCALE_UP_TIME){ //scale up
						float t = (myComboDuration - COMBO_SCALE_UP_TIME);
						float d = COMBO_STAY1_TIME - COMBO_SCALE_UP_TIME;
						comboScale = Mathf.Sin(t/d * Mathf.PI /2) * maxScale;
					}
				}
			}
			
			// This tint's alpha applies to every draw below until GUI.color is restored at the
			// end.
			Color oldColor = GUI.color;
			GUI.color = new Color(1, 1, 1, alphaScale);
			float x = 155;
			float y = 203;
			
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(x - 210 * comboScale/2, y - 64* comboScale/2, 210 * comboScale, 64 * comboScale)), myGame.myUIInterface.imageCombo);
			
			y = 203 - 13*comboScale;
			
			// Digits come from a strip of 10 glyphs, using UV x = digit*0.1 and width 0.1. The
			// tens glyph sits one glyph left of the ones glyph, and counts of 100 or more show
			// only their last two digits. For 23, the tens glyph samples x 0.2 and the ones glyph
			// samples x 0.3.
			if(myComboCount >= 10){
				x = 155 - 40*comboScale - 38 * comboScale*2;
				int index = (myComboCount/10)%10;
				GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(x, y - 60 * comboScale /2, 38 * comboScale, 60*comboScale)), 
					myGame.myUIInterface.imageComboNumber, new Rect((float)(index) * 0.1f, 0f, 0.1f, 1) );
			}
			x = 155 - 40*comboScale - 38 * comboScale;
			int index2 = (myComboCount)%10;
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(x, y - 60 * comboScale /2, 38 * comboScale, 60*comboScale)), 
					myGame.myUIInterface.imageComboNumber, new Rect((float)(index2) * 0.1f, 0f, 0.1f, 1) );
			
			
			// The combo title is picked by count, clamped to MAX_COMBO_COUNT, at index count-1.
			int index3 = myComboCount;
			if(index3 > GlobalRes.MAX_COMBO_COUNT)
				index3 = GlobalRes.MAX_COMBO_COUNT;
			y = 203 + 50*comboScale;
			x = 155 + 40*comboScale;
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(x - 256 * comboScale/2, y - 64* comboScale/2, 256 * comboScale, 64 * comboScale)), myGame.myUIInterface.imageComboName[index3 - 1]);
				
			
			// The bonus line shows until fade-out begins, when drawBonus takes over at the same
			// spot. Digits go left to right, with leading digits drawn only at 100 or more and at
			// 10 or more, so 105 draws 1, 0, 5.
			if(myComboDuration <= COMBO_FADE_OUT_TIME){
				y = 203 + 100*comboScale;
				x = 155 - 30*comboScale;
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(x - 112 * comboScale/2, y - 32* comboScale/2, 112 * comboScale, 32 * comboScale)), myGame.myUIInterface.imageComboBonus);
				x = 155 +15*comboScale + 22*comboScale/2;
				if(myComboReward >= 100){
					int index = (myComboReward/100)%10;
					GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(x , y - 32*comboScale /2, 22 * comboScale, 32*comboScale)),
						myGame.myUIInterface.imageComboBonusNumber, new Rect((float)(index) * 0.1f, 0f, 0.1f, 1) );
					x += 22 * comboScale;
				}
				if(myComboReward >= 10){
					int index = (myComboReward/10)%10;
					GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(x , y - 32*comboScale /2, 22 * comboScale, 32*comboScale)),
						myGame.myUIInterface.imageComboBonusNumber, new Rect((float)(index) * 0.1f, 0f, 0.1f, 1) );
					x += 22 * comboScale;
				}
				index2 = (myComboReward %10);
				GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(x, y - 32*comboScale /2, 22 * comboScale, 32*comboScale)),
						myGame.myUIInterface.imageComboBonusNumber, new Rect((float)(index2) * 0.1f, 0f, 0.1f, 1) );
				x += 22 * comboScale;
			}
			GUI.color = oldColor;
		}
		
		/// <summary>
		/// Over 0.4 s the offset grows linearly from 0 to (405, -263), moving the bonus right and
		/// up, while the alpha in bonusScaleY eases from 1 to 0 by cosine. At 0.2 s the offset is
		/// (202.5, -131.5) and the alpha is about 0.71. alphaScale stays 1, so the size never
		/// changes.
		/// </summary>
		private void drawBonus(){
			if(!myBonusFlag)
				return;
			
			float alphaScale = 1;
			float bonusScaleY = 0;
			float scaleX = 405;
			float scaleY = -263;
			float px = scaleX;
			float py = scaleY;
			
			
			if(myBonusDuration <= BONUS_DURATION){
				bonusScaleY = Mathf.Cos(myBonusDuration/ BONUS_DURATION * Mathf.PI/2) * 1;
				px = scaleX*myBonusDuration/BONUS_DURATION;
				py = scaleY*myBonusDuration/BONUS_DURATION;
			}
			
			Color oldColor = GUI.color;
			GUI.color = new Color(1, 1, 1, bonusScaleY);
			float x = 155 -30 * alphaScale + px;
			float y = 203 + 100 * alphaScale + py;
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(x - 112 * alphaScale/2, y - 32* alphaScale/2, 112 * alphaScale, 32 * alphaScale)), myGame.myUIInterface.imageComboBonus);
			x = 155 +15*alphaScale + 22*alphaScale/2 + px;
			if(myBonus >= 100){
				int index = (myBonus/100)%10;
				GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(x , y - 32*alphaScale /2, 22 * alphaScale, 32*alphaScale)),
					myGame.myUIInterface.imageComboBonusNumber, new Rect((float)(index) * 0.1f, 0f, 0.1f, 1) );
				x += 22 * alphaScale;
			}
			if(myBonus >= 10){
				int index = (myBonus/10)%10;
				GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(x , y - 32*alphaScale /2, 22 * alphaScale, 32*alphaScale)),
					myGame.myUIInterface.imageComboBonusNumber, new Rect((float)(index) * 0.1f, 0f, 0.1f, 1) );
				x += 22 * alphaScale;
			}
			int index2 = (myBonus %10);
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(x, y - 32*alphaScale /2, 22 * alphaScale, 32*alphaScale)),
					myGame.myUIInterface.imageComboBonusNumber, new Rect((float)(index2) * 0.1f, 0f, 0.1f, 1) );
			x += 22 * alphaScale;
			GUI.color = oldColor;
		}
		
		
		
		/// <summary>
		/// The eased coin value is floored for display.
		/// </summary>
		void drawCoin(){
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(394, 12, 60, 64)), myGame.myUIInterface.imageCoins);
			myGame.myUIInterface.drawGamePlayNumber(460, 24, (int)Mathf.Floor(myTargetCoin));
		}
		/// <summary>
		/// The banner shrinks from 3x to 1x over the first 0.4 s, giving 2x at 0.2 s. w is the
		/// 190-wide label plus one or two 56-wide digits, centred on x 320. For day 12, w is 302,
		/// so at 1x the banner starts at x 169. Days of 100 or more show their last two digits.
		/// </summary>
		void drawDay(){
			Matrix4x4 oldMatrix = GUI.matrix;
			float scale = 1;
			if(myDuration < SCALE_DURATION)
				scale = 3f - myDuration * 2f / SCALE_DURATION;
			int y = 175;
			
			
			int y2 = 394;
			
			int w = 190;
			if(myGame.myDay>=10){
				w += 112;
			}else
				w += 56;
			
			
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(320-w*scale/2, y2 - 82 * scale /2, 190 * scale, 82*scale)), myGame.myUIInterface.imageDay);
			
			float x = 320-w*scale/2 + 190 * scale;
			if(myGame.myDay >= 10){
				int index = (myGame.myDay/10)%10;
				GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(x, y2 - 74 * scale /2, 56 * scale, 74*scale)), myGame.myUIInterface.imageDayNumber, new Rect((float)(index) * 0.1f, 0f, 0.1f, 1) );
				x += 56 * scale;
			}
			int index2 = (myGame.myDay %10);
			GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(x, y2 - 74 * scale /2, 56 * scale, 74*scale)), myGame.myUIInterface.imageDayNumber, new Rect((float)(index2) * 0.1f, 0f, 0.1f, 1) );
		}
		/// <summary>
		/// Picks 3, 2 or 1 by 0.7 s slot, and each digit shrinks within its slot. At myDuration
		/// 1.0, the slot is digit 2 and its local time is 0.3, which gives scale 1. Past 2.1 s
		/// index stays 0 and nothing is drawn.
		/// </summary>
		void drawCountDown(){
			int index = 0;
			float duration = 0;
			if(myDuration <= ONE_DURATION){
				index = 3;
				duration = myDuration;
			}else if(myDuration <= ONE_DURATION * 2){
				index = 2;
				duration = myDuration - ONE_DURATION;
			}else if(myDuration <= ONE_DURATION * 3){
				index = 1;
				duration = myDuration - ONE_DURATION * 2;
			}
			if(index > 0){
				float scale = 1;
				if(duration < SCALE_DURATION2)
					scale = 3f - duration * 2f / SCALE_DURATION2;
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(320 - 126 * scale /2, 417-158*scale /2, 126 * scale, 158*scale)), myGame.myUIInterface.imageCount[index-1]);
			}
		}
		/// <summary>
		/// The track is 400 units tall with its base at y 664, and each marker rises by its share
		/// of the total distance. A bus that has moved half the total gets busY of 200.
		/// </summary>
		void drawTarget(){
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(554, 223, 60, 500)), myGame.myUIInterface.imageTargetBar);
			int total = myGame.getTotalDistance();
			int me = myGame.myMainChar.getTotalDistanceMoved();
			int bus = myGame.myMainBus.getTotalDistanceMoved();
			float busY = 400f * bus/total;
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(539, 664-busY-72, 90, 72)), myGame.myUIInterface.imageTargetBus);
			
			float myY = 400f * me/total;
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(554, 664-myY-40, 60, 40)), myGame.myUIInterface.imageTargetMe);
		}
		/// <summary>
		/// Hidden while the tutorial is open, and each handler checks again. mySound 1 means on.
		/// Turning sound on starts game music and then pauses it at once, since the game sits
		/// paused here, and each toggle is saved.
		/// </summary>
		void drawPauseMenu(){
			if(myGame.myUIInterface.myUITutorial.enabled)
				return;
			myDialogBG.draw();
			if( GUI.Button(GlobalRes.scaleByPhone(new Rect(442, 648, 90, 80)), string.Empty, myGame.myUIInterface.btnResume)){
				if(!myGame.myUIInterface.myUITutorial.enabled){
					myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
					myGame.resume();
				}
			}
			if( GUI.Button(GlobalRes.scaleByPhone(new Rect(113, 648, 90, 80)), string.Empty, myGame.myUIInterface.btnTutorial)){
				if(!myGame.myUIInterface.myUITutorial.enabled){
					myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
					myGame.myUIInterface.myUITutorial.reset();
					myGame.myUIInterface.myUITutorial.enabled = true;
				}
			}
			if(myGame.myUser.mySound == 1){
				if( GUI.Button(GlobalRes.scaleByPhone(new Rect(218, 648, 90, 80)), string.Empty, myGame.myUIInterface.btnSoundOn)){
					if(!myGame.myUIInterface.myUITutorial.enabled){
						myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
						myGame.myUser.mySound = 2;
						myGame.mySoundManager.stopMusic();
						myGame.myUser.saveData();
					}
				}
			}else{
				if( GUI.Button(GlobalRes.scaleByPhone(new Rect(218, 648, 90, 80)), string.Empty, myGame.myUIInterface.btnSoundOff)){
					if(!myGame.myUIInterface.myUITutorial.enabled){
						myGame.myUser.mySound = 1;
						myGame.mySoundManager.playGameMusic();
						myGame.mySoundManager.pauseMusic();
						myGame.myUser.saveData();
					}
				}
			}
			// The home action disables this component, saves, clears pause, resets the day, then
			// loads scene 1. The return stops this pass from drawing the remaining controls.
			if( GUI.Button(GlobalRes.scaleByPhone(new Rect(337, 648, 90, 80)), string.Empty, myGame.myUIInterface.BtnHome)){
				if(!myGame.myUIInterface.myUITutorial.enabled){
					myGame.mySoundManager.playSound(SoundManager.TYPE_BUTTON);
					enabled = false;
					myGame.setMenuState(0);
					myGame.myUser.saveData();
					myGame.myPauseFlag = false;
					myGame.resume();
					myGame.myLoadingLevel = true;
					myGame.resetDay();
					myGame.myAdvertisementManager.needShowHouseAds(true);
					myGame.mySoundManager.stopMusic();
					Application.LoadLevel(1);
					return ; 
				}
			}	
		}
		/// <summary>
		/// The base bar is 160 wide for INIT_HEALTH, and each health level adds a 32-wide segment
		/// worth HEALTH_LEVEL_CONSTANT HP. The frame piece BG2 stretches with the level. Partial
		/// fills shrink both the width and the UV, so a bar at half of INIT_HEALTH shows 80 units
		/// of the left half of the texture, cropped and not squashed.
		/// </summary>
		void drawHP(){
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(6, 6, 176, 126)), myGame.myUIInterface.imageHPBarBG1);
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(182, 6, 10 + 32 * myGame.myUser.myHealthLevel, 126)), myGame.myUIInterface.imageHPBarBG2);
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(192 + 32 * myGame.myUser.myHealthLevel, 6, 32, 126)), myGame.myUIInterface.imageHPBarBG3);
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(41, 19, 160, 20)), myGame.myUIInterface.imageBlankBar0);
			
			for(int i=0;i< myGame.myUser.myHealthLevel;i++){
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(201 + i* 32, 19, 32, 20)), myGame.myUIInterface.imageBlankBar);
			}
			if( myTargetHP >= GlobalRes.INIT_HEALTH)
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(41, 19, 160, 20)), myGame.myUIInterface.imageBar0[0]);
			else{
				GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(41, 19, 160f * myTargetHP /GlobalRes.INIT_HEALTH, 20)), myGame.myUIInterface.imageBar0[0], 
					new Rect(0, 0, (float)myTargetHP/ (float)GlobalRes.INIT_HEALTH, 1));
			}
			
			// Segment i is full at INIT_HEALTH+(i+1)*C or more and partly filled above
			// INIT_HEALTH+i*C, where C is HEALTH_LEVEL_CONSTANT.
			for(int i=0;i< myGame.myUser.myHealthLevel;i++){
				int x = GlobalRes.INIT_HEALTH + i * GlobalRes.HEALTH_LEVEL_CONSTANT;
				int x2 = GlobalRes.INIT_HEALTH + (i+1) * GlobalRes.HEALTH_LEVEL_CONSTANT;
				if(myTargetHP >= x2){
					GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(201 + i * 32, 19, 32, 20)), myGame.myUIInterface.imageBar1[0]);
				}else if(myTargetHP > x){
					float my = myTargetHP- x;
					
					GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(201 + i * 32, 19, 32 * my /GlobalRes.HEALTH_LEVEL_CONSTANT, 20)), myGame.myUIInterface.imageBar1[0], 
					new Rect(0, 0, my/GlobalRes.HEALTH_LEVEL_CONSTANT, 1));
				}
			}
		}
		
		/// <summary>
		/// The vertical version of drawHP: the base bar fills upward from y 703, and level segments
		/// stack above y 543, each 32 tall. The frame height 10+32*level grows with the stamina
		/// level.
		/// </summary>
		void drawStamina(){
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(12, 559, 52, 198)), myGame.myUIInterface.imageStaminaBarBG2);
			
			int h = 10 + 32 * myGame.myUser.myStaminaLevel;
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(12, 559 - h, 52, h)), myGame.myUIInterface.imageStaminaBarBG5);
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(12, 559 - h - 32, 52, 32)), myGame.myUIInterface.imageStaminaBarBG8);
			GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(25, 543, 20, 160)), myGame.myUIInterface.imageBlankVBar0);
			
			for(int i=0;i< myGame.myUser.myStaminaLevel;i++){
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(25, 543-32-i*32, 20, 32)), myGame.myUIInterface.imageBlankVBar);
			}
			if( myGame.myStamina >= GlobalRes.INIT_STAMINA)
				GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(25, 543, 20, 160)), myGame.myUIInterface.imageStaminaVBar0);
			else{
				h = (int)Mathf.Ceil(160f*myGame.myStamina/GlobalRes.INIT_STAMINA);
				GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(25, 703-h, 20, h)), myGame.myUIInterface.imageStaminaVBar0, 
					new Rect(0, 0, 1, h/160f));
			}
			
			for(int i=0;i< myGame.myUser.myStaminaLevel;i++){
				int x = GlobalRes.INIT_STAMINA + i * GlobalRes.STAMINA_LEVEL_CONSTANT;
				int x2 = GlobalRes.INIT_STAMINA + (i+1) * GlobalRes.STAMINA_LEVEL_CONSTANT;
				if(myGame.myStamina >= x2){
					GUI.DrawTexture(GlobalRes.scaleByPhone(new Rect(25, 543-32-i*32, 20, 32)), myGame.myUIInterface.imageStaminaVBar1);
				}else if(myGame.myStamina > x){
					float my = myGame.myStamina- x;
					// Partial heights round up. On screens under 640 wide, the integer division
					// Screen.width/640 gives 0, and h is rounded down to an even value, so 17
					// becomes 16.
					h = (int)Mathf.Ceil(32*my/GlobalRes.STAMINA_LEVEL_CONSTANT);
					if(Screen.width/640 < 1)
						h = (int)( Mathf.Floor(h/2) * 2);
					
					GUI.DrawTextureWithTexCoords(GlobalRes.scaleByPhone(new Rect(25, 543-32-i*32-h + 32, 20, h)), 
						myGame.myUIInterface.imageStaminaVBar1, new Rect(0, 0, 1, h/32f));
				}
			}
			
		}
		
		/// <summary>
		/// If a banner is already up, its reward is first passed to showBonusAnim, subject to that
		/// method's guard. The reward is multiplied by COMBO_BONUS at the count clamped to
		/// MAX_COMBO_COUNT and truncated, so 10 with a multiplier of 1.5 gives 15.
		/// </summary>
		public void showCombo(int comboCount, int reward){
			if(myComboFlag)
				showBonusAnim();
			myComboFlag = true;
			myComboDuration = 0;
			myComboCount = comboCount;
			int k = Mathf.Min(comboCount, GlobalRes.MAX_COMBO_COUNT);
			myComboReward = (int)(reward * GlobalRes.COMBO_BONUS[k-1]);
		}
		/// <summary>
		/// Counts frames over a window of about 0.1 s of real time, so 6 frames in 0.1 s gives 60.
		/// </summary>
		private IEnumerator FPS(){
			while(true){
				int lastFrameCount = Time.frameCount;
				float lastTime = Time.realtimeSinceStartup;
				
				yield return new WaitForSeconds(.1f);
				
				float timeSpan = Time.realtimeSinceStartup - lastTime;
				int frameCount = Time.frameCount - lastFrameCount;
				FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);
			}
		}
}
