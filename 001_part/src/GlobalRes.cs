/*
 * Central tuning table read by the rest of the game: movement, camera, health and stamina, bus and
 * vehicle spacing, world-part sizes, shop prices and combo multipliers. It also holds one shared
 * random generator and two helpers that map a 640×960 design layout onto the real screen. Every
 * field is public static and not readonly, so a change made at runtime by any class is seen by all
 * readers.
 */
using System;
using UnityEngine;

public class GlobalRes {
	public static string ITUNES_URL = "https://itunes.apple.com/us/app/crazychase/id589324126?mt=8";
	public static Color GAME_AMBIENT = new Color(1f, 0.9607843f, 0.88235295f, 1f);
	/// <summary>
	/// Puts the intro character at y = 10000, the same height band as ROOM_POS and ROOM_CAMERA_POS,
	/// far above GROUND_Y.
	/// </summary>
	public static Vector3 INTRO_CHAR_POS = new Vector3(0f, 1e+004f, 0f);
	public static Vector3 INTRO_CHAR_ANGLE = new Vector3(0f, 180f, 0f);
	public static int WORLD_PART_INDEX_AHEAD = 2;
	/// <summary>
	/// ItemManager keeps items of the part just behind the current one until the main character is
	/// more than this percent of the way through the current part.
	/// </summary>
	public static int WORLD_PART_DEL_PERCENTAGE = 10;
	public static float LINE_WIDTH = 2.7f;
	public static float NPC_WALK_SPEED = 3f;
	public static float NPC_WALK_DISTANCE_MIN = 20f;
	public static float NPC_WALK_DISTANCE_MAX = 30f;
	public static float LINE_PUSH_SPEED_MAX = 12f;
	public static float LINE_SPEED_MAX = 6f;
	public static float LINE_SPEED_MIN = 0.5f;
	public static float LINE_ACCELEROMETER_X_MAX = 0.5f;
	public static float LINE_ACCELEROMETER_X_MIN = 0.05f;
	public static float FORWARD_SPEED = 8f;
	public static float FORWARD_SPEED_DAY_CONSTANT = 0.5f;
	public static float ACC_X = 10f;
	public static float DEC_X = -10f;
	public static float SPRINT_ACC_X = 20f;
	public static float SPRINT_SPEED_MODIFIER = 1.5f;
	public static float CAMERA_UP_SPEED = 5f;
	public static float CAMERA_BACKWARD_SPEED = 5f;
	public static float CAMERA_MAX_LINE_OFFSET = 1f;
	public static float JUMP_SPEED_Y = 8f;
	public static float JUMP_SPEED2_Y = 7f;
	public static float JUMP_SPEED_LINE_OFFSET = 4.68f;
	public static float JUMP_SPEED2_LINE_OFFSET = 2.68f;
	public static float GRAVITY = -25f;
	public static float GROUND_Y = 0f;
	public static float HIT_INVINCIBLE_TIME = 1f;
	public static float CAMERA_BACKWARD_DIST = 3.5f;
	public static float CAMERA_RIGHT_DIST = 0f;
	public static float CAMERA_UPWARD_DIST = 2.5f;
	public static float CAMERA_LOOK_FORWARD_DIST = 3f;
	public static float CAMERA_LOOK_RIGHT_DIST = 0f;
	public static float CAMERA_LOOK_UPWARD_DIST = 1f;
	public static int INIT_HEALTH = 100;
	public static int HEALTH_MAX_LEVEL = 5;
	public static int HEALTH_LEVEL_CONSTANT = 20;
	public static int INIT_STAMINA = 100;
	public static int STAMINA_MAX_LEVEL = 5;
	public static int STAMINA_LEVEL_CONSTANT = 20;
	public static int SPRINT_MIN_STAMINA = 10;
	public static int ENDURANCE_LEVEL_CONSTANT = 6;
	public static int RECOVERY_LEVEL_CONSTANT = 6;
	public static float STAMINA_DEC_SPEED = -20f;
	public static float STAMINA_INC_SPEED = 5f;
	public static float MAIN_BUS_LINE_OFFSET = 4.5f;
	public static float MAIN_BUS_AHEAD_DISTANCE = 60f;
	public static float MAIN_BUS_AHEAD_DISTANCE_MAX = 85f;
	public static float MAIN_BUS_AHEAD_DAY_CONSTANT = 1.5f;
	public static int MAIN_BUS_MIDDLE_STOP_COUNT = 3;
	public static float MAIN_BUS_MIDDLE_STOP_DURATION = 2f;
	public static float MAIN_BUS_FINAL_STOP_DURATION = 3f;
	public static float MAIN_BUS_STOP_PERCENTAGE = 50f;
	public static int[] MAIN_BUS_STOP_WORLD_PART_INDEX = new int[] {
		4,
		6,
		8,
		10
	};
	public static float MAIN_BUS_SPRINT_MODIFIER = 0.7f;
	public static float VEHICLE_ADD_BEHIND_PERCENTAGE = 30f;
	public static float VEHICLE_LINE_OFFSET = 9f;
	public static float VEHICLE_LINE_OFFSET2 = 8f;
	public static float MAIN_CHAR_START_DISTANCE = 10f;
	public static float FAIL_DISTANCE = 120f;
	public static float REACH_DISTANCE = 0f;
	public static int OBSTACLE_HP = 30;
	public static float OBSTACLE_FADE_DURATION = 1.5f;
	/// <summary>
	/// Negative, so Item.startFade begins its timer below zero: nothing visible happens for 0.8 s,
	/// then alpha falls from 1 to 0 over OBSTACLE_FADE_DURATION, so the whole fade takes 2.3 s.
	/// </summary>
	public static float OBSTACLE_FADE_DELAY = -0.8f;
	public static int LEVEL_ONE_DAY_WORLD_PART_COUNT = 10;
	public static float LEVEL_ONE_DAY_FINISH_PERCENTAGE = 50f;
	public static int LEVEL_ONE_DAY_DURATION = 100;
	public static int ONE_DAY_BONUS = 100;
	public static int LEVEL_INC_WORLD_PART_CHANCE = 5;
	public static int WORLD_PART_DISTANCE = 100;
	public static Vector3 ROOM_POS = new Vector3(1.5f, 10001.5f, -0.2500002f);
	public static Vector3 ROOM_CAMERA_POS = new Vector3(-2.500004f, 10002.25f, 2f);
	public static float HIT_FORCE = 7f;
	public static float HIT_FORCE_UP = 5f;
	public static float SLOW_TIME_SCALE = 1f;
	public static int BACKPACK_ITEM_COUNT = 3;
	public static float SUPER_SPEED_MODIFIER = 1.5f;
	public static float ITEM_ROTATE_SPEED = 1f;
	public static int USAGE_COIN = 1;
	public static int USAGE_NOTE = 2;
	public static int[] UNLOCK_CHAR_COIN = new int[]{ 0, 5000 };
	public static int[] UNLOCK_COSTUMES_COIN = new int[]{
		0,
		10000,
		10000,
		10000,
		10000,
		10000
	};
	
