/*
 * Manages item objects. ITEM_RES describes each kind: type, prefab under Resources/Item, value
 * range, spawn weight, world-part tag, costs and achievement. initLevel fills per-kind pools
 * through the base manager, addItem takes a pooled Item and places it, and process deletes items
 * from passed world parts and spins the rest each frame. The lookup helpers map a world-part tag
 * or a type to an item ID or type.
 */
using UnityEngine;

public class ItemManager : ObjectBaseManager {
	public const int TYPE_COIN = 1;
	public const int TYPE_HEALTH = 2;
	public const int TYPE_STAMINA = 3;
	public const int TYPE_CONTINUE = 4;
	public const int TYPE_HEALTH_REGEN = 5;
	public const int TYPE_STAMINA_REGEN = 6;
	public const int TYPE_INVINCIBLE = 7;
	public const int TYPE_SUPER_SPEED = 8;
	public const int TYPE_SUPER_SPEED_INVINCIBLE = 9;
	public const int TYPE_RECOVER_HP_INVINCIBLE = 10;
	public const int TYPE_RECOVER_STAMINA_NOT_DROP = 11;
	

	public static int TYPE_COUNT = 11;
	public static int ITEM_INFO_COUNT = 12;
	public static int ITEM_COIN1 = 1;
	public static int ITEM_COIN2 = 2;
	public static int ITEM_COIN3 = 3;
	public static int ITEM_COIN4 = 4;
	public static int ITEM_MUFFIN = 5;
	public static int ITEM_MINERAL_WATER = 10;
	public static int ITEM_CONTINUE = 15;
	public static int ITEM_MEAT_PIE = 16;
	public static int ITEM_EXPRESSO = 17;
	public static int ITEM_ONIGIRI = 18;
	public static int ITEM_YAKITORI = 19;
	/// <summary>
	/// Indexed by ID - 1. myPara1..myPara2 is the value range and myFreq is the spawn weight within
	/// a type. IDs 8 and 9 have weight 0 and an empty world-part tag, so none of the lookups below
	/// return them.
	/// </summary>
	public static ITEM_INFO[] ITEM_RES = new ITEM_INFO[]{
		new ITEM_INFO( 1, 1, "Coin1", 1, 1, 50, "Coin1", 0, 0, 0 ),
		new ITEM_INFO( 2, 1, "Coin2", 2, 2, 30, "Coin2", 0, 0, 0 ),
		new ITEM_INFO( 3, 1, "Coin3", 5, 5, 15, "Coin3", 0, 0, 0 ),
		new ITEM_INFO( 4, 1, "Coin4", 10, 50, 5, "CoinBag", 0, 0, 39 ),
		new ITEM_INFO( 5, 2, "cc-item-hp01", 10, 10, 50, "HP", 1000, 0, 33 ),
		new ITEM_INFO( 6, 2, "cc-item-hp02", 25, 25, 40, "HP", 2000, 0, 34 ),
		new ITEM_INFO( 7, 2, "cc-item-hp03", 50, 50, 10, "HP", 5000, 0, 35 ),
		new ITEM_INFO( 8, 2, "Muffin", 75, 75, 0, "", 10000, 0, 0 ),
		new ITEM_INFO( 9, 2, "Muffin", 100, 100, 0, "", 0, 10, 0 ),
		new ITEM_INFO( 10, 3, "cc-item-sp01", 10, 10, 50, "SP", 1000, 0, 36 ),
		new ITEM_INFO( 11, 3, "cc-item-sp02", 25, 25, 40, "SP", 2000, 0, 37 ),
		new ITEM_INFO( 12, 3, "cc-item-sp03", 50, 50, 10, "SP", 5000, 0, 38 )
	};
	
	public class ITEM_INFO {
		public int myID;
		public int myTypeID;
		public string myPrefabString;
		public int myPara1;
		public int myPara2;
		public int myFreq;
		public string myWorldPartString;
		public int myCostCoin;
		public int myCostNote;
		public int myAchievementID;
		
		public ITEM_INFO( int id, int typeID, string prefab, int para1, int para2, int freq, string worldPartString, int costCoin, int costNote, int achievementID )
		{
			myID = id;
			myTypeID = typeID;
			myPrefabString = prefab;
			myPara1 = para1;
			myPara2 = para2;
			myFreq = freq;
			myWorldPartString = worldPartString;
			myCostCoin = costCoin;
			myCostNote = costNote;
			myAchievementID = achievementID;
		}
		
		/// <summary>
		/// The range is inclusive: Coin4 (10 to 50) returns 10 + Next() % 41, which covers 10
		/// through 50.
		/// </summary>
		public int randomizePara()
		{
			if( myPara1 == myPara2 )
				return myPara1;
			return myPara1 + ( GlobalRes.m_rand.Next() % ( myPara2 - myPara1 + 1 ) );
		}
	}
	
	// Use this for initialization
	public override void Start () {
		base.Start();
	}
	
