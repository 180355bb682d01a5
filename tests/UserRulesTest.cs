/*
 * Exercises User's rules for upgrades, unlocks, achievements, login streaks and derived stats
 * directly on a User component; only the login case starts the whole game. Each case uses a new
 * data folder, so the expected numbers follow from a new profile with empty PlayerPrefs.
 */
using System;
using UnityEngine;
using Xunit;

public class UserRulesTest
{
	/// <summary>
	/// A new profile's User, on a data folder of its own.
	/// </summary>
	static User newUser()
	{
		// Pointing the data path at an empty folder first gives the User a new profile rather than
		// one saved by another case.
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Session.newData());
		return new GameObject("User").AddComponent<User>();
	}

	[Fact]
	public void UpgradesChargeTheHeldLevelsPriceInOneCurrencyAndStopAtTheMaximum()
	{
		if (Session.isolate()) return;
		User user = newUser();
		user.myCoin = 1999;
		user.myGameNote = 3;
		// Level 0 of upgrade 0 costs 1000 coins, so 1999 pays once and leaves 999, too little for
		// a second coin purchase.
		Assert.True(user.canUpgrade(0, GlobalRes.USAGE_COIN));
		user.upgrade(0, GlobalRes.USAGE_COIN);
		Assert.Equal(999, user.myCoin);
		Assert.False(user.canUpgrade(0, GlobalRes.USAGE_COIN));
		Assert.True(user.canUpgrade(0, GlobalRes.USAGE_NOTE));
		user.upgrade(0, GlobalRes.USAGE_NOTE);
		// The notes price is paid from notes alone: 3 become 1, so that level cost 2 and the next
		// costs 3.
		Assert.Equal(1, user.myGameNote);
		Assert.Equal(3, user.getUpgradeNoteCost(0));
		// An untouched upgrade, index 1, still costs 1000 coins.
		Assert.Equal(1000, user.getUpgradeCoinCost(1));
		Assert.Equal(1, user.myAchievement[11]);

		user.myRecoveryLevel = GlobalRes.MAX_UPGRADE_LEVEL - 1;
		// From one below the maximum, upgrade 3 with currency 0 reaches it and sets achievement
		// 15; after that coins can't buy it however many there are.
		user.upgrade(3, 0);
		Assert.Equal(1, user.myAchievement[15]);
		user.myCoin = 100000;
		Assert.False(user.canUpgrade(3, GlobalRes.USAGE_COIN));
	}

	[Fact]
	public void CostumesAndMovesAreRefusedWhenOwnedFreeOrUnaffordable()
	{
		if (Session.isolate()) return;
		User user = newUser();
		user.myCoin = 10000;
		// Refused: the free costume 0, costume 1 of character 1, and paying in notes with none;
		// only character 0's costume 1 for coins passes.
		Assert.False(user.canUnlockCostumes(0, 0, GlobalRes.USAGE_COIN));
		Assert.False(user.canUnlockCostumes(1, 1, GlobalRes.USAGE_COIN));
		Assert.False(user.canUnlockCostumes(0, 1, GlobalRes.USAGE_NOTE));
		Assert.True(user.canUnlockCostumes(0, 1, GlobalRes.USAGE_COIN));
		// That costume takes exactly the 10000 coins held, and once owned it can't be bought
		// again.
		user.unlockCostumes(0, 1, GlobalRes.USAGE_COIN);
		Assert.Equal(0, user.myCoin);
		Assert.False(user.canUnlockCostumes(0, 1, GlobalRes.USAGE_COIN));
		Assert.True(user.isUnlockCostumes(0, 1));
		// Character 0 can't be bought; character 1 takes the 10 notes held.
		Assert.False(user.canUnlockChar(0, GlobalRes.USAGE_COIN));
		user.myGameNote = 10;
		user.unlockChar(1, GlobalRes.USAGE_NOTE);
		Assert.True(user.isUnlockChar(1));
		Assert.Equal(0, user.myGameNote);

		// Calling unlockCostumes for every remaining index, with coins already at zero, sets
		// achievement 19.
		for (int i = 2; i < User.COSTUMES_COUNT; i++)
		{
			user.unlockCostumes(0, i, GlobalRes.USAGE_COIN);
		}
		Assert.Equal(1, user.myAchievement[19]);

		user.myCoin = 4000;
		// 4000 coins don't buy move 2 but pay exactly for move 1, which enables VAULT2 while
		// DIVE_ROLL stays locked.
		Assert.False(user.canLearnAnim(2, GlobalRes.USAGE_COIN));
		user.learnAnim(1, GlobalRes.USAGE_COIN);
		Assert.Equal(0, user.myCoin);
		Assert.False(user.canLearnAnim(1, GlobalRes.USAGE_COIN));
		Assert.True(user.canUseAnim(MainChar.ANIM_VAULT2));
		Assert.False(user.canUseAnim(MainChar.ANIM_DIVE_ROLL));
		// Achievement 17 stays unset until the last move, UNLOCK_ANIM_COUNT, is learnt.
		for (int i = 2; i <= GlobalRes.UNLOCK_ANIM_COUNT; i++)
		{
			Assert.Equal(0, user.myAchievement[17]);
			user.learnAnim(i, 0);
		}
		Assert.Equal(1, user.myAchievement[17]);
	}

	[Fact]
	public void AchievementsAddOrOverwriteProgressCapAtTheTargetAndPayOnce()
	{
		if (Session.isolate()) return;
		User user = newUser();
		// Two sprint updates of 60: index 39 caps at its target of 100 and completes, while index
		// 40 keeps summing to 120; only the completed one is flagged new.
		user.updateAchievement(Achievements.ACHIEVEMENT_TYPE_SPRINT, 60);
		user.updateAchievement(Achievements.ACHIEVEMENT_TYPE_SPRINT, 60);
		Assert.Equal(100, user.myAchievementPara[39]);
		Assert.Equal(1, user.myAchievement[39]);
		Assert.Equal(120, user.myAchievementPara[40]);
		Assert.True(user.myNewAchievement[39]);
		Assert.False(user.myNewAchievement[40]);

		// Coin updates add for index 6, with 300 + 200 capped at 250, but overwrite index 7, which
		// keeps the last 200.
		user.updateAchievement(Achievements.ACHIEVEMENT_TYPE_COINS, 300);
		user.updateAchievement(Achievements.ACHIEVEMENT_TYPE_COINS, 200);
		Assert.Equal(250, user.myAchievementPara[6]);
		Assert.Equal(200, user.myAchievementPara[7]);

		// updateAchievementByID takes a 1-based id, so id 43 writes index 42, capped at 20 from
		// 25; three achievements are then flagged new until the reset.
		user.updateAchievementByID(43, 25);
		Assert.Equal(20, user.myAchievementPara[42]);
		Assert.Equal(3, user.getNewAchievementCount());
		user.resetNewAchievement();
		Assert.Equal(0, user.getNewAchievementCount());

		// Achievement 41 isn't complete and pays nothing; 43 pays only once however often it is
		// claimed, and together with 7 the claims bring 1500 coins and 1 note. Its claimed state 2
		// is saved under the 0-based key index 42.
		user.claimAchievementReward(41);
		Assert.Equal(0, user.myCoin);
		user.claimAchievementReward(43);
		user.claimAchievementReward(43);
		user.claimAchievementReward(7);
		Assert.Equal(1500, user.myCoin);
		Assert.Equal(1, user.myGameNote);
		Assert.Equal(2, PlayerPrefs.GetInt("KEY_ACHIEVEMENT42"));
	}

	[Fact]
	public void TheLoginStreakGrowsOnlyOnTheNextDayAndStartsAgainAfterAGap()
	{
		if (Session.isolate()) return;
		DateTime yesterday = DateTime.Now.AddDays(-1);
		// A saved last login of yesterday with a 4-day streak: starting the game must raise the
		// streak to 5, set achievement 62 and store today's day.
		Session.start(Session.savedProfile("KEY_LOGIN_YEAR", yesterday.Year, "KEY_LOGIN_MONTH", yesterday.Month, "KEY_LOGIN_DAY", yesterday.Day, "KEY_LOGIN_NUMBER_DAY", 4));
		User user = Session.game.myUser;
		Assert.Equal(5, PlayerPrefs.GetInt("KEY_LOGIN_NUMBER_DAY"));
		Assert.Equal(1, user.myAchievement[62]);
		Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("KEY_LOGIN_DAY"));
		user.checkLogin();
		// A second check on the same day leaves the streak at 5, shown in achievement parameter
		// 65.
		Assert.Equal(5, user.myAchievementPara[65]);

		DateTime earlier = DateTime.Now.AddDays(-2);
		user.myLoginYear = earlier.Year;
		user.myLoginMonth = earlier.Month;
		user.myLoginDay = earlier.Day;
		// A last login two days back resets the saved streak to 1.
		user.checkLogin();
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_LOGIN_NUMBER_DAY"));
	}

	[Fact]
	public void EnduranceLowersDamageAndRecoveryRaisesStaminaRecovery()
	{
		if (Session.isolate()) return;
		User user = newUser();
		// Endurance 5 cuts damage of 30 to 21, 30 percent less; recovery 5 raises stamina recovery
		// from 5 to 6.5, 30 percent more.
		Assert.Equal(30, user.getDamage(30));
		user.myEnduranceLevel = 5;
		Assert.Equal(21, user.getDamage(30));
		Assert.Equal(5f, user.getStaminaRecovery(GlobalRes.STAMINA_INC_SPEED));
		user.myRecoveryLevel = 5;
		Assert.Equal(6.5f, user.getStaminaRecovery(GlobalRes.STAMINA_INC_SPEED), 4);
		user.myHealthLevel = 2;
		user.myStaminaLevel = 3;
		// Health level 2 gives 140 and stamina level 3 gives 160, both matching 100 plus 20 a
		// level.
		Assert.Equal(140, user.getMaxHealth());
		Assert.Equal(160, user.getMaxStamina());
	}
}