	public static int[] UNLOCK_CHAR_NOTE = new int[]{
		0,
		10
	};
	public static int[] UNLOCK_COSTUMES_NOTE = new int[]{
		0,
		10,
		10,
		10,
		10,
		10
	};
	public static int[] UPGRADE_CHAR_COIN = new int[]{
		1000,
		2000,
		3000,
		4000,
		5000
	};
	public static int[] UPGRADE_CHAR_NOTE = new int[]{
		1,
		2,
		3,
		4,
		5
	};
	public static int MAX_UPGRADE_LEVEL = 5;
	public static int UNLOCK_ANIM_COUNT = 8;
	/// <summary>
	/// 400 * 10 evaluates to 4000. The eight prices alternate 4000 and 10000 coins, the same count
	/// as UNLOCK_ANIM_COUNT and the same pattern as the 4/10 costs in UNLOCK_ANIM_NOTE.
	/// </summary>
	public static int[] UNLOCK_ANIM_COIN = new int[]{
		400 * 10,
		10000,
		400 * 10,
		10000,
		400 * 10,
		10000,
		400 * 10,
		10000
	};
	public static int[] UNLOCK_ANIM_NOTE = new int[]{
		4,
		10,
		4,
		10,
		4,
		10,
		4,
		10
	};
	public static int TIP_COUNT = 12;
	public static int ACHIEVEMENT_COUNT = 68;
	public static int CONTINUE_NOTE = 1;
	/// <summary>
	/// Shared by IntroChar, Item and ItemManager. Callers take Next() % n, which always lies in
	/// 0..n-1 because Next() never returns a negative value.
	/// </summary>
	public static System.Random m_rand = new System.Random ();
	public static int MAX_COMBO_COUNT = 11;
	/// <summary>
	/// Eleven entries, the same as MAX_COMBO_COUNT.
	/// </summary>
	public static float[] COMBO_BONUS = new float[]{
		1f,
		1.25f,
		1.5f,
		2f,
		2.5f,
		3f,
		3.5f,
		4f,
		4.5f,
		5f,
		8f
	};
	public static string GAME_CENTER_MAX_DAY = "crazychaseleaderboard0001";
	
	
	
	
	/// <summary>
	/// Initialised once when the class is first used, so it reflects Screen.height at that moment:
	/// a 960-pixel-high screen gives -90 and a 1920-pixel one gives -45.
	/// </summary>
	private static float andValue = -(960f / Screen.height * 90f);
	
	
	/// <summary>
	/// Scales a rect laid out for a 640-wide design by Screen.width / 640, applying the same factor
	/// to position and size so the rect keeps its shape. At 1280 wide, (10, 20, 100, 50) becomes
	/// (20, 40, 200, 100).
	/// </summary>
	public static Rect scaleByPhone(Rect inRect)
	{
		float scalingWidthFactor = (float)Screen.width / 640;
		float scalingHeightFactor = (float)Screen.height / 960;
		inRect.x *= scalingWidthFactor;
		inRect.y *= scalingWidthFactor;
		inRect.width *= scalingWidthFactor;
		inRect.height *= scalingWidthFactor;
		return inRect;
	}
	
	/// <summary>
	/// Returns how much taller the screen is than 960 once its width is scaled to 640. A 1080×1920
	/// screen gives 1137.78 - 960, truncated to 177; 640×960 gives 0; and wider screens give a
	/// negative value.
	/// </summary>
	public static int getOffsetYByScreenRatio()
	{
		int offset = 0;
		float sHeight = (float)Screen.height / Screen.width * 640;
		
		offset = (int)(sHeight -(float) 960);
		return offset;
	}
}
