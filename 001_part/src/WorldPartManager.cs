/*
 * Builds the endless track. It keeps segments generated ahead of myCurrentPartIndex by drawing
 * day-weighted random rows from WORLD_PART_RES, placing each at the previous segment's end point
 * and heading, and deletes segments left behind. Segment objects are taken from a cache that
 * initLevel fills. Each segment gets a sequence index one above its predecessor, and the same
 * index tags its obstacles and items so they can be removed together.
 */
using UnityEngine;

public class WorldPartManager : ObjectBaseManager
{
    /// <summary>
    /// One row of the part table: its 1-based ID, its movement type (a TYPE_* value), its prefab
    /// name under Resources/WorldPart, and its selection weight.
    /// </summary>
    public class WORLD_PART_INFO
    {
        public int myID;

        public int myTypeID;

        public string myPrefab;

        public int myFreq;

        public WORLD_PART_INFO(int id, int typeID, string prefab, int freq)
        {
            this.myID = id;
            this.myTypeID = typeID;
            this.myPrefab = prefab;
            this.myFreq = freq;
        }
    }

    public const int TYPE_FORWARD = 1;

    public const int TYPE_TURN_LEFT = 2;

    public const int TYPE_TURN_RIGHT = 3;

    public const int TYPE_START = 4;

    public const string START_POINT = "startPoint";

    public const string END_POINT = "endPoint";

    public const string CENTER_POINT = "center";

    /// <summary>
    /// Sequence index of the current segment. Parts are generated up to WORLD_PART_INDEX_AHEAD
    /// beyond it and deleted below it.
    /// </summary>
    public int myCurrentPartIndex;

    public static int WORLD_PART_COUNT = 14;

    /// <summary>
    /// Static fields initialise in declaration order, so this reads 14, the ID of the Start row.
    /// </summary>
    public static int WORLD_PART_START = WorldPartManager.WORLD_PART_COUNT;

    /// <summary>
    /// Row k sits at index k-1, and every lookup reads it as WORLD_PART_RES[myID - 1].
    /// </summary>
    public static WorldPartManager.WORLD_PART_INFO[] WORLD_PART_RES = new WorldPartManager.WORLD_PART_INFO[]
    {
        new WorldPartManager.WORLD_PART_INFO(1, 1, "Cross", 100),
        new WorldPartManager.WORLD_PART_INFO(2, 2, "TurnLeft", 100),
        new WorldPartManager.WORLD_PART_INFO(3, 3, "TurnRight", 100),
        new WorldPartManager.WORLD_PART_INFO(4, 1, "Forward1", 100),
        new WorldPartManager.WORLD_PART_INFO(5, 1, "Forward2", 100),
        new WorldPartManager.WORLD_PART_INFO(6, 1, "Forward3", 100),
        new WorldPartManager.WORLD_PART_INFO(7, 1, "Forward1-02", 50),
        new WorldPartManager.WORLD_PART_INFO(8, 1, "Cross-02", 50),
        new WorldPartManager.WORLD_PART_INFO(9, 1, "Forward2-02", 50),
        new WorldPartManager.WORLD_PART_INFO(10, 1, "Forward3-02", 50),
        new WorldPartManager.WORLD_PART_INFO(11, 1, "Forward2-03", 10),
        new WorldPartManager.WORLD_PART_INFO(12, 1, "Forward3-03", 10),
        new WorldPartManager.WORLD_PART_INFO(13, 1, "Cross-03", 10),
        new WorldPartManager.WORLD_PART_INFO(14, 1, "Start", 0)
    };

