/*
 * Spawns vehicles on the chain of world parts the main character runs along and moves them each
 * frame. VehicleManager.process removes vehicles that are too far ahead of the character and
 * advances the others. Once the character is past a set share of its current world part, it places
 * one vehicle of a random type at that part's start if the part has none. Vehicles come from
 * per-type caches filled by initLevel. Each Vehicle accelerates toward its top speed, walks its
 * distance through WorldPart.getMovePos, and plays a sound the first time it crosses the
 * character's distance.
 */
using UnityEngine;

public class Vehicle : MyGameObject
{
    // Moving
    public Vector3 myCurrPosInLine = new Vector3(0, 0, 0);	// this position points to the center of the line (bone)
                                                            // because height of the bone itself is 0, this position equals box position
    public float myCurrLineOffset; // from myCurrPosInLine to average of the bounding box under the character (through the transform)
    public WorldPart myCurrWorldPart;
    /// <summary>
    /// Progress through the current world part as a percentage. With myWorldPartIndex it gives the
    /// total distance.
    /// </summary>
    public float myCurrWorldPartPercentage;

    public float mySpeed;
    public float myMaxSpeed;

    public bool myStopFlag;
    /// <summary>
    /// The clip is looped in startGame.
    /// </summary>
    public static string ANIM_MOVE = "Take 001";

    /// <summary>
    /// This is 1-based; moveDistance and VehicleManager index their per-type arrays with myID - 1.
    /// </summary>
    public int myID;

    /// <summary>
    /// Makes the passing sound play only once per spawned vehicle.
    /// </summary>
    public bool mySoundPlayedFlag;

    public override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Resets the vehicle to rest on the first world part. VehicleManager.process then overwrites
    /// the part and position after calling this.
    /// </summary>
    public virtual void startGame()
    {
        mySpeed = 0;
        myMaxSpeed = 20;
        myCurrPosInLine = new Vector3(0, 0, 0);
        mySoundPlayedFlag = false;

        myCurrWorldPart = (WorldPart)myGame.myWorldPartManager.myItemArray[0];
        myCurrWorldPartPercentage = 0;

        UnityEngine.Animation anim = getAnim();
        if (anim != null)
        {
            anim.Play(ANIM_MOVE);
            anim[ANIM_MOVE].wrapMode = WrapMode.Loop;
        }
    }

    public virtual void process()
    {
        if (myCurrWorldPart == null)
        {
            return;
        }

        // Speed and position freeze while paused or during the countdown.
        if (myGame.myPauseFlag)
        {
            return;
        }
        else if (myGame.myGameState == Game.STATE_COUNT_DOWN)
        {
            return;
        }
        processVelocity();

        // Taking the distance before and after the move lets the check below see whether the
        // vehicle crossed the main character's distance during this frame.
        int preMainCharDist = getTotalDistanceMoved();

        if (mySpeed > 0)
        {
            moveDistance(mySpeed * Time.deltaTime);
        }

        int postMainCharDist = getTotalDistanceMoved();

        // The crossing counts when the character's distance lies in [pre, post).
        if (myCurrWorldPartPercentage <= 100 && preMainCharDist <= myGame.myMainChar.getTotalDistanceMoved() && myGame.myMainChar.getTotalDistanceMoved() < postMainCharDist)
        {
            if (mySoundPlayedFlag == false)
            {
                myGame.mySoundManager.playSound(SoundManager.TYPE_VEHICLE);
            }
            mySoundPlayedFlag = true;
        }
    }


