/*
 * Drives the player runner through its world. The per-frame step process() lands or drops the
 * character vertically, times out the current clip and chains to the next from ANIM_RES, and
 * during play moves it sideways and forward along the chain of world parts before easing the
 * camera target. detect() turns touches and device tilt into sideways steering, sprint control and
 * swipe or tap actions that arm a stunt. OnTriggerEnter and OnTriggerExit react to item, obstacle,
 * trigger, force-line and landing colliders, and a stunt starts only when an armed obstacle's anim
 * place is reached with myPlayTriggerAnimFlag set. Animation IDs index ANIM_RES as ID-1, and
 * startGame must run first because process returns while myCurrWorldPart is null.
 */
using UnityEngine;

public class MainChar : MyGameObject
{
	/// <summary>
	/// Matched against an obstacle's myAnimTriggerID in hasAnimTriggerAction. TAP is checked on
	/// both press and release, and the four MOVE values are chosen by swipe direction in
	/// checkAction.
	/// </summary>
	public static int ANIM_TRIGGER_TYPE_TAP = 1;
	public static int ANIM_TRIGGER_TYPE_MOVE_UP = 2;
	public static int ANIM_TRIGGER_TYPE_MOVE_LEFT = 3;
	public static int ANIM_TRIGGER_TYPE_MOVE_RIGHT = 4;
	public static int ANIM_TRIGGER_TYPE_MOVE_DOWN = 5;
	
	/// <summary>
	/// Stunt groups: playAnimByType picks at random among ANIM_RES rows whose myTypeID equals an
	/// obstacle's myAnimTypeID. Rows with type 0 are never picked that way and are only reached
	/// through playAnim or chaining.
	/// </summary>
	public static int ANIM_TYPE_JUMP = 1;
	public static int ANIM_TYPE_JUMP_UP = 2;
	public static int ANIM_TYPE_JUMP_BOX = 3;
	public static int ANIM_TYPE_JUMP_BUS_SHELTER = 4;
	public static int ANIM_TYPE_TAC_TIC_LEFT = 5;
	public static int ANIM_TYPE_TAC_TIC_RIGHT = 6;
	public static int ANIM_TYPE_HAND_FLIP = 7;
	
	/// <summary>
	/// IDs are 1-based and the row for ID n sits at ANIM_RES[n-1], so every lookup subtracts one
	/// and 0 means no animation yet. The rows in ANIM_RES must stay in this same order.
	/// </summary>
	public static int ANIM_IDLE = 1;
	public static int ANIM_VAULT = 2;
	public static int ANIM_VAULT2 = 3;
	public static int ANIM_FALL1 = 4;
	public static int ANIM_FALL2 = 5;
	public static int ANIM_HIT = 6;
	public static int ANIM_RUN = 7;
	public static int ANIM_SPRINT = 8;
	public static int ANIM_JUMP_RIGHT = 9;
	public static int ANIM_JUMP_LEFT = 10;
	public static int ANIM_JUMP_LAND_RIGHT = 11;
	public static int ANIM_JUMP_LAND_LEFT = 12;
	public static int ANIM_JUMP_REBOUND_RIGHT = 13;
	public static int ANIM_JUMP_REBOUND_LEFT = 14;
	public static int ANIM_JUMP_UP = 15;
	public static int ANIM_JUMP_BOX = 16;
	public static int ANIM_JUMP_BUS_SHELTER = 17;
	public static int ANIM_TIC_TAC_LEFT = 18;
	public static int ANIM_TIC_TAC_RIGHT = 19;
	public static int ANIM_HAND_FLIP = 20;
	public static int ANIM_RUN2 = 21;
	public static int ANIM_RUN3 = 22;
	public static int ANIM_RUN4 = 23;
	public static int ANIM_TIMEOUT1 = 24;
	public static int ANIM_TIMEOUT2 = 25;
	public static int ANIM_WIN1 = 26;
	public static int ANIM_WIN2 = 27;
	public static int ANIM_KICK_FLIP_LEFT = 28;
	public static int ANIM_KICK_FLIP_RIGHT = 29;
	public static int ANIM_WALL_RUN = 30;
	public static int ANIM_DIVE_ROLL = 31;
	public static int ANIM_CAT_LEAP_360 = 32;
	public static int ANIM_KICKFLIP_HANDSPRINT = 33;
	public static int ANIM_CARTWHEEL_SOMERSAULT = 34;
	public static int ANIM_AIR_WALK = 35;
	
	
	/// <summary>
	/// Must equal the number of ANIM_RES rows. playAnimByType scans exactly this many rows and uses
	/// i+1 as the ID, so a row added without raising the count is never picked at random.
	/// </summary>
	public static int ANIM_INFO_COUNT = 35;
	/// <summary>
	/// One row of the animation table, with the clip name, what follows it, its timing, forced
	/// movement, fade, ground, camera and sound settings.
	/// </summary>
	public class ANIM_INFO
	{
		public int myID;
		public int myTypeID;
		public string myAnimName;
		/// <summary>
		/// 0 means nothing is chained, so the clip keeps playing until something else calls
		/// playAnim.
		/// </summary>
		public int myNextAnimID;
		/// <summary>
		/// Seconds until processAnim ends the clip. A value of 0 or less means the timer never
		/// runs, which is how sprint, fall02 and the loop clips keep going.
		/// </summary>
		public float myNextAnimDuration;
		/// <summary>
		/// When set, forward motion during the clip uses myFreezeSpeed scaled by the game speed
		/// ratio instead of mySpeed, and processAnim calls resumeFreezeSpeed when the clip's timer
		/// ends.
		/// </summary>
		public bool myFreezeSpeedFlag;
		public float myFreezeSpeed;
		/// <summary>
		/// CrossFade length in seconds. A value of 0 makes playAnim switch with a hard Play.
		/// </summary>
		public float myFadeLength;
		/// <summary>
		/// Read from the outgoing clip: false makes whatever plays next start with a hard Play
		/// instead of fading in.
		/// </summary>
		public bool myFadeAfter;
		/// <summary>
		/// Copied into myCurrGroundY when the clip's timer ends, and only if it is positive. For
		/// example, ANIM_JUMP_UP leaves the character standing at height 1.0.
		/// </summary>
		public float myNextGroundY;
		/// <summary>
		/// Targets that moveCamera eases the camera height and backward distance toward while this
		/// clip is current.
		/// </summary>
		public float myCameraY;
		public float myCameraBackwardDistance;
		public bool myNeedUnlocked;
		public int myUnlockedID;
		/// <summary>
		/// Played once by playAnim when the clip starts. 0 means no sound.
		/// </summary>
		public int mySoundID;
		
		
		public ANIM_INFO(int id, int typeID, string animName, int nextAnimID, float nextAnimDuration, bool freezeSpeedFlag, float freezeSpeed, float fadeLength, bool fadeAfter, float groundY,float cameraY, float cameraBackwardDistance, bool needUnlocked, int unlockID, int soundID)
		{
			myID = id;
			myTypeID = typeID;
			myAnimName = animName;
			myNextAnimID = nextAnimID;
			myNextAnimDuration = nextAnimDuration;
			myFreezeSpeedFlag = freezeSpeedFlag;
			myFreezeSpeed = freezeSpeed;
			myFadeLength = fadeLength;
			myFadeAfter = fadeAfter;
			myNextGroundY = groundY;
			myCameraY = cameraY;
			myCameraBackwardDistance = cameraBackwardDistance;
			myNeedUnlocked = needUnlocked;
			myUnlockedID = unlockID;
			mySoundID = soundID;
		}
	}
	
