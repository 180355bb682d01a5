/*
 * Keeps the player's saved profile and mirrors it to PlayerPrefs under fixed keys. The profile
 * holds coins and game notes, four stat upgrade levels, item counts, unlock flags for characters,
 * costumes and animations, the daily tip, the login streak and achievement progress. loadData
 * reads every key, runs checkLogin and generateNewTip, then writes everything back with saveData.
 * Buying works in pairs: a can... method checks the balance against a GlobalRes or ItemManager
 * price table, and the matching action deducts and sets the flag without checking again, so
 * callers must check first. Many actions feed updateAchievement, and only checkLogin, purchaseIAP
 * and claimAchievementReward save on their own.
 */
using UnityEngine;

public class User : MonoBehaviour
{
	public const int CHAR_COUNT = 2;

	/// <summary>
	/// CHAR_FEMALE keeps the default 0, so the two character indices are 0 and 1. Character 0
	/// always counts as unlocked.
	/// </summary>
	public int myUseChar = 1;
	public static int CHAR_MALE = 1;
	public static int CHAR_FEMALE;

	public const int COSTUMES_COUNT = 5;

	public int mySound = 1; // 0 = off, 1 = on

	// -- Save to PlayerPrefs --- //
	public int myCoin;
	public int myGameNote;
	/// <summary>
	/// canUpgrade caps each level at GlobalRes.MAX_UPGRADE_LEVEL. The current level indexes the
	/// upgrade price tables, so the price shown is the price of the next level.
	/// </summary>
	public int myHealthLevel; // 0 ~ 5
	public int myStaminaLevel;
	public int myEnduranceLevel;
	public int myRecoveryLevel;

	/// <summary>
	/// Item IDs are 1-based, so item N's count is stored at N - 1.
	/// </summary>
	public int[] myInventory = new int[ItemManager.ITEM_INFO_COUNT];

	public int myUseCostumes; // index ( array of CostumesInfo )
	public int[] myUnlockedChar = new int[CHAR_COUNT];		// Each element is 0 (locked) or 1 (unlocked)
	/// <summary>
	/// The array is flat, and the slot is charIndex * COSTUMES_COUNT + costumesIndex. For example,
	/// character 1 with costume 3 is slot 1*5+3 = 8. Costume 0 of every character is free and is
	/// never stored as locked.
	/// </summary>
	public int[] myUnlockedCostumes = new int[CHAR_COUNT * COSTUMES_COUNT];	// Each element is 0 (locked) or 1 (unlocked)
	/// <summary>
	/// learnAnim and canLearnAnim index this array with animID - 1. canUseAnim instead goes through
	/// MainChar.ANIM_RES[...].myUnlockedID - 1.
	/// </summary>
	public int[] myUnlockedAnim = new int[GlobalRes.UNLOCK_ANIM_COUNT];			// Each element is 0 (locked) or 1 (unlocked)

	public int myTipNo; // Random new tip every day for jojo to tell user
	public int myTipDay; // DayOfYear = 1..366
	public bool myNeedShowTip; // Set to true when new tip is generated

	// login days
	public int myLoginYear;
	public int myLoginMonth;
	public int myLoginDay;
	/// <summary>
	/// Counts consecutive login days. checkLogin passes it to the login achievement as an absolute
	/// value.
	/// </summary>
	private int myLoginNumberDay;	// This is an achievement

	/// <summary>
	/// Each entry is 0 while open, 1 when reached but not yet claimed, and 2 once the reward has
	/// been claimed.
	/// </summary>
	public int[] myAchievement = new int[GlobalRes.ACHIEVEMENT_COUNT];
	/// <summary>
	/// Holds progress toward each achievement's myTarget, clamped at the target once it is reached.
	/// </summary>
	public int[] myAchievementPara = new int[GlobalRes.ACHIEVEMENT_COUNT];
	/// <summary>
	/// Marks achievements reached during this run. It is never saved and is cleared on every load.
	/// </summary>
	public bool[] myNewAchievement = new bool[GlobalRes.ACHIEVEMENT_COUNT];


    void Awake()
    {
    }

	// Use this for initialization
	void Start ()
    {
	}
	
