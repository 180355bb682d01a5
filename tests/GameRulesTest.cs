/*
 * Tests in-play rules on a game from Session.playing: health and stamina clamps, item effects,
 * regeneration, timed speed effects, sprint distance, backpack checks, bus pacing and falling
 * behind the bus.
 */
using UnityEngine;
using Xunit;

public class GameRulesTest
{
	[Fact]
	public void HealthAndStaminaAreClampedAndEachItemTypeTakesEffect()
	{
		if (Session.isolate()) return;
		Game game = Session.playing();
		// Health is already 100, so +50 is clamped and changeHP gives false. It gives true when
		// the change ends the day, as at the end of this test.
		Assert.False(game.changeHP(50));
		Assert.Equal(100, game.myHP);
		game.startSprint();
		game.changeStamina(-500);
		Assert.Equal(0, game.myStamina);
		Assert.False(game.isSprinting());
		game.changeStamina(500);
		Assert.Equal(100, game.myStamina);

		game.myHP = 50;
		game.useItem(6);
		// Item 6 adds 25 HP, and item 11 adds 25 stamina and counts once in achievement counter
		// 36.
		Assert.Equal(75, game.myHP);
		game.myStamina = 10;
		game.useItem(11);
		Assert.Equal(35, game.myStamina);
		Assert.Equal(1, game.myUser.myAchievementPara[36]);

		// A regen item gives rate x duration in all, over its duration.
		game.myHP = 10;
		game.myHPRegen = 10;
		game.myHPRegenDuration = 1;
		Session.play("wait 0.5");
		// At 10 HP/s for 1 s, HP is 15 after 0.5 s. It stops at 20, not 25, once the remaining 0.5
		// s of duration runs out.
		Assert.Equal(15, game.myHP, 0);
		Session.play("wait 1");
		Assert.Equal(20, game.myHP, 0);
		Assert.Equal(0, game.myHPRegenDuration);

		// A timed effect replaces the one before; speed effects raise the target speed.
		game.useItem(ItemManager.ITEM_COIN4);
		Assert.InRange(game.myCoinsCollectedToday, 10, 50);
		game.myEffectTypeID = 8;
		game.myEffectDuration = 0.5f;
		Assert.Equal(GlobalRes.FORWARD_SPEED * GlobalRes.SUPER_SPEED_MODIFIER, game.getCurrentSpeed());
		Session.play("wait 1");
		Assert.Equal(0, game.myEffectTypeID);
		Assert.Equal(GlobalRes.FORWARD_SPEED, game.getCurrentSpeed());

		Assert.True(game.changeHP(-100));
		Assert.Equal(Game.STATE_GAMEOVER, game.myGameState);
	}

	[Fact]
	public void ASprintHeldForTwoSecondsCountsItsWholeDistanceTowardTheSprintAchievement()
	{
		if (Session.isolate()) return;
		Game game = Session.playing();
		int start = game.myMainChar.getTotalDistanceMoved();
		Session.play("hold 60 796", "wait 2", "release");
		int sprinted = game.myMainChar.getTotalDistanceMoved() - start;
		// Holding at 60, 796 for two seconds covers 20 to 28 distance units, and counter 39 gets
		// that distance or one less.
		Assert.InRange(sprinted, 20, 28);
		Assert.InRange(game.myUser.myAchievementPara[39], sprinted - 1, sprinted);
	}

	[Fact]
	public void TheBackpackRefusesUselessDrinksAndAContinueUsesOnlyTheFirstFullRecoverSlot()
	{
		if (Session.isolate()) return;
		Game game = Session.playing();
		User user = game.myUser;
		// A slot is usable only with an item set, a unit of it in the inventory and something for
		// it to restore, here stamina below full.
		Assert.False(game.canUseBackPackItem(0));
		game.setBackPackItem(0, ItemManager.ITEM_MINERAL_WATER);
		Assert.False(game.canUseBackPackItem(0));
		user.myInventory[ItemManager.ITEM_MINERAL_WATER - 1] = 1;
		Assert.False(game.canUseBackPackItem(0));
		game.myStamina = 50;
		Assert.True(game.canUseBackPackItem(0));

		// Item 9 stands in for a full-recover drink, which no row of ITEM_RES is.
		ItemManager.ITEM_RES[8].myTypeID = ItemManager.TYPE_CONTINUE;
		game.setBackPackItem(1, 9);
		game.setBackPackItem(2, 9);
		user.myInventory[8] = 1;
		game.myHP = 10;
		// A hit that would take HP from 10 to -10 instead uses slot 1's full-recover item: HP goes
		// back to 100, the unit is spent and the slot is cleared.
		Assert.False(game.changeHP(-20));
		Assert.Equal(100, game.myHP);
		Assert.Equal(0, user.myInventory[8]);
		Assert.Equal(0, game.myBackPackItemID[1]);

		// The next full-recover slot has none left: no continue, the day is over.
		Assert.True(game.changeHP(-200));
		Assert.Equal(Game.STATE_GAMEOVER, game.myGameState);
	}

	[Fact]
	public void TheBusIsSizedToTheDayStartsFurtherAheadEachDayAndStopsAtItsStops()
	{
		if (Session.isolate()) return;
		Game game = Session.playing();
		MainBus bus = game.myMainBus;
		Assert.Equal(8.232f, bus.myBusMaxSpeed, 3);

		float stoppedAt = -1;
		// Plays up to 3600 frames of 1/60 s, one minute, until the bus first stops.
		for (int i = 0; i < 60 * 60 && stoppedAt < 0; i++)
		{
			Runner.playDay(true, false, 1 / 60f);
			if (bus.myMaxSpeed == 0)
			{
				stoppedAt = game.myTimeUsed;
			}
		}
		Assert.Equal(4, bus.myCurrWorldPart.myWorldPartIndex);
		Assert.True(bus.myCurrWorldPartPercentage >= GlobalRes.MAIN_BUS_STOP_PERCENTAGE);
		// The stop lasts between 1.9 and 2.1 s after it is first seen, then the full day speed
		// returns.
		Session.play("wait 1.9");
		Assert.Equal(0, bus.myMaxSpeed);
		Session.play("wait 0.2");
		Assert.Equal(bus.myBusMaxSpeed, bus.myMaxSpeed);

		game.startGame(2);
		Assert.Equal(61, bus.getTotalDistanceMoved());
		game.startGame(30);
		Assert.Equal(85, bus.getTotalDistanceMoved());
		// Day 30 starts the bus further ahead and with a top speed above 8.232 + 0.2 x 29 =
		// 14.032.
		Assert.True(bus.myBusMaxSpeed > 8.232f + 0.2f * 29);
	}

	[Fact]
	public void FallingTooFarBehindTheBusEndsTheDay()
	{
		if (Session.isolate()) return;
		Game game = Session.playing();
		game.myMoveSpeed = 0;
		for (int i = 0; i < 60 * 30 && game.myGameState == Game.STATE_PLAY; i++)
		{
			Session.PLAYER.run(1 / 60f);
		}
		Assert.Equal(Game.STATE_GAMEOVER, game.myGameState);
		Assert.Equal(MainChar.ANIM_TIMEOUT1, game.myMainChar.myCurrAnimID);
		// The day ends as soon as the gap first reaches FAIL_DISTANCE, so the gap is at most one
		// unit more.
		Assert.InRange(game.myMainBus.getTotalDistanceMoved() - game.myMainChar.getTotalDistanceMoved(), GlobalRes.FAIL_DISTANCE, GlobalRes.FAIL_DISTANCE + 1);
	}
}