    public override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Returns a 0-based row index drawn at random among rows of the given type, or among all rows
    /// for type 0. The last row (Start) is never scanned. Each row weighs its myFreq plus (myDay -
    /// 1) * LEVEL_INC_WORLD_PART_CHANCE. If the total weight is 0, or the walk finds nothing, the
    /// result is 0.
    /// </summary>
    public int typeToIndex(int type)
    {
        int num = 0;
        for (int i = 0; i < WorldPartManager.WORLD_PART_COUNT - 1; i++)
        {
            if (WorldPartManager.WORLD_PART_RES[i].myTypeID == type || type == 0)
            {
                num += WorldPartManager.WORLD_PART_RES[i].myFreq + (this.myGame.myDay - 1) * GlobalRes.LEVEL_INC_WORLD_PART_CHANCE;
            }
        }
        if (num == 0)
        {
            return 0;
        }
        // The roll is walked against the same weights until it goes negative. On day 1 with type 0
        // the total is 830, so a roll of 0-99 picks Cross, 100-199 picks TurnLeft, and 820-829
        // picks Cross-03.
        int num2 = GlobalRes.m_rand.Next() % num;
        for (int j = 0; j < WorldPartManager.WORLD_PART_COUNT - 1; j++)
        {
            if (WorldPartManager.WORLD_PART_RES[j].myTypeID == type || type == 0)
            {
                num2 -= WorldPartManager.WORLD_PART_RES[j].myFreq + (this.myGame.myDay - 1) * GlobalRes.LEVEL_INC_WORLD_PART_CHANCE;
                if (num2 < 0)
                {
                    return j;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Loads every row's prefab, Start included, and hands it to initCachedItem with row index i
    /// and ID i + 1.
    /// </summary>
    public void initLevel()
    {
        for (int i = 0; i < WorldPartManager.WORLD_PART_COUNT; i++)
        {
            this.initCachedItem(this.loadPrefab(i + 1), i, 2, i + 1, 0);
        }
    }

    public void startGame()
    {
        this.clearAll();
        this.myCurrentPartIndex = 0;
        // -2 makes every initial segment add all of its obstacles at once instead of one per tick.
        this.processAddNewParts(-2);
    }

    private GameObject loadPrefab(int type)
    {
        string path = "WorldPart/" + WorldPartManager.WORLD_PART_RES[type - 1].myPrefab;
        return (GameObject)Resources.Load(path);
    }

    /// <summary>
    /// Wraps the given object in a WorldPart that carries the ID and para1.
    /// </summary>
    public override Item createItem(GameObject obj, int id, int para1)
    {
        return new WorldPart
        {
            myGameObject = obj,
            myID = id,
            myPara1 = para1
        };
    }

    /// <summary>
    /// Extends the track, then trims it, then ticks each part's pending obstacles, walking the
    /// array from the end.
    /// </summary>
    public void process()
    {
        this.processAddNewParts(0);
        this.processDelOldParts();
        for (int i = this.myItemCount - 1; i >= 0; i--)
        {
            WorldPart worldPart = (WorldPart)this.myItemArray[i];
            worldPart.process();
        }
    }

    /// <summary>
    /// Adds up to 10 segments per call. partIndex is passed to addObstacleToPart, so 0 starts
    /// incremental obstacle adding and -2 adds everything immediately.
    /// </summary>
    public void processAddNewParts(int partIndex)
    {
        Vector3 zero = new Vector3(0f, 0f, 0f);
        int num = 180;
        for (int i = 0; i < 10; i++)
        {
            WorldPart lastWorldPart = this.getLastWorldPart();
            // Generation stops once the newest segment is WORLD_PART_INDEX_AHEAD past the current
            // one.
            if (lastWorldPart != null && lastWorldPart.myWorldPartIndex >= this.myCurrentPartIndex + GlobalRes.WORLD_PART_INDEX_AHEAD)
            {
                break;
            }
            int num2 = this.typeToIndex(0);
            if (lastWorldPart != null)
            {
                zero = lastWorldPart.getEndPoint();
                num = lastWorldPart.getNextRotation();
                // After a turn only a forward row is drawn, which can never equal the turn row, so
                // a turn is never followed directly by another turn. After a forward part, the
                // draw is redone up to 10 times to avoid repeating the same row, and the final
                // draw is used even if it matches.
                for (int j = 0; j < 10; j++)
                {
                    if (WorldPartManager.WORLD_PART_RES[lastWorldPart.myID - 1].myTypeID != 1)
                    {
                        num2 = this.typeToIndex(1);
                    }
                    if (num2 != lastWorldPart.myID - 1)
                    {
                        break;
                    }
                    num2 = this.typeToIndex(0);
                }
            }
            else
            {
                // With no segments yet, the Start row is placed at the origin facing 180 degrees.
                num2 = WorldPartManager.WORLD_PART_START - 1;
            }
            // A null result adds nothing, so the next pass draws again from the same last part.
            Item item = this.addWorldPart(num2, zero, num);
            if (item != null)
            {
                if (lastWorldPart != null)
                {
                    item.myWorldPartIndex = lastWorldPart.myWorldPartIndex + 1;
                }
                else
                {
                    item.myWorldPartIndex = 1;
                }
                WorldPart worldPart = (WorldPart)item;
                worldPart.addObstacleToPart(partIndex);
                worldPart.addItemToPart();
            }
        }
    }

    /// <summary>
    /// Deletes segments behind the current one. The segment just before it stays until the main
    /// character's progress through the current segment exceeds WORLD_PART_DEL_PERCENTAGE. Any
    /// obstacle trigger tagged with a deleted index is cleared.
    /// </summary>
    public void processDelOldParts()
    {
        for (int i = this.myItemCount - 1; i >= 0; i--)
        {
            Item item = this.myItemArray[i];
            if (item.myWorldPartIndex < this.myCurrentPartIndex)
            {
                if (item.myWorldPartIndex != this.myCurrentPartIndex - 1 || this.myGame.myMainChar.myCurrWorldPartPercentage > GlobalRes.WORLD_PART_DEL_PERCENTAGE)
                {
                    if (this.myGame.myObstacleTrigger != null && this.myGame.myObstacleTrigger.myWorldPartIndex == item.myWorldPartIndex)
                    {
                        this.myGame.myObstacleTrigger = null;
                    }
                    this.delItem(i);
                }
            }
        }
    }

    /// <summary>
    /// For each active segment, removes its obstacles and items by sequence index before deleting
    /// the segment itself.
    /// </summary>
    public void clearAll()
    {
        for (int i = this.myItemCount - 1; i >= 0; i--)
        {
            Item item = this.myItemArray[i];
            this.myGame.myObstacleManager.delAllItemByWorldPartIndex(item.myWorldPartIndex);
            this.myGame.myItemManager.delAllItemByWorldPartIndex(item.myWorldPartIndex);
            this.delItem(i);
        }
    }

    /// <summary>
    /// Takes a cached object for the 0-based row; if none is available it returns null. The yaw is
    /// set the same way for every type and recorded in myRotation.
    /// </summary>
    public Item addWorldPart(int worldPartIndex, Vector3 pos, int rotation)
    {
        Item cachedItem = this.getCachedItem(worldPartIndex);
        if (cachedItem != null)
        {
            WorldPart worldPart = (WorldPart)cachedItem;
            this.putItemToArray(cachedItem);
            if (WorldPartManager.WORLD_PART_RES[cachedItem.myID - 1].myTypeID == 2)
            {
                cachedItem.myGameObject.transform.eulerAngles = new Vector3(0f, (float)rotation, 0f);
            }
            else if (WorldPartManager.WORLD_PART_RES[cachedItem.myID - 1].myTypeID == 3)
            {
                cachedItem.myGameObject.transform.eulerAngles = new Vector3(0f, (float)rotation, 0f);
            }
            else
            {
                cachedItem.myGameObject.transform.eulerAngles = new Vector3(0f, (float)rotation, 0f);
            }
            cachedItem.myRotation = rotation;
            // The start point is read after rotating because its world position depends on the
            // rotation. The root is then shifted so that child lands on pos: if the start point is
            // 5 units behind the root, the root ends up 5 units ahead of pos.
            Transform startPointTransform = worldPart.getStartPointTransform();
            if (startPointTransform != null)
            {
                cachedItem.myGameObject.transform.position = pos - (startPointTransform.position - cachedItem.myGameObject.transform.position);
            }
            else
            {
                cachedItem.myGameObject.transform.position = pos;
            }
        }
        return cachedItem;
    }

    /// <summary>
    /// Linear search for the active segment with this sequence index; returns null if there is
    /// none.
    /// </summary>
    public WorldPart findWorldPart(int index)
    {
        for (int i = 0; i < this.myItemCount; i++)
        {
            WorldPart worldPart = (WorldPart)this.myItemArray[i];
            if (worldPart.myWorldPartIndex == index)
            {
                return worldPart;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the active segment with the highest sequence index, or null when there are no
    /// segments or every index is 0 or less.
    /// </summary>
    public WorldPart getLastWorldPart()
    {
        int num = 0;
        WorldPart result = null;
        for (int i = 0; i < this.myItemCount; i++)
        {
            WorldPart worldPart = (WorldPart)this.myItemArray[i];
            if (worldPart.myWorldPartIndex > num)
            {
                result = worldPart;
                num = worldPart.myWorldPartIndex;
            }
        }
        return result;
    }
}