	public void loadData()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run loads every value as 0.
		myCoin = PlayerPrefs.GetInt("KEY_COIN");
		myGameNote = PlayerPrefs.GetInt("KEY_GAME_NOTE");
		myHealthLevel = PlayerPrefs.GetInt("KEY_HEALTH_LEVEL");
		myStaminaLevel = PlayerPrefs.GetInt("KEY_STAMINA_LEVEL");
		myEnduranceLevel = PlayerPrefs.GetInt("KEY_ENDURANCE_LEVEL");
		myRecoveryLevel = PlayerPrefs.GetInt("KEY_RECOVERY_LEVEL");
		myUseChar = PlayerPrefs.GetInt("KEY_USE_CHAR");
		myUseCostumes = PlayerPrefs.GetInt("KEY_USE_COSTUMES");

		myTipNo = PlayerPrefs.GetInt("KEY_TIP_NO");
		myTipDay = PlayerPrefs.GetInt("KEY_TIP_DAY");

		myLoginYear = PlayerPrefs.GetInt("KEY_LOGIN_YEAR");
		myLoginMonth = PlayerPrefs.GetInt("KEY_LOGIN_MONTH");
		myLoginDay = PlayerPrefs.GetInt("KEY_LOGIN_DAY");
		myLoginNumberDay = PlayerPrefs.GetInt("KEY_LOGIN_NUMBER_DAY");

		mySound = PlayerPrefs.GetInt("KEY_SOUND");
		// A stored 0 and a missing key both load as 1.
		if (mySound == 0)
		{
			mySound = 1;
		}

		for (int i = 0; i < ItemManager.ITEM_INFO_COUNT; i++)
		{
			myInventory[i] = PlayerPrefs.GetInt("KEY_INVENTORY" + i);
		}

		for (int i = 0; i < CHAR_COUNT; i++)
		{
			myUnlockedChar[i] = PlayerPrefs.GetInt("KEY_UNLOCKED_CHAR" + i);
		}

		for (int i = 0; i < CHAR_COUNT * COSTUMES_COUNT; i++)
		{
			myUnlockedCostumes[i] = PlayerPrefs.GetInt("KEY_UNLOCKED_COSTUMES" + i);
		}

		for (int i = 0; i < GlobalRes.ACHIEVEMENT_COUNT; i++)
		{
			myAchievement[i] = PlayerPrefs.GetInt("KEY_ACHIEVEMENT" + i);
            myAchievementPara[i] = PlayerPrefs.GetInt("KEY_ACHIEVEMENT_PARA" + i);
            // The "new" badges are not persisted, so they start cleared after each load.
            myNewAchievement[i] = false;
		}

		for (int i = 0; i < GlobalRes.UNLOCK_ANIM_COUNT; i++)
		{
			myUnlockedAnim[i] = PlayerPrefs.GetInt("KEY_ANIM" + i);
		}