	/// <summary>
	/// Row k is the animation with ID k+1. For example, ANIM_VAULT (ID 2) sits at index 1, moves
	/// forward at 7.8 scaled while frozen, and chains to run or sprint after 0.83 s.
	/// </summary>
	public static ANIM_INFO[] ANIM_RES = {
		new ANIM_INFO(ANIM_IDLE, 0, "run", 0, 0, false, 0, 0.15f, true, 0,0, GlobalRes.CAMERA_BACKWARD_DIST,false,0, 0),
		new ANIM_INFO(ANIM_VAULT, ANIM_TYPE_JUMP, "vault01", ANIM_RUN, 0.83f, true, 7.8f,0.15f, false, 0,0, GlobalRes.CAMERA_BACKWARD_DIST,false,0, SoundManager.TYPE_ANIM_VAULT),
		new ANIM_INFO(ANIM_VAULT2, ANIM_TYPE_JUMP, "vault02", ANIM_RUN, 0.83f, true, 8.4f,0.15f, false, 0,0, GlobalRes.CAMERA_BACKWARD_DIST,true,1, SoundManager.TYPE_ANIM_VAULT),
		new ANIM_INFO(ANIM_FALL1, 0, "fall01", 0, 0.67f, false, 0,0.15f, true, 0,0, GlobalRes.CAMERA_BACKWARD_DIST+1.0f,false,0, SoundManager.TYPE_CHAR_FALL),
		new ANIM_INFO(ANIM_FALL2, 0, "fall02", 0, 0,false, 0,0.15f, true, 0,0, GlobalRes.CAMERA_BACKWARD_DIST+1.0f,false,0, 0),
		new ANIM_INFO(ANIM_HIT, 0, "hit", ANIM_RUN, 0.67f, false, 0,0.15f, true, 0,0, GlobalRes.CAMERA_BACKWARD_DIST,false,0, SoundManager.TYPE_CHAR_HIT),
		new ANIM_INFO(ANIM_RUN, 0, "run", 0, 0.733f, false, 0,0.15f, true, 0,0, GlobalRes.CAMERA_BACKWARD_DIST,false,0, 0),
		new ANIM_INFO(ANIM_SPRINT, 0, "sprint", 0, 0f, false, 0,0.15f, true, 0,0, GlobalRes.CAMERA_BACKWARD_DIST,false,0, 0),
		new ANIM_INFO(ANIM_JUMP_RIGHT, 0, "tic-tac-right1", ANIM_JUMP_LAND_RIGHT, 0.333f, false, 0,0.00f, true, 0,0, GlobalRes.CAMERA_BACKWARD_DIST,false,0, 0),
		new ANIM_INFO(ANIM_JUMP_LEFT, 0, "tic-tac-left1", ANIM_JUMP_LAND_LEFT, 0.333f, false, 0,0.00f, true, 0,0, GlobalRes.CAMERA_BACKWARD_DIST,false,0, 0),
		new ANIM_INFO(ANIM_JUMP_LAND_RIGHT, 0, "tic-tac-landing-right", ANIM_RUN, 0.333f, false, 0,0.00f, true, 0,0, GlobalRes.CAMERA_BACKWARD_DIST,false,0, 0),
		new ANIM_INFO(ANIM_JUMP_LAND_LEFT, 0, "tic-tac-landing-left", ANIM_RUN, 0.333f, false, 0,0.00f, true, 0,0, GlobalRes.CAMERA_BACKWARD_DIST,false,0, 0),
		new ANIM_INFO(ANIM_JUMP_REBOUND_RIGHT, 0, "tic-tac-right2", ANIM_RUN, 0.667f, false, 0,0.00f, true, 0,0, GlobalRes.CAMERA_BACKWARD_DIST,false,0, 0),
		new ANIM_INFO(ANIM_JUMP_REBOUND_LEFT, 0, "tic-tac-left2", ANIM_RUN, 0.667f, false, 0,0.00f, true, 0,0, GlobalRes.CAMERA_BACKWARD_DIST,false,0, 0),
		
		new ANIM_INFO(ANIM_JUMP_UP, ANIM_TYPE_JUMP_UP, "vault01", ANIM_RUN, 0.73f, true, 5.454f,0.15f, false, 1.0f,0, GlobalRes.CAMERA_BACKWARD_DIST,false,0, 0),
		new ANIM_INFO(ANIM_JUMP_BOX, ANIM_TYPE_JUMP_BOX, "cat-roll", ANIM_RUN, 1.5f, true, 8,0.15f, false, 0, 0, GlobalRes.CAMERA_BACKWARD_DIST,true,5, SoundManager.TYPE_ANIM_CAT_LEAP),
		new ANIM_INFO(ANIM_JUMP_BUS_SHELTER, ANIM_TYPE_JUMP_BUS_SHELTER, "jump+cartwheel", ANIM_RUN, 3.0f, true, 3.33f,0.15f, false, 0,2.0f, GlobalRes.CAMERA_BACKWARD_DIST+2.0f,false,0, 0),
		new ANIM_INFO(ANIM_TIC_TAC_LEFT, ANIM_TYPE_TAC_TIC_LEFT, "tic-tac-left", ANIM_RUN, 1.0f, true, 8,0.15f, false, 0,0, GlobalRes.CAMERA_BACKWARD_DIST+1.0f,false,0, SoundManager.TYPE_ANIM_TIC_TAC),
		new ANIM_INFO(ANIM_TIC_TAC_RIGHT, ANIM_TYPE_TAC_TIC_RIGHT, "tic-tac-right", ANIM_RUN, 1.0f, true, 8,0.15f, false, 0,0, GlobalRes.CAMERA_BACKWARD_DIST+1.0f,false,0, SoundManager.TYPE_ANIM_TIC_TAC),
		new ANIM_INFO(ANIM_HAND_FLIP, ANIM_TYPE_HAND_FLIP, "hand-flip+somersault", ANIM_RUN, 1.67f, true, 4.8f,0.15f, false, 0,1.0f, GlobalRes.CAMERA_BACKWARD_DIST+1.0f,false,0, SoundManager.TYPE_ANIM_SOMERSAULT),
		new ANIM_INFO(ANIM_RUN2, 0, "run2", ANIM_RUN, 1.367f, false, 0,0.15f, true, 0,0, GlobalRes.CAMERA_BACKWARD_DIST,false,0, 0),
		new ANIM_INFO(ANIM_RUN3, 0, "run3", ANIM_RUN, 1.367f, false, 0,0.15f, true, 0,0, GlobalRes.CAMERA_BACKWARD_DIST,false,0, 0),
		new ANIM_INFO(ANIM_RUN4, 0, "run4", ANIM_RUN, 1.367f, false, 0,0.15f, true, 0,0, GlobalRes.CAMERA_BACKWARD_DIST,false,0, 0),
		new ANIM_INFO(ANIM_TIMEOUT1, 0, "timeout-start", ANIM_TIMEOUT2, 1.767f, false, 0,0.15f, true, 0,0, GlobalRes.CAMERA_BACKWARD_DIST+1.0f,false,0, 0),
		new ANIM_INFO(ANIM_TIMEOUT2, 0, "timeout-loop", 0, 0f, false, 0,0.15f, true, 0,0, GlobalRes.CAMERA_BACKWARD_DIST+1.0f,false,0, 0),
		new ANIM_INFO(ANIM_WIN1, 0, "win-start", ANIM_WIN2, 0.833f, false, 0,0.15f, true, 0,0, GlobalRes.CAMERA_BACKWARD_DIST+1.0f,false,0, 0),
		new ANIM_INFO(ANIM_WIN2, 0, "win-loop", 0, 0f, false, 0,0.15f, true, 0,0, GlobalRes.CAMERA_BACKWARD_DIST+1.0f,false,0, 0),
		new ANIM_INFO(ANIM_KICK_FLIP_LEFT, ANIM_TYPE_TAC_TIC_LEFT, "kick-flip-left", ANIM_RUN, 1.0f, true, 9,0.15f, false, 0,0, GlobalRes.CAMERA_BACKWARD_DIST+1.0f,true,3, SoundManager.TYPE_ANIM_TIC_TAC),
		new ANIM_INFO(ANIM_KICK_FLIP_RIGHT, ANIM_TYPE_TAC_TIC_RIGHT, "kick-flip-right", ANIM_RUN, 1.0f, true, 9,0.15f, false, 0,0, GlobalRes.CAMERA_BACKWARD_DIST+1.0f,true,3, SoundManager.TYPE_ANIM_TIC_TAC),
		new ANIM_INFO(ANIM_WALL_RUN, ANIM_TYPE_TAC_TIC_LEFT, "wall-run-left", ANIM_RUN, 1.0f, true, 10,0.15f, false, 0,0, GlobalRes.CAMERA_BACKWARD_DIST+1.0f,true,4, SoundManager.TYPE_ANIM_WALL_RUN),
		new ANIM_INFO(ANIM_DIVE_ROLL, ANIM_TYPE_JUMP, "dive+roll", ANIM_RUN, 0.83f, true, 10.2f,0.15f, false, 0,0, GlobalRes.CAMERA_BACKWARD_DIST,true,2, SoundManager.TYPE_ANIM_VAULT),
		new ANIM_INFO(ANIM_CAT_LEAP_360, ANIM_TYPE_JUMP_BOX, "cat-leap+back-flip", ANIM_RUN, 1.5f, true, 6.67f,0.15f, false, 0, 0, GlobalRes.CAMERA_BACKWARD_DIST,false,0, SoundManager.TYPE_ANIM_CAT_LEAP),
		new ANIM_INFO(ANIM_KICKFLIP_HANDSPRINT, ANIM_TYPE_JUMP_BOX, "kick-flip+hand-spring", ANIM_RUN, 1.5f, true, 6.667f,0.15f, false, 0, 0, GlobalRes.CAMERA_BACKWARD_DIST,true,6, SoundManager.TYPE_ANIM_JUMP),
        new ANIM_INFO(ANIM_CARTWHEEL_SOMERSAULT, ANIM_TYPE_HAND_FLIP, "cart-wheel+somersault", ANIM_RUN, 1.67f, true, 6.3f,0.15f, false, 0,1.0f, GlobalRes.CAMERA_BACKWARD_DIST+1.0f,true,7, SoundManager.TYPE_ANIM_KICK_TRICK),
        new ANIM_INFO(ANIM_AIR_WALK, ANIM_TYPE_HAND_FLIP, "vertical-run+somersault", ANIM_RUN, 1.67f, true, 7.2f,0.15f, false, 0,1.0f, GlobalRes.CAMERA_BACKWARD_DIST+1.0f,true,8, SoundManager.TYPE_ANIM_VERTICAL_RUN)
	};
	
