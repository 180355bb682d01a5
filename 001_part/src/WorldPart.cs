/*
 * Models one placed track segment and answers geometric questions about it by finding named direct
 * children of its scene object: start point, end point and turn center. The segment's type comes
 * from the shared part table at index myID - 1, and decides whether movement is a straight line or
 * a 90-degree arc. The manager positions the segment, calls addObstacleToPart and addItemToPart to
 * populate it from its children, and calls process each frame so obstacles still pending are added
 * one at a time.
 */
using System;
using UnityEngine;

public class WorldPart : Item
{
    /// <summary>
    /// Number of obstacle children already passed in incremental mode, which is also the position
    /// of the next one to add; -1 means nothing is pending. A fresh instance starts at 0, which
    /// process treats as pending.
    /// </summary>
    public int myCurrAddingObstacle;

    /// <summary>
    /// Seconds left before process adds the next pending obstacle; reset to 0.07 after each
    /// attempt.
    /// </summary>
    public float myLastAddObstacleTime;

    public WorldPart()
    {
    }

    /// <summary>
    /// Returns the world position of the direct child named "center", or the zero vector when there
    /// is no scene object or no such child. Deeper descendants are not searched, and the two
    /// getters below work the same way.
    /// </summary>
    public Vector3 getCenter()
    {
        if (this.myGameObject == null)
        {
            return new Vector3(0f, 0f, 0f);
        }
        foreach (Transform transform in this.myGameObject.transform)
        {
            if (transform.gameObject.name == "center")
            {
                return transform.position;
            }
        }
        return new Vector3(0f, 0f, 0f);
    }

    public Vector3 getEndPoint()
    {
        if (this.myGameObject == null)
        {
            return new Vector3(0f, 0f, 0f);
        }
        foreach (Transform transform in this.myGameObject.transform)
        {
            if (transform.gameObject.name == "endPoint")
            {
                return transform.position;
            }
        }
        return new Vector3(0f, 0f, 0f);
    }

    public Vector3 getStartPoint()
    {
        if (this.myGameObject == null)
        {
            return new Vector3(0f, 0f, 0f);
        }
        foreach (Transform transform in this.myGameObject.transform)
        {
            if (transform.gameObject.name == "startPoint")
            {
                return transform.position;
            }
        }
        return new Vector3(0f, 0f, 0f);
    }

    public Transform getStartPointTransform()
    {
        return this.getTransformByName("startPoint");
    }

    /// <summary>
    /// Returns the first direct child with this name, or null when the object or the child is
    /// missing.
    /// </summary>
    public Transform getTransformByName(string name)
    {
        if (this.myGameObject == null)
        {
            return null;
        }
        foreach (Transform transform in this.myGameObject.transform)
        {
            if (transform.gameObject.name == name)
            {
                return transform;
            }
        }
        return null;
    }

    /// <summary>
    /// Heading in degrees for the following segment: unchanged for type 1, minus 90 for type 2 (0
    /// becomes 270), and plus 90 for type 3 (300 becomes 30, but 270 gives 360 because only values
    /// above 360 wrap). Any other type gives 0.
    /// </summary>
    public int getNextRotation()
    {
        if (WorldPartManager.WORLD_PART_RES[this.myID - 1].myTypeID == 1)
        {
            return this.myRotation;
        }
        if (WorldPartManager.WORLD_PART_RES[this.myID - 1].myTypeID == 2)
        {
            int num = this.myRotation - 90;
            if (num < 0)
            {
                num += 360;
            }
            return num;
        }
        if (WorldPartManager.WORLD_PART_RES[this.myID - 1].myTypeID == 3)
        {
            int num2 = this.myRotation + 90;
            if (num2 > 360)
            {
                num2 -= 360;
            }
            return num2;
        }
        return 0;
    }