		// checkLogin rewrites the login date and may save on its own. generateNewTip can change
		// the tip fields, and the final saveData persists both.
		checkLogin();
		generateNewTip();
		saveData();
	}

	public void saveData()
	{
		PlayerPrefs.SetInt("KEY_COIN", myCoin);
		PlayerPrefs.SetInt("KEY_GAME_NOTE", myGameNote);
		PlayerPrefs.SetInt("KEY_HEALTH_LEVEL", myHealthLevel);
		PlayerPrefs.SetInt("KEY_STAMINA_LEVEL", myStaminaLevel);
		PlayerPrefs.SetInt("KEY_ENDURANCE_LEVEL", myEnduranceLevel);
		PlayerPrefs.SetInt("KEY_RECOVERY_LEVEL", myRecoveryLevel);
		PlayerPrefs.SetInt("KEY_USE_CHAR", myUseChar);
		PlayerPrefs.SetInt("KEY_USE_COSTUMES", myUseCostumes);

		PlayerPrefs.SetInt("KEY_TIP_NO", myTipNo);
		PlayerPrefs.SetInt("KEY_TIP_DAY", myTipDay);

		PlayerPrefs.SetInt("KEY_LOGIN_YEAR", myLoginYear);
		PlayerPrefs.SetInt("KEY_LOGIN_MONTH", myLoginMonth);
		PlayerPrefs.SetInt("KEY_LOGIN_DAY", myLoginDay);
		PlayerPrefs.SetInt("KEY_LOGIN_NUMBER_DAY", myLoginNumberDay);

		PlayerPrefs.SetInt("KEY_SOUND", mySound);

		for (int i = 0; i < ItemManager.ITEM_INFO_COUNT; i++)
		{
			PlayerPrefs.SetInt("KEY_INVENTORY" + i, myInventory[i]);
		}

		for (int i = 0; i < CHAR_COUNT; i++)
		{
			PlayerPrefs.SetInt("KEY_UNLOCKED_CHAR" + i, myUnlockedChar[i]);
		}

		for (int i = 0; i < CHAR_COUNT * COSTUMES_COUNT; i++)
		{
			PlayerPrefs.SetInt("KEY_UNLOCKED_COSTUMES" + i, myUnlockedCostumes[i]);
		}

		for (int i = 0; i < GlobalRes.ACHIEVEMENT_COUNT; i++)
		{
			PlayerPrefs.SetInt("KEY_ACHIEVEMENT" + i, myAchievement[i]);
			PlayerPrefs.SetInt("KEY_ACHIEVEMENT_PARA" + i, myAchievementPara[i]);
		}

		for (int i = 0; i < GlobalRes.UNLOCK_ANIM_COUNT; i++)
		{
			PlayerPrefs.SetInt("KEY_ANIM" + i, myUnlockedAnim[i]);
		}
	}

	/// <summary>
	/// Compares the stored login date with today. If the next day matches today, the streak grows
	/// by one. If the stored date is today, nothing changes. Any other date resets the streak to 1.
	/// </summary>
	public void checkLogin()
	{
		// A year of 0 means no login was ever stored. Seeding a fixed past date gives the DateTime
		// constructor valid values and makes the streak start at 1.
		if (myLoginYear == 0)
		{
			myLoginYear = 2013;
			myLoginMonth = 1;
			myLoginDay = 1;
		}

		System.DateTime login = new System.DateTime(myLoginYear, myLoginMonth, myLoginDay);
		System.DateTime nextDayLogin = login.AddDays(1);
		System.DateTime curr = System.DateTime.Now;
		bool needSave = false;

		// AddDays rolls over month and year ends, so the last day of a month followed by the first
		// day of the next still counts as consecutive.
		if (nextDayLogin.Year == curr.Year &&
			nextDayLogin.Month == curr.Month &&
			nextDayLogin.Day == curr.Day)
		{
			myLoginNumberDay += 1;
			needSave = true;
		}
		else if (login.Year == curr.Year &&
				 login.Month == curr.Month &&
				 login.Day == curr.Day)
		{
			// the same day
		}
		else
		{
			// not in consecutive date, reset to 1
			myLoginNumberDay = 1;
			needSave = true;
		}

		myLoginYear = System.DateTime.Now.Year;
		myLoginMonth = System.DateTime.Now.Month;
		myLoginDay = System.DateTime.Now.Day;

		// The streak is sent on every call. updateAchievement assigns rather than adds for
		// TYPE_LOGIN, so a same-day call does not inflate it.
		updateAchievement(Achievements.ACHIEVEMENT_TYPE_LOGIN, myLoginNumberDay);
		
		if (needSave)
		{
			saveData();
		}
	}

	public void generateNewTip()
	{
		int day = System.DateTime.Now.DayOfYear;
		// myTipNo 0 means no tip has ever been chosen. A different day-of-year triggers a new
		// pick.
		if (myTipNo == 0 || myTipDay != day)
		{
			// Next() is non-negative, so the result lies in 1..TIP_COUNT and 0 stays reserved for
			// "none".
			myTipNo = (GlobalRes.m_rand.Next() % GlobalRes.TIP_COUNT) + 1;
			myTipDay = day;
			myNeedShowTip = true;
		}
	}

	public int getMaxHealth()
	{
		return GlobalRes.INIT_HEALTH + myHealthLevel * GlobalRes.HEALTH_LEVEL_CONSTANT;
	}

	public int getMaxStamina()
	{
		return GlobalRes.INIT_STAMINA + myStaminaLevel * GlobalRes.STAMINA_LEVEL_CONSTANT;
	}

	/// <summary>
	/// Each endurance level removes ENDURANCE_LEVEL_CONSTANT percent of the damage. Integer
	/// division truncates the result. For example, with a constant of 10, damage 30 at level 2
	/// gives 30*80/100 = 24.
	/// </summary>
	public int getDamage(int orgDamage)
	{
		return (orgDamage * (100 - (myEnduranceLevel * GlobalRes.ENDURANCE_LEVEL_CONSTANT)) / 100);
	}

	public float getStaminaRecovery(float staminaSpeed)
	{
		// Each recovery level adds RECOVERY_LEVEL_CONSTANT percent to the given speed. The cast
		// keeps the division in float.
		return (staminaSpeed * (float)(100 + (myRecoveryLevel * GlobalRes.RECOVERY_LEVEL_CONSTANT)) / 100.0f);
	}

	public int getUpgradeCoinCost(int index)
	{
		int currLevel = 0;
		// The index order is 0 health, 1 endurance, 2 stamina, 3 recovery, and every upgrade
		// method here uses the same order. Any other index falls back to level 0.
		switch (index)
		{
		case 0:	currLevel = myHealthLevel;		break;
		case 1:	currLevel = myEnduranceLevel;	break;
		case 2:	currLevel = myStaminaLevel;		break;
		case 3:	currLevel = myRecoveryLevel;	break;
		}
		return GlobalRes.UPGRADE_CHAR_COIN[currLevel];
	}

	public int getUpgradeNoteCost(int index)
	{
		int currLevel = 0;
		switch (index)
		{
		case 0:	currLevel = myHealthLevel;		break;
		case 1:	currLevel = myEnduranceLevel;	break;
		case 2:	currLevel = myStaminaLevel;		break;
		case 3:	currLevel = myRecoveryLevel;	break;
		}
		return GlobalRes.UPGRADE_CHAR_NOTE[currLevel];
	}

	public int getUpgradeCurrLevel(int index)
	{
		int currLevel = 0;
		switch (index)
		{
		case 0:	currLevel = myHealthLevel;		break;
		case 1:	currLevel = myEnduranceLevel;	break;
		case 2:	currLevel = myStaminaLevel;		break;
		case 3:	currLevel = myRecoveryLevel;	break;
		}
		return currLevel;
	}

	public bool canUpgrade(int index, int type)
	{
		int currLevel = 0;
		switch (index)
		{
		case 0:	currLevel = myHealthLevel;		break;
		case 1:	currLevel = myEnduranceLevel;	break;
		case 2:	currLevel = myStaminaLevel;		break;
		case 3:	currLevel = myRecoveryLevel;	break;
		}

		// The cap is checked before the price lookup, so a maxed stat is refused whatever the
		// balance.
		if (currLevel >= GlobalRes.MAX_UPGRADE_LEVEL)
		{
			return false;
		}
			
		// A type that is neither coin nor note skips the balance test, so only the level cap
		// applies.
		if (type == GlobalRes.USAGE_COIN)
		{
			if (myCoin < GlobalRes.UPGRADE_CHAR_COIN[currLevel])
			{
				return false;
			}
		}
		else if ( type == GlobalRes.USAGE_NOTE)
		{
			if (myGameNote < GlobalRes.UPGRADE_CHAR_NOTE[currLevel])
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Performs no checks; callers must pass canUpgrade first. currLevel keeps the level from
	/// before the increment, so the price charged is the one canUpgrade compared.
	/// </summary>
	public void upgrade(int index, int type)
	{
		int currLevel = 0;
		switch (index)
		{
		case 0:
			currLevel = myHealthLevel;
			myHealthLevel += 1;
			// Fires the max-level achievement when the new level reaches the cap.
			if (currLevel + 1 >= GlobalRes.MAX_UPGRADE_LEVEL)
			{
				updateAchievement(Achievements.ACHIEVEMENT_TYPE_COINS_MAX_HEALTH, 1);
			}
			break;
		case 1:
			currLevel = myEnduranceLevel;
			myEnduranceLevel += 1;
			if (currLevel + 1 >= GlobalRes.MAX_UPGRADE_LEVEL)
			{
				updateAchievement(Achievements.ACHIEVEMENT_TYPE_COINS_MAX_ENDURANCE, 1);
			}
			break;
		case 2:
			currLevel = myStaminaLevel;
			myStaminaLevel += 1;	
			if (currLevel + 1 >= GlobalRes.MAX_UPGRADE_LEVEL)
			{
				updateAchievement(Achievements.ACHIEVEMENT_TYPE_COINS_MAX_STAMINA, 1);
			}
			break;
		case 3:
			currLevel = myRecoveryLevel;
			myRecoveryLevel += 1;	
			if (currLevel + 1 >= GlobalRes.MAX_UPGRADE_LEVEL)
			{
				updateAchievement(Achievements.ACHIEVEMENT_TYPE_COINS_MAX_RECOVERY, 1);
			}
			break;
		}

		if (type == GlobalRes.USAGE_COIN)
		{
			changeCoin(-GlobalRes.UPGRADE_CHAR_COIN[currLevel]);
		}
		else if (type == GlobalRes.USAGE_NOTE)
		{
			changeGameNote(-GlobalRes.UPGRADE_CHAR_NOTE[currLevel]);
		}

		// FIRST_UPGRADE is cumulative, so each upgrade adds 1 to its progress.
		updateAchievement(Achievements.ACHIEVEMENT_TYPE_FIRST_UPGRADE, 1);
	}

	/// <summary>
	/// Applies no floor or ceiling. Callers deduct by passing negative amounts.
	/// </summary>
	public void changeCoin(int c)
	{
		myCoin += c;
	}

	public void changeGameNote(int note)
	{
		myGameNote += note;
	}

	public void useItem(int itemID)
	{
		// Using an item at count 0 does nothing, so counts never go negative.
		if (myInventory[itemID - 1] == 0)
		{
			return;
		}

		myInventory[itemID - 1] --;
	}

	/// <summary>
	/// An item can cost both coins and notes, and both balances must cover their part.
	/// </summary>
	public bool canBuyItem(int itemID)
	{
		ItemManager.ITEM_INFO item = ItemManager.ITEM_RES[itemID - 1];

		if (myCoin < item.myCostCoin)
		{
			return false;
		}
		
		if (myGameNote < item.myCostNote)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Deducts both prices without checking; canBuyItem must come first.
	/// </summary>
	public void buyItem(int itemID)
	{
		ItemManager.ITEM_INFO item = ItemManager.ITEM_RES[itemID - 1];

		changeCoin(-item.myCostCoin);
		changeGameNote(-item.myCostNote);
		myInventory[itemID - 1] ++;
	}

	public bool canUnlockChar(int charIndex, int type)
	{
		// Character 0 is always owned, so it can never be bought.
		if (charIndex == 0)
		{
			return false;
		}

		if (myUnlockedChar[charIndex] == 1)
		{
			return false;
		}
		
		if (type == GlobalRes.USAGE_COIN)
		{
			if (myCoin < GlobalRes.UNLOCK_CHAR_COIN[charIndex])
			{
				return false;
			}
		}
		else if ( type == GlobalRes.USAGE_NOTE)
		{
			if (myGameNote < GlobalRes.UNLOCK_CHAR_NOTE[charIndex])
			{
				return false;
			}
		}
		
		return true;
	}

	public bool isUnlockChar(int charIndex)
	{
		if (charIndex == 0)
		{
			return true;
		}

		if (myUnlockedChar[charIndex] == 1)
		{
			return true;
		}

		return false;
	}

	public void unlockChar(int charIndex, int type)
	{
		if (charIndex == 0)
		{
			return;
		}

		if (type == GlobalRes.USAGE_COIN)
		{
			changeCoin(-GlobalRes.UNLOCK_CHAR_COIN[charIndex]);
		}
		else
		{
			changeGameNote(-GlobalRes.UNLOCK_CHAR_NOTE[charIndex]);
		}

		myUnlockedChar[charIndex] = 1;
	}

	public bool canUnlockCostumes(int charIndex, int costumesIndex, int type)
	{
		if (costumesIndex == 0)
		{
			return false;
		}

		// Character 0 counts as unlocked even though its flag may be 0.
		if (myUnlockedChar[charIndex] == 0 && charIndex != 0)
		{
			return false;
		}

		if (myUnlockedCostumes[charIndex * COSTUMES_COUNT + costumesIndex] == 1)
		{
			return false;
		}
		
		if (type == GlobalRes.USAGE_COIN)
		{
			// The costume price tables are indexed by costume only, so a costume slot costs the
			// same for every character.
			if (myCoin < GlobalRes.UNLOCK_COSTUMES_COIN[costumesIndex])
			{
				return false;
			}
		}
		else if ( type == GlobalRes.USAGE_NOTE)
		{
			if (myGameNote < GlobalRes.UNLOCK_COSTUMES_NOTE[costumesIndex])
			{
				return false;
			}
		}
		
		return true;
	}

	public bool isUnlockCostumes(int charIndex, int costumesIndex)
	{
		if (costumesIndex == 0)
		{
			return true;
		}

		if (myUnlockedCostumes[charIndex * COSTUMES_COUNT + costumesIndex] == 1)
		{
			return true;
		}

		return false;
	}

	public void unlockCostumes(int charIndex, int costumesIndex, int type)
	{

		if (costumesIndex == 0)
		{
			return;
		}

		if (type == GlobalRes.USAGE_COIN)
		{
			changeCoin(-GlobalRes.UNLOCK_COSTUMES_COIN[costumesIndex]);
		}
		else
		{
			changeGameNote(-GlobalRes.UNLOCK_COSTUMES_NOTE[costumesIndex]);
		}

		myUnlockedCostumes[charIndex * COSTUMES_COUNT + costumesIndex] = 1;

		updateAchievement(Achievements.ACHIEVEMENT_TYPE_FIRST_COSTUME, 1);

		bool needUpdate = true;
		// The loop starts at 1 because costume 0 is always free. It fires ALL_COSTUMES when every
		// paid costume of this character is owned.
		for (int i = 1; i < COSTUMES_COUNT; i++)
		{
			if (myUnlockedCostumes[charIndex * COSTUMES_COUNT + i] == 0)
			{
				needUpdate = false;
			}
		}
		if (needUpdate)
		{
			updateAchievement(Achievements.ACHIEVEMENT_TYPE_ALL_COSTUMES, 1);
		}
	}

	public bool canUseAnim(int animID)
	{
		// Animations that need no unlock are always usable. Otherwise the unlock flag is found
		// through the animation's myUnlockedID, not its own ID.
		if (!MainChar.ANIM_RES[animID - 1].myNeedUnlocked)
		{
			return true;
		}

		if (myUnlockedAnim[MainChar.ANIM_RES[animID - 1].myUnlockedID - 1] == 1)
		{
			return true;
		}

		return false;
	}

	public bool canLearnAnim(int animID, int type)
	{
		if (myUnlockedAnim[animID - 1] == 1)
		{
			return false;
		}

		if (type == GlobalRes.USAGE_COIN)
		{
			if (myCoin < GlobalRes.UNLOCK_ANIM_COIN[animID - 1])
			{
				return false;
			}
		}
		else if ( type == GlobalRes.USAGE_NOTE)
		{
			if (myGameNote < GlobalRes.UNLOCK_ANIM_NOTE[animID - 1])
			{
				return false;
			}
		}

		return true;
	}

	public void learnAnim(int animID, int type)
	{
		if (type == GlobalRes.USAGE_COIN)
		{
			changeCoin(-GlobalRes.UNLOCK_ANIM_COIN[animID - 1]);
		}
		else if (type == GlobalRes.USAGE_NOTE)
		{
			changeGameNote(-GlobalRes.UNLOCK_ANIM_NOTE[animID - 1]);
		}

		myUnlockedAnim[animID - 1] = 1;

		updateAchievement(Achievements.ACHIEVEMENT_TYPE_FIRST_MOVE, 1);

		bool needUpdate = true;
		// ALL_MOVES needs every entry of myUnlockedAnim set, not just those of one character.
		for (int i = 0; i < GlobalRes.UNLOCK_ANIM_COUNT; i++)
		{
			if (myUnlockedAnim[i] == 0)
			{
				needUpdate = false;
			}
		}
		if (needUpdate)
		{
			updateAchievement(Achievements.ACHIEVEMENT_TYPE_ALL_MOVES, 1);
		}
	}

	public void purchaseIAP(string itemName)	// IAP = In-app purchase
	{
		// Each product whose name matches adds its myProductPara notes and saves at once. An
		// unknown name changes nothing.
		for (int i = 0; i < InGamePurchase.PRODUCT_COUNT; i++)
		{
			if (itemName.CompareTo(InGamePurchase.myProductList[i]) == 0)
			{
				changeGameNote(InGamePurchase.myProductPara[i]);
				saveData();
			}
		}
	}

	/// <summary>
	/// Advances every still-open achievement of the given type. COINS and LOGIN take para as the
	/// current total, and all other types add it as an increment. For example, with target 7 a
	/// LOGIN streak of 7 sets progress to 7 and marks the achievement reached.
	/// </summary>
	public void updateAchievement(int type, int para)
	{
		for (int i = 0; i < GlobalRes.ACHIEVEMENT_COUNT; i++)
		{
			if (myAchievement[i] != 0)	// achieved
			{
				continue;
			}

			if (Achievements.ACHIEVEMENT_RES[i].myType != type)
			{
				continue;
			}

			if (type == Achievements.ACHIEVEMENT_TYPE_COINS ||
			    type == Achievements.ACHIEVEMENT_TYPE_LOGIN)	// para is already the values
			{
				myAchievementPara[i] = para;
			}
			else
			{
				myAchievementPara[i] += para;
			}

			// Reaching the target clamps progress, moves the state to 1, and raises the "new"
			// badge.
			if (myAchievementPara[i] >= Achievements.ACHIEVEMENT_RES[i].myTarget)
			{
				myAchievementPara[i] = Achievements.ACHIEVEMENT_RES[i].myTarget;
				myAchievement[i] = 1;	// achieved
				myNewAchievement[i] = true;
			}
		}
	}

	/// <summary>
	/// achievementID is 1-based. Progress is always added here, whatever the achievement's type.
	/// </summary>
	public void updateAchievementByID(int achievementID, int para)
	{
		if (myAchievement[achievementID-1] != 0)	// achieved
		{
			return;
		}
		
		myAchievementPara[achievementID - 1] += para;
		
		if (myAchievementPara[achievementID - 1] >= Achievements.ACHIEVEMENT_RES[achievementID-1].myTarget)
		{
			myAchievementPara[achievementID - 1] = Achievements.ACHIEVEMENT_RES[achievementID-1].myTarget;
			myAchievement[achievementID - 1] = 1;	// achieved
			myNewAchievement[achievementID - 1] = true;
		}
	}

	public void resetNewAchievement()
	{
		for (int i = 0; i < GlobalRes.ACHIEVEMENT_COUNT; i++)
		{
			myNewAchievement[i] = false;
		}
	}

	public int getNewAchievementCount()
	{
		int count = 0;

		for (int i = 0; i < GlobalRes.ACHIEVEMENT_COUNT; i++)
		{
			if (myNewAchievement[i])
			{
				count++;
			}
		}

		return count;
	}

	public void claimAchievementReward(int achievementID)
	{
		// Only state 1 pays out. Setting the state to 2 afterwards stops the reward from being
		// claimed twice.
		if (myAchievement[achievementID-1] != 1)
		{
			return;
		}

        changeCoin(Achievements.ACHIEVEMENT_RES[achievementID - 1].myRewardCoin);
		changeGameNote(Achievements.ACHIEVEMENT_RES[achievementID - 1].myRewardNote);

        myAchievement[achievementID - 1] = 2;

		saveData();
	}

	public string getCharString()
	{
		// Builds a resource path from the character and costume. For example, character 1 with
		// costume 2 gives "GameObject/MainChar1_2".
		return "GameObject/MainChar" + myUseChar + "_" + myUseCostumes;
	}

	public string getIntroCharString()
	{
		return "GameObject/IntroChar" + myUseChar + "_" + myUseCostumes;
	}
}
