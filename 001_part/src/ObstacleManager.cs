using UnityEngine;

/// <summary>
/// Places the street's obstacles at the world parts' obstacle markers, from pooled prefabs. Each
/// prefab's named child triggers tell the runner where the gesture hint starts (TRIGGER), where a
/// matched gesture starts the move (ANIM_PLACE), where the lane narrows beside a pusher
/// (FORCE_LINE) and where a pedestrian starts walking (WALK_PLACE).
/// </summary>
public class ObstacleManager : ObjectBaseManager
{
	public static int COLLIDED_TYPE_NONE = 0;
	public static int COLLIDED_TYPE_KICK = 1;
	public static int COLLIDED_TYPE_PUSH_CHAR = 2;
	public static int COLLIDED_TYPE_PLAY_ANIM = 3;
	
	public static string NPC_ANIM_IDLE1 = "idle01";
	public static string NPC_ANIM_IDLE2 = "idle02";
	public static string NPC_ANIM_WALK = "walk";
	public static string NPC_ANIM_FALL_FORWARD = "fall-forward";
	public static string NPC_ANIM_FALL_BACKWARD = "fall-backward";
	
	public static string TRIGGER = "Trigger";
	public static string ANIM_PLACE = "AnimPlace";
	public static string FORCE_LINE = "ForceLine";
	public static string WALK_PLACE = "WalkPlace";
	
	public static int OBSTACLE_CACHE_COUNT = 4;
	
	/// <summary>
	/// One kind of obstacle: the gesture it asks for, the move that clears it (0: none does), what
	/// a hit does (myCollidedPara is the lane inset a pusher leaves), its damage, the coins a move
	/// over it pays, and its achievement.
	/// </summary>
	public class OBSTACLE_INFO
	{
		public int myID;
		public string myPrefabString;
		public string myWorldPartString;
		public int myAnimTriggerID;
		public int myAnimTypeID;
		public int myCollidedType;
		public float myCollidedPara;
		public int myDamage;
		public int myJumpReward;
		public int myAchievementID;
		
		public OBSTACLE_INFO(int id, string prefab, string worldPartString, int animTriggerID, int animTypeID, int collidedType, float collidedPara, int damage, int jumpReward, int achievementID)
		{
			myID = id;
			myPrefabString = prefab;
			myWorldPartString = worldPartString;
			myAnimTriggerID = animTriggerID;
			myAnimTypeID = animTypeID;
			myCollidedType = collidedType;
			myCollidedPara = collidedPara;
			myDamage = damage;
			myJumpReward = jumpReward;
			myAchievementID = achievementID;
		}
	}
	