    public void moveDistance(float distance)
    {
        // Steps under 0.001 are skipped.
        if (distance < 0.001f)
        {
            return;
        }

        float rotation = 0;
        // getMovePos advances along the part, writes back position, rotation and percentage, and
        // returns any distance beyond the part's end.
        float extraDist = myCurrWorldPart.getMovePos(ref myCurrPosInLine, ref rotation, ref myCurrWorldPartPercentage, distance);

        // Leftover distance is carried into the next part once. If no next part exists, the
        // vehicle stays at the end of the current one.
        if (extraDist > 0)
        {
            WorldPart nextWorldPart = myGame.myWorldPartManager.findWorldPart(myCurrWorldPart.myWorldPartIndex + 1);
            if (nextWorldPart != null)
            {
                myCurrWorldPart = nextWorldPart;
                myCurrWorldPartPercentage = 0;

                myStopFlag = false;
                myCurrPosInLine = nextWorldPart.getStartPoint();
                extraDist = myCurrWorldPart.getMovePos(ref myCurrPosInLine, ref rotation, ref myCurrWorldPartPercentage, extraDist);
            }
        }

        // The yaw is the path rotation plus the type's model offset, and the pitch comes from
        // VEHICLE_ROTATION_X.
        transform.eulerAngles = new Vector3(VehicleManager.VEHICLE_ROTATION_X[myID - 1], rotation + VehicleManager.VEHICLE_ROTATION[myID - 1], 0);

        Vector3 normDir = transform.forward;
        // Models pitched 90 degrees on X use -right as the axis along which myCurrLineOffset
        // shifts them off the centre line.
        if (VehicleManager.VEHICLE_ROTATION_X[myID - 1] == 90)
            normDir = -transform.right;

        normDir.Normalize();

        transform.position = new Vector3(myCurrPosInLine.x + normDir.x * myCurrLineOffset, myCurrPosInLine.y, myCurrPosInLine.z + normDir.z * myCurrLineOffset);
        // The model is turned 180 degrees only after its position is set, so the flip does not
        // change the offset direction.
        transform.Rotate(new Vector3(0, 180, 0));

    }

    private void processVelocity()
    {
        if (myGame.myPauseFlag)
        {
            return;
        }

        // Speed moves toward myMaxSpeed from either side and is clamped so it never overshoots.
        if (mySpeed < myMaxSpeed)
        {
            mySpeed += GlobalRes.ACC_X * Time.deltaTime;
            if (mySpeed > myMaxSpeed)
                mySpeed = myMaxSpeed;
        }
        else if (mySpeed > myMaxSpeed)
        {
            mySpeed += GlobalRes.DEC_X * Time.deltaTime;
            if (mySpeed < myMaxSpeed)
                mySpeed = myMaxSpeed;
        }
    }

    public int getTotalDistanceMoved()
    {
        if (myCurrWorldPart == null)
            return 0;

        // Part 1 starts at 0. For example, part 3 at 50 percent with a part distance of 100 gives
        // 2*100 + 50 = 250.
        return (int)((myCurrWorldPart.myWorldPartIndex - 1) * GlobalRes.WORLD_PART_DISTANCE + ((myCurrWorldPartPercentage * GlobalRes.WORLD_PART_DISTANCE) / 100));
    }

    public UnityEngine.Animation getAnim()
    {
        return (UnityEngine.Animation)GetComponent("Animation");
    }
}

public class VehicleManager : ObjectBaseManager
{
    public override void Start()
    {
        base.Start();
    }

    public static int TYPE_BUS = 1;
    public static int TYPE_MINIBUS = 2;
    public static int TYPE_TAXI = 3;

    public static int TYPE_COUNT = 3;

    /// <summary>
    /// The per-type tables are indexed by type - 1.
    /// </summary>
    public static string[] VEHICLE_STRING = { "bus01", "minibusA", "taxiA" };
    public static int[] VEHICLE_ROTATION = { 90, 180, 180 };
    public static int[] VEHICLE_ROTATION_X = { 0, 90, 90 };
    public static float[] VEHICLE_OFFSET = { GlobalRes.VEHICLE_LINE_OFFSET, GlobalRes.VEHICLE_LINE_OFFSET2, GlobalRes.VEHICLE_LINE_OFFSET2 };

    public void initLevel()
    {
        for (int i = 1; i <= TYPE_COUNT; i++)
        {
            // Sets up one cache per vehicle type, loading type i's prefab into slot i - 1.
            initCachedItem(loadPrefab(i), i - 1, 2, i, 0);
        }
    }