	/// <summary>
	/// Sideways offset from the path point, applied along transform.forward in moveDistance.
	/// Steering and air drift clamp it between myCurrMinLineWidth and myCurrMaxLineWidth.
	/// </summary>
	public float myCurrLineOffset;
	/// <summary>
	/// Press position and time saved by detect, which checkAction uses to measure a swipe.
	/// </summary>
	Vector2 myStartTouchPos;
	float myStartTouchTime;
	bool myStartTouch;
	
	/// <summary>
	/// While set, processForceShiftLine drives the offset to myForceTargetLineOffset, and tilt
	/// steering, air drift and swipes are ignored.
	/// </summary>
	public bool myForceLineShift;
	public float myForceTargetLineOffset;
	
	/// <summary>
	/// Set when a hit ends a sprint. It blocks sprinting again until the touch leaves the sprint
	/// rect or is released.
	/// </summary>
	public bool myHitFlag;
	
	/// <summary>
	/// Sideways limits, each normally half of LINE_WIDTH from the centre. A force-line collider
	/// narrows one side and leaving it restores both.
	/// </summary>
	public float myCurrMinLineWidth;
	public float myCurrMaxLineWidth;
	
	/// <summary>
	/// Where the character is: the current world part, the point reached on its path, and progress
	/// through it from 0 to 100, as getTotalDistanceMoved reads it.
	/// </summary>
	public WorldPart myCurrWorldPart;
	public Vector3 myCurrPosInLine = new Vector3(0,0,0);
	public float myCurrWorldPartPercentage;
	
	//Camera Position
	public Vector3 myCameraTargetPos = new Vector3(0,0,0);
	/// <summary>
	/// Eased toward the current clip's myCameraBackwardDistance by moveCamera.
	/// </summary>
	public float myCameraBackwardDistance = GlobalRes.CAMERA_BACKWARD_DIST;
	
	/// <summary>
	/// The character's own forward speed. freezeSpeed saves it in myOldSpeed and zeroes it, and
	/// resumeFreezeSpeed restores it.
	/// </summary>
	public float mySpeed;
	public float myOldSpeed;
	public bool myFreezeSpeedFlag;
	
	/// <summary>
	/// Set once the player's tap or swipe matches the armed obstacle's trigger type. OnTriggerEnter
	/// plays the stunt at the anim place only while this is set, and it also blocks steering and
	/// further swipes.
	/// </summary>
	public bool myPlayTriggerAnimFlag;
	
	public Animation myAnim;
	public int myCurrAnimID;
	/// <summary>
	/// Countdown for the current clip, taken from the table by playAnim and shortened by
	/// updateAnimSpeed.
	/// </summary>
	public float myNextAnimDuration;
	
	/// <summary>
	/// Seconds left after a hit during which further obstacle hits only halve the speed and cost no
	/// HP.
	/// </summary>
	public float myHitInvincibleTime;
	
	/// <summary>
	/// Jump state: vertical speed for processFall, sideways speed for processJumpShifLine, and the
	/// height the character lands on.
	/// </summary>
	public bool myInAirFlag;
	public float myAirSpeedY;
	public float myAirSpeedLineOffset;
	public float myCurrGroundY;
	
	
    public override void Start() {
		base.Start();
		myAnim = (Animation)GetComponent("Animation");
		// Both must loop: the run row chains to nothing and sprint's duration is 0, so nothing in
		// the table ever replaces them.
		myAnim[ANIM_RES[ANIM_RUN-1].myAnimName].wrapMode = WrapMode.Loop;
		myAnim[ANIM_RES[ANIM_SPRINT-1].myAnimName].wrapMode = WrapMode.Loop;
		myGame.mySoundManager.stopEffectLoopSound();
	}
	
	public void initLevel() {
		
	}
	
	/// <summary>
	/// Resets position, speed, lane limits and ground to the first world part, then advances
	/// MAIN_CHAR_START_DISTANCE along the path so the character is placed before the first frame.
	/// The speed starts at 0 and processVelocity builds it up.
	/// </summary>
	public void startGame() {
		myCurrWorldPart = (WorldPart)myGame.myWorldPartManager.myItemArray[0];
		myCurrWorldPartPercentage = 0;
		myCurrLineOffset = 0;
		myCurrPosInLine = new Vector3(0,0,0);
		mySpeed = 0;
		myPlayTriggerAnimFlag = false;
		// The full lane is centred on 0, so a width of 4 would give a range of -2 to 2.
		myCurrMinLineWidth = -GlobalRes.LINE_WIDTH/2;
		myCurrMaxLineWidth = GlobalRes.LINE_WIDTH/2;
		myCurrGroundY = GlobalRes.GROUND_Y;
		moveDistance(GlobalRes.MAIN_CHAR_START_DISTANCE);
		playAnim(ANIM_RUN);
		// playAnim may have started a crossfade. The direct Play puts the run clip in at once.
		myAnim.Play(ANIM_RES[ANIM_RUN-1].myAnimName);
		myGame.mySoundManager.stopEffectLoopSound();
	}
	