	/// <summary>
	/// Entry order must match myID, since lookups use myID - 1. Rows 17 to 20 are pedestrians, 19
	/// and 20 the men.
	/// </summary>
	public static OBSTACLE_INFO[] OBSTACLE_RES = new OBSTACLE_INFO[]{
		new OBSTACLE_INFO( 1, "rubbish-bin", "RubbishBin", MainChar.ANIM_TRIGGER_TYPE_TAP, MainChar.ANIM_TYPE_JUMP, COLLIDED_TYPE_KICK, 0, 10, 10, 49 ),
		new OBSTACLE_INFO( 2, "post-box", "PostBox", MainChar.ANIM_TRIGGER_TYPE_TAP, MainChar.ANIM_TYPE_JUMP, COLLIDED_TYPE_NONE, 0, 20, 15, 47 ),
		new OBSTACLE_INFO( 3, "vending-machine", "VendingMachine", MainChar.ANIM_TRIGGER_TYPE_MOVE_RIGHT, MainChar.ANIM_TYPE_TAC_TIC_RIGHT, COLLIDED_TYPE_PUSH_CHAR, 2, 15, 20, 46 ),
		new OBSTACLE_INFO( 4, "phone-booth", "PhoneBooth", MainChar.ANIM_TRIGGER_TYPE_MOVE_LEFT, MainChar.ANIM_TYPE_TAC_TIC_LEFT, COLLIDED_TYPE_PUSH_CHAR, 2, 15, 20, 45 ),
		new OBSTACLE_INFO( 5, "goods", "Goods", MainChar.ANIM_TRIGGER_TYPE_MOVE_UP, MainChar.ANIM_TYPE_JUMP_BOX, COLLIDED_TYPE_KICK, 0, 10, 25, 48 ),
		new OBSTACLE_INFO( 6, "taxi", "Taxi", MainChar.ANIM_TRIGGER_TYPE_MOVE_DOWN, MainChar.ANIM_TYPE_HAND_FLIP, COLLIDED_TYPE_NONE, 0, 25, 30, 43 ),
		new OBSTACLE_INFO( 7, "minibus", "Minibus", MainChar.ANIM_TRIGGER_TYPE_MOVE_DOWN, MainChar.ANIM_TYPE_HAND_FLIP, COLLIDED_TYPE_NONE, 0, 30, 40, 44 ),
		new OBSTACLE_INFO( 8, "boxes", "Boxes", MainChar.ANIM_TRIGGER_TYPE_MOVE_UP, MainChar.ANIM_TYPE_JUMP_BOX, COLLIDED_TYPE_KICK, 0, 10, 20, 0 ),
		new OBSTACLE_INFO( 9, "low-wall", "LowWall", MainChar.ANIM_TRIGGER_TYPE_MOVE_UP, MainChar.ANIM_TYPE_JUMP_UP, COLLIDED_TYPE_NONE, 0, 20, 15, 0 ),
		new OBSTACLE_INFO( 10, "bus-shelter", "BusShelter", MainChar.ANIM_TRIGGER_TYPE_TAP, MainChar.ANIM_TYPE_JUMP_BUS_SHELTER, COLLIDED_TYPE_PUSH_CHAR, 2, 20, 30, 0 ),
		new OBSTACLE_INFO( 11, "wall-left", "WallLeft", MainChar.ANIM_TRIGGER_TYPE_MOVE_LEFT, MainChar.ANIM_TYPE_TAC_TIC_LEFT, COLLIDED_TYPE_NONE, 0, 20, 20, 0 ),
		new OBSTACLE_INFO( 12, "wall-right", "WallRight", MainChar.ANIM_TRIGGER_TYPE_MOVE_RIGHT, MainChar.ANIM_TYPE_TAC_TIC_RIGHT, COLLIDED_TYPE_NONE, 0, 20, 20, 0 ),
		new OBSTACLE_INFO( 13, "barrier", "Barrier", MainChar.ANIM_TRIGGER_TYPE_TAP, MainChar.ANIM_TYPE_JUMP, COLLIDED_TYPE_NONE, 0, 15, 10, 0 ),
		new OBSTACLE_INFO( 14, "cone", "Cone", MainChar.ANIM_TRIGGER_TYPE_TAP, MainChar.ANIM_TYPE_JUMP, COLLIDED_TYPE_KICK, 0, 5, 5, 0 ),
		new OBSTACLE_INFO( 15, "bench", "Bench", MainChar.ANIM_TRIGGER_TYPE_TAP, MainChar.ANIM_TYPE_JUMP, COLLIDED_TYPE_NONE, 0, 15, 10, 0 ),
		new OBSTACLE_INFO( 16, "bicycle", "Bicycle", MainChar.ANIM_TRIGGER_TYPE_TAP, MainChar.ANIM_TYPE_JUMP, COLLIDED_TYPE_KICK, 0, 10, 10, 0 ),
		new OBSTACLE_INFO( 17, "woman01", "Woman1", 0, 0, COLLIDED_TYPE_PLAY_ANIM, 0, 5, 0, 0 ),
		new OBSTACLE_INFO( 18, "woman02", "Woman2", 0, 0, COLLIDED_TYPE_PLAY_ANIM, 0, 5, 0, 0 ),
		new OBSTACLE_INFO( 19, "man01", "Man1", 0, 0, COLLIDED_TYPE_PLAY_ANIM, 0, 5, 0, 0 ),
		new OBSTACLE_INFO( 20, "man02", "Man2", 0, 0, COLLIDED_TYPE_PLAY_ANIM, 0, 5, 0, 0 )
	};
	
	Shader myOpaqueShader;
	