    /// <summary>
    /// Moves currPos by dist along this segment and updates rotation (heading in degrees, 0 along
    /// +z) and percentage (0 to 100). When the end is reached it returns the unused distance so the
    /// caller can carry it into the next segment; otherwise it returns 0. Types other than 1, 2 and
    /// 3 only set rotation.
    /// </summary>
    public float getMovePos(ref Vector3 currPos, ref float rotation, ref float percentage, float dist)
    {
        Vector3 endPoint = this.getEndPoint();
        Vector3 startPoint = this.getStartPoint();
        Vector3 vector = endPoint - currPos;
        float magnitude = vector.magnitude;
        float magnitude2 = (endPoint - startPoint).magnitude;
        rotation = Mathf.Atan2(vector.x, vector.z) * 180f / 3.14159274f;
        if (WorldPartManager.WORLD_PART_RES[this.myID - 1].myTypeID == 1)
        {
            // If less than one step is left, snap to the end and return the excess; with 0.4 left
            // and dist 1, it returns 0.6.
            if (magnitude < dist)
            {
                currPos = endPoint;
                percentage = 100f;
                return dist - magnitude;
            }
            vector.Normalize();
            currPos += vector * dist;
            // For example, being 2.5 units from the start of a 10-unit part gives 25.
            percentage = (currPos - startPoint).magnitude * 100f / magnitude2;
            return 0f;
        }
        else if (WorldPartManager.WORLD_PART_RES[this.myID - 1].myTypeID == 2 || WorldPartManager.WORLD_PART_RES[this.myID - 1].myTypeID == 3)
        {
            Vector3 center = this.getCenter();
            Vector3 vector2 = startPoint - center;
            float magnitude3 = vector2.magnitude;
            // num is the angle still to sweep, num2 is the angle that dist covers at this radius
            // (dist*360/(2*pi*r)), and magnitude becomes the arc length left. With r = 10 and
            // percentage 50, that is 45 degrees, about 7.85 units of arc, and dist 1 sweeps about
            // 5.73 degrees.
            float num = Mathf.Max(0f, 90f * (100f - percentage) / 100f);
            float num2 = dist * 360f / 2f / 3.14159274f / magnitude3;
            magnitude = 6.28318548f * magnitude3 * num / 360f;
            if (magnitude < dist)
            {
                currPos = endPoint;
                percentage = 100f;
                return dist - magnitude;
            }
            // Continuing the example, the swept angle becomes 50.73 degrees and percentage about
            // 56.4.
            float num3 = 90f * percentage / 100f + num2;
            percentage = num3 * 100f / 90f;
            // The part's rotation is applied with opposite signs for left and right turns, and the
            // z offset below is mirrored the same way, so the two types bend to opposite sides.
            if (WorldPartManager.WORLD_PART_RES[this.myID - 1].myTypeID == 2)
            {
                num3 -= (float)this.myRotation;
            }
            else if (WorldPartManager.WORLD_PART_RES[this.myID - 1].myTypeID == 3)
            {
                num3 += (float)this.myRotation;
            }
            float num4 = magnitude3 * Mathf.Cos(num3 * 3.14159274f / 180f);
            float num5 = magnitude3 * Mathf.Sin(num3 * 3.14159274f / 180f);
            Vector3 vector3 = currPos;
            currPos.x = center.x + num5;
            if (WorldPartManager.WORLD_PART_RES[this.myID - 1].myTypeID == 2)
            {
                currPos.z = center.z - num4;
            }
            else if (WorldPartManager.WORLD_PART_RES[this.myID - 1].myTypeID == 3)
            {
                currPos.z = center.z + num4;
            }
            // The heading is recomputed from the step actually taken, replacing the
            // aim-at-end-point value set above.
            rotation = Mathf.Atan2(currPos.x - vector3.x, currPos.z - vector3.z) * 180f / 3.14159274f;
        }
        return 0f;
    }

    /// <summary>
    /// Adds an obstacle for each direct child whose name maps to a nonzero obstacle ID, using the
    /// child's position and yaw and tagging it with this part's sequence index. -1 does nothing,
    /// and -2 adds all of them in one call. Any other value n skips the first n obstacle children,
    /// adds the next one, stores n+1 and returns. When no obstacle children are left, the counter
    /// becomes -1.
    /// </summary>
    public void addObstacleToPart(int partIndex)
    {
        if (this.myGameObject == null)
        {
            return;
        }
        if (partIndex == -1)
        {
            return;
        }
        int i = 0;
        foreach (Transform transform in this.myGameObject.transform)
        {
            int num = this.myGame.myObstacleManager.typeToID(transform.gameObject.name);
            if (num != 0)
            {
                if (partIndex == -2 || partIndex <= i)
                {
                    Item item = this.myGame.myObstacleManager.addObstacle(num - 1, transform.position, (int)transform.eulerAngles.y, this.myWorldPartIndex);
                    // In incremental mode a refused obstacle stops this call without advancing the
                    // counter, so it is tried again on the next tick; in bulk mode it is skipped.
                    if (item == null && partIndex != -2)
                    {
                        return;
                    }
                    if (item == null)
                    {
                        continue;
                    }
                    item.myHoldingObject = transform.gameObject;
                    this.myCurrAddingObstacle = i + 1;
                    Game.myStatusText = "Adding obstacle" + i.ToString();
                    if (partIndex != -2)
                    {
                        return;
                    }
                }
                else
                {
                    i++;
                }
            }
        }
        this.myCurrAddingObstacle = -1;
    }

    /// <summary>
    /// Spawns items at children the item manager recognises. Type 1 children name a fixed item ID,
    /// while other types draw a random ID of that type. An ID of 0 is skipped; otherwise addItem
    /// receives ID - 1 with the child's position and yaw.
    /// </summary>
    public void addItemToPart()
    {
        if (this.myGameObject == null)
        {
            return;
        }
        int num = 0;
        int num2 = 0;
        foreach (Transform transform in this.myGameObject.transform)
        {
            int num3 = this.myGame.myItemManager.worldPartToTypeID(transform.gameObject.name);
            if (num3 != 0)
            {
                if (num3 == 1)
                {
                    num = this.myGame.myItemManager.worldPartToID(transform.gameObject.name);
                    num2 = num;
                }
                else
                {
                    num2 = ItemManager.randomizeIDByType(num3);
                }
                if (num2 != 0)
                {
                    this.myGame.myItemManager.addItem(num2 - 1, transform.position, (int)transform.eulerAngles.y, this.myWorldPartIndex);
                }
            }
        }
    }

    /// <summary>
    /// While obstacles are pending, counts the timer down by the frame time and adds one each time
    /// it runs out. This spreads the adds over frames at roughly one per 0.07 seconds.
    /// </summary>
    public void process()
    {
        if (this.myCurrAddingObstacle != -1)
        {
            this.myLastAddObstacleTime -= Time.deltaTime;
            if (this.myLastAddObstacleTime <= 0f)
            {
                this.addObstacleToPart(this.myCurrAddingObstacle);
                this.myLastAddObstacleTime = 0.07f;
            }
        }
    }
}
