using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the managers that place pooled copies of prefabs in the world. Each pool index holds
/// hidden copies made ahead of time; myItemArray lists the placed ones, in the order they were
/// placed, and delItem hands one back to its pool.
/// </summary>
public class ObjectBaseManager : MyGameObject
{
	public Item[] myItemArray = new Item[0];
	public int myItemCount;
	public float myLastDeleteTime;
	
	List<List<Item>> myCachedItem = new List<List<Item>>();
	
	public void initCachedItem(GameObject prefab, int index, int count, int id, int para1)
	{
		while (myCachedItem.Count <= index)
		{
			myCachedItem.Add(new List<Item>());
		}
		
		for (int i = 0; i < count; i++)
		{
			GameObject obj = (GameObject)Instantiate(prefab);
			obj.SetActive(false);
			
			Item item = createItem(obj, id, para1);
			item.myGame = myGame;
			item.myCachedIndex = index;
			myCachedItem[index].Add(item);
		}
		
		System.Array.Resize(ref myItemArray, myItemArray.Length + count);
	}
	
	public virtual Item createItem(GameObject obj, int id, int para1)
	{
		Item item = new Item();
		item.myGameObject = obj;
		item.myID = id;
		item.myPara1 = para1;
		return item;
	}
	
	public bool hasCachedItem(int index)
	{
		return index < myCachedItem.Count && myCachedItem[index].Count > 0;
	}
	
	/// <summary>
	/// Takes a copy out of pool index, or null when that pool is empty.
	/// </summary>
	public Item getCachedItem(int index)
	{
		if (!hasCachedItem(index))
		{
			return null;
		}
		
		List<Item> pool = myCachedItem[index];
		Item item = pool[pool.Count - 1];
		pool.RemoveAt(pool.Count - 1);
		return item;
	}
	
	public void putItemToArray(Item item)
	{
		item.myGameObject.SetActive(true);
		myItemArray[myItemCount] = item;
		myItemCount++;
	}
	
	/// <summary>
	/// Hides entry i and returns it to its pool; the entries after it move up one place, so the
	/// order of the rest is kept.
	/// </summary>
	public void delItem(int i)
	{
		Item item = myItemArray[i];
		item.myGameObject.SetActive(false);
		
		for (int j = i; j < myItemCount - 1; j++)
		{
			myItemArray[j] = myItemArray[j + 1];
		}
		myItemCount--;
		myItemArray[myItemCount] = null;
		
		myCachedItem[item.myCachedIndex].Add(item);
	}
	
	public void delAllItemByWorldPartIndex(int index)
	{
		for (int i = myItemCount - 1; i >= 0; i--)
		{
			if (myItemArray[i].myWorldPartIndex == index)
			{
				delItem(i);
			}
		}
	}
	
	public void clearAll()
	{
		for (int i = myItemCount - 1; i >= 0; i--)
		{
			delItem(i);
		}
	}
	
	/// <summary>
	/// The index of the placed item whose own object the collider is on, or -1.
	/// </summary>
	public int findItemByCollider(Collider c)
	{
		for (int i = 0; i < myItemCount; i++)
		{
			if (myItemArray[i].myGameObject == c.gameObject)
			{
				return i;
			}
		}
		return -1;
	}
}