	public void initLevel()
	{
		myOpaqueShader = Shader.Find("Diffuse");
		for (int i = 0; i < OBSTACLE_RES.Length; i++)
		{
			initCachedItem((GameObject)Resources.Load("Obstacle/" + OBSTACLE_RES[i].myPrefabString), i, OBSTACLE_CACHE_COUNT, i + 1, 0);
		}
	}
	
	/// <summary>
	/// The 1-based ID of the obstacle a world part marker names, or 0 for no obstacle.
	/// </summary>
	public int typeToID(string worldPartString)
	{
		for (int i = 0; i < OBSTACLE_RES.Length; i++)
		{
			if (OBSTACLE_RES[i].myWorldPartString == worldPartString)
			{
				return i + 1;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Places a copy from pool index, standing, opaque and neither walking nor hit, however it
	/// left; null when the pool is empty.
	/// </summary>
	public Item addObstacle(int index, Vector3 pos, int rotation, int worldPartIndex)
	{
		Item item = getCachedItem(index);
		if (item == null)
		{
			return null;
		}
		
		putItemToArray(item);
		item.myGameObject.transform.eulerAngles = new Vector3(0, rotation, 0);
		item.myRotation = rotation;
		item.myGameObject.transform.position = pos;
		item.myWorldPartIndex = worldPartIndex;
		
		item.myCollided = false;
		item.myWalkFlag = false;
		item.myFadeFlag = false;
		item.myFadeEndFlag = false;
		if (item.myGameObject.rigidbody)
		{
			item.myGameObject.rigidbody.isKinematic = true;
		}
		Renderer r = item.findRender();
		if (r)
		{
			r.material.color = new Color(r.material.color.r, r.material.color.g, r.material.color.b, 1);
			item.setShader(myOpaqueShader);
		}
		Animation anim = item.getAnim();
		if (anim != null)
		{
			anim.Play(NPC_ANIM_IDLE1);
		}
		return item;
	}
	
	public void process()
	{
		processDelOldParts();
		
		for (int i = 0; i < myItemCount; i++)
		{
			myItemArray[i].process(myGame);
		}
	}
	
	/// <summary>
	/// Every 0.15 s drops one obstacle of a part behind the runner; the part just behind keeps
	/// its obstacles until the runner is WORLD_PART_DEL_PERCENTAGE into the current one.
	/// </summary>
	void processDelOldParts()
	{
		myLastDeleteTime -= Time.deltaTime;
		if (myLastDeleteTime > 0)
		{
			return;
		}
		myLastDeleteTime = 0.15f;
		
		int current = myGame.myWorldPartManager.myCurrentPartIndex;
		bool keepLastPart = myGame.myMainChar.myCurrWorldPartPercentage <= GlobalRes.WORLD_PART_DEL_PERCENTAGE;
		for (int i = 0; i < myItemCount; i++)
		{
			int partIndex = myItemArray[i].myWorldPartIndex;
			if (partIndex < current - 1 || (partIndex == current - 1 && !keepLastPart))
			{
				delItem(i);
				break;
			}
		}
	}
	
	public void stopWalk()
	{
		for (int i = 0; i < myItemCount; i++)
		{
			myItemArray[i].stopWalk();
		}
	}
	
	public int findTriggerByCollider(Collider c)
	{
		return findChildByCollider(c, TRIGGER);
	}
	
	public int findAnimPlaceByCollider(Collider c)
	{
		return findChildByCollider(c, ANIM_PLACE);
	}
	
	public int findForceLineByCollider(Collider c)
	{
		return findChildByCollider(c, FORCE_LINE);
	}
	
	public int findWalkPlaceByCollider(Collider c)
	{
		return findChildByCollider(c, WALK_PLACE);
	}
	
	/// <summary>
	/// The index of the placed obstacle whose child of that name the collider is on, or -1.
	/// </summary>
	int findChildByCollider(Collider c, string childName)
	{
		if (c.gameObject.name != childName)
		{
			return -1;
		}
		for (int i = 0; i < myItemCount; i++)
		{
			if (myItemArray[i].myGameObject.transform == c.transform.parent)
			{
				return i;
			}
		}
		return -1;
	}
}