	/// <summary>
	/// True for the four run clips and sprint, the clips during which the character is simply
	/// moving forward.
	/// </summary>
	public bool isRunning() {
		if(myCurrAnimID == ANIM_RUN || myCurrAnimID == ANIM_RUN2 || myCurrAnimID == ANIM_RUN3 || myCurrAnimID == ANIM_RUN4) {
			return true;
		}else if(myCurrAnimID == ANIM_SPRINT) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Order matters: the ground clamp and gravity run first, then the clip timer, which may end a
	/// freeze, then sideways moves, speed and forward motion, then the camera. Outside STATE_PLAY
	/// only the fall, clip timer and camera steps run, so the win and timeout clips still chain.
	/// </summary>
	public void process() {
		if(myCurrWorldPart == null) {
			return;
		}
		
		if(myGame.myPauseFlag) {
			return;
		}
		
		if(myGame.myGameState == Game.STATE_COUNT_DOWN) {
			return;
		}
		
		processFall();
		
		processAnim();
		
		if(myGame.myGameState == Game.STATE_PLAY) {
			processJumpShifLine();
			processForceShiftLine();
			
			processVelocity();
			
			processHitInvincible();
			// While frozen, the stunt sets the pace. For example, ANIM_VAULT's 7.8 at a speed
			// ratio of 1.5 covers 11.7 units per second, while mySpeed stays 0.
			if(myFreezeSpeedFlag == false) {
				moveDistance(mySpeed*Time.deltaTime);
			}else {
				float speedRatio = myGame.myMoveSpeed / GlobalRes.FORWARD_SPEED;
				moveDistance(ANIM_RES[myCurrAnimID-1].myFreezeSpeed*speedRatio*Time.deltaTime);
			}
		}
		
		moveCamera();
	}
	
	/// <summary>
	/// Counts the invincible window down by frame time and clamps it at 0.
	/// </summary>
	void processHitInvincible() {
		if(myHitInvincibleTime > 0) {
			myHitInvincibleTime -= Time.deltaTime;
			if(myHitInvincibleTime < 0) {
				myHitInvincibleTime = 0;
			}
		}
	}
	
	/// <summary>
	/// Advances along the current part's path. A positive return from getMovePos is treated as
	/// distance left past the part's end and is carried once into the next part from its start
	/// point; if there is no next part, the leftover is dropped. The character is then turned to
	/// the path direction plus 90 degrees and placed at the path point shifted by myCurrLineOffset.
	/// </summary>
	void moveDistance(float distance) {
		float direction = 0;
		float remainDistance = myCurrWorldPart.getMovePos(ref myCurrPosInLine, ref direction, ref myCurrWorldPartPercentage, distance);
		if(remainDistance > 0) {
			WorldPart nextPart = myGame.myWorldPartManager.findWorldPart(myCurrWorldPart.myWorldPartIndex+1);
			if(nextPart != null) {
				myCurrWorldPart = nextPart;
				myCurrWorldPartPercentage = 0;
				myCurrPosInLine = nextPart.getStartPoint();
				// Keeps the world part manager's current index in step with the part the character
				// is on.
				myGame.myWorldPartManager.myCurrentPartIndex = nextPart.myWorldPartIndex;
				remainDistance = myCurrWorldPart.getMovePos(ref myCurrPosInLine, ref direction, ref myCurrWorldPartPercentage, remainDistance);
			}
		}
		transform.eulerAngles = new Vector3(0,direction+90,0);
		
		Vector3 dir = transform.forward;
		dir.Normalize();
		// While frozen only the camera target follows the path, and the character's transform is
		// not moved here.
		if(myFreezeSpeedFlag == true) {	//freeze speed ,camera only
			myCameraTargetPos = new Vector3(myCurrPosInLine.x+dir.x*myCurrLineOffset,myCameraTargetPos.y,myCurrPosInLine.z+dir.z*myCurrLineOffset);
		}else {
			// The height is kept from transform.position so the jump height set by processFall
			// survives.
			transform.position = new Vector3(myCurrPosInLine.x+dir.x*myCurrLineOffset,transform.position.y,myCurrPosInLine.z+dir.z*myCurrLineOffset);
			myCameraTargetPos = new Vector3(transform.position.x,myCameraTargetPos.y,transform.position.z);
		}
	}
	
	/// <summary>
	/// Eases the camera height and backward distance toward the current clip's targets at fixed
	/// rates, clamping so neither passes its target. For example, starting ANIM_JUMP_BUS_SHELTER
	/// raises the target height from 0 toward 2.0 over several frames. Nothing happens before the
	/// first playAnim.
	/// </summary>
	void moveCamera() {
		if(myCurrAnimID > 0) {
			float targetY = ANIM_RES[myCurrAnimID-1].myCameraY;
			float targetDistance = ANIM_RES[myCurrAnimID-1].myCameraBackwardDistance;
			if(targetY > myCameraTargetPos.y) {
				float calY = Mathf.Min(myCameraTargetPos.y+GlobalRes.CAMERA_UP_SPEED*Time.deltaTime,targetY);
				myCameraTargetPos = new Vector3(myCameraTargetPos.x,calY,myCameraTargetPos.z);
			}else if(targetY < myCameraTargetPos.y) {
				float calY = Mathf.Max(myCameraTargetPos.y-GlobalRes.CAMERA_UP_SPEED*Time.deltaTime,targetY);
				myCameraTargetPos = new Vector3(myCameraTargetPos.x,calY,myCameraTargetPos.z);
			}
			if(targetDistance > myCameraBackwardDistance) {
				myCameraBackwardDistance = Mathf.Min(myCameraBackwardDistance+GlobalRes.CAMERA_BACKWARD_SPEED*Time.deltaTime,targetDistance);
			}else if(targetDistance < myCameraBackwardDistance) {
				myCameraBackwardDistance = Mathf.Max(myCameraBackwardDistance-GlobalRes.CAMERA_BACKWARD_SPEED*Time.deltaTime,targetDistance);
			}
		}
	}
	
	/// <summary>
	/// While airborne and not being pushed, drifts the offset at myAirSpeedLineOffset per second,
	/// stopping at the limit on the side it is heading.
	/// </summary>
	void processJumpShifLine() {
		if(myForceLineShift == true) {
			return;
		}
		if(myInAirFlag == false) {
			return;
		}
		if(myAirSpeedLineOffset < 0) {
			myCurrLineOffset = Mathf.Max(myCurrLineOffset+myAirSpeedLineOffset*Time.deltaTime,myCurrMinLineWidth);
		}else {
			myCurrLineOffset = Mathf.Min(myCurrLineOffset+myAirSpeedLineOffset*Time.deltaTime,myCurrMaxLineWidth);
		}
	}
	
	/// <summary>
	/// Moves the offset toward the target at LINE_PUSH_SPEED_MAX and, once it reaches or passes the
	/// target, snaps to it and clears the flag. When the offset already equals the target, the
	/// second branch adds a step, snaps back and clears the flag in the same frame.
	/// </summary>
	void processForceShiftLine() {
		if(myForceLineShift == false) {
			return;
		}
		if(myCurrLineOffset > myForceTargetLineOffset) {
			myCurrLineOffset-=GlobalRes.LINE_PUSH_SPEED_MAX*Time.deltaTime;
			if(myCurrLineOffset <= myForceTargetLineOffset) {
				myCurrLineOffset = myForceTargetLineOffset;
				myForceLineShift = false;
			}
		}else if(myCurrLineOffset <= myForceTargetLineOffset) {
			myCurrLineOffset+=GlobalRes.LINE_PUSH_SPEED_MAX*Time.deltaTime;
			if(myCurrLineOffset >= myForceTargetLineOffset) {
				myCurrLineOffset = myForceTargetLineOffset;
				myForceLineShift = false;
			}
		}
	}
	
	/// <summary>
	/// Skipped while frozen, so the stunt speed is not touched. Below the target it accelerates at
	/// ACC_X, switching to SPRINT_ACC_X once the speed reaches myMoveSpeed times
	/// mySpeedDistModifier, and never passes the target. Above the target it adds DEC_X per second
	/// and clamps at the target from above.
	/// </summary>
	void processVelocity() {
		if(myFreezeSpeedFlag == true) {
			return;
		}
		float targetSpeed = myGame.getCurrentSpeed();
		if(mySpeed < targetSpeed) {
			float accX = GlobalRes.ACC_X;
			if(mySpeed >= myGame.myMoveSpeed*myGame.mySpeedDistModifier) {
				accX = GlobalRes.SPRINT_ACC_X;
			}
			mySpeed += accX*Time.deltaTime;
			if(mySpeed > targetSpeed) {
				mySpeed = targetSpeed;
			}
		}else if(mySpeed > targetSpeed) {
			mySpeed+=GlobalRes.DEC_X*Time.deltaTime;
			if(mySpeed < targetSpeed) {
				mySpeed = targetSpeed;
			}
		}
	}
	
	/// <summary>
	/// Runs only while a timer is pending. When the timer expires, the freeze is lifted first so
	/// the chained clip starts with normal speed, the ground may rise, the next clip is chosen, and
	/// the time scale returns to 1, ending the slow motion set when a stunt began.
	/// </summary>
	void processAnim() {
		if(myNextAnimDuration <= 0) {	//just loop
			return;
		}
		if(myCurrAnimID == 0) {
			return;
		}
		myNextAnimDuration -= Time.deltaTime;
		if(myNextAnimDuration <= 0) {
			if(ANIM_RES[myCurrAnimID-1].myFreezeSpeedFlag == true) {
				resumeFreezeSpeed();
			}
			
			if(ANIM_RES[myCurrAnimID-1].myNextGroundY > 0) {
				myCurrGroundY = ANIM_RES[myCurrAnimID-1].myNextGroundY;
			}
			// Run gets a 50% chance of a run2 flourish, which chains back to run after 1.367 s. On
			// the other outcome the timer stays at or below 0, so later frames return early and
			// run keeps looping with no further roll until playAnim is called again.
			if(myCurrAnimID == ANIM_RUN) {	//run to run2
				int randint = GlobalRes.m_rand.Next();
				if(randint%2 == 0) {
					playAnim(ANIM_RUN2);
				}
			}else if(ANIM_RES[myCurrAnimID-1].myNextAnimID == ANIM_RUN) {
				if(myGame.isSprinting() == true) {
					playAnim(ANIM_SPRINT);
				}else {
					playAnim(ANIM_RUN);
				}
			}else if(ANIM_RES[myCurrAnimID-1].myNextAnimID > 0) {
				playAnim(ANIM_RES[myCurrAnimID-1].myNextAnimID);
			}
			
			myGame.setTimeScale(1);
		}
	}
	/// <summary>
	/// First lifts the character onto the ground if the ground was raised beneath it. While
	/// airborne it applies GRAVITY while above the ground or still rising, and clamps at the
	/// ground. Landing is recognised one frame later, when the character is at the ground and not
	/// rising.
	/// </summary>
	void processFall() {
		if(transform.position.y < myCurrGroundY) {
			transform.position = new Vector3(transform.position.x,myCurrGroundY,transform.position.z);
		}
		if(myInAirFlag == false) {
			return;
		}
		float currAirSpeedY = myAirSpeedY;
		if(transform.position.y > myCurrGroundY || myAirSpeedY > 0) {
			myAirSpeedY += GlobalRes.GRAVITY*Time.deltaTime;
			transform.Translate(new Vector3(0,myAirSpeedY*Time.deltaTime,0),Space.World);
			if(transform.position.y < myCurrGroundY) {
				transform.position = new Vector3(transform.position.x,myCurrGroundY,transform.position.z);
			}
		}else {
			myAirSpeedY = 0;
			myInAirFlag = false;
		}
	}
	
	/// <summary>
	/// Saves the speed and zeroes it. It must be paired with resumeFreezeSpeed, because a second
	/// call before resuming would save 0.
	/// </summary>
	public void freezeSpeed() {
		myFreezeSpeedFlag = true;
		myOldSpeed = mySpeed;
		mySpeed = 0;
	}
	
	public void resumeFreezeSpeed() {
		myFreezeSpeedFlag = false;
		mySpeed = myOldSpeed;
	}
	
	/// <summary>
	/// Two passes. The first counts rows of this type that the user can use, and the second plays
	/// the k-th of them, where k is a random value modulo the count. For example, with IDs 2 and 31
	/// eligible, the count is 2 and k = 1 skips ID 2 and plays ID 31. If no row is eligible,
	/// nothing plays.
	/// </summary>
	public void playAnimByType(int typeID) {
		int count = 0;
		int i = 0;
		for(i = 0;i < ANIM_INFO_COUNT;i++) {
			if(ANIM_RES[i].myTypeID == typeID &&
				myGame.myUser.canUseAnim(i+1) == true) {
				count++;
			}
		}
		if(count == 0) {
			return;
		}
		int randomInt = GlobalRes.m_rand.Next()%count;
		for(i = 0;i < ANIM_INFO_COUNT;i++) {
			if(ANIM_RES[i].myTypeID == typeID &&
				myGame.myUser.canUseAnim(i+1) == true) {
				if(randomInt <= 0) {
					playAnim(i+1);
					break;
				}else {
					randomInt--;
				}
			}
		}
	}
	
	/// <summary>
	/// animID must be at least 1 and Start must already have cached myAnim. The clip is rewound and
	/// hard-played when it has no fade or the outgoing clip forbids fading after it; otherwise it
	/// crossfades. It then resets the timer, bumps the matching move achievement, and manages the
	/// sounds.
	/// </summary>
	public void playAnim(int animID) {
		int oldAnimID = myCurrAnimID;
		myCurrAnimID = animID;
		if(ANIM_RES[animID-1].myFadeLength <= 0 ||
		(oldAnimID != 0 && ANIM_RES[oldAnimID-1].myFadeAfter == false)) {
			myAnim.Rewind(ANIM_RES[animID-1].myAnimName);
			myAnim.Play(ANIM_RES[animID-1].myAnimName);
		}else {
			myAnim.Rewind(ANIM_RES[animID-1].myAnimName);
			myAnim.CrossFade(ANIM_RES[animID-1].myAnimName,ANIM_RES[animID-1].myFadeLength);
		}
		
		myNextAnimDuration = ANIM_RES[animID-1].myNextAnimDuration;
		if(animID == ANIM_VAULT) {
			myGame.myUser.updateAchievement(Achievements.ACHIEVEMENT_TYPE_MOVE_LAZY,1);
		}else if(animID == ANIM_VAULT2) {
			myGame.myUser.updateAchievement(Achievements.ACHIEVEMENT_TYPE_MOVE_REVERSE,1);
		}else if(animID == ANIM_DIVE_ROLL) {
			myGame.myUser.updateAchievement(Achievements.ACHIEVEMENT_TYPE_MOVE_DIVE,1);
		}else if(animID == ANIM_TIC_TAC_LEFT || animID == ANIM_TIC_TAC_RIGHT) {
			myGame.myUser.updateAchievement(Achievements.ACHIEVEMENT_TYPE_MOVE_TICTAC,1);
		}else if(animID == ANIM_KICK_FLIP_LEFT || animID == ANIM_KICK_FLIP_RIGHT) {
			myGame.myUser.updateAchievement(Achievements.ACHIEVEMENT_TYPE_MOVE_KICKFLIP,1);
		}else if(animID == ANIM_WALL_RUN) {
			myGame.myUser.updateAchievement(Achievements.ACHIEVEMENT_TYPE_MOVE_WALL_RUN,1);
		}else if(animID == ANIM_JUMP_BOX) {
			myGame.myUser.updateAchievement(Achievements.ACHIEVEMENT_TYPE_MOVE_CAT_LEAP,1);
		}else if(animID == ANIM_CAT_LEAP_360) {
			myGame.myUser.updateAchievement(Achievements.ACHIEVEMENT_TYPE_MOVE_CAT_LEAP360,1);
		}else if(animID == ANIM_KICKFLIP_HANDSPRINT) {
			myGame.myUser.updateAchievement(Achievements.ACHIEVEMENT_TYPE_MOVE_KICKFLIP_HANDSPRING,1);
		}else if(animID == ANIM_HAND_FLIP) {
			myGame.myUser.updateAchievement(Achievements.ACHIEVEMENT_TYPE_MOVE_HANDSPRING_SOMERSAULT,1);
		}else if(animID == ANIM_CARTWHEEL_SOMERSAULT) {
			myGame.myUser.updateAchievement(Achievements.ACHIEVEMENT_TYPE_MOVE_CARTWHEEL_SOMERSAULT,1);
		}else if(animID == ANIM_AIR_WALK) {
			myGame.myUser.updateAchievement(Achievements.ACHIEVEMENT_TYPE_MOVE_AIR_WALK,1);
		}
		
		// The run loop sound starts only when entering the run family from outside it, so run to
		// run2 to sprint does not restart it. Leaving the family stops the loop only if the
		// current loop is the run sound.
		if(animID == ANIM_RUN || animID == ANIM_RUN2
			|| animID == ANIM_RUN3 || animID == ANIM_RUN4 || animID == ANIM_SPRINT) {
			if(oldAnimID != ANIM_RUN && oldAnimID != ANIM_RUN2
			&& oldAnimID != ANIM_RUN3 && oldAnimID != ANIM_RUN4 && oldAnimID != ANIM_SPRINT) {
				myGame.mySoundManager.playEffectLoopSound(SoundManager.TYPE_CHAR_RUN);
			}
		}else if(myGame.mySoundManager.myCurrLoopEffect == SoundManager.TYPE_CHAR_RUN) {
			myGame.mySoundManager.stopEffectLoopSound();
		}
		if(animID > 0 && ANIM_RES[animID-1].mySoundID > 0) {
			myGame.mySoundManager.playSound(ANIM_RES[animID-1].mySoundID);
		}
	}
	
	/// <summary>
	/// Searches direct children only and returns the first one whose name matches, or null if none
	/// does.
	/// </summary>
	public Transform getTransformByName(string name) {
		foreach (Transform child in transform) {
			if(child.gameObject.name == name) {
				return child;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Ignored while already airborne. It launches with JUMP_SPEED_Y upward and drifts to the
	/// positive side, which processFall and processJumpShifLine then integrate.
	/// </summary>
	public void jumpRight() {
		if(myInAirFlag == true) {
			return;
		}
		playAnim(ANIM_JUMP_RIGHT);
		myInAirFlag = true;
		myAirSpeedY = GlobalRes.JUMP_SPEED_Y;
		myAirSpeedLineOffset = GlobalRes.JUMP_SPEED_LINE_OFFSET;
	}
	
	/// <summary>
	/// Mirror of jumpRight, drifting to the negative side.
	/// </summary>
	public void jumpLeft() {
		if(myInAirFlag == true) {
			return;
		}
		playAnim(ANIM_JUMP_LEFT);
		myInAirFlag = true;
		myAirSpeedY = GlobalRes.JUMP_SPEED_Y;
		myAirSpeedLineOffset = - GlobalRes.JUMP_SPEED_LINE_OFFSET;
	}
	
	/// <summary>
	/// Acts only in play, unpaused, with the main game UI at stage 0. A press records the swipe
	/// start and may arm a tap. Holding inside the sprint rect sprints, while holding elsewhere
	/// stops sprinting and checks for a swipe every frame, so a swipe can fire before release.
	/// Release checks once more and stops sprinting. Tilt steering comes last.
	/// </summary>
	public void detect() {		
		if(myGame.myGameState != Game.STATE_PLAY) {
			return;
		}
		
		if(myGame.myPauseFlag) {
			return;
		}
		
		if(myGame.myUIInterface.myUIMainGame.myStage != 0) {
			return;
		}
			
		//line offset
		Vector3 acc = Input.acceleration;
		acc.Normalize();
		float accx = acc.x;
		
		// The sprint button rect is scaled with scaleByPhone, then its y is flipped from a
		// top-down layout into Input.mousePosition's bottom-up coordinates. For example, with a
		// height of 1000, y = 741, h = 110 and no offset, it becomes 1000 - 741 - 110 = 149.
		Rect spritInvalidRect = GlobalRes.scaleByPhone(new Rect(5,741,110,110));
		spritInvalidRect.y = Screen.height-(spritInvalidRect.y+GlobalRes.getOffsetYByScreenRatio())-spritInvalidRect.height;
		bool spritInvalidInput = spritInvalidRect.Contains(Input.mousePosition);
		
		//swipe gesture
		if(Input.GetMouseButtonDown(0)) {
			myStartTouch = true;
			myStartTouchPos = Input.mousePosition;
			myStartTouchTime = Time.time;
			if(hasAnimTriggerAction(ANIM_TRIGGER_TYPE_TAP)) {
				myPlayTriggerAnimFlag = true;
			}
			// The random run3 or run4 flourish plays only when no obstacle is armed and the press
			// is off the sprint button.
			if(myGame.myObstacleTrigger == null && spritInvalidInput == false) {
				if(myCurrAnimID == ANIM_RUN2 || myCurrAnimID == ANIM_RUN) {
					int randInt = GlobalRes.m_rand.Next();
					if(randInt%2 == 0) {
						playAnim(ANIM_RUN3);
					}else {
						playAnim(ANIM_RUN4);
					}
				}
			}
		}
		
		if(Input.GetMouseButton(0)) {
			if(spritInvalidRect.Contains(Input.mousePosition) == true) {
				if(myHitFlag == false && myGame.canSprint() == true && myInAirFlag == false) {
					if(myGame.isSprinting() == false && myCurrAnimID == ANIM_RUN) {
						playAnim(ANIM_SPRINT);
					}
					myGame.startSprint();
				}
			}else {
				myHitFlag = false;
				if(myGame.isSprinting() == true && myCurrAnimID == ANIM_SPRINT) {
					playAnim(ANIM_RUN);
				}
				myGame.stopSprint();
				checkAction();
			}
		}
		
		if(Input.GetMouseButtonUp(0)) {			
			checkAction();
			
			if(hasAnimTriggerAction(ANIM_TRIGGER_TYPE_TAP)) {
				myPlayTriggerAnimFlag = true;
			}
			
			myHitFlag = false;
			if(myGame.isSprinting() == true && myCurrAnimID == ANIM_SPRINT) {
				playAnim(ANIM_RUN);
			}
			myGame.stopSprint();
		}
		
		// Tilt past LINE_ACCELEROMETER_X_MIN maps linearly onto LINE_SPEED_MIN to LINE_SPEED_MAX
		// and is then scaled by the game speed ratio. A tilt halfway between the two accelerometer
		// bounds gives the midpoint speed, and a tilt beyond the max is not capped.
		if(Mathf.Abs(accx) > GlobalRes.LINE_ACCELEROMETER_X_MIN) {
			float lineSpeed = (Mathf.Abs(accx)-GlobalRes.LINE_ACCELEROMETER_X_MIN)*(GlobalRes.LINE_SPEED_MAX-GlobalRes.LINE_SPEED_MIN)/(GlobalRes.LINE_ACCELEROMETER_X_MAX-GlobalRes.LINE_ACCELEROMETER_X_MIN)+GlobalRes.LINE_SPEED_MIN;
			float speedRatio = myGame.myMoveSpeed / GlobalRes.FORWARD_SPEED;
			lineSpeed *= speedRatio;
			// Steering needs forward speed, no pending stunt, no push and ground contact.
			if(mySpeed > 0 && myPlayTriggerAnimFlag == false
				&& myForceLineShift == false && myInAirFlag == false) {
				if(accx < 0) {
					myCurrLineOffset = Mathf.Max(myCurrLineOffset-lineSpeed*Time.deltaTime,myCurrMinLineWidth);
				}else {
					myCurrLineOffset = Mathf.Min(myCurrLineOffset+lineSpeed*Time.deltaTime,myCurrMaxLineWidth);
				}
			}			
		}
	}
	
	/// <summary>
	/// A swipe counts only if it took under 0.8 s and covered more than 10 pixels, with no push,
	/// jump, pending stunt or freeze. The dominant axis sets the direction: dx = 30, dy = -5 gives
	/// a ratio of 6, a right swipe. Equal non-zero distances on both axes match neither branch. A
	/// swipe only arms the stunt when it matches the armed obstacle's trigger type.
	/// </summary>
	void checkAction() {
		float movetime = Time.time-myStartTouchTime;
		Vector2 myEndup = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
		float dist = (myEndup-myStartTouchPos).magnitude;
		float xdist = Mathf.Abs(Input.mousePosition.x-myStartTouchPos.x);
		float ydist = Mathf.Abs(Input.mousePosition.y-myStartTouchPos.y);
		if(movetime < 0.8f && dist > 10 && myForceLineShift == false
			&& myInAirFlag == false && myPlayTriggerAnimFlag == false
			&& myFreezeSpeedFlag == false) {
			if(ydist == 0 || (xdist/ydist) > 1) {
				if((Input.mousePosition.x-myStartTouchPos.x) > 0) {
					if(hasAnimTriggerAction(ANIM_TRIGGER_TYPE_MOVE_RIGHT)) {
						myPlayTriggerAnimFlag = true;
					}
				}else {
					if(hasAnimTriggerAction(ANIM_TRIGGER_TYPE_MOVE_LEFT)) {
						myPlayTriggerAnimFlag = true;
					}
				}
			}else if(xdist == 0 || (ydist/xdist) > 1) {
				if((Input.mousePosition.y-myStartTouchPos.y) > 0) {
					if(hasAnimTriggerAction(ANIM_TRIGGER_TYPE_MOVE_UP)) {
						myPlayTriggerAnimFlag = true;
					}
				}else {
					if(hasAnimTriggerAction(ANIM_TRIGGER_TYPE_MOVE_DOWN)) {
						myPlayTriggerAnimFlag = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// True only when an obstacle trigger is armed and its table trigger type equals the one given.
	/// </summary>
	bool hasAnimTriggerAction(int triggerType) {
		if(myGame.myObstacleTrigger != null &&
		ObstacleManager.OBSTACLE_RES[myGame.myObstacleTrigger.myID-1].myAnimTriggerID == triggerType) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Scales the current clip and its remaining timer by the game speed ratio. For example, at a
	/// ratio of 2 a 0.83 s vault plays at double speed and ends after 0.415 s.
	/// </summary>
	void updateAnimSpeed() {
		if(myCurrAnimID == 0) {
			return;
		}
		float speedRatio = myGame.myMoveSpeed / GlobalRes.FORWARD_SPEED;
		myAnim[ANIM_RES[myCurrAnimID-1].myAnimName].speed = speedRatio;
		myNextAnimDuration = myNextAnimDuration/speedRatio;
	}
	
	/// <summary>
	/// A collider may match several managers at once, and each match is handled in turn. Items are
	/// collected even after game over or day clear, while everything after that check is skipped in
	/// those states. A trigger zone arms its obstacle, a walk place starts its walker, and a force
	/// line narrows the lane.
	/// </summary>
	public void OnTriggerEnter(Collider c) {
		if(myGame.myItemManager == null) {
			return;
		}
		int itemIndex = myGame.myItemManager.findItemByCollider(c);
		int obstacleIndex = myGame.myObstacleManager.findItemByCollider(c);
		int triggerIndex = myGame.myObstacleManager.findTriggerByCollider(c);
		int animPlaceIndex = myGame.myObstacleManager.findAnimPlaceByCollider(c);
		int forceLineIndex = myGame.myObstacleManager.findForceLineByCollider(c);
		int walkPlaceIndex = myGame.myObstacleManager.findWalkPlaceByCollider(c);
		bool reboundFlag = false;
		if(c.gameObject.name.CompareTo("ReboundPlace") == 0) {
			reboundFlag = true;
		}
		if(itemIndex != -1) {
			Item item = myGame.myItemManager.myItemArray[itemIndex];
			myGame.useItem(item.myID);
			myGame.myItemManager.delItem(itemIndex);
		}
		if(myGame.myGameState == Game.STATE_GAMEOVER || myGame.myGameState == Game.STATE_DAY_CLEAR) {
			return;
		}
		// Arms only obstacles that have a stunt type, and only when no tap or swipe is already
		// pending, so an armed stunt is not replaced.
		if(triggerIndex != -1
		&& ObstacleManager.OBSTACLE_RES[myGame.myObstacleManager.myItemArray[triggerIndex].myID-1].myAnimTypeID > 0
		&& myPlayTriggerAnimFlag == false) { //possible trigger an animation
			myPlayTriggerAnimFlag = false;
			myGame.myObstacleTrigger = myGame.myObstacleManager.myItemArray[triggerIndex];
		}
		if(walkPlaceIndex != -1) {
			Item walkItem = myGame.myObstacleManager.myItemArray[walkPlaceIndex];
			walkItem.startWalk();
		}
		if(forceLineIndex != -1) {
			float obstacleSide = getObstacleSide(myGame.myObstacleManager.myItemArray[forceLineIndex]);
			// The sign of getObstacleSide picks which lane edge to pull in by myCollidedPara. With
			// a width of 4 and a para of 1.5, a positive side gives a range of -2 to 0.5.
			if(obstacleSide > 0) {
				myCurrMinLineWidth = -GlobalRes.LINE_WIDTH/2;
				myCurrMaxLineWidth = GlobalRes.LINE_WIDTH/2 - ObstacleManager.OBSTACLE_RES[myGame.myObstacleManager.myItemArray[forceLineIndex].myID-1].myCollidedPara;
			}else {
				myCurrMinLineWidth = -GlobalRes.LINE_WIDTH/2  + ObstacleManager.OBSTACLE_RES[myGame.myObstacleManager.myItemArray[forceLineIndex].myID-1].myCollidedPara;
				myCurrMaxLineWidth = GlobalRes.LINE_WIDTH/2;
			}
		}
		// Returns early after this block, so an obstacle collider in the same hit cannot also
		// count as a crash.
		if(animPlaceIndex != -1 && myGame.myObstacleTrigger != null
		&& myPlayTriggerAnimFlag == true) { //core contact, trigger action
			if(ObstacleManager.OBSTACLE_RES[myGame.myObstacleTrigger.myID-1].myAnimTypeID > 0
			&& myInAirFlag == false) {
				playAnimByType(ObstacleManager.OBSTACLE_RES[myGame.myObstacleTrigger.myID-1].myAnimTypeID);
				freezeSpeed();
				updateAnimSpeed();
				myGame.myObstacleTrigger.myCollided = true;
				// Slow motion lasts until processAnim's timer for the stunt ends and resets the
				// time scale to 1.
				myGame.setTimeScale(GlobalRes.SLOW_TIME_SCALE);
				myGame.myComboCount++;
				myGame.myUIInterface.myUIMainGame.showCombo(myGame.myComboCount,ObstacleManager.OBSTACLE_RES[myGame.myObstacleTrigger.myID-1].myJumpReward);
				// The achievement ID comes from the combo count capped at MAX_COMBO_COUNT, plus
				// 49: a combo of 1 gives ID 50 and a combo of 3 gives ID 52.
				myGame.myUser.updateAchievementByID(Mathf.Min(
					GlobalRes.MAX_COMBO_COUNT,myGame.myComboCount)+50-1				
				,1);
				if(ObstacleManager.OBSTACLE_RES[myGame.myObstacleTrigger.myID-1].myAchievementID > 0) {
					myGame.myUser.updateAchievementByID(ObstacleManager.OBSTACLE_RES[myGame.myObstacleTrigger.myID-1].myAchievementID,1);
				}
			}
			// The trigger is consumed even when no stunt played because the character was
			// airborne.
			myGame.myObstacleTrigger = null;
			myPlayTriggerAnimFlag = false;
			return;
		}
		if(obstacleIndex != -1) {
			// A rebound collider is not a crash while airborne, and a frozen stunt passes through
			// obstacles untouched.
			if(reboundFlag == false || myInAirFlag == false) {
				if(myFreezeSpeedFlag == false) {
					// With myEffectTypeID at 7, 9 or 10, or inside the invincible window, a hit
					// only halves the speed and costs no HP. Otherwise the hit stops the
					// character, starts the window, cancels air drift and applies damage.
					if(myGame.myEffectTypeID == 7
					|| myGame.myEffectTypeID == 9
					|| myGame.myEffectTypeID == 10
					|| myHitInvincibleTime > 0) {
						mySpeed/=2;
					}else {
						mySpeed = 0;
						myHitInvincibleTime = GlobalRes.HIT_INVINCIBLE_TIME;
						myAirSpeedLineOffset = 0;
						Item item = myGame.myObstacleManager.myItemArray[obstacleIndex];
						// When changeHP returns true the fall clip plays; otherwise the hit clip
						// plays and any sprint is cut off.
						if(myGame.changeHP(-myGame.myUser.getDamage(ObstacleManager.OBSTACLE_RES[item.myID-1].myDamage))) {
							playAnim(ANIM_FALL1);
						}else {
							playAnim(ANIM_HIT);
							if(myGame.isSprinting() == true) {
								myHitFlag = true;
								myGame.stopSprint();
							}
						}
					}
					// Any hit, even a softened one, drops the armed trigger and resets the combo.
					myGame.myObstacleTrigger = null;
					myGame.myComboCount = 0;
					myPlayTriggerAnimFlag = false;
					hitObstacleReaction(myGame.myObstacleManager.myItemArray[obstacleIndex]);
				}
			}
		}
		// Reverses the jump's sideways direction and relaunches with the second jump speeds. For
		// example, a right jump with positive drift rebounds with negative drift.
		if(reboundFlag == true && myInAirFlag == true) {
			if(myCurrAnimID == ANIM_JUMP_RIGHT || myCurrAnimID == ANIM_JUMP_LAND_RIGHT) {
				playAnim(ANIM_JUMP_REBOUND_RIGHT);
				myAirSpeedLineOffset = - GlobalRes.JUMP_SPEED2_LINE_OFFSET;
				myAirSpeedY = GlobalRes.JUMP_SPEED2_Y;
			}else if(myCurrAnimID == ANIM_JUMP_LEFT || myCurrAnimID == ANIM_JUMP_LAND_LEFT) {
				playAnim(ANIM_JUMP_REBOUND_LEFT);
				myAirSpeedLineOffset = GlobalRes.JUMP_SPEED2_LINE_OFFSET;
				myAirSpeedY = GlobalRes.JUMP_SPEED2_Y;
			}
		}
	}
	
	/// <summary>
	/// Leaving a trigger zone disarms it only if no tap or swipe matched in time. Leaving a force
	/// line restores the full lane. Leaving an UpperPlace drops the ground back to GROUND_Y and
	/// starts a fall if the character is above it.
	/// </summary>
	public void OnTriggerExit(Collider c) {
		int triggerIndex = myGame.myObstacleManager.findTriggerByCollider(c);
		int forceLineIndex = myGame.myObstacleManager.findForceLineByCollider(c);
		bool upperPlaceFlag = false;
		if(c.gameObject.name.CompareTo("UpperPlace") == 0) {
			upperPlaceFlag = true;
		}
		if(triggerIndex != -1) {
			Item obstacle = myGame.myObstacleManager.myItemArray[triggerIndex];
			if(obstacle == myGame.myObstacleTrigger && myPlayTriggerAnimFlag == false) {
				myGame.myObstacleTrigger = null;
				myPlayTriggerAnimFlag = false;
			}
		}
		if(forceLineIndex != -1) {
			myCurrMinLineWidth = -GlobalRes.LINE_WIDTH/2;
			myCurrMaxLineWidth = GlobalRes.LINE_WIDTH/2;
		}
		if(upperPlaceFlag == true) {
			myCurrGroundY = GlobalRes.GROUND_Y;
			if(transform.position.y > myCurrGroundY) {
				myInAirFlag = true;
			}
		}
	}
	
	/// <summary>
	/// Reacts by the obstacle's collided type. Kick gives it an impulse away from the character's
	/// right and upward, then fades it. Push shoves the character to the far side of the lane.
	/// Play-anim makes an NPC stop and fall.
	/// </summary>
	void hitObstacleReaction(Item obstacle) {
		if(ObstacleManager.OBSTACLE_RES[obstacle.myID-1].myCollidedType == ObstacleManager.COLLIDED_TYPE_KICK) {
			if(obstacle.myGameObject.rigidbody) {
				//kick
				float force = GlobalRes.HIT_FORCE;
				// The small x offset applies the impulse off the obstacle's centre.
				Vector3 center = new Vector3(0.1f,0,0);
				obstacle.myGameObject.rigidbody.isKinematic = false;
				obstacle.myGameObject.rigidbody.AddForceAtPosition(new Vector3(-transform.right.x*force,GlobalRes.HIT_FORCE_UP,-transform.right.z*force),obstacle.myGameObject.transform.position+center,ForceMode.Impulse);
				obstacle.startFade();
			}
		}else if(ObstacleManager.OBSTACLE_RES[obstacle.myID-1].myCollidedType == ObstacleManager.COLLIDED_TYPE_PUSH_CHAR) {
			//push main character
			float pushOffset = getObstacleCollidedPushOffset(obstacle);
			myForceLineShift = true;
			myForceTargetLineOffset = pushOffset;
			obstacle.setAlpha(0.5f,myGame);
		}else if(ObstacleManager.OBSTACLE_RES[obstacle.myID-1].myCollidedType == ObstacleManager.COLLIDED_TYPE_PLAY_ANIM) {
			obstacle.stopWalk();
			Animation anim = obstacle.getAnim();
			if(anim != null) {
				// NPCs facing a yaw strictly between 90 and 270 degrees fall forward, and the rest
				// fall backward.
				if(obstacle.myGameObject.transform.eulerAngles.y > 90 &&
					obstacle.myGameObject.transform.eulerAngles.y < 270) {
					anim.Play(ObstacleManager.NPC_ANIM_FALL_FORWARD);
				}else {
					anim.Play(ObstacleManager.NPC_ANIM_FALL_BACKWARD);
				}
			}
			if(obstacle.myID == 19 || obstacle.myID == 20) {
				myGame.mySoundManager.playSound(SoundManager.TYPE_CHAR_HIT_MALE);
			}else {
				myGame.mySoundManager.playSound(SoundManager.TYPE_CHAR_HIT_FEMALE);
			}
		}
	}
	
	/// <summary>
	/// The y of the cross product of the character's left-pointing axis and the offset to the
	/// obstacle tells which side the obstacle is on. The target is that lane edge pulled in by
	/// myCollidedPara: with a width of 4 and a para of 1 it is 1 or -1.
	/// </summary>
	float getObstacleCollidedPushOffset(Item obstacle) {
		Vector3 dir = -transform.right;
		Vector3 obstaclePos = obstacle.myGameObject.transform.position-myCurrPosInLine;
		if(Vector3.Cross(dir,obstaclePos).y > 0) {
			return GlobalRes.LINE_WIDTH/2 - ObstacleManager.OBSTACLE_RES[obstacle.myID-1].myCollidedPara;
		}else {
			return ObstacleManager.OBSTACLE_RES[obstacle.myID-1].myCollidedPara - GlobalRes.LINE_WIDTH/2;
		}
	}
	
	/// <summary>
	/// Same side test as getObstacleCollidedPushOffset, returned raw so only its sign is used.
	/// </summary>
	float getObstacleSide(Item obstacle) {
		Vector3 dir = -transform.right;
		Vector3 obstaclePos = obstacle.myGameObject.transform.position-myCurrPosInLine;
		return Vector3.Cross(dir,obstaclePos).y;
	}
	
	/// <summary>
	/// Stops the current clip by setting its speed to 0, provided the Animation exists and has a
	/// state for the clip's name.
	/// </summary>
	public void pause() {
		if(myAnim && myCurrAnimID != 0 && (TrackedReference)myAnim[ANIM_RES[myCurrAnimID-1].myAnimName] != null) {
			myAnim[ANIM_RES[myCurrAnimID-1].myAnimName].speed = 0;
		}
	}
	
	public void resume() {
		if(myAnim && myCurrAnimID != 0 && (TrackedReference)myAnim[ANIM_RES[myCurrAnimID-1].myAnimName] != null) {
			// A stunt plays at the speed updateAnimSpeed gave it, to match its shortened timer.
			myAnim[ANIM_RES[myCurrAnimID-1].myAnimName].speed = myFreezeSpeedFlag ? myGame.myMoveSpeed / GlobalRes.FORWARD_SPEED : 1;
		}
	}
	
	/// <summary>
	/// Counts parts before the current one as full WORLD_PART_DISTANCE each, plus the share of the
	/// current part, truncated to int. For example, part index 3 at 40% with a distance of 100
	/// gives 2 * 100 + 40 = 240.
	/// </summary>
	public int getTotalDistanceMoved() {
		if(myCurrWorldPart == null) {
			return 0;
		}
		return (int) ((myCurrWorldPart.myWorldPartIndex-1)*GlobalRes.WORLD_PART_DISTANCE
		+ myCurrWorldPartPercentage*GlobalRes.WORLD_PART_DISTANCE/100);
	}
}