	/// <summary>
	/// Preloads pools, passing ID - 1 as the second argument: 80, 50, 30 and 4 objects for the four
	/// coins, and 2 each for IDs 5 to 12.
	/// </summary>
	public void initLevel()
	{
		initCachedItem( loadPrefab( ITEM_COIN1 ), ITEM_COIN1 - 1, 80, ITEM_COIN1, 0 );
		initCachedItem( loadPrefab( ITEM_COIN2 ), ITEM_COIN2 - 1, 50, ITEM_COIN2, 0 );
		initCachedItem( loadPrefab( ITEM_COIN3 ), ITEM_COIN3 - 1, 30, ITEM_COIN3, 0 );
		initCachedItem( loadPrefab( ITEM_COIN4 ), ITEM_COIN4 - 1, 4, ITEM_COIN4, 0 );
		for( int i = ITEM_COIN4 + 1; i <= ITEM_INFO_COUNT; ++i )
		{
			initCachedItem( loadPrefab( i ), i - 1, 2, i, 0 );
		}
	}
	
	private GameObject loadPrefab( int itemID )
	{
		string path = "Item/" + ITEM_RES[itemID - 1].myPrefabString;
		return (GameObject)Resources.Load( path );
	}
	
	public void process()
	{
		processDelOldParts();
		
		processRotate();
	}
	
	public void processRotate()
	{
		for( int i = 0; i < myItemCount; ++i )
		{
			Item item = myItemArray[i];
			item.processRotate();
		}
	}
	
	/// <summary>
	/// Runs at most once every 0.15 s and removes at most one item per run because of the break, so
	/// a batch of stale items is cleared over several runs.
	/// </summary>
	public void processDelOldParts()
	{
		myLastDeleteTime -= Time.deltaTime;
		
		if( myLastDeleteTime > 0 )
			return ;
		
		myLastDeleteTime = 0.15f;
		
		
		for( int i = 0; i < myItemCount; ++i )
		{
			Item item = myItemArray[i];
			if( item.myWorldPartIndex < myGame.myWorldPartManager.myCurrentPartIndex )
			{
				// With current part 5, items of part 4 survive while the character is at most 10%
				// through part 5, and items of part 3 or earlier are removed at once.
				if( item.myWorldPartIndex == myGame.myWorldPartManager.myCurrentPartIndex - 1 && myGame.myMainChar.myCurrWorldPartPercentage <= GlobalRes.WORLD_PART_DEL_PERCENTAGE )
				{
					continue ;
				}
			
				delItem( i );
				Game.myStatusText = "Delet Item" + i.ToString();
				break;
			}
		}
	}
	
	/// <summary>
	/// Counts the entries carrying this tag, picks one of them evenly and returns its type. Empty
	/// tags never match, and 0 means no match. For example, "HP" matches IDs 5 to 7, all of type 2.
	/// </summary>
	public int worldPartToTypeID( string worldPartString )
	{
		int wpStringCount = 0;
		for( int i = 1; i <= ITEM_INFO_COUNT; ++i )
		{
			if( ITEM_RES[i-1].myWorldPartString == string.Empty )
				continue ;
			if( ITEM_RES[i-1].myWorldPartString == worldPartString )
				wpStringCount++;
		}
		if( wpStringCount == 0 )
			return 0;
		
		int count = GlobalRes.m_rand.Next() % wpStringCount;
		
		for( int i = 1; i <= ITEM_INFO_COUNT; ++i )
		{
			if( ITEM_RES[i-1].myWorldPartString == string.Empty )
				continue ;
			if( ITEM_RES[i-1].myWorldPartString == worldPartString )
			{
				if( count <= 0 )
				{
					return ITEM_RES[i-1].myTypeID;
				}
				
				count--;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Unlike worldPartToTypeID, this is not random: it returns the first matching ID, so "HP"
	/// always gives 5.
	/// </summary>
	public int worldPartToID( string worldPartString )
	{
		int wpStringCount = 0;
		for( int i = 1; i <= ITEM_INFO_COUNT; ++i )
		{
			if( ITEM_RES[i-1].myWorldPartString == string.Empty )
				continue ;
			if( ITEM_RES[i-1].myWorldPartString == worldPartString )
				return i;
		}

		return 0;
	}
	
	/// <summary>
	/// Weighted draw over the entries of this type. Type 1 weights 50, 30, 15 and 5 sum to 100; a
	/// draw of 85 goes to 35, then 5, then -10, and returns ID 3. Returns 0 when the type has no
	/// weight.
	/// </summary>
	public static int randomizeIDByType( int type )
	{
		int rr = 0;
		for( int i = 1; i <= ITEM_INFO_COUNT; ++i )
		{
			if( ITEM_RES[i-1].myTypeID == type )
				rr += ITEM_RES[i-1].myFreq;
		}
		
		if( rr == 0 )
			return 0;
		
		int ran = GlobalRes.m_rand.Next() % rr;
		
		for( int i = 1; i <= ITEM_INFO_COUNT; ++i )
		{
			if( ITEM_RES[i-1].myTypeID != type )
				continue ;
			
			ran -= ITEM_RES[i-1].myFreq;
			
			if( ran < 0 )
				return i;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Returns null when getCachedItem has nothing for this index. Otherwise the item is
	/// registered, stood at x 270 with rotation as its y angle, placed at pos, and tagged with its
	/// world part so processDelOldParts can remove it later.
	/// </summary>
	public Item addItem( int index, Vector3 pos, int rotation, int worldPartIndex )
	{ 
		Item item = getCachedItem( index );
		if( item != null )
		{
			putItemToArray( item );
		
			item.myGameObject.transform.eulerAngles = new Vector3( 270, rotation, 0 );
			item.myRotation = rotation;
			item.myGameObject.transform.position = pos;

			item.myWorldPartIndex = worldPartIndex;
		}
		else
		{
			return null;
		}
		
		return item;
	}
}