    private GameObject loadPrefab(int type)
    {
        string resourceName = "Vehicle/" + VEHICLE_STRING[type - 1];
        return (GameObject)Resources.Load(resourceName);
    }

    public void clearAll()
    {
        for (int i = myItemCount - 1; i >= 0; i--)
        {
            delItem(i);
        }
    }

    public void process()
    {
        Item item;
        int currDist = myGame.myMainChar.getTotalDistanceMoved();
        for (int i = myItemCount - 1; i >= 0; i--)
        {
            item = myItemArray[i];
            Vehicle chara = (Vehicle)item.myComponent;

            // A vehicle more than one world part plus 20 ahead of the character is removed.
            // Vehicles behind it are kept.
            if (chara.getTotalDistanceMoved() - currDist > GlobalRes.WORLD_PART_DISTANCE + 20)
            {
                delItem(i);
            }
            else
            {
                chara.process();
            }
        }

        if (myGame.myMainChar.myCurrWorldPart == null)
            return;

        // Vehicles appear only after the character is past this percentage of its part. They start
        // at the part's start, behind the character.
        if (myGame.myMainChar.myCurrWorldPartPercentage < GlobalRes.VEHICLE_ADD_BEHIND_PERCENTAGE)
            return;

        // Generate the vehicle
        WorldPart wPart = myGame.myMainChar.myCurrWorldPart;
        // A world part holds at most one vehicle at a time.
        Item existingItem = findVehicle(wPart);
        if (existingItem != null)
            return;

        int newType = randomizeType();
        // An empty cache skips spawning for this frame.
        if (!hasCachedItem(newType))
        {
            return;
        }
        item = addVehicle(newType, wPart.getStartPoint(), 0, wPart.myWorldPartIndex);
        if (item != null)
        {
            Vehicle vehicle = (Vehicle)item.myComponent;
            // myGame must be set before startGame, which reads myGame.myWorldPartManager.
            vehicle.myGame = myGame;
            vehicle.myID = item.myID;
            vehicle.startGame();
            // startGame put the vehicle on the first world part, so its position and part are set
            // again here. The immediate process call places it before the next frame.
            vehicle.myCurrPosInLine = wPart.getStartPoint();
            vehicle.myCurrLineOffset = VEHICLE_OFFSET[vehicle.myID - 1];
            vehicle.myCurrWorldPart = wPart;
            vehicle.process();
        }
    }

    public int randomizeType()
    {
        // Returns 0..TYPE_COUNT-1, the same range as the cache slots set up in initLevel.
        return GlobalRes.m_rand.Next() % TYPE_COUNT;
    }

    public Item findVehicle(WorldPart wPart)
    {
        for (int i = 0; i < myItemCount; i++)
        {
            Item item = myItemArray[i];
            Vehicle chara = (Vehicle)item.myComponent;
            if (chara.myCurrWorldPart == wPart)
            {
                return item;
            }
        }
        return null;
    }


    /// <summary>
    /// Maps a prefab name to its 1-based type, or 0 when the name is unknown.
    /// </summary>
    public int typeToIndex(string type)
    {
        for (int i = 0; i < TYPE_COUNT; i++)
        {
            if (VEHICLE_STRING[i] == type)
                return i + 1;
        }

        return 0;
    }

    // Cached operations
    public Item addVehicle(int index, Vector3 pos, int rotation, int worldPartIndex)
    {
        // Returns null when the cache for this index is empty; otherwise the item is placed and
        // given its Vehicle component.
        Item item = getCachedItem(index);

        if (item != null)
        {
            putItemToArray(item);
            item.myGameObject.transform.eulerAngles = new Vector3(0, rotation, 0);
            item.myRotation = rotation;
            item.myGameObject.transform.position = pos;
            item.myWorldPartIndex = worldPartIndex;
            item.myComponent = (MyGameObject)item.myGameObject.GetComponent("Vehicle");
        }

        return item;
    } // addVehicle
}
